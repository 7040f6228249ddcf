<?xml version="1.0" encoding="utf-8"?>
<!-- Internal protocol form v1.0 to HTML inputs, filled from the data-entry XML under messagexml.
     Field names: lower-case id and id_hiddenName; tables: tableId_rowCount and tableId___columnId_rowNumber. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" omit-xml-declaration="yes" />
  <xsl:variable name="upper" select="'ABCDEFGHIJKLMNOPQRSTUVWXYZ'" />
  <xsl:variable name="lower" select="'abcdefghijklmnopqrstuvwxyz'" />
  <xsl:template match="/protocol">
    <h2><xsl:value-of select="@name" /></h2>
    <xsl:apply-templates select="category|question" />
  </xsl:template>
  <xsl:template match="category">
    <fieldset>
      <legend><xsl:value-of select="@text" /></legend>
      <xsl:apply-templates select="question" />
    </fieldset>
  </xsl:template>
  <xsl:template match="question">
    <xsl:variable name="name" select="translate(@id, $upper, $lower)" />
    <xsl:variable name="data" select="/protocol/messagexml//prtobjct[@id = current()/@id]" />
    <xsl:variable name="value" select="string($data/@value)" />
    <div>
      <label><xsl:value-of select="@text" /></label>
      <input type="hidden" name="{$name}_hiddenName" value="{@text}" />
      <xsl:text> </xsl:text>
      <xsl:choose>
        <xsl:when test="@type = 'select'">
          <select name="{$name}">
            <option value="" />
            <xsl:for-each select="option">
              <option value="{@value}">
                <xsl:if test="@value = $value"><xsl:attribute name="selected">selected</xsl:attribute></xsl:if>
                <xsl:value-of select="@text" />
              </option>
            </xsl:for-each>
          </select>
        </xsl:when>
        <xsl:when test="@type = 'radio'">
          <xsl:for-each select="option">
            <input type="radio" name="{$name}" value="{@value}">
              <xsl:if test="@value = $value"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if>
            </input>
            <xsl:value-of select="@text" />
          </xsl:for-each>
        </xsl:when>
        <xsl:when test="@type = 'check'">
          <input type="checkbox" name="{$name}">
            <xsl:if test="$value != ''"><xsl:attribute name="checked">checked</xsl:attribute></xsl:if>
          </input>
        </xsl:when>
        <xsl:when test="@type = 'textArea'">
          <textarea name="{$name}"><xsl:value-of select="$value" /></textarea>
        </xsl:when>
        <xsl:when test="@type = 'table'">
          <xsl:call-template name="table">
            <xsl:with-param name="rows" select="row" />
            <xsl:with-param name="data" select="$data" />
          </xsl:call-template>
        </xsl:when>
        <xsl:when test="@type = 'dynaTable' or @type = 'giDynaTable'">
          <xsl:call-template name="table">
            <xsl:with-param name="rows" select="$data/row | column[1]" />
            <xsl:with-param name="data" select="$data" />
          </xsl:call-template>
        </xsl:when>
        <xsl:otherwise>
          <input type="text" name="{$name}" value="{$value}" />
        </xsl:otherwise>
      </xsl:choose>
    </div>
  </xsl:template>
  <!-- One table row for each node of rows: a fixed table's rows, or a dynamic table's data rows and an empty one. -->
  <xsl:template name="table">
    <xsl:param name="rows" />
    <xsl:param name="data" />
    <xsl:variable name="question" select="." />
    <input type="hidden" name="{@id}_rowCount" value="{count($rows)}" />
    <table>
      <tr>
        <th />
        <xsl:for-each select="column"><th><xsl:value-of select="@text" /></th></xsl:for-each>
      </tr>
      <xsl:for-each select="$rows">
        <xsl:variable name="row" select="position()" />
        <tr>
          <th><xsl:value-of select="self::row/@text" /></th>
          <xsl:for-each select="$question/column">
            <td>
              <input type="text" name="{$question/@id}___{@id}_{$row}" value="{$data/row[@id = $row]/column[@id = current()/@id]/@value}" />
            </td>
          </xsl:for-each>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
