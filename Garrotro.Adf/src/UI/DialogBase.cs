using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A modal dialog with OK and Cancel buttons in its bottom right corner. OK sets the dialog
	/// result to OK and calls OnOK; an OnOK that sets DialogResult to None keeps the dialog open.
	/// </summary>
	public class DialogBase : ModalDialog
	{
		protected ButtonEx buttonOK;
		protected ButtonEx buttonCancel;
		private Point defaultOKLocation;
		private Point defaultCancelLocation;

		public DialogBase()
		{
			buttonOK = new ButtonEx();
			buttonCancel = new ButtonEx();
			SuspendLayout();

			buttonOK.Name = "buttonOK";
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Size = new Size(75, 23);
			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonOK.TabIndex = 100;
			buttonOK.Click += new EventHandler(buttonOK_Click);

			buttonCancel.Name = "buttonCancel";
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.TabIndex = 101;

			ClientSize = new Size(300, 200);
			buttonOK.Location = new Point(ClientSize.Width - 164, ClientSize.Height - 31);
			buttonCancel.Location = new Point(ClientSize.Width - 83, ClientSize.Height - 31);
			defaultOKLocation = buttonOK.Location;
			defaultCancelLocation = buttonCancel.Location;

			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			ResumeLayout(false);
		}

		/// <summary>
		/// A button that the derived form neither moved nor placed elsewhere goes to the bottom
		/// right corner of the final client area. Anchoring alone does not do it under Mono, which
		/// keeps the buttons where the 300x200 constructor size put them when the derived
		/// InitializeComponent resizes the form with layout suspended.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (buttonOK.Parent == this && buttonOK.Location == defaultOKLocation)
				buttonOK.Location = new Point(ClientSize.Width - buttonOK.Width - buttonCancel.Width - 14, ClientSize.Height - buttonOK.Height - 8);
			if (buttonCancel.Parent == this && buttonCancel.Location == defaultCancelLocation)
				buttonCancel.Location = new Point(ClientSize.Width - buttonCancel.Width - 8, ClientSize.Height - buttonCancel.Height - 8);
			base.OnLoad(e);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				DialogResult = DialogResult.OK;
				OnOK();
			}
			catch (Exception ex)
			{
				DialogResult = DialogResult.None;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Runs when OK is clicked, before the dialog closes.
		/// </summary>
		protected virtual void OnOK()
		{
		}
	}
}
