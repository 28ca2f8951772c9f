namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A contact on both sides (the contact sync is not written here).
    /// </summary>
    public interface ICommonContact : IItemWithCategories
    {
    }
}
