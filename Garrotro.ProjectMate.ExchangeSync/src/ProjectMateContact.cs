namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// An item of the contact sync, which is not written here; the adapter interfaces name it.
    /// </summary>
    public class ProjectMateContact
    {
    }
}
