/*
 * Extends the library logger so that error entries also reach an external exception sink. Each of
 * the three error overrides first writes through the base logger and then hands the same exception
 * to the external logger. The log file path and the logger names come from configuration.
 */
using System;
using Garrotro.Adf.Logging;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;


namespace Garrotro.ProjectMate.ExchangeSync.Logging
{
    public class ServiceLoggerBase : LoggerBase, IExchangeSyncLogger
    {
        readonly ExternalExceptionLogger externalExceptionLogger;

        /// <summary>
        /// Protected, so only subclasses decide whether extended entries are written.
        /// </summary>
        protected ServiceLoggerBase(ExternalExceptionLogger externalExceptionLogger, IConfig config, bool extendedLoggingEnabled) 
            : base(
                extendedLoggingEnabled, 
                config.ExchangeSyncLoggerConfigFileFullPath, 
                config.ExchangeSyncLoggerName, 
                config.ExchangeSyncSysLoggerName)
        {
            this.externalExceptionLogger = externalExceptionLogger;
        }

        public override void SysError(string sourceType, string sourceMethod, Exception ex)
        {
            base.SysError(sourceType, sourceMethod, ex);

            externalExceptionLogger.Send(ex);
        }

        public override void LogError(Exception ex)
        {
            base.LogError(ex);
            externalExceptionLogger.Send(ex);
        }

        public override void LogSysError(Exception ex)
        {
            base.LogSysError(ex);
            externalExceptionLogger.Send(ex);
        }
    }
}
