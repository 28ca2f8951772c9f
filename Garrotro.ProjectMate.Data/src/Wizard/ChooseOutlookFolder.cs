/*
 * Wizard page that lets the user choose an Outlook contact folder and whether to update, keeping
 * both in the shared Data object. Browsing runs the folder picker from Data.OutlookService on a
 * thread-pool thread through a delegate's BeginInvoke. Meanwhile the UI thread spins DoEvents with
 * this page installed as a message filter. The outcome returns in a PickFolderResult, and Next
 * stays disabled while the folder text is empty.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import.Wizard 
{
	public partial class ChooseOutlookFolder : WizardBase, IMessageFilter
	{
		public ChooseOutlookFolder() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        #region PickFolderResult

        /// <summary>
        /// Carries either the picked folder or the caught exception back from the worker thread,
        /// with read-only access.
        /// </summary>
        private class PickFolderResult
        {
            bool isOk;
            string folderName;
            Exception ex;

            public PickFolderResult(bool res, string folder, Exception ex)
            {
                this.isOk = res;
                this.folderName = folder;
                this.ex = ex;
            }

            public bool IsOK
            {
                get { return isOk; }
            }

            public string FolderName
            {
                get { return folderName; }
            }

            public Exception Exception
            {
                get { return ex; }
            }

        }
        #endregion
        
        private delegate PickFolderResult AsyncPickFolderDelegate();

        protected Data Data
        {
            get { return (Data)Wizard.StateData; }
        }


        /// <summary>
        /// Restores the previously stored folder and update choice every time the page is shown.
        /// </summary>
        protected override void OnActivate(ActionEventArgs e)
        {
            textFolder.Text = Data.OutlookFolder;
            checkUpdate.Checked = Data.MakeUpdate;
            base.OnActivate(e);
        }

        protected override void OnDeactivate(ActionEventArgs e) {
            Data.OutlookFolder = textFolder.Text;
            Data.MakeUpdate = checkUpdate.Checked;
            base.OnDeactivate(e);
        }

        /// <summary>
        /// Returning true discards a message, so while this filter is installed every message
        /// except WM_PAINT is dropped, blocking clicks and keys to this application until the
        /// picker returns.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // WM_PAINT - we need the paint event comes 1st, because after combobox drop down list 
            // our wizard do not repaint automatically
            if (m.Msg == 0x0F)
                return false;

            return true;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            AsyncPickFolderDelegate d = new AsyncPickFolderDelegate(DoPickFolder);
            // No callback is passed, so completion is detected by polling IsCompleted below.
            IAsyncResult res = d.BeginInvoke(null, null);

            Application.AddMessageFilter(this);
            try
            {
                while (!res.IsCompleted)
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                // Removing the filter in finally matters: if it stayed installed, all input to the
                // application would keep being discarded.
                Application.RemoveMessageFilter(this);
            }

            // EndInvoke does not rethrow here because DoPickFolder catches every exception itself.
            PickFolderResult pickRes = d.EndInvoke(res);

            // On failure FolderName is empty, so the text box is cleared and Next becomes
            // disabled.
            textFolder.Text = pickRes.FolderName;

            if (!pickRes.IsOK)
                App.ShowError(pickRes.Exception);
        }

        private PickFolderResult DoPickFolder()
        {
            bool ok = true;
            string folder = string.Empty;
            Exception ex = null;
            try
            {
                // Exceptions are captured rather than thrown so they cross back to the UI thread
                // as data and are shown there.
                folder = Data.OutlookService.ImportContactFolder();
            }
            catch (Exception e)
            {
                ok = false;
                ex = e;
            }
            return new PickFolderResult(ok, folder, ex);
        }

        public override WizardAction AllowedActions
        {
            get
            {
                // An empty folder, including after a failed pick, removes Next from the allowed
                // actions.
                if(textFolder.Text.Length == 0)
                    return base.AllowedActions & ~WizardAction.Next;

                return base.AllowedActions;
            }
        }

    }
}
