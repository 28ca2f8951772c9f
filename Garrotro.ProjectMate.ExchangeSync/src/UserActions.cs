using System;
using System.Text;
using Garrotro.Adf.Logging;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The sync report of a user: what the job logged while the user was current, and the counts of errors and warnings.
    /// </summary>
    public class UserActions
    {
        private readonly StringBuilder log = new StringBuilder();

        public DateTime? SyncCompleteTime { get; set; }
        public int SyncErrors { get; set; }
        public int SyncWarnings { get; set; }

        public string Log
        {
            get { return log.ToString(); }
        }

        public void LogMessage(LogLevel level, string message)
        {
            log.AppendFormat("{0:HH:mm:ss} {1}: {2}\n", DateTime.Now, level, message);
        }
    }
}
