using System.Collections.Generic;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A meeting request on both sides (the meeting request sync is not written here).
    /// </summary>
    public interface ICommonMeetingRequest : IItemWithCategories
    {
        IList<ICommonAttendee> Attendies { get; }
    }
}
