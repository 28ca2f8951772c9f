namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// An item of the time-entry sync, which is not written here; the adapter interfaces name it.
    /// </summary>
    public class ExchangeAppointment
    {
    }
}
