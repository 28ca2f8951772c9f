using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The application's message box: like the system one, plus an optional check box
	/// ("do not show again", "apply to all") and a modeless message that can be revoked.
	/// </summary>
	public static class MessageBox
	{
		private static MessageBoxForm revokable;

		public static DialogResult Show(string text)
		{
			return Show(new MessageBoxParameters(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.None), null);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(new MessageBoxParameters(text, caption, buttons, icon), null);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return Show(new MessageBoxParameters(text, caption, buttons, icon, defaultButton), null);
		}

		public static DialogResult Show(MessageBoxParameters parameters)
		{
			return Show(parameters, null);
		}

		/// <summary>
		/// Shows the message modally; the check box state is written back to parameters.Checked.
		/// </summary>
		public static DialogResult Show(MessageBoxParameters parameters, IWin32Window owner)
		{
			using (MessageBoxForm form = new MessageBoxForm(parameters))
			{
				DialogResult result = owner != null ? form.ShowDialog(owner) : form.ShowDialog();
				parameters.Checked = form.OptionChecked;
				return result;
			}
		}

		/// <summary>
		/// Shows the message without waiting; RevokeMessage closes it. A message still shown is
		/// replaced.
		/// </summary>
		public static void ShowRevokableMessage(MessageBoxParameters parameters, IWin32Window owner)
		{
			RevokeMessage();
			revokable = new MessageBoxForm(parameters);
			revokable.FormClosed += delegate(object sender, FormClosedEventArgs e)
			{
				if (revokable == sender)
				{
					revokable = null;
				}
				((Form)sender).Dispose();
			};
			if (owner != null)
			{
				revokable.Show(owner);
			}
			else
			{
				revokable.Show();
			}
		}

		public static void RevokeMessage()
		{
			MessageBoxForm form = revokable;
			revokable = null;
			if (form != null && !form.IsDisposed)
			{
				form.Close();
			}
		}

		private sealed class MessageBoxForm : Form
		{
			private readonly CheckBox checkOption;

			public MessageBoxForm(MessageBoxParameters p)
			{
				Text = p.Caption ?? string.Empty;
				FormBorderStyle = FormBorderStyle.FixedDialog;
				MaximizeBox = false;
				MinimizeBox = false;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterParent;
				AutoSize = true;
				AutoSizeMode = AutoSizeMode.GrowAndShrink;
				Padding = new Padding(12);

				TableLayoutPanel table = new TableLayoutPanel();
				table.AutoSize = true;
				table.ColumnCount = 2;
				table.Dock = DockStyle.Fill;

				Icon icon = GetIcon(p.Icon);
				if (icon != null)
				{
					PictureBox picture = new PictureBox();
					picture.Image = icon.ToBitmap();
					picture.SizeMode = PictureBoxSizeMode.AutoSize;
					picture.Margin = new Padding(0, 0, 12, 0);
					table.Controls.Add(picture, 0, 0);
				}

				Label label = new Label();
				label.AutoSize = true;
				label.MaximumSize = new Size(480, 0);
				label.Text = p.Text ?? string.Empty;
				label.Name = "labelText";
				table.Controls.Add(label, 1, 0);

				if (!string.IsNullOrEmpty(p.OptionText))
				{
					checkOption = new CheckBox();
					checkOption.AutoSize = true;
					checkOption.Text = p.OptionText;
					checkOption.Checked = p.Checked;
					checkOption.Margin = new Padding(0, 12, 0, 0);
					table.Controls.Add(checkOption, 1, 1);
				}

				FlowLayoutPanel buttons = new FlowLayoutPanel();
				buttons.AutoSize = true;
				buttons.FlowDirection = FlowDirection.RightToLeft;
				buttons.Anchor = AnchorStyles.Right;
				buttons.Margin = new Padding(0, 12, 0, 0);

				DialogResult[] results = GetResults(p.Buttons);
				Button[] created = new Button[results.Length];
				for (int i = results.Length - 1; i >= 0; i--)
				{
					Button button = new Button();
					button.Text = results[i].ToString();
					button.DialogResult = results[i];
					buttons.Controls.Add(button);
					created[i] = button;
				}
				table.Controls.Add(buttons, 0, 2);
				table.SetColumnSpan(buttons, 2);
				Controls.Add(table);

				int defaultIndex = p.DefaultButton == MessageBoxDefaultButton.Button3 ? 2 :
					p.DefaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
				if (defaultIndex >= created.Length)
				{
					defaultIndex = 0;
				}
				AcceptButton = created[defaultIndex];
				ActiveControl = created[defaultIndex];
				foreach (Button button in created)
				{
					if (button.DialogResult == DialogResult.Cancel || (created.Length == 1 && button.DialogResult == DialogResult.OK))
					{
						CancelButton = button;
					}
				}
			}

			public bool OptionChecked
			{
				get { return checkOption != null && checkOption.Checked; }
			}

			private static Icon GetIcon(MessageBoxIcon icon)
			{
				switch (icon)
				{
					case MessageBoxIcon.Error:
						return SystemIcons.Error;
					case MessageBoxIcon.Question:
						return SystemIcons.Question;
					case MessageBoxIcon.Warning:
						return SystemIcons.Warning;
					case MessageBoxIcon.Information:
						return SystemIcons.Information;
					default:
						return null;
				}
			}

			private static DialogResult[] GetResults(MessageBoxButtons buttons)
			{
				switch (buttons)
				{
					case MessageBoxButtons.OKCancel:
						return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
					case MessageBoxButtons.AbortRetryIgnore:
						return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
					case MessageBoxButtons.YesNoCancel:
						return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
					case MessageBoxButtons.YesNo:
						return new DialogResult[] { DialogResult.Yes, DialogResult.No };
					case MessageBoxButtons.RetryCancel:
						return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
					default:
						return new DialogResult[] { DialogResult.OK };
				}
			}
		}
	}
}
