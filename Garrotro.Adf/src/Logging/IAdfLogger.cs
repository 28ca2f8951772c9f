namespace Garrotro.Adf.Logging
{
    /// <summary>
    /// Интерфейс системы журналирования ADF.
    /// </summary>
    public interface IAdfLogger : ILogger
    {
        /// <summary>
        /// Вывести лог сообщений, связанных с размерами данных.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        void LogDataSizeMessage(string message);

        /// <summary>
        /// Выводит информацию о текущем процессе.
        /// </summary>
        /// <param name="processInfo">Данные о процессе.</param>
        /// <param name="logFileExists">Существует ли файл логов.</param>
        /// <param name="productName">Имя продукта, который является хозяином данных логов.</param>
        void LogApplicationInfo(string processInfo, bool logFileExists, string productName);

        /// <summary>
        /// Значение параметра LogOnlyStoredProcedures.
        /// </summary>
        bool LogOnlyStoredProcedures
        {
            // When this is true, implementations are expected to write only the stored procedure
            // entries to the log.
            get;
        }
    }
}
