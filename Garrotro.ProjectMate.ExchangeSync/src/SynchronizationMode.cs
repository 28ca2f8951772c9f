namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// Ordered from the most restrictive: a lower value syncs less.
    /// </summary>
    public enum SynchronizationMode
    {
        None,
        FromProjectMateToExchange,
        FromExchangeToProjectMate
    }
}
