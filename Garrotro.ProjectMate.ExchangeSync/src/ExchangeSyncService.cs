using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using Garrotro.ProjectMate.ExchangeSync.Hosting;
using Garrotro.ProjectMate.ExchangeSync.Hosting.Dto;
using Garrotro.ProjectMate.ExchangeSync.Logging;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// ProjectMate Exchange Sync Service (pjm2mse): a SyncJob for each job of the "syncService" section, or, when the
    /// section has none, for each job the authorization service hands out. Started with /console it runs in the
    /// console until the process ends.
    /// </summary>
    public class ExchangeSyncService : ServiceBase
    {
        private const string CurrentClassName = "ExchangeSyncService";

        private readonly List<SyncJob> jobs = new List<SyncJob>();

        public ExchangeSyncService()
        {
            ServiceName = "pjm2mse";
        }

        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/console")
            {
                new ExchangeSyncService().OnStart(args);
                Thread.Sleep(Timeout.Infinite);
            }
            else
                ServiceBase.Run(new ExchangeSyncService());
        }

        protected override void OnStart(string[] args)
        {
            var config = new HostingConfig();
            var dateTimeService = new DateTimeService();
            var externalExceptionLogger = new ExternalExceptionLogger(
                new List<IExceptionLoggerTarget> { new ApplicationInsightsLoggerTarget(config), new ExceptionlessLoggerTarget() },
                dateTimeService, config.ExceptionThrottleLimit);
            var logger = new ServiceLogger(externalExceptionLogger, config);
            externalExceptionLogger.SetLogger(logger);

            try
            {
                foreach (ISyncJobConfigurationElement configuration in GetJobConfigurations(config, logger))
                {
                    var job = new SyncJob(configuration, externalExceptionLogger, config, dateTimeService);
                    jobs.Add(job);
                    job.Start();
                    logger.SysInfo(CurrentClassName, "OnStart", "Запущено задание синхронизации " + configuration.Name);
                }
            }
            catch (Exception ex)
            {
                logger.LogSysError(ex);
            }
            Console.WriteLine("pjm2mse: {0} sync job(s), logs in {1}", jobs.Count, Path.GetDirectoryName(config.ExchangeSyncLoggerConfigFileFullPath));
        }

        protected override void OnStop()
        {
            foreach (SyncJob job in jobs)
                job.Stop();
        }

        private static IEnumerable<ISyncJobConfigurationElement> GetJobConfigurations(IHostingConfig config, IExchangeSyncLogger logger)
        {
            var section = (SyncServiceConfigurationSection)ConfigurationManager.GetSection("syncService");
            if (section.Jobs.Count > 0)
                return section.Jobs.Cast<ISyncJobConfigurationElement>().ToList();

            var authorizationService = new AuthorizationService(config, new AuthorizationServiceUri(config), new RsaEncryptionService(config), logger);
            List<ExchangeSyncJobDto> hostedJobs = authorizationService.GetSyncJobs().GetAwaiter().GetResult() ?? new List<ExchangeSyncJobDto>();
            return hostedJobs.Select(job => new HostingSyncJobConfiguration(job, config)).ToList();
        }
    }
}
