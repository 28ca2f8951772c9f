/*
 * Dialog shell for a step-by-step wizard. A panel hosts one page at a time, while the controller
 * decides the next or previous page and which buttons are allowed. On load it takes the title from
 * the controller data, subscribes to action changes and shows the first page returned by
 * GetNextPage. When pages switch, the outgoing page accepts its input before the new one is
 * activated and added. Finish and Cancel only notify the controller; the form closes through the
 * buttons' dialog results.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Notification
{
	public class WizardBase : Adf.UI.ModalDialog
	{
		private System.ComponentModel.IContainer components;
		private Panel panelWizardPage;
		private Adf.UI.BasicControl.ButtonEx buttonCancel;
		private Adf.UI.BasicControl.ButtonEx buttonBack;
		private Adf.UI.BasicControl.ButtonEx buttonNext;
		private Adf.UI.BasicControl.ButtonEx buttonFinish;
		private WizardController controller;

		public WizardBase()
		{
			InitializeComponent();

			// Double buffering with all painting done in WM_PAINT reduces flicker while pages are
			// swapped.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public WizardBase(WizardController controller)
		{
			InitializeComponent();

			if (controller == null)
			{
				throw new ArgumentNullException();
			}

			this.controller = controller;

			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardBase));
			this.panelWizardPage = new Panel();
			this.buttonCancel = new Adf.UI.BasicControl.ButtonEx();
			this.buttonBack = new Adf.UI.BasicControl.ButtonEx();
			this.buttonNext = new Adf.UI.BasicControl.ButtonEx();
			this.buttonFinish = new Adf.UI.BasicControl.ButtonEx();
			this.SuspendLayout();

			resources.ApplyResources(this.panelWizardPage, "panelWizardPage");
			this.panelWizardPage.BackColor = System.Drawing.Color.Transparent;
			this.panelWizardPage.Name = "panelWizardPage";

			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

			resources.ApplyResources(this.buttonBack, "buttonBack");
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.UseVisualStyleBackColor = true;
			this.buttonBack.Click += new EventHandler(this.buttonBack_Click);

			resources.ApplyResources(this.buttonNext, "buttonNext");
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new EventHandler(this.buttonNext_Click);

			resources.ApplyResources(this.buttonFinish, "buttonFinish");
			this.buttonFinish.DialogResult = DialogResult.OK;
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.UseVisualStyleBackColor = true;
			this.buttonFinish.Click += new EventHandler(this.buttonFinish_Click);

			this.AcceptButton = this.buttonNext;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonFinish);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.panelWizardPage);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Name = "WizardBase";
			this.ShowIcon = false;
			this.Load += new EventHandler(this.WizardBase_Load);
			this.ResumeLayout(false);
		}

		private void WizardBase_Load(object sender, EventArgs e)
		{
			this.Text = this.controller.Data.WizardTitle;
			// Subscribing before the first GetNextPage means any action change raised while
			// choosing the first page already updates the buttons.
			this.controller.WizardActionChange += new WizardActionChangeEventHandler(controller_WizardActionChange);
			WizardPage page = this.controller.GetNextPage();
			this.ActivatePage(page);
		}

		private void ActivatePage(WizardPage page)
		{
			// The finally block keeps BeginUpdate and EndUpdate paired even if a page throws.
			Common.BeginUpdate(this.panelWizardPage);
			try
			{
				// The panel holds at most one page, so index 0 is the current page. It accepts its
				// input before it is removed; Clear removes it without disposing it.
				if (this.panelWizardPage.Controls.Count > 0)
				{
					WizardPage wizardPage = (WizardPage)this.panelWizardPage.Controls[0];
					wizardPage.AcceptPage();
					this.panelWizardPage.Controls.Clear();
				}
				// The new page is activated before it joins the panel.
				page.ActivatePage();
				this.panelWizardPage.Controls.Add(page);
				// Runs after the page is in place, so focus goes to Finish when it is enabled and
				// to Next otherwise.
				this.SetFocusButton();
			}
			finally
			{
				Common.EndUpdate(this.panelWizardPage);
			}
		}

		private void SetFocusButton()
		{
			if (this.buttonFinish.Enabled)
			{
				this.AcceptButton = this.buttonFinish;
				this.buttonFinish.Focus();
			}
			else
			{
				this.AcceptButton = this.buttonNext;
				this.buttonNext.Focus();
			}
		}

		private void controller_WizardActionChange(object sender, WizardActionChangeEventArgs e)
		{
			// Each button is enabled only when its bit is set in the action mask; for example,
			// Next|Cancel enables just those two.
			this.buttonCancel.Enabled = !((e.Actions & WizardAction.Cancel) == 0);
			this.buttonFinish.Enabled = !((e.Actions & WizardAction.Finish) == 0);
			this.buttonNext.Enabled = !((e.Actions & WizardAction.Next) == 0);
			this.buttonBack.Enabled = !((e.Actions & WizardAction.Back) == 0);

			// AcceptButton moves to Finish here but is not moved back to Next; SetFocusButton
			// handles both directions on a page change.
			if (this.buttonFinish.Enabled)
			{
				this.AcceptButton = this.buttonFinish;
			}
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			WizardPage page = this.controller.GetNextPage();
			this.ActivatePage(page);
		}

		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			// Finish carries DialogResult.OK, so the form closes once this returns; Cancel closes
			// the same way with DialogResult.Cancel.
			this.controller.FinishWizard();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.controller.CancelWizard();
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			// Going back uses the same ActivatePage path, so the page being left also gets
			// AcceptPage.
			WizardPage page = this.controller.GetPrevPage();
			this.ActivatePage(page);
		}
	}
}
