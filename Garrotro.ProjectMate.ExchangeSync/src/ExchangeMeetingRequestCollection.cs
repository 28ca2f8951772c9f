/*
 * Holds ExchangeItem objects indexed by ExchangeId; adding an item with a duplicate id throws.
 */
using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ExchangeMeetingRequestCollection : KeyedCollection<string, ExchangeItem>
    {
        protected override string GetKeyForItem(ExchangeItem item)
        {
            return item.ExchangeId;
        }
    }
}
