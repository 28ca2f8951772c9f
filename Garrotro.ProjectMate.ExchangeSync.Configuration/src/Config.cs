/*
 * Reads logging, telemetry and throttling settings from appSettings on every property access, and
 * this class caches nothing. The logger config file name is resolved against the directory that
 * holds the executing assembly.
 */
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public class Config : IConfig
    {
        public string AppInsightsInstrumentationKey
        {
            get { return ConfigurationManager.AppSettings["AppInsightsInstrumentationKey"]; }
        }

        string ExchangeSyncLoggerConfigFileName
        {
            get { return ConfigurationManager.AppSettings["loggingConfigFile"]; }
        }
        public string ExchangeSyncLoggerName
        {
            get { return ConfigurationManager.AppSettings["loggerName"]; }
        }

        public string ExchangeSyncSysLoggerName
        {
            get { return ConfigurationManager.AppSettings["sysLoggerName"]; }
        }

        public int ExceptionThrottleLimit
        {
            // int.Parse throws if the key is missing (null) or is not a whole number; for example
            // "10" gives 10.
            get { return int.Parse(ConfigurationManager.AppSettings["exceptionThrottleLimit"]); }
        }

        public string ExchangeSyncLoggerConfigFileFullPath
        {
            get { return BuildLoggerConfigFilePath(ExchangeSyncLoggerConfigFileName); }
        }

        string BuildLoggerConfigFilePath(string fileName)
        {
            // A bare name such as log.config is joined onto the assembly's directory; a rooted
            // fileName replaces that directory, and a null name throws.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
        }
    }
}
