/*
 * Edits one persisted URL setting in a modal dialog: OnLoad fills the text box from saved
 * settings, OK writes the text back and saves it, and Url exposes the box's current text to the
 * caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf.StyledControls;

namespace Garrotro.ProjectMate.UI
{
	public class WebPageSettings : ModalDialog
	{
        private IContainer components;

		public WebPageSettings()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			// Reload drops any unsaved in-memory change, so the box shows the value last saved to
			// disk.
			Properties.Settings.Default.Reload();
			this.textUrl.Text = Properties.Settings.Default.WP_Url;
			// Called after the text is set, so Load handlers already see the saved URL.
			base.OnLoad(e);
		}

		public string Url
		{
			// Reads the box live, so after Cancel it still returns whatever was typed, unsaved.
			get { return this.textUrl.Text; }
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				// The button's DialogResult closes the dialog whether or not Save succeeds; a
				// failure is only reported to the user.
				Properties.Settings.Default.WP_Url = this.textUrl.Text;
                Properties.Settings.Default.Save();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        private ButtonEx buttonOK;
        private ButtonEx buttonCancel;
        private Label label1;
        private TextBoxEx textUrl;
        private IconBox pictureBox;
        private Label label3;
        /// <summary>
        /// Enter and Escape map to OK and Cancel through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WebPageSettings));
            this.buttonOK = new ButtonEx();
            this.buttonCancel = new ButtonEx();
            this.label1 = new Label();
            this.textUrl = new TextBoxEx();
            this.pictureBox = new IconBox();
            this.label3 = new Label();
            this.pictureBox.BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.Transparent;
            this.label1.Name = "label1";
            this.textUrl.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textUrl.AutoCompleteSource = AutoCompleteSource.AllUrl;
            resources.ApplyResources(this.textUrl, "textUrl");
            this.textUrl.Name = "textUrl";
            this.pictureBox.BackColor = Color.Transparent;
            this.pictureBox.Icon = (Icon) resources.GetObject("pictureBox.Icon");
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = Color.Transparent;
            this.label3.Name = "label3";
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.textUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "WebPageSettings";
            this.pictureBox.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
