<?xml version="1.0" encoding="utf-8"?>
<!-- The reading pane's preview of a document (DocumentPreview): its data set's XML (its Select command's rows) as HTML,
     the first table's row under its FileAs, each field by name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:template match="/">
		<html>
			<body style="font-family: Tahoma, sans-serif; font-size: 8pt">
				<xsl:for-each select="/*/*[1]">
					<h3><xsl:value-of select="FileAs" /></h3>
					<table>
						<xsl:for-each select="*">
							<tr>
								<td><b><xsl:value-of select="local-name()" /></b></td>
								<td><xsl:value-of select="." /></td>
							</tr>
						</xsl:for-each>
					</table>
				</xsl:for-each>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
