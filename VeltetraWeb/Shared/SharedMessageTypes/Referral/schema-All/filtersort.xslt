<?xml version="1.0" encoding="utf-8"?>
<!-- Puts the pre-population source items in order, most recently recorded first. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:pps="http://www.show.scot.nhs.uk/isd/PrePopulationSource">
  <xsl:template match="/*">
    <xsl:copy>
      <xsl:for-each select="*">
        <xsl:sort select="pps:RecordedDate" order="descending" />
        <xsl:copy-of select="." />
      </xsl:for-each>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
