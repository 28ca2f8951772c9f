// Stand-in for Microsoft.WindowsMobile.PocketOutlook.PimPropertySet: named values of an item (names match without
// regard to case), written to the item's file with their types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class PimPropertySet
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string name]
        {
            get
            {
                object value;
                _values.TryGetValue(name, out value);
                return value;
            }
            set { _values[name] = value; }
        }

        public object this[TaskProperty property]
        {
            get { return this[property.ToString()]; }
            set { this[property.ToString()] = value; }
        }

        public bool Contains(string name)
        {
            return _values.ContainsKey(name);
        }

        public void Add(string name, Type type, PimPropertyFlags flags)
        {
            _values.Add(name, null);
        }

        internal void Save(string file)
        {
            XElement item = new XElement("item");
            foreach (KeyValuePair<string, object> p in _values)
            {
                XElement e = new XElement("p", new XAttribute("n", p.Key));
                if (p.Value != null)
                {
                    e.Add(new XAttribute("t", p.Value.GetType().FullName), p.Value);
                }
                item.Add(e);
            }
            item.Save(file);
        }

        internal void Load(string file)
        {
            foreach (XElement e in XElement.Load(file).Elements("p"))
            {
                XAttribute type = e.Attribute("t");
                _values[(string)e.Attribute("n")] = type == null ? null : Convert.ChangeType(e.Value, Type.GetType(type.Value), CultureInfo.InvariantCulture);
            }
        }
    }
}
