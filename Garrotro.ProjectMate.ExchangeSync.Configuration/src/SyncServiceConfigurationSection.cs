/*
 * Exposes the section's jobs child element, cast to SyncJobConfigurationElementCollection whenever
 * it is read.
 */
using System.Configuration;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public class SyncServiceConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("jobs")]
        public SyncJobConfigurationElementCollection Jobs
        {
            get { return (SyncJobConfigurationElementCollection)this["jobs"]; }
        }
    }
}
