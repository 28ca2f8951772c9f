namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// Where a property's change has to be carried in a merge.
    /// </summary>
    public enum MergeDirection
    {
        None,
        ToChange1,
        ToChange2,
        Conflict
    }
}
