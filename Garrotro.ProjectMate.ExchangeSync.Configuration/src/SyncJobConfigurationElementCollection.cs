using System.Configuration;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    /// <summary>
    /// The "add" elements of the "jobs" collection, keyed by job name.
    /// </summary>
    public class SyncJobConfigurationElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new SyncJobConfigurationElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((SyncJobConfigurationElement)element).Name;
        }
    }
}
