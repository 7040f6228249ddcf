<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ref="urn:veltetra:referral"
    xmlns:msxsl="urn:schemas-microsoft-com:xslt" xmlns:letter="urn:letter-functions" exclude-result-prefixes="ref msxsl letter">
  <msxsl:script language="C#" implements-prefix="letter">
    public string Capitals(string text)
    {
        return text.ToUpperInvariant();
    }
  </msxsl:script>
  <xsl:output method="html" />
  <xsl:template match="/ref:Referral">
    <div>
      <h2><xsl:value-of select="ref:Header/ref:ProtocolName" /></h2>
      <p>Dear colleague,</p>
      <p>Re: <xsl:value-of select="letter:Capitals(string(ref:Patient/ref:Surname))" />, <xsl:value-of select="ref:Patient/ref:Forename" /></p>
      <p><xsl:value-of select="ref:Clinical/ref:Reason" /></p>
    </div>
  </xsl:template>
</xsl:stylesheet>
