<?xml version="1.0"?>
<!-- Stand-in for Silverlight's markup compiler: a .xaml's partial class, with a field for each x:Name
     and an InitializeComponent that has Application.LoadComponent build the file. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text" />
  <xsl:param name="assembly" />
  <xsl:param name="file" />
  <xsl:template match="/*">
    <xsl:value-of select="concat('namespace ', substring-before(@x:Class, '.'), '&#10;{&#10;    public partial class ', substring-after(@x:Class, '.'), '&#10;    {&#10;')" />
    <xsl:for-each select="//*[@x:Name]">
      <xsl:variable name="namespace" select="substring-after(namespace-uri(), 'clr-namespace:')" />
      <xsl:text>        internal </xsl:text>
      <xsl:value-of select="substring-before(concat($namespace, ';'), ';')" />
      <xsl:if test="not($namespace)">System.Windows.Controls</xsl:if>
      <xsl:value-of select="concat('.', local-name(), ' ', @x:Name, ';&#10;')" />
    </xsl:for-each>
    <xsl:value-of select="concat('        public void InitializeComponent()&#10;        {&#10;            System.Windows.Application.LoadComponent(this, new System.Uri(&quot;/', $assembly, ';component/', $file, '&quot;, System.UriKind.Relative));&#10;        }&#10;    }&#10;}&#10;')" />
  </xsl:template>
</xsl:stylesheet>
