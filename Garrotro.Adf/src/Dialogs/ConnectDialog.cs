using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	/// The login dialog: server, database, user name and password, filled from the command-line
	/// arguments (datasource, database, user, password). When user and password are given as
	/// arguments, the login is tried once before the dialog shows.
	/// </summary>
	public class ConnectDialog : Form
	{
		private readonly TextBox textServer = new TextBox();
		private readonly TextBox textDatabase = new TextBox();
		private readonly TextBox textUser = new TextBox();
		private readonly TextBox textPassword = new TextBox();
		private readonly ConnectEventHandler handler;

		private ConnectDialog(ConnectEventHandler handler)
		{
			this.handler = handler;
			Text = App.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(320, 170);
			textPassword.UseSystemPasswordChar = true;
			AddRow(0, "Server:", textServer);
			AddRow(1, "Database:", textDatabase);
			AddRow(2, "User name:", textUser);
			AddRow(3, "Password:", textPassword);
			Button ok = new Button { Text = "OK", Location = new Point(150, 135), Size = new Size(75, 23) };
			Button cancel = new Button { Text = "Cancel", Location = new Point(235, 135), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
			ok.Click += OnOk;
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			textServer.Text = App.Context.DefaultServer;
			textDatabase.Text = App.Context.DefaultDatabase;
			textUser.Text = App.Arguments["user"] ?? string.Empty;
			textPassword.Text = App.Arguments["password"] ?? string.Empty;
		}

		private void AddRow(int row, string caption, TextBox box)
		{
			Controls.Add(new Label { Text = caption, Location = new Point(10, 13 + row * 30), AutoSize = true });
			box.Location = new Point(110, 10 + row * 30);
			box.Width = 200;
			Controls.Add(box);
		}

		private bool TryConnect()
		{
			ConnectEventArgs e = new ConnectEventArgs(textServer.Text.Trim(), textDatabase.Text.Trim(), textUser.Text, textPassword.Text);
			handler(this, e);
			return !e.Cancel;
		}

		private void OnOk(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				if (TryConnect())
					DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// True once the handler accepted a login; false when the user cancelled.
		/// </summary>
		public static bool Connect(ConnectEventHandler handler)
		{
			using (ConnectDialog dialog = new ConnectDialog(handler))
			{
				if (App.Arguments["user"] != null && App.Arguments["password"] != null && dialog.TryConnect())
					return true;
				return dialog.ShowDialog() == DialogResult.OK;
			}
		}
	}
}
