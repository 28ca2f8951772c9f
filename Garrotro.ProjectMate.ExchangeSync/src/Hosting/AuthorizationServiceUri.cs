/*
 * Builds the authorization service's two endpoint URLs from the configured base address. The Uri
 * constructor throws when the class is constructed if that address is null or not absolute.
 */
using System;
using Garrotro.ProjectMate.ExchangeSync.Configuration;

namespace Garrotro.ProjectMate.ExchangeSync.Hosting
{
    public class AuthorizationServiceUri
    {
        private readonly Uri serviceBaseAddress;

        public AuthorizationServiceUri(IHostingConfig config)
        {
            serviceBaseAddress = new Uri(config.AuthorizationServiceBaseAddress);
        }

        private string NormalizedServiceUri => serviceBaseAddress.AbsoluteUri.TrimEnd('/');
       
        public string Authorization => $"{NormalizedServiceUri}/api/account/token";
        
        public string SyncJobs => $"{NormalizedServiceUri}/api/v1/exchangesync/syncjobs";
    }
}
