namespace Garrotro.Adf.UI
{
    #region Imports

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Xsl;
    using Garrotro.Adf;
    using Garrotro.Adf.UI.Layout;
    using Garrotro.Adf.Data;
    using Garrotro.Adf.StyledControls;

    using AdfCommon = Garrotro.Adf.Common;

    #endregion

    /// <summary>
    /// A user control that renders its DataSource as HTML in a docked ReadingPane, using the XSLT
    /// layout of its Presentation, and prints through that pane.
    /// </summary>
    public class HtmlViewControl : System.Windows.Forms.UserControl, IViewer, IPresentationControl, IPrintable
    {
        private ReadingPane readingPane1;
        /// <devdoc> 
        /// Required designer variable.
        /// </devdoc>
        private System.ComponentModel.Container components;

        /// <summary>
        /// The Layout of this presentation must be an XsltLayout and must be set before any
        /// rendering runs, because UpdateHtml reads it without checking.
        /// </summary>
        private Presentation presentation;
        private DataItemBase dataSource;

        /// <summary>
        /// Becomes true only at the end of OnLoad, so any DataSource assigned before then is stored
        /// and rendered once the control loads.
        /// </summary>
        private bool loaded;

        public HtmlViewControl()
        { 
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <devdoc>
        ///    <para>
        ///       Clean up any resources being used.
        ///    </para>
        /// </devdoc>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <devdoc>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </devdoc>
        private void InitializeComponent()
        {            
            this.readingPane1 = new ReadingPane(); 
            this.SuspendLayout();
            // 
            // readingPane1
            // 
            this.readingPane1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readingPane1.DockPadding.All = 8; 
            this.readingPane1.Location = new System.Drawing.Point(0, 0);
            this.readingPane1.Name = "readingPane1";
            this.readingPane1.Size = new System.Drawing.Size(628, 476);
            this.readingPane1.TabIndex = 0;
            this.readingPane1.Text = "readingPane1";
            // 
            // HtmlViewControl
            // 
            this.Controls.Add(this.readingPane1);
            this.Name = "HtmlViewControl";
            this.Size = new System.Drawing.Size(628, 476);
            this.ResumeLayout(false);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // With no data assigned before load, nothing is rendered here and the pane stays empty
            // until DataSource is set.
            if (this.DataSource != null)
            {
                this.UpdateHtml();
            }

            this.loaded = true;
            base.OnLoad(e);
        }

        private void UpdateHtml()
        {
            // The cast throws InvalidCastException when the presentation uses any other kind of
            // layout.
            XsltLayout layout = (XsltLayout)this.Presentation.Layout;
            
            if (dataSource != null)
            {
                // The data set is serialized with GetXml and parsed again, so the transform gets
                // an XmlDocument of the current rows.
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(dataSource.DataSet.GetXml());

                readingPane1.LoadHTML( layout.Transform(xmlDocument) );
            }
            else
            {
                // Without data, the layout is still run with null input, so the pane shows
                // whatever the stylesheet makes of no document.
                readingPane1.LoadHTML(layout.Transform(null));
            }
        }
        
        public DataItemBase DataSource
        {
            get { return this.dataSource; }

            set
            {
                // The finally block makes sure EndUpdate runs even when rendering inside
                // OnDataSourceChanged throws.
                AdfCommon.BeginUpdate(this);
                try
                {
                    this.dataSource = value;
                    OnDataSourceChanged(EventArgs.Empty);
                }
                finally
                {
                    AdfCommon.EndUpdate(this);
                }
            }
        }

        /// <summary>
        /// Subclasses can override this, but they must call the base method to keep rendering once
        /// the control has loaded.
        /// </summary>
        protected virtual void OnDataSourceChanged(EventArgs e)
        {
            if (this.loaded)
                UpdateHtml();
        }

        #region IViewer Members
        void IViewer.Initialize(IContext context) { }

        IDataItem IViewer.DataSource
        {
            get { return this.DataSource as IDataItem; }
            // A null value passes through the cast, but a non-null IDataItem that is not a
            // DataItemBase throws InvalidCastException.
            set { this.DataSource = (DataItemBase)value; }
        }
        #endregion

        #region IPresentationControl Members
        /// <summary>
        /// Gets or sets the presentation associated with this control.
        /// </summary>
        public Presentation Presentation
        {
            get { return this.presentation; }
            set { this.presentation = value; }
        }
        #endregion

        #region IPresentable Members
        /// <summary>
        /// The whole data source counts as the selection, since this view has no finer selection.
        /// </summary>
        public IDataItem PrimarySelection
        {
            get { return this.DataSource; }
        }

        public IDictionary PresentationDefaults
        {
            get { return null; }
        }
        #endregion

        #region IActions Members

        public Garrotro.Adf.CommandBars.Command[] Actions
        {
            get { return null; } 
        }

        #endregion

        #region IPrintable Members

        /// <summary>
        /// Returns false to match PrintPreview, which throws NotSupportedException.
        /// </summary>
        public bool CanPreview()
        {
            return false;
        }

        public bool CanPrint()
        {
            return true;
        }

        public void PrintPreview()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The immediate flag is ignored, and printing is left entirely to the reading pane.
        /// </summary>
        public void Print(bool immediate)
        {
            this.readingPane1.Print();
        }

        #endregion
    }
}
