/*
 * Builds the payment-line editing model in one of two ways. For an existing line, it reloads the
 * line's invoice and restores the stored sums, currencies and rate. For a new line, all three
 * currencies start as the payment's own, and the amounts default to the part of the payment that
 * earlier lines have not yet allocated. Both constructors end by calling the base SetDefaultValues
 * and CreateInvoiceRowFilter. PaymentDate is always read from the payment row.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Represents detail editing business model for payment line
    /// </summary>
    public sealed class PaymentDetailModel : PaymentDetailModelBase
    {
        public PaymentDetailModel(System.Data.DataRowView paymentLine, IDataItem payment)
        {
            this.payment = payment;

            invoice = App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(paymentLine["InvoiceID"]);

            // Must run before SetDefaultValues, because the contract-currency VAT is derived from
            // vatRate, which this sets to zero for a project without ApplyVAT.
            SetVATRate(invoice);

            PaymentLineId = paymentLine["ID"];
            Description = paymentLine["Description"] == DBNull.Value ? "" : (string)paymentLine["Description"];
            InvoiceSum = (decimal)paymentLine["Sum"];
            InvoiceVAT = (decimal)paymentLine["VATSum"];
            HasPaymentLine = true;

            InvoiceCurrency = new Currency((string)invoice["CurrencyCode"]);
            PaymentCurrency = new Currency((string)payment["CurrencyCode"]);
            ContractCurrency = new Currency((string)invoice["ProjectCurrencyCode"]);

            // The rate saved on the line is used as is rather than looked up again, so the line
            // keeps the rate it was stored with.
            HasContractToPaymentCurrencyRate = true;
            ContractToPaymentCurrencyRate = (decimal)paymentLine["CurrencyRate"];

            decimal paymentValueInPaymentCurrency = (decimal)paymentLine["PaymentValue"];
            decimal paymentVATInPaymentCurrency = (decimal)paymentLine["PaymentVAT"];

            SetDefaultValues(paymentValueInPaymentCurrency, paymentVATInPaymentCurrency);

            CreateInvoiceRowFilter();
        }

        public PaymentDetailModel(IDataItem payment)
        {
            this.payment = payment;

            PaymentCurrency = new Currency((string)payment["CurrencyCode"]);
            InvoiceCurrency = PaymentCurrency;
            ContractCurrency = PaymentCurrency;

            decimal paymentValueInPaymentCurrency = (decimal)payment["Value"];
            decimal paymentVATInPaymentCurrency = payment["VAT"] == DBNull.Value ? 0 : (decimal)payment["VAT"];

            // Works out the unallocated remainder, for example a payment Value of 1000 and VAT of
            // 200 with lines of 600/120 and 300/60 leaves 100 and 20.
            foreach (System.Data.DataRow paymentLine in payment.DataSet.Tables["PaymentLine"].Rows)
            {
                paymentValueInPaymentCurrency -= (decimal)paymentLine["PaymentValue"];
                paymentVATInPaymentCurrency -= (decimal)paymentLine["PaymentVAT"];
            }

            if (paymentVATInPaymentCurrency < 0)
                paymentVATInPaymentCurrency = 0;

            // A negative remainder means the lines already exceed the payment, so both amounts
            // become zero, while a negative VAT alone only zeroes the VAT.
            if (paymentValueInPaymentCurrency < 0)
            {
                paymentValueInPaymentCurrency = 0;
                paymentVATInPaymentCurrency = 0;
            }

            // All three currencies are equal here, so this sets the rate to 1 and returns before
            // reading the invoice, which is still null in this constructor.
            LoadCurrencyRate(false);

            SetDefaultValues(paymentValueInPaymentCurrency, paymentVATInPaymentCurrency);

            CreateInvoiceRowFilter();
        }

        public override DateTime PaymentDate
        {
            get { return ((DateTime)payment["Date"]).Date; }
            // Assignments are ignored, and the value is always the payment's Date with the time
            // part removed.
            protected set { }
        }
    }
}
