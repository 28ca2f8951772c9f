/*
 * Builds the line model for a payment created from one invoice, with no payment row behind it. The
 * date, type and number are therefore held in the model, and the form stays editable. The
 * constructor sets the date before BindInvoice, since a payment-date rate lookup reads it. It then
 * loads the base-currency rate and the numbering template from the bound invoice.
 */
using System;
using System.Linq;
using Garrotro.Adf.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Represents editing business model used
    /// if payment is being created from invoice
    /// </summary>
    public sealed class PaymentFromInvoiceModel : PaymentDetailModelBase
    {
        /// <summary>
        /// Holds the numbering template for the supplier company, and when it is null FileAs stays
        /// empty.
        /// </summary>
        DocumentNumber number; 

        public PaymentFromInvoiceModel(IDataItem invoice)
        {
            PaymentDate = DateTime.Today;
            PaymentType = PaymentType.PaymentOrder;

            BindInvoice(invoice);
            LoadBaseCurrencyRate(false);
            InitDocumentNumber();
        }

        protected override void CreateInvoiceRowFilter()
        {
            // No invoice choice is offered here, and the base filter would read a payment row that
            // this class never sets.
            InvoiceRowFilter = "";
        }

        public override void BindInvoice(IDataItem invoiceToBind)
        {
            Guid invoiceClassId;
            // An XmlDataDocument is used as passed, and any other item is reloaded by its ID from
            // the invoice document class.
            if (invoiceToBind is XmlDataDocument)
                invoice = invoiceToBind;
            else
            {
                invoiceClassId = App.DocumentManager.GetClassGuid("Pjm5.Invoice");
                invoice = App.DocumentManager.Documents[invoiceClassId].GetByID(invoiceToBind["ID"]);
            }
            
            SetVATRate(invoice);

            InvoiceCurrency = new Currency((string)invoice["CurrencyCode"]);
            PaymentCurrency = InvoiceCurrency;
            ContractCurrency = new Currency((string)invoice["ProjectCurrencyCode"]);

            LoadCurrencyRate(false);

            decimal invoiceSum = (decimal)invoice["TotalWithVAT"] - (decimal)invoice["AdvanceValue"] -
                                 (decimal)invoice["PaymentValue"];

            decimal invoiceVAT = (decimal)invoice["VAT"] - (decimal)invoice["AdvanceVAT"] - (decimal)invoice["PaymentVAT"];

            if (invoiceSum == 0M)
                invoiceVAT = 0M;

            InvoiceSum = invoiceSum;
            InvoiceVAT = invoiceVAT;

            // Unlike the base version, the value is not capped by an existing payment, so it
            // starts at the full outstanding invoice amount.
            RecalculateFromPaymentValueInPaymentCurrency(invoiceSum);
        }

        public override bool FormIsEnabled
        {
            get { return true; }
        }

        public override bool CanSelectInvoice
        {
            get { return false; }
        }

        public void UpdatePaymentNumber(string newPaymentNumber)
        {
            PaymentNumber = newPaymentNumber;
        }

        public void UpdatePaymentDate(DateTime newDate)
        {
            PaymentDate = newDate;
        }

        public void UpdatePaymentType(PaymentType newType)
        {
            PaymentType = newType;
        }

        public void UpdatePaymentToBaseCurrencyRate(decimal newRate)
        {
            // A rate typed in by the user counts as available, even when the earlier lookup found
            // none.
            HasPaymentToBaseCurrencyRate = true;
            PaymentToBaseCurrencyRate = newRate;
        }

        public string FileAs
        {
            get
            {
                if (number != null)
                    return number.FormatName(PaymentNumber, PaymentDate);
                return string.Empty;
            }
        }

        private void InitDocumentNumber()
        {
            Guid classId = App.DocumentManager.GetClassGuid("Adf.Payment");
            // Chooses the template by the invoice's supplier company and the payment document
            // class.
            number = DocumentNumber.GetDocumentNumberTemplate((int)invoice["SupplierCompanyID"], null, classId);
        }

        public bool CanChangePaymentToBaseCurrencyRate
        {
            get { return FormIsEnabled && PaymentCurrency != BaseCurrency; }
        }
    }
}
