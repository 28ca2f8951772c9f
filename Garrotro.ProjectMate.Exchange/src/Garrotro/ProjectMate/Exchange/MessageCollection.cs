/*
 * Reads a WebDAV multistatus XML response from a stream and turns each property block that reports
 * HTTP/1.1 200 OK into a Message tied to the owning folder. Parsing happens entirely in the
 * constructor, so the list is fixed once construction returns and is then only read through Count,
 * the indexer or foreach.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Garrotro.ProjectMate.Exchange
{
    public class MessageCollection : IEnumerable<Message>
    {
        List<Message> messages;
        Folder owner;

        internal MessageCollection(Folder owner, Stream stream)
        {
            // Assigned before parsing because ParseCollection hands owner to every Message it
            // creates.
            this.owner = owner;

            XmlReaderSettings settings = new XmlReaderSettings();
            
            XmlReader reader = XmlReader.Create(stream, settings);
            ParseCollection(reader);
            reader.Close();
        }

        private void ParseCollection(XmlReader reader)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(reader);

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(xml.NameTable);
            // These prefixes are the ones the XPath below uses, and the same manager is passed on
            // to each Message.
            nsMgr.AddNamespace("dav", "DAV:");
            nsMgr.AddNamespace("mail", "urn:schemas:httpmail:");
            nsMgr.AddNamespace("hdr", "urn:schemas:mailheader:");

            // Propstat blocks whose status text differs in any way are skipped, so a failed
            // property set produces no Message.
            XmlNodeList nodeList = xml.DocumentElement.SelectNodes("dav:response/dav:propstat[dav:status='HTTP/1.1 200 OK']", nsMgr);
            messages = new List<Message>();
            Message msg;
            foreach (XmlNode node in nodeList)
            {
                msg = new Message(owner, node, nsMgr);
                messages.Add(msg);
            }
        }

        public int Count
        {
            get { return messages.Count; }
        }

        public Message this[int index]
        {
            get { return messages[index]; }
        }

        #region IEnumerable<Message> Members

        IEnumerator<Message> IEnumerable<Message>.GetEnumerator()
        {
            return messages.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return messages.GetEnumerator();
        }

        #endregion
    }
}
