using System;
using System.Threading;
using Garrotro.Adf;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using Garrotro.ProjectMate.ExchangeSync.Logging;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A sync job: a pass over the users of its database every SyncInterval seconds (counted from the end of the last
    /// pass); for each user the court hearings are synced and the user's sync report is mailed.
    /// </summary>
    public class SyncJob : ISyncJob
    {
        private readonly CourtMeetingSyncStep courtMeetingSyncStep;
        private readonly Timer timer;
        private volatile bool stopped;

        public SyncJob(ISyncJobConfigurationElement configuration, ExternalExceptionLogger externalExceptionLogger, IConfig config,
            IDateTimeService dateTimeService)
        {
            Configuration = configuration;
            Logger = new SyncJobServiceLogger(this, externalExceptionLogger, config);
            PjmAdapter = new ProjectMateDataAdapter(this);
            MseAdapter = new ExchangeDataAdapter(this);
            courtMeetingSyncStep = new CourtMeetingSyncStep(dateTimeService) { Job = this };
            timer = new Timer(state =>
            {
                if (stopped)
                    return;
                Run();
                if (!stopped)
                    timer.Change(Configuration.SyncInterval * 1000L, Timeout.Infinite);
            });
        }

        public ISyncJobConfigurationElement Configuration { get; }

        public IExchangeSyncLogger Logger { get; }

        public User CurrentUser { get; private set; }

        public IServiceParameters ServiceParameters { get; private set; }

        public IProjectMateDataAdapter PjmAdapter { get; }

        public IExchangeDataAdapter MseAdapter { get; }

        public event EventHandler CurrentUserChanged;

        public void Start()
        {
            timer.Change(0, Timeout.Infinite);
        }

        public void Stop()
        {
            stopped = true;
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// One pass. A user's failure is logged in the user's report and the pass goes on with the next user.
        /// </summary>
        public void Run()
        {
            try
            {
                PjmAdapter.ValidateConnection();
                ServiceParameters = PjmAdapter.GetParameters();
                MseAdapter.SetTimeZone(ServiceParameters.TimeZone);

                foreach (User user in PjmAdapter.GetUsers())
                {
                    SetCurrentUser(user);
                    try
                    {
                        if (courtMeetingSyncStep.SyncMode != SynchronizationMode.None)
                            courtMeetingSyncStep.Run();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                    }

                    try
                    {
                        MseAdapter.SendSyncLog(user);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogSysError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSysError(ex);
            }
            finally
            {
                SetCurrentUser(null);
            }
        }

        private void SetCurrentUser(User user)
        {
            CurrentUser = user;
            if (CurrentUserChanged != null)
                CurrentUserChanged(this, EventArgs.Empty);
        }
    }
}
