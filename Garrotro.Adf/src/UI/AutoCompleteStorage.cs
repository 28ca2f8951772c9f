/*
 * Keeps autocomplete suggestions in one static dictionary that every instance shares. The
 * dictionary maps a key to a list of distinct values, each stamped with the time it was last used.
 * Instances read through the indexer and add through Add, while the static Load, Read, Save and
 * Clear members fill, persist and empty the same dictionary. Adding a value that is already in a
 * key's list only moves its stamp forward, so a list holds each value once. Save sorts each list
 * newest first, so after a save the indexer returns the most recently used values first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Windows.Forms;
namespace Garrotro.Adf.UI {
    #region AutoCompleteStorage

    public class AutoCompleteStorage : Component, IAutoCompleteStorage {
        #region AutoCompleteEntry

        /// <summary>
        /// One suggestion and its last-use time; the fields are mutable because AddEntry moves the
        /// LastUsedOn of an existing entry in place.
        /// </summary>
        private class AutoCompleteEntry {
            public string Value;
            public DateTime LastUsedOn;

            public AutoCompleteEntry(string value) {
                Value = value;
                LastUsedOn = DateTime.Now;
            }

            public AutoCompleteEntry(string value, DateTime lastUsedOn) {
                Value = value;
                LastUsedOn = lastUsedOn;
            }
        }

        #endregion

        private class DateTimeComparer : IComparer<AutoCompleteEntry> {
            int IComparer<AutoCompleteEntry>.Compare(
                AutoCompleteEntry x, AutoCompleteEntry y) {
                // Negating the result orders entries by LastUsedOn descending, so List.Sort puts
                // the newest first; entries with equal times keep no guaranteed order.
                return -DateTime.Compare(x.LastUsedOn, y.LastUsedOn);
            }
        }

        /// <summary>
        /// A key's list is created on the first add for that key and then kept, even after
        /// Clear(key) empties it.
        /// </summary>
        private static Dictionary<string, List<AutoCompleteEntry>> lists
            = new Dictionary<string, List<AutoCompleteEntry>>();
        /// <summary>
        /// Add, Load and Save enforce this minimum; AddInternal skips it and only rejects null or
        /// empty values.
        /// </summary>
        private const int MinLength = 5;

        private System.ComponentModel.Container components;

        public AutoCompleteStorage(IContainer container) {
            // Registering with the container lets the container dispose this component together
            // with the others it holds.
            container.Add(this);
            InitializeComponent();
        }

        public AutoCompleteStorage() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region Implement AutoCompleteDictionary

        /// <summary>
        /// Returns the key's values in their current list order with duplicates dropped, or an
        /// empty array for an unknown key; a null key makes the dictionary lookup throw
        /// ArgumentNullException.
        /// </summary>
        public string[] this[string key] {
            get {
                List<AutoCompleteEntry> list;
                if(lists.TryGetValue(key, out list)) {
                    int n = list.Count;
                    List<string> l = new List<string>();
                    for(int i = 0; i < n; i++) {
                        if (!l.Contains(list[i].Value)) {
                            l.Add(list[i].Value);
                        }
                    }
                    return l.ToArray();
                }
                return new string[] { };
            }
        }

        public void Add(string key, string value) {
            // Values under five characters are ignored, so "abcd" is dropped while "abcde" is
            // stored with the current time.
            if(value == null || value.Length < MinLength) {
                return;
            }
            AddInternal(key, value);
        }

        /// <summary>
        /// An existing value is matched by exact, case-sensitive string equality, and its stamp
        /// only moves forward, so loading an older copy cannot make a recently used value look
        /// stale.
        /// </summary>
        private static void AddEntry(string key, AutoCompleteEntry entry) {
            List<AutoCompleteEntry> list;
            if (!lists.TryGetValue(key, out list)) {
                list = new List<AutoCompleteEntry>();
                lists.Add(key, list);
            }
            foreach(AutoCompleteEntry item in list) {
                if (item.Value == entry.Value) {
                    if(item.LastUsedOn < entry.LastUsedOn) {
                        item.LastUsedOn = entry.LastUsedOn;
                    }
                    return;
                }
            }
            list.Add(entry);
        }

        /// <summary>
        /// Lets callers in the assembly store values shorter than MinLength; any non-empty value is
        /// stamped with the current time.
        /// </summary>
        internal static void AddInternal(string key, string value) {
            if(value == null || value.Length == 0) {
                return;
            }
            AddEntry(key, new AutoCompleteEntry(value));
        }

        #endregion

        /// <summary>
        /// Entries without last-used-on are kept only if longer than 15 characters, and they get a
        /// stamp 28 days back, so Save still writes them if it runs within the next two days. The
        /// first failure, such as a missing value or key attribute or an unparsable date, ends the
        /// loop and is logged, and entries added before it stay.
        /// </summary>
        internal static void Load(XmlDocument document) {
            try {
                XmlNodeList nodes = document.SelectNodes("settings/autocomplete/entry");
                DateTime last = DateTime.Now.AddDays(-28);

                foreach (XmlNode node in nodes) {
                    string value = node.Attributes["value"].Value;
                    if (value.Length >= MinLength) {
                        string id = node.Attributes["key"].Value;
                        XmlAttribute lastUsedOn = node.Attributes["last-used-on"];
                        if (lastUsedOn != null) {
                            DateTime dt = DateTime.Parse(lastUsedOn.Value,
                                CultureInfo.InvariantCulture);
                            AddEntry(id, new AutoCompleteEntry(value, dt));
                        } else if (value.Length > 15) {
                            AddEntry(id, new AutoCompleteEntry(value, last));
                        }
                    }
                }
            } catch (Exception ex) {
                App.LogError(ex);
            }
        }

        public static void Clear(string key) {
            List<AutoCompleteEntry> list;
            // Only the list is emptied and the key stays, so the indexer returns an empty array
            // for it afterwards.
            if (lists.TryGetValue(key, out list)) {
                list.Clear();
            }
        }

        internal static void Clear() {
            lists.Clear();
        }

        /// <summary>
        /// Streams an autocomplete element in the form Save writes; if the reader is not on such an
        /// element, nothing is consumed. Every entry needs a last-used-on attribute, and unlike
        /// Load this method does not catch parse errors.
        /// </summary>
        internal static void Read(XmlReader reader) {
            reader.MoveToContent();

            if (reader.NodeType == XmlNodeType.Element &&
                reader.LocalName == "autocomplete") {
                if (reader.IsEmptyElement) {
                    reader.ReadStartElement();
                } else {
                    reader.ReadStartElement();
                    reader.MoveToContent();
                    while (reader.NodeType != XmlNodeType.EndElement) {
                        if (reader.NodeType == XmlNodeType.Element) {
                            if (reader.LocalName == "entry") {
                                string value = reader.GetAttribute("value");
                                string key = reader.GetAttribute("key");
                                string lastUsedOn = reader.GetAttribute("last-used-on");
                                DateTime dt = DateTime.Parse(lastUsedOn, 
                                    CultureInfo.InvariantCulture);
                                AddEntry(key, new AutoCompleteEntry(value, dt));
                                // ReadStartElement moves past the entry as an empty element, which
                                // is the form Save writes.
                                reader.ReadStartElement();
                            } else {
                                // Any child element other than entry, and any non-element node
                                // such as text, stops the read with InvalidOperationException.
                                throw new InvalidOperationException();
                            }
                        } else {
                            throw new InvalidOperationException("unknown node");
                        }
                        reader.MoveToContent();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// For each key, at most 3000 entries are taken after sorting newest first. Those 30 or
        /// more days old and values under five characters are then skipped, so an entry used 29.5
        /// days ago is written and one used 30 days ago is not. Errors are logged, not thrown.
        /// </summary>
        internal static void Save(XmlWriter writer) {
            try {
                writer.WriteStartElement("autocomplete");
                foreach (KeyValuePair<string, List<AutoCompleteEntry>> p in lists) {
                    string key = p.Key;
                    List<AutoCompleteEntry> list = p.Value;
                    // The sort runs in place on the shared list, so it also changes the order the
                    // indexer returns from then on.
                    list.Sort(new DateTimeComparer());
                    int c = Math.Min(list.Count, 3000);
                    DateTime now = DateTime.Now;
                    for (int i = 0; i < c; i++) {
                        AutoCompleteEntry entry = list[i];
                        if ((now - entry.LastUsedOn).TotalDays < 30) {
                            if (entry.Value.Length >= MinLength) {
                                writer.WriteStartElement("entry");
                                writer.WriteAttributeString("key", key);
                                writer.WriteAttributeString("value", entry.Value);
                                // Invariant formatting matches the invariant parsing in Load and
                                // Read, so the stamp reads back the same under any user culture;
                                // the general format keeps only whole seconds.
                                writer.WriteAttributeString("last-used-on", entry.LastUsedOn.ToString(
                                    CultureInfo.InvariantCulture));
                                writer.WriteEndElement();
                            }
                        }
                    }
                }
                writer.WriteEndElement();
            } catch (Exception ex) {
                App.LogError(ex);
            }
        }
    }

    #endregion
}
