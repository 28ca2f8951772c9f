/*
 * Extends IConfig with hosting settings, which HostingConfig supplies from appSettings and the
 * authentication section.
 */
namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public interface IHostingConfig : IConfig
    {
        string AuthorizationServiceBaseAddress { get; }
        string AuthenticationKey { get; }
        string DataCenterUrl { get; }
        string ConnectionStringTemplate { get; }
    }
}
