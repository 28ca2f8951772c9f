using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;

using Garrotro.Adf.Security;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Represents a quick link
    /// </summary>
    public class Link : XmlObject
    {
        #region Fields
        private string text = null;

        [XmlObjectField("@small-image", "")]
        private string smallImageUri = null;

        [XmlObjectField("@large-image", "")]
        private string largeImageUri = null;

        [XmlObjectField("@uri", "")]
        private string presentationUri = null;

        [XmlObjectField("@condition", "")]
        private string condition = null;

        [XmlObjectField("@tag", "")]
        private string tag = null;

        private List<Parameter> parameters = new List<Parameter>();
        #endregion

        #region Compiler Happy
        /// <summary>
        /// Assigns each attribute-bound field to itself so the fields count as used; their real
        /// values come from the XmlObjectField attributes when the base constructor reads the node.
        /// </summary>
        private void MakeCompilerHappy()
        {
            this.smallImageUri = this.smallImageUri;
            this.largeImageUri = this.largeImageUri;
            this.presentationUri = this.presentationUri;
            this.condition = this.condition;
            this.tag = this.tag;
        }
        #endregion

        /// <summary>
        /// Builds a link from a "link" element. Images, target address, localized text, child
        /// links, visibility conditions and help path are all read here, and parent must be a
        /// LinkManager or another Link.
        /// </summary>
        internal Link(Object parent, XmlNode root)
            : base(root)
        {
            this.parent = parent;

            // The attribute default is an empty string, so Length is checked rather than null. An
            // empty value leaves the image null, and the getters then fall back to the parent
            // link's image.
            if (this.smallImageUri.Length != 0)
                this.smallImage = Resolver.GetBitmap(root.BaseURI, this.smallImageUri);

            if (this.largeImageUri.Length != 0)
                this.largeImage = Resolver.GetBitmap(root.BaseURI, this.largeImageUri);

            // At 120 DPI this one image path is scaled to 95 percent. For example, a 32x32 bitmap
            // becomes 30x30, since the cast truncates 30.4. Both images are rescaled, so this path
            // assumes both small and large images were loaded.
            if (SystemParameters.DpiX == 120 && this.smallImageUri.Contains("images/organization_s.png"))
            {
                this.smallImage = new System.Drawing.Bitmap(this.smallImage, new System.Drawing.Size((int)(this.smallImage.Width * .95), (int)(this.smallImage.Height * .95)));
                this.largeImage = new System.Drawing.Bitmap(this.largeImage, new System.Drawing.Size((int)(this.largeImage.Width * .95), (int)(this.largeImage.Height * .95)));
            }

            // With no base URI the attribute must already be an absolute URI or the Uri
            // constructor throws. Otherwise it is resolved relative to the document it came from.
            if (root.BaseURI.Length == 0)
            {
                this.uri = new Uri(this.presentationUri);
            }
            else
            {
                this.uri = Resolver.ResolveUri(root.BaseURI, this.presentationUri);
            }

            CultureInfo ci = Common.GetUICulture();
            this.text = Common.GetNodeUIValue(root, "text", ci);

            // Only direct "link" children are selected. They become nested links, and Links stays
            // null when there are none.
            XmlNodeList nodes = root.SelectNodes("link");
            if (nodes.Count > 0)
                this.links = new LinkCollection(this, nodes);

            // Both condition kinds go into one list in document order. The flag is true for
            // visible-when and false for hidden-when, so readers must check the flag rather than
            // assume every parameter shows the link.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "visible-when")
                    this.parameters.Add(new Parameter(node, true));
                if (node.Name == "hidden-when")
                    this.parameters.Add(new Parameter(node, false));
            }

            XmlNode helpNode = root.SelectSingleNode("help");
            if (helpNode != null)
            {
                helpPath = helpNode.InnerText; 
            }
        }

        public List<Parameter> Parameters { get { return this.parameters; } }

        /// <summary>
        /// The text to display, providing a string with optional ampersand accelerators.
        /// </summary>
        public string Text
        {
            get { return this.text; }
        }

        /// <summary>
        /// The subview tag name to display - existing view.
        /// </summary>
        public string Tag
        {
            get { return this.tag; }
        }

        /// <summary>
        /// The XPath expression to evaluate, given the current context provided by the current active object.
        /// </summary>
        public string Condition
        {
            get { return this.condition; }
        }

        /// <summary>
        /// Gets the image used to represent this link.
        /// </summary>
        public Image SmallImage
        {
            get
            {
                // A missing image is inherited from the nearest parent link that has one, walking
                // up the chain. The top-level link returns null.
                if (this.smallImage == null && Parent != null)
                    return Parent.SmallImage;
                return this.smallImage;
            }
        }

        /// <summary>
        /// Gets the image used to represent this link.
        /// </summary>
        public Image LargeImage
        {
            get
            {
                if (this.largeImage == null && Parent != null)
                    return Parent.LargeImage;
                return this.largeImage;
            }
        }

        /// <summary>
        /// The URI that would like to be navigated to.
        /// </summary>
        public string OriginalUri
        {
            get { return this.presentationUri; }
        }

        /// <summary>
        /// The actual URI that will be navigated to.
        /// </summary>
        public Uri Uri
        {
            get
            {
                // A chained link takes over navigation. Chains are followed recursively, so a link
                // must never chain back to itself.
                if (ChainLink != null)
                    return ChainLink.Uri;
                else
                    return this.uri;
            }
        }

        private Uri uri;

        /// <summary>
        /// The URI that would once navigated to, a secondary link.
        /// </summary>
        public Link ChainLink
        {
            get { return this.chainLink; }
            set { this.chainLink = value; }
        }
        private Link chainLink;
        Image smallImage;
        Image largeImage;
        int index;

        internal int Index
        {
            get { return this.index; }
            set { this.index = value; }
        }

        /// <summary>
        /// Gets the command object associated with the link.
        /// </summary>
        public Garrotro.Adf.CommandBars.Command Command
        {
            get
            {
                // The command is created lazily and cached. Its ID pairs GoToGroup with Index, so
                // Index must be set by LinkCollection.Add before first access. The text and image
                // are captured at creation.
                if (this.command == null)
                {
                    CommandID commandID = new CommandID(CommandBars.Commands.GoToGroup, this.index);
                    this.command = new Garrotro.Adf.CommandBars.Command(commandID, this.text, Keys.None, this.SmallImage);
                }
                return this.command;
            }
        }
        Garrotro.Adf.CommandBars.Command command;

        /// <summary>
        /// Gets the link manager that owns this link object.
        /// </summary>
        public LinkManager LinkManager
        {
            get
            {
                // Walks up through parent links to the owning manager. A chain that never reaches
                // a LinkManager returns null, and Navigate then throws.
                if (this.parent is LinkManager)
                    return (LinkManager)this.parent;
                if (this.parent is Link)
                    return ((Link)this.parent).LinkManager;
                return null;
            }
        }

        /// <summary>
        /// Gets the link object that is the parent of this object.
        /// </summary>
        public Link Parent
        {
            get
            {
                if (this.parent is Link)
                    return (Link)this.parent;
                return null;
            }
        }

        object parent;

        /// <summary>
        /// Gets a collection of related links
        /// </summary>
        public LinkCollection Links
        {
            get { return this.links; }
        }
        LinkCollection links;

        /// <summary>
        /// Navigation is delegated to the manager, which raises its Navigate event. Nothing is
        /// opened here.
        /// </summary>
        public void Navigate(bool openInNewWindow)
        {
            this.LinkManager.NavigateTo(this, openInNewWindow);
        }

        public void Navigate()
        {
            this.LinkManager.NavigateTo(this, false);
        }

        string helpPath;
        public string HelpPath { get { return helpPath; } }
    }
    /// <summary>
    /// Provides a strongly typed collection for QuickLinks.
    /// </summary>
    public class LinkCollection : ICollection
    {
        private ArrayList links = new ArrayList();
        private object owner;

        /// <summary>
        /// The owner becomes the parent of every link created, so it should be a Link or a
        /// LinkManager for LinkManager lookup to work.
        /// </summary>
        internal LinkCollection(object owner, XmlNodeList nodes)
        {
            this.owner = owner;
            InitializeCollection(nodes);
        }

        /// <summary>
        /// Filters configuration by the current user. Grouping links with no uri are kept only when
        /// they contain at least one visible child, and target links are kept only when no deny
        /// applies and every requirement is met.
        /// </summary>
        private void InitializeCollection(XmlNodeList nodes)
        {
            User user = User.Current;

            foreach (XmlNode node in nodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.LocalName == "link")
                {
                    XmlAttribute tag = node.Attributes["tag"];

                    // A tag pulls in "include.<tag>.xml" next to the current document (in the
                    // current folder for a document loaded without a base address). Its
                    // top-level children are copied into this node before the Link is built, so
                    // the included links and conditions are seen as if written inline.
                    if (tag != null)
                    {
                        string includeFile = string.Format("include.{0}.xml", tag.Value);

                        Uri includeUri = Resolver.ResolveUri(node.BaseURI, includeFile);

                        // A missing or unreadable include file is ignored and the link is built
                        // from its own content alone.
                        try
                        {
                            XmlDocument doc = Resolver.GetXmlDocument(includeUri);
                            XmlElement root = doc.DocumentElement;

                            XmlNode importNode = null;

                            foreach (XmlNode child in root.ChildNodes)
                            {
                                importNode = node.OwnerDocument.ImportNode(child, true);
                                node.AppendChild(importNode);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // An element with no uri is a group. It is dropped when filtering leaves it
                    // with no children, so empty headings never appear.
                    if (node.Attributes["uri"] == null)
                    {
                        Link link = new Link(owner, node);
                        if (link.Links != null && link.Links.Count > 0)
                        {
                            Add(link);
                        }
                    }
                    else
                    {
                        bool deny = false;

                        XmlNodeList denyNodes = node.SelectNodes("denies");
                        // Denies take precedence. If the user matches the deny rights the link is
                        // skipped even when requires would allow it.
                        if (denyNodes.Count != 0 && user.HasAccess(denyNodes))
                        {
                            deny = true;
                        }

                        if (!deny)
                        {
                            XmlNodeList nodeList = node.SelectNodes("requires");
                            // No requires elements means everyone may see the link.
                            if (nodeList.Count == 0 || user.HasAccess(nodeList))
                                Add(new Link(owner, node));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The position in the list becomes the link's Index, which feeds its command ID. Only
        /// visible links are added, so indices are dense after filtering.
        /// </summary>
        internal int Add(Link link)
        {
            int index = this.links.Add(link);

            link.Index = index;
            return index;
        }

        #region ICollection members

        /// <summary>
        /// Gets the number of links in the collection.
        /// </summary>
        public int Count
        {
            get { return this.links.Count; }
        }

        /// <summary>
        /// Gets the link at the specified index.
        /// </summary>
        public Link this[int index]
        {
            get { return (Link)this.links[index]; }
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the collection to an array.
        /// </summary>
        /// <param name="array">Array to copy to.</param>
        /// <param name="index">Index to start at.</param>
        public void CopyTo(Array array, int index)
        {
            this.links.CopyTo(array, index);
        }

        /// <summary>
        /// Always null.
        /// </summary>
        public object SyncRoot
        {
            // Returns null rather than a lock object, so callers cannot synchronize on this
            // collection through ICollection.
            get
            {
                return null;
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumeration to enumerate the current links in the collection.
        /// </summary>
        /// <returns>An IEnumerator type that will allow enumeration of the links in the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            return this.links.GetEnumerator();
        }

        #endregion
    }
}
