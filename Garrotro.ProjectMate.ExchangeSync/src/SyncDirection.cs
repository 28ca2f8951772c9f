namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// Which side of a linked pair changed since its last sync; Merge: both.
    /// </summary>
    public enum SyncDirection
    {
        None,
        ExchangeToProjectMate,
        ProjectMateToExchange,
        Merge
    }
}
