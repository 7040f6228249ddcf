<?xml version="1.0" encoding="utf-8"?>
<!-- The park XML with its objects in order of id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes" />
  <xsl:template match="/prtobjcts">
    <prtobjcts>
      <xsl:for-each select="prtobjct">
        <xsl:sort select="@id" />
        <xsl:copy-of select="." />
      </xsl:for-each>
      <xsl:copy-of select="hdnflds" />
    </prtobjcts>
  </xsl:template>
</xsl:stylesheet>
