/*
 * Dialog that shows a single editor page, supplied by a WizardController, for one constraint. On
 * Load it subscribes to the controller's action changes, asks it for the page for the constraint
 * and swaps that page into the panel. Finish and Cancel forward to the controller, and their
 * enabled state follows the actions the controller reports. Load dereferences the controller, so
 * the form needs the two-argument constructor; the parameterless one leaves both fields null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Garrotro.ProjectMate.Notification
{
    public class RuleEditorFrame : Garrotro.Adf.UI.ModalDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel panelWizardPage;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFinish;

        private WizardController controller;
        private IConstraint constraint;

        public RuleEditorFrame()
        {
            InitializeComponent();
            // Double buffering with painting done only in WM_PAINT reduces flicker while the page
            // is swapped in.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public RuleEditorFrame(WizardController controller, IConstraint constraint)
        {
            InitializeComponent();
            if (controller == null || constraint == null)
                throw new ArgumentNullException();
            this.controller = controller;
            this.constraint = constraint;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleEditorFrame));
            this.panelWizardPage = new System.Windows.Forms.Panel();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonFinish = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.SuspendLayout();
            // 
            // panelWizardPage
            // 
            this.panelWizardPage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelWizardPage, "panelWizardPage");
            this.panelWizardPage.Name = "panelWizardPage";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click +=new EventHandler(this.buttonCancel_Click);
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.DialogResult = DialogResult.OK;
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click +=new EventHandler(this.buttonFinish_Click);
            // 
            // RuleEditorFrame
            // 
            this.AcceptButton = this.buttonFinish;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelWizardPage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "RuleEditorFrame";
            this.ShowIcon = false;
            this.Load += new EventHandler(RuleEditorFrame_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void RuleEditorFrame_Load(object sender, EventArgs e)
        {
            // Subscribes before the page is activated, so any action change raised during
            // activation already updates the buttons.
            controller.WizardActionChange += new WizardActionChangeEventHandler(controller_WizardActionChange);

            WizardPage page = controller.GetEditorPage(constraint);
            ActivatePage(page);
        }

        private void ActivatePage(WizardPage page)
        {
            // EndUpdate sits in finally so the panel resumes drawing even if the page's activation
            // throws; Clear removes any earlier page before the new one is added.
            Adf.Common.BeginUpdate(panelWizardPage);
            try
            {
                panelWizardPage.Controls.Clear();
                page.ActivatePage();
                Text = page.Title;
                panelWizardPage.Controls.Add(page);
            }
            finally
            {
                Adf.Common.EndUpdate(panelWizardPage);
            }
        }
        
        private void controller_WizardActionChange(object sender, WizardActionChangeEventArgs e)
        {
            // Each button is enabled only when its flag bit is set in the reported actions. Finish
            // also counts Next as allowed, because this frame has no Next button.
            buttonCancel.Enabled = (e.Actions & WizardAction.Cancel) != 0;
            buttonFinish.Enabled = (e.Actions & WizardAction.Finish) != 0 ||
                (e.Actions & WizardAction.Next) != 0;
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // The controller finishes the wizard first; the dialog then closes with OK after this
            // handler returns, because that is the button's DialogResult.
            controller.FinishWizard();                
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The controller is told to cancel first; the dialog then closes with Cancel after
            // this handler returns.
            controller.CancelWizard();
        }
    }
}
