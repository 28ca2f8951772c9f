using System;
using Garrotro.Adf.Logging;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The log of the service or of a job: log entries, and system entries of a class and method.
    /// </summary>
    public interface IExchangeSyncLogger : ILogger
    {
        void SysInfo(string sourceType, string sourceMethod, string message);
        void SysWarning(string sourceType, string sourceMethod, string message);
        void SysError(string sourceType, string sourceMethod, string message);
        void SysError(string sourceType, string sourceMethod, Exception ex);
        void ExtendedLogMessage(string message, params object[] args);
        void LogError(Exception ex);
        void LogSysError(Exception ex);
    }
}
