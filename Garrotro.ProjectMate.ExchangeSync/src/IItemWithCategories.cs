namespace Garrotro.ProjectMate.ExchangeSync
{
    public interface IItemWithCategories
    {
        ICategoryList Categories { get; }
    }
}
