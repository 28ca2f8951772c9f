<?xml version="1.0" encoding="utf-8"?>
<!-- A bank statement (BankStatement.xsd) as the payments to import: each document a payment order to the statement's
     account, each of its invoices a payment line; cancelled documents as removed documents. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:pjm="urn:projectmate-ru:pjm-payment"
	exclude-result-prefixes="pjm">
	<xsl:template match="/BankStatement">
		<Statement>
			<Payments>
				<xsl:for-each select="Document">
					<Payment>
						<Type>payment-draft</Type>
						<Number><xsl:value-of select="@Number" /></Number>
						<Date><xsl:value-of select="pjm:FormatDate(@Date, 'dd.MM.yyyy', 'yyyy-MM-dd')" /></Date>
						<Total><xsl:value-of select="@Sum" /></Total>
						<xsl:if test="@VAT"><VAT><xsl:value-of select="@VAT" /></VAT></xsl:if>
						<PayeeCompany>
							<AccountCode><xsl:value-of select="/BankStatement/@Account" /></AccountCode>
							<xsl:if test="/BankStatement/@Currency"><CurrencyCode><xsl:value-of select="/BankStatement/@Currency" /></CurrencyCode></xsl:if>
						</PayeeCompany>
						<PayerCompany>
							<FileAs><xsl:value-of select="Payer/@Name" /></FileAs>
							<LegalCode><xsl:value-of select="Payer/@INN" /></LegalCode>
						</PayerCompany>
						<xsl:if test="Purpose"><Reason><xsl:value-of select="Purpose" /></Reason></xsl:if>
						<PaymentLines>
							<xsl:for-each select="Invoice">
								<PaymentLine>
									<InvoiceNumber><xsl:value-of select="@Number" /></InvoiceNumber>
									<InvoiceDate><xsl:if test="@Date"><xsl:value-of select="pjm:FormatDate(@Date, 'dd.MM.yyyy', 'yyyy-MM-dd')" /></xsl:if></InvoiceDate>
									<Contract><xsl:value-of select="@Contract" /></Contract>
									<Sum><xsl:value-of select="@Sum" /></Sum>
									<VAT><xsl:value-of select="@VAT" /></VAT>
									<VATRate><xsl:value-of select="@VATRate" /></VATRate>
								</PaymentLine>
							</xsl:for-each>
						</PaymentLines>
					</Payment>
				</xsl:for-each>
			</Payments>
			<RemovedDocuments>
				<xsl:for-each select="Cancelled">
					<RemovedDocument Number="{@Number}" Date="{pjm:FormatDate(@Date, 'dd.MM.yyyy', 'yyyy-MM-dd')}" Summa="{@Sum}" PayerCompany="{@Payer}" />
				</xsl:for-each>
			</RemovedDocuments>
		</Statement>
	</xsl:template>
</xsl:stylesheet>
