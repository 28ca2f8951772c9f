/*
 * Service-wide logger that builds the shared base from configuration with extended logging always
 * turned on.
 */
using Garrotro.ProjectMate.ExchangeSync.Configuration;


namespace Garrotro.ProjectMate.ExchangeSync.Logging
{
    public class ServiceLogger : ServiceLoggerBase
    {
        public ServiceLogger(ExternalExceptionLogger externalExceptionLogger, IConfig config) 
            : base(externalExceptionLogger, config, true) { }
    }
}
