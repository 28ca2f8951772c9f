namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Says which payment figure changed: the net amount or the VAT, each in the payment or the
    /// contract currency, or the rate between the two currencies. Members number 0 to 4 in the
    /// order listed.
    /// </summary>
    public enum ChangedValue
    {
        /// <summary>
        /// Платёж без НДС в валюте платежа
        /// </summary>
        PaymentValueInPaymentCurrency,
        /// <summary>
        /// НДС платежа в валюте платежа
        /// </summary>
        PaymentVATInPaymentCurrency,
        /// <summary>
        /// Платёж без НДС в валюте договора
        /// </summary>
        PaymentValueInContractCurrency,
        /// <summary>
        /// НДС платежа в валюте договора
        /// </summary>
        PaymentVATInContractCurrency,
        /// <summary>
        /// Курс валюты платежа к валюте договора
        /// </summary>
        ContractToPaymentCurrencyRate
    }

    /// <summary>
    /// Состояние оплаты счёта
    /// </summary>
    public enum InvoicePaymentState
    {
        /// <summary>
        /// Неоплачен
        /// </summary>
        NotPaid = 0, 
        /// <summary>
        /// Частично оплачен
        /// </summary>
        PartiallyPaid = 1,
        /// <summary>
        /// Полностью оплачен
        /// </summary>
        FullyPaid = 2,
        /// <summary>
        /// Оплачен с переплатой
        /// </summary>
        OverPaid = 3,
        /// <summary>
        /// Не определено
        /// </summary>
        Unknown = 4
    }
}
