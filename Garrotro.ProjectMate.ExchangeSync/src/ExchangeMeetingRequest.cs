namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// An item of the meeting request sync, which is not written here; the adapter interfaces name it.
    /// </summary>
    public class ExchangeMeetingRequest
    {
    }
}
