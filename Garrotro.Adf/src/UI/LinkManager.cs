using System;
using System.Xml;
using System.Globalization;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Provides a navigation link manager that controls the global Link
    /// view that can be static or dynmically generated from the data source.
    /// </summary>
    public class LinkManager
    {
        #region Fields
        private LinkCollection links;
        private IFrameWindow owner;
        private string navigator;
        private Type navigatorType;
        private int width = -1;
        #endregion

        /// <summary>
        /// Initializes this object instance.
        /// </summary>
        /// <param name="owner">The frame window this link manager belongs too.</param>
        /// <param name="root">The XmlElement that contains the configuration for the link manager.</param>
        public LinkManager(IFrameWindow owner, XmlNode root)
        {
            this.owner = owner;
            this.links = new LinkCollection(this, root.ChildNodes);

            XmlAttribute attrib = root.Attributes["navigator"];
            if (attrib != null)
            {
                this.navigator = attrib.Value;
            }
            else
            {
                this.navigator = String.Empty;
            }

            // The width uses invariant culture, so "200" parses the same on every locale. A
            // non-numeric value throws here. When the attribute is absent, the width stays -1.
            attrib = root.Attributes["width"];
            if (attrib != null)
            {
                this.width = Int32.Parse(attrib.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the navigator type.
        /// </summary>
        public Type NavigatorType
        {
            // The type is resolved on first access and cached. An empty navigator name always
            // yields null, and a failed resolution is retried on each access.
            get
            {
                if (this.navigatorType == null &&
                    this.navigator.Length != 0)
                {
                    this.navigatorType = Common.ResolveType(this.navigator);
                }
                return this.navigatorType;
            }
        }

        /// <summary>
        /// Gets the width of the link manager.
        /// </summary>
        public int Width
        {
            get { return this.width; }
        }

        /// <summary>
        /// Gets a collection of link objects.
        /// </summary>
        public LinkCollection Links
        {
            get { return this.links; }
        }

        /// <summary>
        /// Gets the frame window this link manager belongs too.
        /// </summary>
        public IFrameWindow Owner
        {
            get { return this.owner; }
        }

        #region Navigate Event

        /// <summary>
        /// Raises the Navigate event.
        /// </summary>
        /// <param name="e">A NavigateEventArgs object.</param>
        protected virtual void OnNavigate(NavigateEventArgs e)
        {
            // A manager with no subscribers ignores navigation requests.
            if (this.navigateEvent != null) this.navigateEvent(this, e);
        }

        /// <summary>
        /// Navigates to the specified link.
        /// </summary>
        /// <param name="link">Link that points to a view to navigate to.</param>
        public void NavigateTo(Link link)
        {
            this.OnNavigate(new NavigateEventArgs(link, false));
        }

        /// <summary>
        /// Navigates to the specified link and shows it a new browser window.
        /// </summary>
        /// <param name="link">Link that points to a new view.</param>
        /// <param name="openInNewWindow">True to open the view in a new browser window. False to navigate the current browser window to the new view.</param>
        public void NavigateTo(Link link, bool openInNewWindow)
        {
            this.OnNavigate(new NavigateEventArgs(link, openInNewWindow));
        }

        private NavigateEventHandler navigateEvent;

        /// <summary>
        /// Occurs when a view is being navigated to.
        /// </summary>
        public event NavigateEventHandler Navigate
        {
            add { this.navigateEvent += value; }
            remove { this.navigateEvent -= value; }
        }

        #endregion
    }
}
