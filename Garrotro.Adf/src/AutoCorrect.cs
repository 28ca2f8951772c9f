/*
 * Keeps a per-user list of text replacement pairs, read lazily from autocorrect.xml in the user's
 * application data folder and written back on request. Entries creates and fills the list on first
 * access. ReplaceAutoCorrectDictionary swaps in another list, and Save writes whichever list is
 * held as entries/entry elements with replace and with attributes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.ComponentModel.Design;

namespace Garrotro.Adf
{
    public class AutoCorrect
    {
        private SortedList autocorrect;

        public AutoCorrect()
        {
        }

        public SortedList Entries
        {
            get
            {
                // Loads only once: after the first access the list is non-null even if the file
                // was missing or unreadable, so later edits are never overwritten by a reload.
                if (autocorrect == null)
                {
                    autocorrect = new SortedList();
                    Load();
                }
                return autocorrect;
            }
        }

        private void Load()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            doc.XmlResolver = null;
            string path = App.UserAppDataPath;
            string uri = Path.Combine(path, "autocorrect.xml");
            if (File.Exists(uri))
            {
                try
                {
                    doc.Load(uri);
                    XmlNodeList nodes = doc.SelectNodes("entries/entry");
                    SortedList list = autocorrect;
                    foreach (XmlNode node in nodes)
                    {
                        // SortedList.Add throws on a duplicate key, and a missing attribute throws
                        // on .Value. The catch logs either one and keeps the pairs added so far.
                        list.Add(node.Attributes["replace"].Value, node.Attributes["with"].Value);
                    }
                }
                catch (Exception ex)
                {
                    App.LogError(ex);
                }
            }
        }
        internal void ReplaceAutoCorrectDictionary(SortedList newList)
        {
            this.autocorrect = newList;
        }

        internal void Save()
        {
            // A list that was never loaded or replaced, or was replaced by null, is not written,
            // so the file on disk stays as it is.
            if (autocorrect != null)
            {
                string path = App.UserAppDataPath;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                string uri = Path.Combine(path, "autocorrect.xml");

                try
                {
                    XmlTextWriter writer = new XmlTextWriter(uri, Encoding.UTF8);
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 2;
                    writer.IndentChar = ' ';
                    writer.WriteStartDocument();
                    writer.WriteStartElement("entries");
                    IDictionary entries = Entries;
                    foreach (DictionaryEntry item in entries)
                    {
                        writer.WriteStartElement("entry");
                        writer.WriteAttributeString("replace", (string)item.Key);
                        writer.WriteAttributeString("with", (string)item.Value);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();
                }
                catch (Exception ex)
                {
                    App.LogError(ex);
                }
            }
        }
    }
}
