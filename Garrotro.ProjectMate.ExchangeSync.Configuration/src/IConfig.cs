/*
 * Contract for general service settings; Config implements it from appSettings and IHostingConfig
 * extends it.
 */
namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public interface IConfig
    {
        string AppInsightsInstrumentationKey { get; }
        string ExchangeSyncLoggerName { get; }
        string ExchangeSyncSysLoggerName { get; }
        int ExceptionThrottleLimit { get; }
        string ExchangeSyncLoggerConfigFileFullPath { get; }
    }
}
