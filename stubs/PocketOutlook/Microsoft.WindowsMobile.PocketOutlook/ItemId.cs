// Stand-in for Microsoft.WindowsMobile.PocketOutlook.ItemId: the store-wide number of an item.
using System.Globalization;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public sealed class ItemId
    {
        private readonly int _id;

        internal ItemId(int id)
        {
            _id = id;
        }

        public override string ToString()
        {
            return _id.ToString(CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            ItemId other = obj as ItemId;
            return other != null && other._id == _id;
        }

        public override int GetHashCode()
        {
            return _id;
        }
    }
}
