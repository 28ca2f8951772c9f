/*
 * Holds the shared state and arithmetic for editing one payment line against an invoice. It keeps
 * a payment value and VAT in both the payment currency and the invoice's contract currency, linked
 * by one contract-to-payment rate. Subclasses set the invoice, the payment and the currencies,
 * then load or set the rate, and only then call SetDefaultValues or a Recalculate step, because
 * every conversion reads ContractToPaymentCurrencyRate and the VAT split reads vatRate.
 * BindInvoice, CheckTotalValue and the row filter read the payment's own line table and
 * identifiers.
 */
using System;
using Garrotro.Adf.Data;
using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
    public class PaymentDetailModelBase
    {
        /// <summary>
        /// Stays null until an invoice is bound or loaded, and InvoiceId and
        /// InvoicePaymentCurrencyPoint read it without a null check, while HasInvoice reports
        /// whether it is set.
        /// </summary>
        protected IDataItem invoice;
        protected IDataItem payment;

        private readonly Currency nationalCurrency;
        private readonly Currency baseCurrency;

        /// <summary>
        /// Starts at the global rate and is replaced per project by SetVATRate, for example with 0
        /// when the project does not apply VAT.
        /// </summary>
        protected decimal vatRate;

        public int InvoiceId
        {
            get { return (int)invoice["ID"]; }
        }

        internal bool HasInvoice
        {
            get { return invoice != null; }
        }

        public decimal InvoiceSum { get; protected set; }

        public decimal InvoiceVAT { get; protected set; }

        public decimal ContractToPaymentCurrencyRate { get; protected set; }

        public decimal PaymentToBaseCurrencyRate { get; protected set; }

        public Currency InvoiceCurrency { get; protected set; }

        public Currency PaymentCurrency { get; protected set; }

        public Currency ContractCurrency { get; protected set; }

        public Currency BaseCurrency
        {
            get { return baseCurrency; }
        }

        public decimal PaymentValueInPaymentCurrency { get; private set; }

        public decimal PaymentVATInPaymentCurrency { get; private set; }

        public decimal PaymentValueInContractCurrency { get; private set; }

        public decimal PaymentVATInContractCurrency { get; private set; }

        private PaymentCurrencyPoint InvoicePaymentCurrencyPoint
        {
            get { return (PaymentCurrencyPoint)invoice["PaymentCurrencyPoint"]; }
        }

        private decimal VATCoefficient
        {
            // Gives the share of a VAT-inclusive amount that is VAT, so with a vatRate of 0.2 it
            // is 0.2/1.2 and a value of 120 holds 20.00 of VAT.
            get { return vatRate / (vatRate + 1); }
        }

        public virtual DateTime PaymentDate { get; protected set; }

        public virtual bool FormIsEnabled
        {
            // Editing is allowed only while the payment is still new, and because this reads
            // payment, a subclass that has no payment must override it.
            get { return payment.State == ObjectState.New; }
        }

        protected bool HasPaymentLine { get; set; }

        public virtual bool CanSelectInvoice
        {
            get { return !HasPaymentLine; }
        }

        public bool CanChangeContractToPaymentCurrencyRate
        {
            get { return FormIsEnabled && PaymentCurrency != ContractCurrency; }
        }

        public object PaymentLineId { get; protected set; }

        public string Description { get; protected set; }

        public string InvoiceRowFilter { get; protected set; }

        public string PaymentNumber { get; protected set; }

        public PaymentType PaymentType { get; protected set; }

        public Currency CurrencyRateFromCurrency
        {
            // Sets the direction of the rate lookup: from contract to payment currency when the
            // contract currency is not the national one, otherwise from payment to contract
            // currency. The base-rate pair below applies the same rule to the payment and base
            // currencies.
            get { return ContractCurrency != nationalCurrency ? ContractCurrency : PaymentCurrency; }
        }

        public Currency CurrencyRateToCurrency
        {
            get { return ContractCurrency != nationalCurrency ? PaymentCurrency : ContractCurrency; }
        }

        public Currency BaseCurrencyRateFromCurrency
        {
            get { return PaymentCurrency != nationalCurrency ? PaymentCurrency : BaseCurrency; }
        }

        public Currency BaseCurrencyRateToCurrency
        {
            get { return PaymentCurrency != nationalCurrency ? BaseCurrency : PaymentCurrency; }
        }

        public bool HasContractToPaymentCurrencyRate { get; protected set; }

        public bool HasPaymentToBaseCurrencyRate { get; protected set; }

        protected PaymentDetailModelBase()
        {
            // Every model starts from the global national and base currencies and the global VAT
            // rate, before any subclass constructor body runs.
            nationalCurrency = new Currency(GlobalSettings.NationalCurrency);
            baseCurrency = new Currency(GlobalSettings.BaseCurrency);
            vatRate = GlobalSettings.VATRate;
        }

        /// <summary>
        /// Takes the payment-currency VAT as given instead of deriving it, while both
        /// contract-currency amounts are computed from the value and the current rate.
        /// </summary>
        protected void SetDefaultValues(decimal paymentValueInPaymentCurrency, decimal paymentVATInPaymentCurrency)
        {
            PaymentValueInPaymentCurrency = paymentValueInPaymentCurrency;
            PaymentVATInPaymentCurrency = paymentVATInPaymentCurrency;
            PaymentValueInContractCurrency = Round(PaymentValueInPaymentCurrency * GetAdjustedCurrencyRateFor(PaymentCurrency));
            PaymentVATInContractCurrency = Round(PaymentValueInPaymentCurrency * VATCoefficient * GetAdjustedCurrencyRateFor(PaymentCurrency));
        }

        /// <summary>
        /// Routes an edited field to the method that refreshes the fields depending on it, and
        /// throws for any unlisted ChangedValue.
        /// </summary>
        public void Recalculate(ChangedValue whatChanged, decimal newValue)
        {
            switch (whatChanged)
            {
                case ChangedValue.PaymentValueInPaymentCurrency:
                    RecalculateFromPaymentValueInPaymentCurrency(newValue);
                    break;

                case ChangedValue.PaymentVATInPaymentCurrency:
                    RecalculateFromPaymentVATInPaymentCurrency(newValue);
                    break;

                case ChangedValue.PaymentValueInContractCurrency:
                    RecalculateFromPaymentValueInContractCurrency(newValue);
                    break;

                case ChangedValue.PaymentVATInContractCurrency:
                    RecalculateFromPaymentVATInContractCurrency(newValue);
                    break;

                case ChangedValue.ContractToPaymentCurrencyRate:
                    RecalculateFromContractToPaymentCurrencyRate(newValue);
                    break;

                default:
                    throw new InvalidOperationException("Invalid ChangedValue");
            }
        }

        protected void RecalculateFromPaymentValueInPaymentCurrency(decimal newValue)
        {
            PaymentValueInPaymentCurrency = newValue;
            // Entering the gross value re-derives all four amounts, so with a vatRate of 0.2, a
            // rate of 1 and a value of 120 the result is VAT 20.00 and 120.00/20.00 in contract
            // currency.
            PaymentVATInPaymentCurrency = Round(PaymentValueInPaymentCurrency * VATCoefficient);
            PaymentValueInContractCurrency = Round(PaymentValueInPaymentCurrency * GetAdjustedCurrencyRateFor(PaymentCurrency));
            PaymentVATInContractCurrency = Round(PaymentValueInPaymentCurrency * VATCoefficient * GetAdjustedCurrencyRateFor(PaymentCurrency));
        }

        protected void RecalculateFromPaymentVATInPaymentCurrency(decimal newValue)
        {
            // Only the VAT field changes, and the other three amounts keep their values.
            PaymentVATInPaymentCurrency = newValue;
        }

        protected void RecalculateFromPaymentValueInContractCurrency(decimal newValue)
        {
            PaymentValueInContractCurrency = newValue;
            PaymentVATInContractCurrency = Round(PaymentValueInContractCurrency * VATCoefficient);
            // Converts back to the payment currency using the rate adjusted for the contract
            // currency.
            PaymentValueInPaymentCurrency = Round(PaymentValueInContractCurrency * GetAdjustedCurrencyRateFor(ContractCurrency));
            PaymentVATInPaymentCurrency = Round(PaymentValueInContractCurrency * VATCoefficient * GetAdjustedCurrencyRateFor(ContractCurrency));
        }

        protected void RecalculateFromPaymentVATInContractCurrency(decimal newValue)
        {
            // Only this field changes, and the payment-currency amounts are left as they were.
            PaymentVATInContractCurrency = newValue;
        }

        protected void RecalculateFromContractToPaymentCurrencyRate(decimal newValue)
        {
            // A manually entered rate counts as available, and only the contract-currency amounts
            // are re-derived from the unchanged payment-currency value.
            ContractToPaymentCurrencyRate = newValue;
            HasContractToPaymentCurrencyRate = true;
            PaymentValueInContractCurrency = Round(PaymentValueInPaymentCurrency * GetAdjustedCurrencyRateFor(PaymentCurrency));
            PaymentVATInContractCurrency = Round(PaymentValueInPaymentCurrency * VATCoefficient * GetAdjustedCurrencyRateFor(PaymentCurrency));
        }

        public void UpdateDescription(string newDescription)
        {
            Description = newDescription;
        }

        public void LoadCurrencyRate(bool showError = false)
        {
            // The rate is assumed available unless the payment-date lookup below returns DBNull.
            HasContractToPaymentCurrencyRate = true;

            // Equal currencies need neither a lookup nor an invoice, which lets a model without an
            // invoice call this.
            if (ContractCurrency == PaymentCurrency)
            {
                ContractToPaymentCurrencyRate = 1.0M;
                return;
            }

            switch (InvoicePaymentCurrencyPoint)
            {
                case PaymentCurrencyPoint.OnInvoiceDate:
                    // OnInvoiceDate reuses the rate stored on the invoice, while OnPaymentDate
                    // looks one up for PaymentDate, so that date must be set before this runs.
                    ContractToPaymentCurrencyRate = (decimal)invoice["CurrencyRate"];
                    break;

                case PaymentCurrencyPoint.OnPaymentDate:
                    object currencyRate = CurrencyRateFromCurrency.GetRate(CurrencyRateToCurrency, PaymentDate, showError);
                    // A missing rate falls back to 1 so the arithmetic still works, and the flag
                    // tells the form that no real rate exists.
                    ContractToPaymentCurrencyRate = currencyRate != DBNull.Value ? (decimal)currencyRate : 1.0M;
                    HasContractToPaymentCurrencyRate = currencyRate != DBNull.Value;
                    break;

                default:
                    throw new InvalidOperationException("Invalid PaymentCurrencyPoint value");
            }
        }

        public void LoadBaseCurrencyRate(bool showError = false)
        {
            HasPaymentToBaseCurrencyRate = true;

            if (PaymentCurrency == BaseCurrency)
            {
                PaymentToBaseCurrencyRate = 1.0M;
                return;
            }

            // Both currency points look up the base rate on the payment date, and the switch still
            // rejects any other value.
            switch (InvoicePaymentCurrencyPoint)
            {
                case PaymentCurrencyPoint.OnPaymentDate:
                case PaymentCurrencyPoint.OnInvoiceDate:
                    object currencyRate = BaseCurrencyRateFromCurrency.GetRate(BaseCurrencyRateToCurrency, PaymentDate, showError);
                    PaymentToBaseCurrencyRate = currencyRate != DBNull.Value ? (decimal)currencyRate : 1.0M;
                    HasPaymentToBaseCurrencyRate = currencyRate != DBNull.Value;
                    break;

                default:
                    throw new InvalidOperationException("Invalid PaymentCurrencyPoint value");
            }
        }

        protected decimal GetAdjustedCurrencyRateFor(Currency currency)
        {
            // Uses the stored rate, or its reciprocal when the given currency is the national one,
            // so with a rate of 25 a national amount of 100 is multiplied by 0.04 to give 4.
            if (currency == nationalCurrency)
                return 1 / ContractToPaymentCurrencyRate;

            return ContractToPaymentCurrencyRate;
        }

        protected decimal Round(decimal value)
        {
            // Rounds to two decimal places using Math.Round's default midpoint-to-even rule, so
            // 2.345 becomes 2.34.
            return Math.Round(value, 2);
        }

        protected virtual void CreateInvoiceRowFilter()
        {
            // Limits selectable invoices to those with the payment's supplier, its customer (or no
            // customer when the payment has none), its currency and a State of 2, with the values
            // inserted into the filter text as they are.
            if (payment["CustomerCompanyID"] != DBNull.Value)
            {
                InvoiceRowFilter = String.Format(
                    "[SupplierCompanyID]={0} AND [CustomerCompanyID]={1} AND [State]=2 AND [CurrencyCode]='{2}'",
                    payment["SupplierCompanyID"], payment["CustomerCompanyID"], payment["CurrencyCode"]);
            }
            else
            {
                InvoiceRowFilter = String.Format(
                    "[SupplierCompanyID]={0} AND [CustomerCompanyID] IS NULL AND [State]=2 AND [CurrencyCode]='{1}'",
                    payment["SupplierCompanyID"], payment["CurrencyCode"]);
            }
        }

        public virtual void BindInvoice(IDataItem invoiceToBind)
        {
            // The VAT rate and the currencies must be set before LoadCurrencyRate and the final
            // recalculation, which both read them.
            invoice = invoiceToBind;

            SetVATRate(invoice);

            InvoiceCurrency = new Currency((string)invoice["CurrencyCode"]);
            PaymentCurrency = InvoiceCurrency;
            ContractCurrency = new Currency((string)invoice["ProjectCurrencyCode"]);

            LoadCurrencyRate(false);

            // The outstanding amount is the invoice total less advances and earlier payments, and
            // a zero outstanding amount also zeroes the VAT.
            decimal invoiceSum = (decimal)invoice["TotalWithVAT"] - (decimal)invoice["AdvanceValue"] -
                                 (decimal)invoice["PaymentValue"];

            decimal invoiceVAT = (decimal)invoice["VAT"] - (decimal)invoice["AdvanceVAT"] - (decimal)invoice["PaymentVAT"];

            if (invoiceSum == 0M)
                invoiceVAT = 0M;

            InvoiceSum = invoiceSum;
            InvoiceVAT = invoiceVAT;

            decimal paymentValue = (decimal)payment["Value"];

            // Caps the proposed value at what the payment has left, so an invoice with 500
            // outstanding against a payment Value of 1000 with 700 already on lines gives 300.
            foreach (System.Data.DataRow paymentLine in payment.DataSet.Tables["PaymentLine"].Rows)
                paymentValue -= (decimal)paymentLine["PaymentValue"];
           
            if (invoiceSum > paymentValue)
                invoiceSum = paymentValue;

            // Sends the capped amount through the full recalculation, so VAT and the
            // contract-currency amounts are derived from it rather than taken from InvoiceVAT.
            RecalculateFromPaymentValueInPaymentCurrency(invoiceSum);
        }

        public bool CheckTotalValue()
        {
            // Without a payment there is nothing to exceed, so the check passes.
            if (payment != null)
            {
                decimal paymentValue = (decimal)payment["Value"];

                foreach (DataRow paymentLine in payment.DataSet.Tables["PaymentLine"].Rows)
                {
                    // Skips lines for the bound invoice so that a line being edited is not
                    // subtracted as well as its new value, and this needs an invoice because
                    // InvoiceId reads it.
                    if (this.InvoiceId.Equals(paymentLine["InvoiceID"]))
                        continue;
                    paymentValue -= (decimal)paymentLine["PaymentValue"];
                }
                // Fails when this line's value exceeds what the other lines leave of the payment,
                // for example 1000 less 700 leaves 300, so a value of 350 fails.
                if (paymentValue < this.PaymentValueInPaymentCurrency)
                    return false;
            }
            return true;
        }

        protected void SetVATRate(IDataItem invoice)
        {
            Guid projectClassID = App.DocumentManager.GetClassGuid("Pjm5.Project");
            // With a null invoice or a project that cannot be loaded, vatRate keeps its earlier
            // value.
            if (invoice != null)
            {
                object projectId = invoice["ProjectID"];
                IDataItem project = App.DocumentManager.Documents[projectClassID].GetByID(projectId);
                if (project != null)
                {
                    bool isProjectApplyVAT = (bool)project["ApplyVAT"];
                    vatRate = isProjectApplyVAT ? GlobalSettings.VATRate : 0.0M;
                }
            }
        }
    }
}
