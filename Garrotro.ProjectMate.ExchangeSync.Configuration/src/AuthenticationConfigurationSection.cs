/*
 * Exposes the section's public-key child element, from which HostingConfig.AuthenticationKey reads
 * the RSA key text.
 */
using System.Configuration;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public class AuthenticationConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("public-key")]
        public PublicKeyConfigurationElement PublicKey
        {
            get { return (PublicKeyConfigurationElement)this["public-key"]; }
        }
    }
}
