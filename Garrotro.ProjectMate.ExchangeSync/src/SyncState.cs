namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// Where the last sync of an object type stopped: the Exchange folder's sync state and the ProjectMate row version.
    /// </summary>
    public class SyncState
    {
        public string MseSyncState { get; set; }
        public long PjmSyncState { get; set; }
    }
}
