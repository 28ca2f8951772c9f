/*
 * Hosts a WebBrowser with its context menu turned off, set up through a parameter collection that
 * is created on first use. InitLayout reads that collection: an "external" type name becomes a new
 * object exposed to page script, and a "uri" value is opened. Changes to the page title also raise
 * TextChanged. Text returns the document title and rejects assignment.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.Adf.UI
{
    public class WebBrowserControl : System.Windows.Forms.WebBrowser
    {
        ParameterCollection _parameters;

        public WebBrowserControl()
        {
            this.IsWebBrowserContextMenuEnabled = false;
        }

        /// <summary>
        /// The owner argument is ignored; this constructor only runs the default one.
        /// </summary>
        public WebBrowserControl(Control owner)
            : this()
        {
        }

        public ParameterCollection Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    _parameters = new ParameterCollection();
                }
                return _parameters;
            }
        }

        protected override void InitLayout()
        {
            base.InitLayout();
            // Both keys are read only here, so the parameters must be filled in before layout is
            // initialised; later changes have no effect.
            string module = (string)this.Parameters["external"];

            if (module != null)
            {
                // The type is created with its parameterless constructor and replaces any earlier
                // scripting object.
                Type type = Common.ResolveType(module);
                this.ObjectForScripting = Activator.CreateInstance(type);
            }

            string uri = (string)this.Parameters["uri"];

            if (uri != null)
            {
                this.Navigate(uri);
            }
        }

        /// <summary>
        /// Under Mono (no browser engine) Refresh throws; it runs whenever a modal dialog disables the window.
        /// </summary>
        public override void Refresh()
        {
            try
            {
                base.Refresh();
            }
            catch (NullReferenceException)
            {
            }
        }

        protected override void OnDocumentTitleChanged(EventArgs e)
        {
            base.OnDocumentTitleChanged(e);
            // Since Text is the document title, raising TextChanged here lets TextChanged
            // listeners follow the page title.
            base.OnTextChanged(e);
        }

        public override string Text
        {
            get
            {
                return this.DocumentTitle;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
