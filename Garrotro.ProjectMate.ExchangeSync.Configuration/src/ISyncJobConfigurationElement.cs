/*
 * Describes one sync job's read-write settings: name, interval, connection string, mailboxes, log
 * life, Exchange endpoint and version, credentials and logging flag. Two methods return the
 * endpoint as a Uri and the credentials as a NetworkCredential.
 */
using System;
using System.Net;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public interface ISyncJobConfigurationElement
    {
        string Name { get; set; }
        int SyncInterval { get; set; }
        string ConnectionString { get; set; }
        string LogMailbox { get; set; }
        string AdminMailbox { get; set; }
        int LogLife { get; set; }

        string ExchangeWebServiceUri { get; set; }
        string ExchangeVersion { get; set; }

        string UserName { get; set; }
        string Password { get; set; }
        string Domain { get; set; }

        bool ExtendedLoggingEnabled { get; set; }

        Uri GetExchangeWebServiceUri();
        NetworkCredential GetNetworkCredential();
    }
}
