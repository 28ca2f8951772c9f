using System;
using Garrotro.Adf.Logging;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// One kind of item that a job syncs for its current user.
    /// </summary>
    public abstract class SyncStep
    {
        internal ISyncJob Job { get; set; }

        protected User CurrentUser
        {
            get { return Job.CurrentUser; }
        }

        protected IServiceParameters ServiceParameters
        {
            get { return Job.ServiceParameters; }
        }

        protected IProjectMateDataAdapter PjmAdapter
        {
            get { return Job.PjmAdapter; }
        }

        protected IExchangeDataAdapter MseAdapter
        {
            get { return Job.MseAdapter; }
        }

        protected IExchangeSyncLogger Logger
        {
            get { return Job.Logger; }
        }

        /// <summary>
        /// None: the step does not run.
        /// </summary>
        public abstract SynchronizationMode SyncMode { get; }

        public abstract void Run();

        protected void LogMessage(LogLevel level, string format, params object[] args)
        {
            Logger.LogMessage(level, format, args);
        }

        protected void ExtendedLogMessage(string format, params object[] args)
        {
            Logger.ExtendedLogMessage(format, args);
        }

        protected void LogError(Exception ex)
        {
            Logger.LogError(ex);
        }

        protected void LogSysError(Exception ex)
        {
            Logger.LogSysError(ex);
        }
    }
}
