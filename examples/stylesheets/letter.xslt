<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ref="urn:veltetra:referral" exclude-result-prefixes="ref">
  <xsl:output method="html" />
  <xsl:template match="/ref:Referral">
    <div>
      <h2><xsl:value-of select="ref:Header/ref:ProtocolName" /></h2>
      <p>Dear colleague,</p>
      <p>I would be grateful if you would see <xsl:value-of select="ref:Patient/ref:Forename" />&#160;<xsl:value-of select="ref:Patient/ref:Surname" />, born <xsl:value-of select="ref:Patient/ref:DateOfBirth" />.</p>
      <p><xsl:value-of select="ref:Clinical/ref:Reason" /></p>
      <ul>
        <xsl:for-each select="ref:Medications/ref:Medication">
          <li><xsl:value-of select="ref:DrugName" />: <xsl:value-of select="ref:Dosage" /></li>
        </xsl:for-each>
      </ul>
    </div>
  </xsl:template>
</xsl:stylesheet>
