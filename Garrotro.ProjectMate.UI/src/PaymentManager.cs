namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Точка, к которой привязывается валюта платежа
    /// </summary>
    public enum PaymentCurrencyPoint
    {
        /// <summary>
        /// На дату платежа
        /// </summary>
        OnPaymentDate,

        /// <summary>
        /// На дату счета
        /// </summary>
        OnInvoiceDate
    }

    /// <summary>
    /// Тип платежа
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// Платежное поручение
        /// </summary>
        PaymentOrder = 1,

        /// <summary>
        /// Чек
        /// </summary>
        Check = 2
    }
}
