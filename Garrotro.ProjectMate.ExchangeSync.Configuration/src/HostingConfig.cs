/*
 * Adds hosting settings to the base Config: three plain appSettings values plus an RSA key read
 * from the authentication configuration section.
 */
using System.Configuration;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public class HostingConfig : Config, IHostingConfig
    {
        public string AuthorizationServiceBaseAddress
        {
            get { return ConfigurationManager.AppSettings["AuthorizationServiceBaseAddress"]; }
        }

        public string AuthenticationKey
        {
            // GetSection returns null when the authentication section is absent, so this throws
            // NullReferenceException before PublicKey is read.
            get { return ((AuthenticationConfigurationSection)ConfigurationManager.GetSection("authentication")).PublicKey.RsaKeyValue; }
        }

        public string DataCenterUrl
        {
            get { return ConfigurationManager.AppSettings["DataCenterUrl"]; }
        }

        public string ConnectionStringTemplate
        {
            get { return ConfigurationManager.AppSettings["ConnectionStringTemplate"]; }
        }
    }
}
