<?xml version="1.0" encoding="utf-8"?>
<!-- objectlist (internal protocol, build message) to the park XML: one prtobjct per question. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes" />
  <xsl:template match="/objectlist">
    <prtobjcts>
      <xsl:apply-templates select="protocol//question" />
      <hdnflds />
    </prtobjcts>
  </xsl:template>
  <xsl:template match="question">
    <xsl:variable name="group" select="substring-before(@id, '_')" />
    <prtobjct id="{@id}" type="{@type}" group="{$group}"
        dynamic="{$group = 'admin' or $group = 'structadmin' or $group = 'fpadmin' or $group = 'retrnreason' or $group = 'investigation' or $group = 'examination' or $group = 'protresponse' or $group = 'verification'}">
      <xsl:attribute name="objecttype">
        <xsl:choose>
          <xsl:when test="@type = 'table' or @type = 'dynaTable'">table</xsl:when>
          <xsl:when test="@type = 'giDynaTable'">generictable</xsl:when>
          <xsl:otherwise>field</xsl:otherwise>
        </xsl:choose>
      </xsl:attribute>
      <xsl:if test="@checkedValue">
        <xsl:attribute name="checkedvalue"><xsl:value-of select="@checkedValue" /></xsl:attribute>
      </xsl:if>
      <xsl:if test="column">
        <xsl:attribute name="tablelabel"><xsl:value-of select="@text" /></xsl:attribute>
      </xsl:if>
      <xsl:for-each select="row">
        <row id="{position()}" rowlabel="{@text}" />
      </xsl:for-each>
      <xsl:for-each select="column">
        <column id="{@id}" columnlabel="{@text}" columntype="{@type}" />
      </xsl:for-each>
    </prtobjct>
  </xsl:template>
</xsl:stylesheet>
