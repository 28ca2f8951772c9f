/*
 * Builds a Link for each direct child element named link under root. Every link gets the same
 * owning Link as its parent, and the links are kept in document order in a private list.
 */
using System.Xml;
using System.Collections;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Represents a collection of Link objects
    /// </summary>
    public class ViewCollection
    {
        private ArrayList views = new ArrayList();
        private Link owner;

        internal ViewCollection(Link owner, XmlNode root)
        {
            this.owner = owner;
            XmlNodeList nodes = root.ChildNodes;

            foreach (XmlNode xn in nodes)
            {
                if (xn.NodeType == XmlNodeType.Element && xn.LocalName == "link")
                {
                    this.Add(new Link(owner, xn));
                }
            }
        }

        private void Add(Link value)
        {
            this.views.Add(value);
        }
    }
}
