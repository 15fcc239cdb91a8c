<?xml version="1.0" encoding="UTF-8"?>
<!-- Steuerkonto (BIENE) als HTML: die Kopfdaten des Kontos und je Satzart (Elemente, deren
     Unterelemente alle Werte sind, z.B. die Buchungen) eine Tabelle mit einer Zeile je Eintrag. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8" indent="yes"/>
  <xsl:key name="satzart" match="*[* and not(*/*)]" use="local-name()"/>

  <xsl:template match="/">
    <html>
      <head>
        <title>Steuerkonto</title>
      </head>
      <body>
        <h1>Steuerkonto</h1>
        <xsl:if test="/*/@* | /*/*[not(*)]">
          <table border="1">
            <xsl:for-each select="/*/@* | /*/*[not(*)]">
              <tr>
                <th><xsl:value-of select="local-name()"/></th>
                <td><xsl:value-of select="."/></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:if>
        <xsl:for-each select="//*[* and not(*/*)][generate-id() = generate-id(key('satzart', local-name())[1])]">
          <xsl:variable name="kopf" select="@* | *"/>
          <h2><xsl:value-of select="local-name()"/></h2>
          <table border="1">
            <tr>
              <xsl:for-each select="$kopf">
                <th><xsl:value-of select="local-name()"/></th>
              </xsl:for-each>
            </tr>
            <xsl:for-each select="key('satzart', local-name())">
              <xsl:variable name="zeile" select="."/>
              <tr>
                <xsl:for-each select="$kopf">
                  <xsl:variable name="name" select="local-name()"/>
                  <td><xsl:value-of select="$zeile/@*[local-name() = $name] | $zeile/*[local-name() = $name]"/></td>
                </xsl:for-each>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
