// Stand-in for the Microsoft.WindowsMobile.PocketOutlook folders (contacts, tasks, appointments) of a session.
namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Folder
    {
        private readonly PimItemCollection _items;

        internal Folder(PimItemCollection items)
        {
            _items = items;
        }

        public PimItemCollection Items
        {
            get { return _items; }
        }
    }
}
