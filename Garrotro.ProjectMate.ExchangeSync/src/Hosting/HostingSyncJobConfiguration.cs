/*
 * Turns one job received from the authorization service into the ISyncJobConfigurationElement
 * shape the rest of the sync code uses. The constructor copies the Exchange address, version,
 * user, password, domain and logging flag. It builds the database connection string by filling the
 * configured template with the job's server, database, user and password. LogMailbox, AdminMailbox
 * and LogLife are not set by the constructor, so they keep their defaults of null, null and 0
 * unless assigned later.
 */
using System;
using System.Net;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using Garrotro.ProjectMate.ExchangeSync.Hosting.Dto;

namespace Garrotro.ProjectMate.ExchangeSync.Hosting
{
    public class HostingSyncJobConfiguration : ISyncJobConfigurationElement
    {
        public HostingSyncJobConfiguration(ExchangeSyncJobDto jobInfo, IHostingConfig config)
        {
            Name = jobInfo.Name;
            SyncInterval = jobInfo.SyncIntervalSeconds;
            ConnectionString = BuildConnectionString(jobInfo, config);
            ExchangeWebServiceUri = jobInfo.ExchangeServerUrl;
            ExchangeVersion = jobInfo.ExchangeVersion;
            UserName = jobInfo.ExchangeUser;
            Password = jobInfo.ExchangePassword;
            Domain = jobInfo.ExchangeDomain;
            ExtendedLoggingEnabled = jobInfo.ExtendedLogging;
        }

        public string Name { get; set; }
        public int SyncInterval { get; set; }
        public string ConnectionString { get; set; }
        public string LogMailbox { get; set; }
        public string AdminMailbox { get; set; }
        public int LogLife { get; set; }
        public string ExchangeWebServiceUri { get; set; }
        public string ExchangeVersion { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
        public bool ExtendedLoggingEnabled { get; set; }

        /// <summary>
        /// Throws ArgumentNullException when the URL is null and UriFormatException when it is not
        /// a valid absolute URI.
        /// </summary>
        public Uri GetExchangeWebServiceUri()
        {
            return new Uri(ExchangeWebServiceUri);
        }

        /// <summary>
        /// Returns null for a null or whitespace user name, so callers must handle having no
        /// credential. A non-empty Domain selects the three-argument form; otherwise the credential
        /// has no domain.
        /// </summary>
        public NetworkCredential GetNetworkCredential()
        {
            if (string.IsNullOrWhiteSpace(UserName))
            {
                return null;
            }
            
            if (!string.IsNullOrEmpty(Domain))
                return new NetworkCredential(UserName, Password, Domain);

            return new NetworkCredential(UserName, Password);
        }

        /// <summary>
        /// The template's placeholders {0} to {3} take server, database, user and password in that
        /// order. For example, "Server={0};Database={1};User Id={2};Password={3}" with sql1, pjm,
        /// u, p gives "Server=sql1;Database=pjm;User Id=u;Password=p". Any index above 3 throws
        /// FormatException.
        /// </summary>
        private string BuildConnectionString(ExchangeSyncJobDto jobInfo, IHostingConfig config)
        {
            return string.Format(
                config.ConnectionStringTemplate,
                jobInfo.PjmSqlServer,
                jobInfo.PjmDatabase,
                jobInfo.PjmUser,
                jobInfo.PjmPassword);
        }
    }
}
