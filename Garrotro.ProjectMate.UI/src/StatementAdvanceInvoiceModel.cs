/*
 * Works out how much of an advance invoice's payments is assigned to one statement, as a value and
 * its VAT, in both the statement's payment currency and the project's contract currency. A
 * constructor loads the invoice record, then the statement, and then either proposes default
 * amounts or takes the amounts already stored for this invoice-statement pair. After that,
 * Recalculate is the only way the four current-statement amounts change: editing a value updates
 * its VAT and the other currency, while editing a VAT amount changes only that field. CurrencyRate
 * and vatRate are shared by every conversion and VAT split.
 */
using System;
using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
    public class StatementAdvanceInvoiceModel
    {
        private readonly Currency nationalCurrency;
        /// <summary>
        /// Starts as the global VAT rate and is replaced in SetVATRate by the rate from the
        /// invoice's project.
        /// </summary>
        private decimal vatRate;
        /// <summary>
        /// Read only by CalculateDefaultCurrentStatementValueInPaymentCurrency to choose how the
        /// default amount is derived.
        /// </summary>
        private InvoicePaymentState invoicePaymentState;
        /// <summary>
        /// Both statement totals are read only through StatementRemainSum.
        /// </summary>
        private decimal statementTotalWithVAT;
        private decimal statementPaymentsSumInPaymentCurrency;

        public int InvoiceId { get; private set; }
        public int StatementId { get; private set; }

        public Currency PaymentCurrency { get; private set; }
        public Currency ContractCurrency { get; private set; }
        public decimal CurrencyRate { get; private set; }
        public decimal InvoiceSumInInvoiceCurrency { get; private set; }
        public decimal InvoiceVATInInvoiceCurrency { get; private set; }
        public decimal InvoiceSumInContractCurrency { get; private set; }
        public decimal InvoiceVATInContractCurrency { get; private set; }
        /// <summary>
        /// After the editing constructor runs, the four OtherStatements amounts exclude this
        /// statement's own share. In the other constructor they hold the invoice's full stored
        /// allocations.
        /// </summary>
        public decimal OtherStatementsSumInPaymentCurrency { get; private set; }
        public decimal OtherStatementsVATInPaymentCurrency { get; private set; }
        public decimal OtherStatementsSumInContractCurrency { get; private set; }
        public decimal OtherStatementsVATInContractCurrency { get; private set; }
        public decimal CurrentStatementValueInPaymentCurrency { get; private set; }
        public decimal CurrentStatementVATInPaymentCurrency { get; private set; }
        public decimal CurrentStatementValueInContractCurrency { get; private set; }
        public decimal CurrentStatementVATInContractCurrency { get; private set; }
        public decimal InvoicePaymentsSumInInvoiceCurrency { get; private set; }

        public bool ContractCurrencyValuesAreVisible { get { return PaymentCurrency != ContractCurrency; } }
        /// <summary>
        /// Only the DataRowView constructor sets this; the other constructor leaves it false.
        /// </summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// The part of the statement not yet covered by payments. For example, a total of 1000 with
        /// 600 paid leaves 400.
        /// </summary>
        private decimal StatementRemainSum { get { return statementTotalWithVAT - statementPaymentsSumInPaymentCurrency; } }
        /// <summary>
        /// Splits the VAT out of a VAT-inclusive amount. With a rate of 0.2 the coefficient is 0.2
        /// / 1.2 = 1/6, so 120 carries 20 VAT. A rate of 0 gives 0 VAT everywhere.
        /// </summary>
        private decimal VATCoefficient { get { return this.vatRate/(1 + this.vatRate); } }

        private StatementAdvanceInvoiceModel()
        {
            this.nationalCurrency = new Currency(GlobalSettings.NationalCurrency);
            this.vatRate = GlobalSettings.VATRate;
        }

        public StatementAdvanceInvoiceModel(IDataItem statement, DocumentRecord invoice)
            : this()
        {
            // The invoice is loaded first so that a non-null statement CurrencyRate can overwrite
            // the invoice's rate. The defaults then need both sets of values.
            this.InitializeValuesFromInvoice(invoice.ID);
            this.InitializeValuesFromStatement(statement);
            this.SetDefaultValues();
        }

        /// <summary>
        /// Reopens an existing allocation, whose amounts come from the invoice row instead of being
        /// computed.
        /// </summary>
        public StatementAdvanceInvoiceModel(IDataItem statement, DataRowView invoice, bool readOnly)
            : this()
        {
            this.InitializeValuesFromInvoice((int)invoice["ID"]);
            this.InitializeValuesFromStatement(statement);
            CurrentStatementValueInPaymentCurrency = GetDecimalValue(invoice["StatementPaymentValue"]);
            CurrentStatementVATInPaymentCurrency = GetDecimalValue(invoice["StatementPaymentVAT"]);
            CurrentStatementValueInContractCurrency = GetDecimalValue(invoice["StatementPaymentValuePC"]);
            CurrentStatementVATInContractCurrency = GetDecimalValue(invoice["StatementPaymentVATPC"]);
            // The invoice's stored allocation totals include this statement's share, so it is
            // subtracted to leave only the other statements.
            OtherStatementsSumInPaymentCurrency -= CurrentStatementValueInPaymentCurrency;
            OtherStatementsVATInPaymentCurrency -= CurrentStatementVATInPaymentCurrency;
            OtherStatementsSumInContractCurrency -= CurrentStatementValueInContractCurrency;
            OtherStatementsVATInContractCurrency -= CurrentStatementVATInContractCurrency;
            this.ReadOnly = readOnly;
        }

        private void SetDefaultValues()
        {
            CalculateDefaultCurrentStatementValueInPaymentCurrency();
            // Each derived amount is computed from the unrounded payment-currency value and
            // rounded once, so rounding errors do not compound.
            CurrentStatementVATInPaymentCurrency = Round(CurrentStatementValueInPaymentCurrency * VATCoefficient);
            CurrentStatementValueInContractCurrency = Round(CurrentStatementValueInPaymentCurrency * GetAdjustedCurrencyRateFor(PaymentCurrency));
            CurrentStatementVATInContractCurrency = Round(CurrentStatementValueInPaymentCurrency * VATCoefficient * GetAdjustedCurrencyRateFor(PaymentCurrency));
        }

        private void InitializeValuesFromInvoice(int invoiceId)
        {
            InvoiceId = invoiceId;
            // Loads the invoice record by ID; every invoice-side amount below is read from it.
            IDataItem invoice = App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(new object[] { InvoiceId });
            SetVATRate(invoice);
            InvoiceSumInInvoiceCurrency = GetDecimalValue(invoice["TotalWithVAT"]);
            InvoiceVATInInvoiceCurrency = GetDecimalValue(invoice["VAT"]);
            InvoiceSumInContractCurrency = GetDecimalValue(invoice["TotalWithVATPC"]);
            InvoiceVATInContractCurrency = GetDecimalValue(invoice["VATPC"]);
            // These are the invoice's totals already allocated to statements. The editing
            // constructor later takes this statement's share out of them.
            OtherStatementsSumInPaymentCurrency = GetDecimalValue(invoice["StatementPaymentValue"]);
            OtherStatementsVATInPaymentCurrency = GetDecimalValue(invoice["StatementPaymentVAT"]);
            OtherStatementsSumInContractCurrency = GetDecimalValue(invoice["StatementPaymentValuePC"]);
            OtherStatementsVATInContractCurrency = GetDecimalValue(invoice["StatementPaymentVATPC"]);
            CurrencyRate = GetDecimalValue(invoice["CurrencyRate"]);
            InvoicePaymentsSumInInvoiceCurrency = GetDecimalValue(invoice["PaymentValue"]);
            invoicePaymentState = GetInvoicePaymentState(invoice);
        }

        /// <summary>
        /// Compares the amount paid with the amount due, which is TotalWithVAT minus AdvanceValue.
        /// With a total of 1000, an advance of 200 and 500 paid, 800 is due and the result is
        /// PartiallyPaid. If 0 is due and 0 is paid, the result is NotPaid. A positive payment
        /// against 0 due gives OverPaid, and a negative payment against 0 due falls through to
        /// Unknown.
        /// </summary>
        private InvoicePaymentState GetInvoicePaymentState(IDataItem invoice)
        {
            decimal paymentValue = GetDecimalValue(invoice["PaymentValue"]);
            decimal totalSum = GetDecimalValue(invoice["TotalWithVAT"]);
            decimal advanceValue = GetDecimalValue(invoice["AdvanceValue"]);

            if ((paymentValue == (totalSum - advanceValue) && (totalSum - advanceValue) == 0) || ((paymentValue == 0) && (totalSum - advanceValue) != 0))
                return InvoicePaymentState.NotPaid;
            else if ((paymentValue < (totalSum - advanceValue)) && (totalSum - advanceValue != 0) && (paymentValue != 0))
                return InvoicePaymentState.PartiallyPaid;
            else if (paymentValue == (totalSum - advanceValue) && (totalSum - advanceValue) != 0)
                return InvoicePaymentState.FullyPaid;
            else if (paymentValue > (totalSum - advanceValue))
                return InvoicePaymentState.OverPaid;
            return InvoicePaymentState.Unknown;
        }

        private decimal GetDecimalValue(object value)
        {
            // Database nulls count as zero. Any other value must be a boxed decimal, because
            // unboxing to decimal throws InvalidCastException for other numeric types.
            if (value == DBNull.Value)
                return 0M;
            return (decimal)value;
        }

        private void InitializeValuesFromStatement(IDataItem statement)
        {
            this.PaymentCurrency = new Currency((string)statement["CurrencyCode"]);
            this.ContractCurrency = new Currency((string)statement["ProjectCurrencyCode"]);
            this.StatementId = (int)statement["ID"];
            // The rate is taken from the statement only when it is non-null; otherwise the
            // invoice's rate stays.
            if (statement["CurrencyRate"] != DBNull.Value)
                this.CurrencyRate = (decimal)statement["CurrencyRate"];
            this.statementTotalWithVAT = GetDecimalValue(statement["TotalWithVAT"]);
            this.statementPaymentsSumInPaymentCurrency = GetDecimalValue(statement["PaymentValue"]);
        }

        /// <summary>
        /// Proposes an amount limited to the range 0 to StatementRemainSum. For a partly paid
        /// invoice, the amount available is payments minus other statements' allocations. For a
        /// fully paid or overpaid invoice, it is the invoice total minus those allocations. For
        /// example, payments of 500, other allocations of 300 and 150 left on the statement give
        /// 150. An Unknown state matches no case, so the value stays at its default of zero.
        /// </summary>
        private void CalculateDefaultCurrentStatementValueInPaymentCurrency()
        {
            switch (invoicePaymentState)
            {
                case InvoicePaymentState.NotPaid:
                    this.CurrentStatementValueInPaymentCurrency = 0;
                    break;
                case InvoicePaymentState.PartiallyPaid:
                    if (InvoicePaymentsSumInInvoiceCurrency - OtherStatementsSumInPaymentCurrency <= 0)
                        this.CurrentStatementValueInPaymentCurrency = 0;
                    else if (InvoicePaymentsSumInInvoiceCurrency - OtherStatementsSumInPaymentCurrency <= StatementRemainSum)
                        this.CurrentStatementValueInPaymentCurrency = InvoicePaymentsSumInInvoiceCurrency - OtherStatementsSumInPaymentCurrency;
                    else
                        this.CurrentStatementValueInPaymentCurrency = StatementRemainSum;
                    break;
                case InvoicePaymentState.FullyPaid:
                case InvoicePaymentState.OverPaid:
                    if (InvoiceSumInInvoiceCurrency - OtherStatementsSumInPaymentCurrency <= 0)
                        this.CurrentStatementValueInPaymentCurrency = 0;
                    else if (InvoiceSumInInvoiceCurrency - OtherStatementsSumInPaymentCurrency <= StatementRemainSum)
                        this.CurrentStatementValueInPaymentCurrency = InvoiceSumInInvoiceCurrency - OtherStatementsSumInPaymentCurrency;
                    else
                        this.CurrentStatementValueInPaymentCurrency = StatementRemainSum;
                    break;
            }
        }

        protected decimal Round(decimal value)
        {
            // Math.Round with only a digit count uses banker's rounding, so 2.345 becomes 2.34 and
            // 2.355 becomes 2.36.
            return Math.Round(value, 2);
        }

        /// <summary>
        /// Entry point for user edits. Any ChangedValue outside the four handled members throws
        /// instead of being ignored.
        /// </summary>
        public void Recalculate(ChangedValue whatChanged, decimal newValue)
        {
            switch (whatChanged)
            {
                case ChangedValue.PaymentValueInPaymentCurrency:
                    this.RecalculateFromValueInPaymentCurrency(newValue);
                    break;
                case ChangedValue.PaymentVATInPaymentCurrency:
                    this.RecalculateFromVATInPaymentCurrency(newValue);
                    break;
                case ChangedValue.PaymentValueInContractCurrency:
                    this.RecalculateFromValueInContractCurrency(newValue);
                    break;
                case ChangedValue.PaymentVATInContractCurrency:
                    this.RecalculateFromVATInContractCurrency(newValue);
                    break;
                default:
                    throw new InvalidOperationException("Invalid ChangedValue");
            }
        }

        /// <summary>
        /// Value edits update the VAT and both contract-currency amounts, because each is derived
        /// from this value.
        /// </summary>
        protected void RecalculateFromValueInPaymentCurrency(decimal newValue)
        {
            this.CurrentStatementValueInPaymentCurrency = newValue;
            this.CurrentStatementVATInPaymentCurrency = Round(CurrentStatementValueInPaymentCurrency * VATCoefficient);
            this.CurrentStatementValueInContractCurrency = Round(CurrentStatementValueInPaymentCurrency * GetAdjustedCurrencyRateFor(PaymentCurrency));
            this.CurrentStatementVATInContractCurrency = Round(CurrentStatementValueInPaymentCurrency * VATCoefficient * GetAdjustedCurrencyRateFor(PaymentCurrency));
        }

        /// <summary>
        /// Only this field changes. The value and the contract-currency amounts keep their earlier
        /// results.
        /// </summary>
        protected void RecalculateFromVATInPaymentCurrency(decimal newValue)
        {
            this.CurrentStatementVATInPaymentCurrency = newValue;
        }

        protected void RecalculateFromValueInContractCurrency(decimal newValue)
        {
            this.CurrentStatementValueInContractCurrency = newValue;
            this.CurrentStatementVATInContractCurrency = Round(CurrentStatementValueInContractCurrency * VATCoefficient);
            // Converts with the contract currency's adjusted rate, which is the mirror of the
            // payment-to-contract conversion.
            this.CurrentStatementValueInPaymentCurrency = Round(CurrentStatementValueInContractCurrency * GetAdjustedCurrencyRateFor(ContractCurrency));
            this.CurrentStatementVATInPaymentCurrency = Round(CurrentStatementValueInContractCurrency * VATCoefficient * GetAdjustedCurrencyRateFor(ContractCurrency));
        }

        protected void RecalculateFromVATInContractCurrency(decimal newValue)
        {
            this.CurrentStatementVATInContractCurrency = newValue;
        }

        /// <summary>
        /// Multiplying by the result converts away from the given currency. For the national
        /// currency it divides by the rate: with a rate of 25, 1000 national becomes 40. For any
        /// other currency it multiplies: 40 becomes 1000. A zero CurrencyRate makes the national
        /// branch throw DivideByZeroException.
        /// </summary>
        protected decimal GetAdjustedCurrencyRateFor(Currency currency)
        {
            if (currency == this.nationalCurrency)
                return (1M / CurrencyRate);
            else
                return CurrencyRate;
        }

        /// <summary>
        /// If the invoice or its project is not found, vatRate keeps the global rate set in the
        /// private constructor. A project with ApplyVAT false sets the rate to 0, so every VAT
        /// amount becomes 0.
        /// </summary>
        protected void SetVATRate(IDataItem invoice)
        {
            Guid projectClassID = App.DocumentManager.GetClassGuid("Pjm5.Project");
            if (invoice != null)
            {
                object projectID = invoice["ProjectID"];
                IDataItem project = App.DocumentManager.Documents[projectClassID].GetByID(new object[] { projectID });
                if (project != null)
                {
                    // The cast throws if ApplyVAT is null in the project record.
                    bool applyVat = (bool)project["ApplyVAT"];
                    vatRate = applyVat ? GlobalSettings.VATRate : 0.0M;
                }
            }
        }
    }
}
