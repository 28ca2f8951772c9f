using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The link of a ProjectMate item (Id) to its Exchange item, with the ProjectMate item as it was at their last sync
    /// and the Exchange item's modification time then (SyncTime).
    /// </summary>
    public interface IExchangeLink
    {
        int Id { get; }
        string ClassName { get; }
        string ExchangeID { get; }
        DateTime SyncTime { get; }
        ProjectMateCourtMeeting GetCourtMeeting();
    }
}
