<?xml version="1.0" encoding="utf-8"?>
<!-- Keeps the pre-population source items that pass a question's Generic filters: a template per
     item is inserted after the match='*' template when the filters are applied. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:pps="http://www.show.scot.nhs.uk/isd/PrePopulationSource"
    xmlns:DatMatObj="urn:xsltExtension-DateMatch"
    xmlns:RegExpObj="urn:xsltExtension-RegularExpression"
    xmlns:SchMatObj="urn:xsltExtension-SchemeMatch"
    exclude-result-prefixes="DatMatObj RegExpObj SchMatObj">
  <xsl:template match="/*">
    <xsl:copy>
      <xsl:apply-templates select="*" />
    </xsl:copy>
  </xsl:template>
  <xsl:template match="*" />
</xsl:stylesheet>
