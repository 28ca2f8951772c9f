/*
 * Shape of one job in the sync-jobs JSON reply. HostingSyncJobConfiguration copies the Exchange
 * fields directly and formats the four Pjm fields into a database connection string.
 */
namespace Garrotro.ProjectMate.ExchangeSync.Hosting.Dto
{
    public class ExchangeSyncJobDto
    {
        public string Name { get; set; }
        public string ExchangeServerUrl { get; set; }
        public string ExchangeVersion { get; set; }
        public string ExchangeUser { get; set; }
        public string ExchangeDomain { get; set; }
        public string ExchangePassword { get; set; }
        public string PjmSqlServer { get; set; }
        public string PjmDatabase { get; set; }
        public string PjmUser { get; set; }
        public string PjmPassword { get; set; }
        /// <summary>
        /// Copied unchanged into HostingSyncJobConfiguration.SyncInterval.
        /// </summary>
        public int SyncIntervalSeconds { get; set; }
        public bool ExtendedLogging { get; set; }
    }
}
