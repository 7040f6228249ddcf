<?xml version="1.0" encoding="utf-8"?>
<!-- GP XML (GpRecord, SchemaVersion 1.0) to pre-population source XML. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:pps="http://www.show.scot.nhs.uk/isd/PrePopulationSource">
  <xsl:output method="xml" omit-xml-declaration="yes" />
  <xsl:template match="/GpRecord">
    <pps:PrePopulationSource>
      <pps:Patient>
        <pps:Surname><xsl:value-of select="Patient/Surname" /></pps:Surname>
        <pps:Forename><xsl:value-of select="Patient/Forename" /></pps:Forename>
        <pps:DateOfBirth><xsl:value-of select="Patient/DateOfBirth" /></pps:DateOfBirth>
        <pps:Sex><xsl:value-of select="Patient/Sex" /></pps:Sex>
      </pps:Patient>
      <pps:Conditions>
        <xsl:for-each select="Problems/Problem">
          <pps:Condition>
            <pps:Code><xsl:value-of select="@code" /></pps:Code>
            <pps:Scheme><xsl:value-of select="@scheme" /></pps:Scheme>
            <pps:RecordedDate><xsl:value-of select="@date" /></pps:RecordedDate>
          </pps:Condition>
        </xsl:for-each>
      </pps:Conditions>
      <pps:Medications>
        <xsl:for-each select="Medication/Item">
          <pps:Medication>
            <pps:Code><xsl:value-of select="@code" /></pps:Code>
            <pps:Scheme><xsl:value-of select="@scheme" /></pps:Scheme>
            <pps:Drug><xsl:value-of select="@drug" /></pps:Drug>
            <pps:Dose><xsl:value-of select="@dose" /></pps:Dose>
            <pps:RecordedDate><xsl:value-of select="@date" /></pps:RecordedDate>
          </pps:Medication>
        </xsl:for-each>
      </pps:Medications>
    </pps:PrePopulationSource>
  </xsl:template>
</xsl:stylesheet>
