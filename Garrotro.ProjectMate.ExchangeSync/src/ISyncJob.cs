/*
 * Bundles what one synchronization job exposes: its configuration, logger, service parameters,
 * both data adapters, the user currently being processed, and an event for changes of CurrentUser.
 */
using System;
using Garrotro.ProjectMate.ExchangeSync.Configuration;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public interface ISyncJob
    {
        ISyncJobConfigurationElement Configuration { get; }

        IExchangeSyncLogger Logger { get; }

        User CurrentUser { get; }

        IServiceParameters ServiceParameters { get; }

        IProjectMateDataAdapter PjmAdapter { get; }

        IExchangeDataAdapter MseAdapter { get; }

        event EventHandler CurrentUserChanged;
    }
}
