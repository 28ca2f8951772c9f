/*
 * Sends log text either to an assigned EventLog or to the console, filtered by the configured
 * LogLevel. Lower levels are more severe, and a text is written only when
 * Settings.Default.LogLevel is at least its level. For example, a setting of 1 keeps warnings and
 * errors and drops messages.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;
using Garrotro.ProjectMate.Exchange.Properties;

namespace ExchangeApp.EWS
{
    public static class LogEWS
    {
        public const int LogLevelMessage = 2;
        public const int LogLevelWarning = 1;
        public const int LogLevelError = 0;

        private static EventLog eventLog;

        public static EventLog EventLog
        {
            get { return eventLog; }
            set { eventLog = value; }
        }

        public static void LogMessage(string text, params object[] args)
        {
            LogEvent(LogLevelMessage, text, args);
        }

        public static void LogWarning(string text, params object[] args)
        {
            LogEvent(LogLevelWarning, text, args);
        }

        /// <summary>
        /// With an EventLog set, errors skip the level check and are written with only ex.Message
        /// as Error entries. Without one they go to the console with the full ex.ToString(). The
        /// "{0}" pattern keeps braces in exception text from being parsed by string.Format.
        /// </summary>
        public static void LogError(Exception ex)
        {
            if (EventLog != null)
                EventLog.WriteEntry(ex.Message, EventLogEntryType.Error);
            else
                LogEvent(LogLevelError, "{0}", ex.ToString());
        }

        public static void LogEvent(int level, string text, params object[] args)
        {
            string message = string.Format(text, args);
            if (Settings.Default.LogLevel >= level)
            {
                // Every entry that passes the filter is written with the Information type,
                // whatever its level.
                if (EventLog != null)
                    EventLog.WriteEntry(message, EventLogEntryType.Information);
                else
                    Console.WriteLine("{0}: {1}", DateTime.Now, message);
            }
        }
    }
}
