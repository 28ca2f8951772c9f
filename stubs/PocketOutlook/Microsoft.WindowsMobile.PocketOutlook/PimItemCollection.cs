// Stand-in for Microsoft.WindowsMobile.PocketOutlook.PimItemCollection: the items of one kind, one XML file each
// (<id>.xml); the last item id given out is kept in the store's LastItemId file.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class PimItemCollection : IEnumerable
    {
        private readonly string _root;
        private readonly string _folder;
        private readonly Func<PimItem> _create;

        internal PimItemCollection(string root, string kind, Func<PimItem> create)
        {
            _root = root;
            _folder = Path.Combine(root, kind);
            _create = create;
        }

        public int Count
        {
            get { return Files().Length; }
        }

        public void Add(PimItem item)
        {
            Directory.CreateDirectory(_folder);
            string counter = Path.Combine(_root, "LastItemId");
            int id = (File.Exists(counter) ? int.Parse(File.ReadAllText(counter), CultureInfo.InvariantCulture) : 0) + 1;
            File.WriteAllText(counter, id.ToString(CultureInfo.InvariantCulture));
            item.Store(new ItemId(id), Path.Combine(_folder, id.ToString(CultureInfo.InvariantCulture) + ".xml"));
        }

        public void Remove(PimItem item)
        {
            File.Delete(Path.Combine(_folder, item.ItemId + ".xml"));
        }

        public IEnumerator GetEnumerator()
        {
            foreach (string file in Files().OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f), CultureInfo.InvariantCulture)))
            {
                PimItem item = _create();
                item.Load(new ItemId(int.Parse(Path.GetFileNameWithoutExtension(file), CultureInfo.InvariantCulture)), file);
                yield return item;
            }
        }

        private string[] Files()
        {
            return Directory.Exists(_folder) ? Directory.GetFiles(_folder, "*.xml") : new string[0];
        }
    }
}
