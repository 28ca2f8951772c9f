// Stand-in for Microsoft.WindowsMobile.PocketOutlook.PimItem: an item of the store, saved to its file by Update.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public abstract class PimItem
    {
        private readonly PimPropertySet _properties = new PimPropertySet();
        private ItemId _itemId;
        private string _file;

        /// <summary>Null until the item is added to a collection.</summary>
        public ItemId ItemId
        {
            get { return _itemId; }
        }

        public PimPropertySet Properties
        {
            get { return _properties; }
        }

        public void Update()
        {
            if (_file == null)
            {
                throw new InvalidOperationException("The item is not in the store.");
            }
            _properties.Save(_file);
        }

        internal void Store(ItemId itemId, string file)
        {
            _itemId = itemId;
            _file = file;
            Update();
        }

        internal void Load(ItemId itemId, string file)
        {
            _itemId = itemId;
            _file = file;
            _properties.Load(file);
        }

        /// <summary>Typed members keep their values in the property set under their own names.</summary>
        protected T Get<T>(string name)
        {
            object value = _properties[name];
            return value == null ? default(T) : (T)value;
        }
    }
}
