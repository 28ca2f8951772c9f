using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	/// Asks the new password of a login twice and changes it in the session.
	/// </summary>
	public class ChangePassword : Form
	{
		private readonly TextBox textPassword = new TextBox();
		private readonly TextBox textConfirm = new TextBox();

		public ChangePassword(string userName)
		{
			Text = userName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(320, 110);
			AddRow(0, "New password:", textPassword);
			AddRow(1, "Confirm:", textConfirm);
			Button ok = new Button { Text = "OK", Location = new Point(150, 75), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "Cancel", Location = new Point(235, 75), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
			ok.Click += OnOk;
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		private void AddRow(int row, string caption, TextBox box)
		{
			Controls.Add(new Label { Text = caption, Location = new Point(10, 13 + row * 30), AutoSize = true });
			box.Location = new Point(110, 10 + row * 30);
			box.Width = 200;
			box.UseSystemPasswordChar = true;
			Controls.Add(box);
		}

		private void OnOk(object sender, EventArgs e)
		{
			if (textPassword.Text != textConfirm.Text)
			{
				App.ShowError(Properties.Resources.CP_PasswordsDiffer);
				return;
			}
			try
			{
				App.Session.ChangePassword(textPassword.Text);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}
	}
}
