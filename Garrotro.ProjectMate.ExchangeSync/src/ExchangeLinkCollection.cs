using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// Links keyed by the id of their ProjectMate item.
    /// </summary>
    public class ExchangeLinkCollection : KeyedCollection<int, IExchangeLink>
    {
        protected override int GetKeyForItem(IExchangeLink item)
        {
            return item.Id;
        }
    }
}
