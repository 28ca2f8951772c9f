namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The state of a hearing as the database keeps it (CourtMeeting.State); no code names one.
    /// </summary>
    public enum CourtMeetingState
    {
    }
}
