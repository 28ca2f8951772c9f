/*
 * An HTML view that, once its window handle exists, browses to the document-site address of a
 * Pjm5.Project item shown in its frame window when WSSDocumentsURL is not empty, and otherwise
 * stays where it is.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
    public class DWS : HtmlPresentation
    {
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Skips InitializeComponent, so components stays null, which Dispose allows for.
        /// </summary>
        public DWS()
            : base(null)
        {
        }

        public DWS(Presentation presentation)
            : base(presentation)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            FrameWindowBase fw = (FrameWindowBase)this.FindForm();

            // FindForm returns null while the control is not on a form; then nothing is navigated.
            if (fw != null)
            {
                IDataItem item = fw.DataItem;

                if (item != null && item.Guid == App.DocumentManager.GetClassGuid("Pjm5.Project"))
                {
                    string wssPrefix = item["WSSDocumentsURL"].ToString();
                    if (wssPrefix.Length > 0)
                    {
                        this.Navigate(wssPrefix);
                    }
                }
            }

            // Scroll bars are switched on whether or not navigation happened.
            ScrollBarsEnabled = true;
        }
    }
}
