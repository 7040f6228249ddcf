<?xml version="1.0" encoding="utf-8"?>
<!-- PMS XML (PmsPatient, SchemaVersion 1.0) to pre-population source XML. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:pps="http://www.show.scot.nhs.uk/isd/PrePopulationSource">
  <xsl:output method="xml" omit-xml-declaration="yes" />
  <xsl:template match="/PmsPatient">
    <pps:PrePopulationSource>
      <pps:Patient>
        <pps:Surname><xsl:value-of select="Name/@family" /></pps:Surname>
        <pps:Forename><xsl:value-of select="Name/@given" /></pps:Forename>
        <pps:DateOfBirth><xsl:value-of select="BirthDate" /></pps:DateOfBirth>
        <pps:Sex><xsl:value-of select="Gender" /></pps:Sex>
      </pps:Patient>
      <pps:Conditions>
        <xsl:for-each select="Diagnosis">
          <pps:Condition>
            <pps:Code><xsl:value-of select="@code" /></pps:Code>
            <pps:Scheme><xsl:value-of select="@scheme" /></pps:Scheme>
            <pps:RecordedDate><xsl:value-of select="@recorded" /></pps:RecordedDate>
          </pps:Condition>
        </xsl:for-each>
      </pps:Conditions>
      <pps:Medications>
        <xsl:for-each select="Prescription">
          <pps:Medication>
            <pps:Code><xsl:value-of select="@code" /></pps:Code>
            <pps:Scheme><xsl:value-of select="@scheme" /></pps:Scheme>
            <pps:Drug><xsl:value-of select="Drug" /></pps:Drug>
            <pps:Dose><xsl:value-of select="Dose" /></pps:Dose>
            <pps:RecordedDate><xsl:value-of select="@recorded" /></pps:RecordedDate>
          </pps:Medication>
        </xsl:for-each>
      </pps:Medications>
    </pps:PrePopulationSource>
  </xsl:template>
</xsl:stylesheet>
