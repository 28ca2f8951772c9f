/*
 * Modal progress dialog that stays open until its owner allows it to close. The owner calls
 * InitializeProgress to set the label and range, then SetProgress for each step, and finally sets
 * CanClose to true, which records permission and sets DialogResult to OK. Until then OnFormClosing
 * cancels every close attempt. Once the window handle exists, the Close item on the system menu is
 * grayed through user32.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Garrotro.Adf.UI;
using System.ComponentModel;
using System.Drawing;
using Garrotro.ProjectMate.Folder;
namespace Garrotro.ProjectMate.MspIntegration
{
    public class Synchronization : ModalDialog
    {
        #region Fields

        // These are the Win32 constants needed to 
        // disable and enable the Close button
        const int SC_CLOSE = 0xF060;
        const int MF_BYCOMMAND = 0x00000000;
        const int MF_GRAYED = 0x00000001;
        const int MF_ENABLED = 0x00000000;

        // Form cannot be closed until all work is done
        private bool _canClose = false;
       
        #endregion

        #region Environment Methods

        [DllImport("user32.dll")]
        private static extern IntPtr
           GetSystemMenu(IntPtr hWnd, bool revert);
        [DllImport("user32.dll")]
        private static extern int
           EnableMenuItem(IntPtr hMenu, int idEnableItem,
              int enable);

        #endregion

        #region Constructor and Deconstructor

        public Synchronization()
        {
            InitializeComponent();

            OperationMode operationMode = ProjectProvider.OperationMode;
        }

        public void SetProgress(string text, int value)
        {
            labelSync.Text = text;
            // This call does not pump messages; of these methods, only ResetProgress calls
            // Application.DoEvents.
            progressSync.Value = value;
        }

        public void InitializeProgress(string text, int value)
        {
            // Maximum is set before Minimum is fixed at 0, so the range becomes 0 to value; for
            // example, InitializeProgress("Sync", 40) gives a range of 0 to 40.
            progressSync.Maximum = value;
            labelSync.Text = text;
            progressSync.Minimum = 0;
        }

        public void ResetProgress()
        {
            progressSync.Value = 0;
            // DoEvents processes pending window messages so the reset is painted before the caller
            // carries on with its work.
            Application.DoEvents();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Graying Close needs the window handle, so it waits until the handle has been
            // created, after base setup has run.
            DisableCloseButton();
        }

        [Browsable(false)]
        public bool CanClose
        {
            set 
            {
                _canClose = value;
                // _canClose is set before DialogResult because setting DialogResult closes the
                // modal form, and OnFormClosing must already see true to allow it. Setting false
                // only blocks later closes.
                if (value == true)
                    DialogResult = DialogResult.OK;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Every close request, whatever its source, is cancelled while _canClose is false.
            e.Cancel = !_canClose;
            base.OnFormClosing(e);
        }

        private void DisableCloseButton()
        {
            // Without user32 (Mono) the Close item stays; OnFormClosing still refuses the close.
            try
            {
            // 1. Get the Control Box' menu handle
            IntPtr hMenu = GetSystemMenu(this.Handle, false);
            // 2. Disable the close menu item (it's grayed)
            EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED); 
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelSync;
        protected Garrotro.Adf.UI.BasicControl.ProgressBarEx progressSync;
        private void InitializeComponent()
        {
            this.labelSync = new System.Windows.Forms.Label();
            this.progressSync = new Garrotro.Adf.UI.BasicControl.ProgressBarEx();
            this.SuspendLayout();
            // 
            // labelSync
            // 
            this.labelSync.BackColor = System.Drawing.Color.Transparent;
            this.labelSync.Location = new System.Drawing.Point(12, 9);
            this.labelSync.Name = "labelSync";
            this.labelSync.Size = new System.Drawing.Size(371, 31);
            this.labelSync.TabIndex = 1;
            this.labelSync.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // progressSync
            // 
            this.progressSync.Location = new System.Drawing.Point(12, 53);
            this.progressSync.Name = "progressSync";
            this.progressSync.Size = new System.Drawing.Size(371, 16);
            this.progressSync.TabIndex = 2;
            this.progressSync.Value = 33;
            // 
            // Synchronization
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 81);
            this.ControlBox = false;
            this.Controls.Add(this.progressSync);
            this.Controls.Add(this.labelSync);
            this.Name = "Synchronization";
            this.Text = "";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
