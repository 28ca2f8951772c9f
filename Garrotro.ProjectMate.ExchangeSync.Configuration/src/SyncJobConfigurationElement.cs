using System;
using System.Configuration;
using System.Net;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    /// <summary>
    /// One sync job of the configuration file; SyncInterval is in seconds, as for hosted jobs.
    /// </summary>
    public class SyncJobConfigurationElement : ConfigurationElement, ISyncJobConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("syncInterval", IsRequired = true)]
        public int SyncInterval
        {
            get { return (int)this["syncInterval"]; }
            set { this["syncInterval"] = value; }
        }

        [ConfigurationProperty("connectionString", IsRequired = true)]
        public string ConnectionString
        {
            get { return (string)this["connectionString"]; }
            set { this["connectionString"] = value; }
        }

        [ConfigurationProperty("logMailbox")]
        public string LogMailbox
        {
            get { return (string)this["logMailbox"]; }
            set { this["logMailbox"] = value; }
        }

        [ConfigurationProperty("adminMailbox")]
        public string AdminMailbox
        {
            get { return (string)this["adminMailbox"]; }
            set { this["adminMailbox"] = value; }
        }

        [ConfigurationProperty("logLife")]
        public int LogLife
        {
            get { return (int)this["logLife"]; }
            set { this["logLife"] = value; }
        }

        [ConfigurationProperty("exchangeWebServiceUri", IsRequired = true)]
        public string ExchangeWebServiceUri
        {
            get { return (string)this["exchangeWebServiceUri"]; }
            set { this["exchangeWebServiceUri"] = value; }
        }

        [ConfigurationProperty("exchangeVersion", IsRequired = true)]
        public string ExchangeVersion
        {
            get { return (string)this["exchangeVersion"]; }
            set { this["exchangeVersion"] = value; }
        }

        [ConfigurationProperty("userName")]
        public string UserName
        {
            get { return (string)this["userName"]; }
            set { this["userName"] = value; }
        }

        [ConfigurationProperty("password")]
        public string Password
        {
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

        [ConfigurationProperty("domain")]
        public string Domain
        {
            get { return (string)this["domain"]; }
            set { this["domain"] = value; }
        }

        [ConfigurationProperty("extendedLoggingEnabled")]
        public bool ExtendedLoggingEnabled
        {
            get { return (bool)this["extendedLoggingEnabled"]; }
            set { this["extendedLoggingEnabled"] = value; }
        }

        public Uri GetExchangeWebServiceUri()
        {
            return new Uri(ExchangeWebServiceUri);
        }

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
    }
}
