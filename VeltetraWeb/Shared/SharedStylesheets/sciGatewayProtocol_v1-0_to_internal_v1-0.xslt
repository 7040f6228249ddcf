<?xml version="1.0" encoding="utf-8"?>
<!-- InteractiveForms 1.0 protocol XML to the internal form v1.0 (protocol, category, question). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes" />
  <xsl:template match="/lorvaraGatewayProtocol">
    <protocol name="{@name}" version="{@protocolVersion}" messageSchemaVersion="{@messageSchemaVersion}">
      <xsl:apply-templates select="tab" />
    </protocol>
  </xsl:template>
  <xsl:template match="tab">
    <category text="{@caption}">
      <xsl:apply-templates />
    </category>
  </xsl:template>
  <xsl:template match="textInput">
    <xsl:call-template name="question"><xsl:with-param name="type" select="'text'" /></xsl:call-template>
  </xsl:template>
  <xsl:template match="textAreaInput">
    <xsl:call-template name="question"><xsl:with-param name="type" select="'textArea'" /></xsl:call-template>
  </xsl:template>
  <xsl:template match="dateInput">
    <xsl:call-template name="question"><xsl:with-param name="type" select="'date'" /></xsl:call-template>
  </xsl:template>
  <xsl:template match="dropDownInput">
    <xsl:call-template name="question"><xsl:with-param name="type" select="'select'" /></xsl:call-template>
  </xsl:template>
  <xsl:template match="radioButtonInput">
    <xsl:call-template name="question"><xsl:with-param name="type" select="'radio'" /></xsl:call-template>
  </xsl:template>
  <xsl:template match="checkBoxInput">
    <xsl:call-template name="question"><xsl:with-param name="type" select="'check'" /></xsl:call-template>
  </xsl:template>
  <xsl:template match="dataTableInput">
    <xsl:call-template name="question"><xsl:with-param name="type" select="'dynaTable'" /></xsl:call-template>
  </xsl:template>
  <xsl:template name="question">
    <xsl:param name="type" />
    <question id="{@id}" type="{$type}" text="{caption}">
      <xsl:if test="@prePopObject">
        <xsl:attribute name="object"><xsl:value-of select="@prePopObject" /></xsl:attribute>
      </xsl:if>
      <xsl:if test="@prePopProperty">
        <xsl:attribute name="property"><xsl:value-of select="@prePopProperty" /></xsl:attribute>
      </xsl:if>
      <xsl:for-each select="option">
        <option text="{@caption}" value="{@value}" />
      </xsl:for-each>
      <xsl:for-each select="textColumn|textAreaColumn|dateColumn|dropDownColumn|radioButtonColumn">
        <column id="{@id}" text="{@caption}">
          <xsl:if test="self::dateColumn">
            <xsl:attribute name="type">date</xsl:attribute>
          </xsl:if>
          <xsl:if test="@prePopProperty">
            <xsl:attribute name="property"><xsl:value-of select="@prePopProperty" /></xsl:attribute>
          </xsl:if>
        </column>
      </xsl:for-each>
      <xsl:for-each select="filters">
        <filters type="Generic">
          <xsl:copy-of select="@count" />
          <xsl:for-each select="filterGroup">
            <filtergroup>
              <xsl:copy-of select="@scheme|@system" />
              <xsl:copy-of select="filter" />
            </filtergroup>
          </xsl:for-each>
        </filters>
      </xsl:for-each>
    </question>
  </xsl:template>
  <xsl:template match="text()" />
</xsl:stylesheet>
