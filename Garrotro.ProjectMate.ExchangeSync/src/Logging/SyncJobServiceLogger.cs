/*
 * Logger for one sync job that mirrors each entry into the action record of the user the job is
 * currently processing. Every override first writes through the base logger and then calls
 * AddEntryToActions with a level: Info for the plain, extended and system info variants, Warning
 * for warnings and Error for errors. The record counts errors and warnings as they arrive, so the
 * counts depend on which user is current at the time of each call.
 */
using Garrotro.Adf.Logging;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using System;

namespace Garrotro.ProjectMate.ExchangeSync.Logging
{
    public class SyncJobServiceLogger : ServiceLoggerBase
    {
        private readonly SyncJob syncJob;

        /// <summary>
        /// Extended logging follows the job's own configuration, so syncJob and its Configuration
        /// must be non-null when this is constructed.
        /// </summary>
        public SyncJobServiceLogger(SyncJob syncJob, ExternalExceptionLogger externalExceptionLogger, IConfig config) 
            : base(externalExceptionLogger, config, syncJob.Configuration.ExtendedLoggingEnabled)
        {
            this.syncJob = syncJob;
        }

        /// <summary>
        /// Entries are silently dropped when no user is current or that user has no action record.
        /// Otherwise an Error raises SyncErrors by one, a Warning raises SyncWarnings by one, and
        /// the message is then passed on whatever its level.
        /// </summary>
        private void AddEntryToActions(LogLevel level, string message)
        {
            if (syncJob.CurrentUser != null)
            {
                if (syncJob.CurrentUser.Actions != null)
                {
                    if (level == LogLevel.Error)
                    {
                        syncJob.CurrentUser.Actions.SyncErrors++;
                    }

                    if (level == LogLevel.Warning)
                    {
                        syncJob.CurrentUser.Actions.SyncWarnings++;
                    }

                    syncJob.CurrentUser.Actions.LogMessage(level, message);
                }
            }
        }

        public override void Info(string sourceType, string sourceMethod, string message)
        {
            base.Info(sourceType, sourceMethod, message);
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void InfoExtended(string sourceType, string sourceMethod, string message)
        {
            base.InfoExtended(sourceType, sourceMethod, message);
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void Warning(string sourceType, string sourceMethod, string message)
        {
            base.Warning(sourceType, sourceMethod, message);
            AddEntryToActions(LogLevel.Warning, message);
        }

        public override void WarningExtended(string sourceType, string sourceMethod, string message)
        {
            base.WarningExtended(sourceType, sourceMethod, message);
            AddEntryToActions(LogLevel.Warning, message);
        }

        public override void Error(Exception ex, string sourceType, string sourceMethod)
        {
            base.Error(ex, sourceType, sourceMethod);
            // Only the exception message goes to the user's record, not the source type, the
            // method or the stack trace.
            AddEntryToActions(LogLevel.Error, string.Format("{0}", ex.Message));
        }

        public override void SysInfo(string sourceType, string sourceMethod, string message)
        {
            base.SysInfo(sourceType, sourceMethod, message);
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void LogMessage(string message)
        {
            base.LogMessage(message);
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void LogMessage(LogLevel level, string message)
        {
            base.LogMessage(level, message);
            AddEntryToActions(level, message);
        }

        public override void LogMessage(LogLevel level, string format, params object[] args)
        {
            base.LogMessage(level, format, args);
            // The record gets the text already formatted with args, and string.Format throws
            // FormatException when the placeholders and arguments don't match.
            AddEntryToActions(level, string.Format(format, args));
        }

        public override void LogMessageWithLinesAfter(string message, int linesAfter)
        {
            base.LogMessageWithLinesAfter(message, linesAfter);
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void ExtendedLogMessage(string message)
        {
            base.ExtendedLogMessage(message);
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void ExtendedLogMessage(string message, params object[] args)
        {
            base.ExtendedLogMessage(message, args);
            // Unlike the formatted LogMessage overload, this one passes the record the message
            // without args substituted.
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void ExtendedLogMessageWithLinesAfter(string message, int linesAfter)
        {
            base.ExtendedLogMessageWithLinesAfter(message, linesAfter);
            AddEntryToActions(LogLevel.Info, message);
        }

        public override void LogError(Exception ex, string additionalMessage)
        {
            base.LogError(ex, additionalMessage);
            // For example, additionalMessage "Sync failed" with an exception message "Timeout" is
            // stored as "Sync failed", a newline and then "Timeout", and it counts as one error.
            AddEntryToActions(LogLevel.Error, string.Format("{0}\n{1}", additionalMessage, ex.Message));
        }
    }
}
