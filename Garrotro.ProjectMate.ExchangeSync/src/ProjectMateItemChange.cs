namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A change of the time-entry and contact syncs, which are not written here; the adapter interface names it.
    /// </summary>
    public class ProjectMateItemChange
    {
    }
}
