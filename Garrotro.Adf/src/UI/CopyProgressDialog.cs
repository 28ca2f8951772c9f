using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Shows the progress of copying a large piece of data (a document to or from the database)
	/// and lets the user cancel it when the copy allows that.
	/// </summary>
	public class CopyProgressDialog : Form, ICopyProgress
	{
		private readonly bool canCancel;
		private ProgressBar progressBar;
		private Button buttonCancel;
		private int length;
		private int position;

		public CopyProgressDialog() : this(true)
		{
		}

		public CopyProgressDialog(bool canCancel)
		{
			this.canCancel = canCancel;
			progressBar = new ProgressBar();
			buttonCancel = new Button();
			SuspendLayout();

			progressBar.Location = new Point(12, 12);
			progressBar.Size = new Size(296, 18);

			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(233, 38);
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.Enabled = canCancel;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);

			Text = Application.ProductName;
			ClientSize = new Size(320, 73);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Controls.Add(progressBar);
			Controls.Add(buttonCancel);
			ResumeLayout(false);
		}

		public bool CanCancel
		{
			get { return canCancel; }
		}

		public event EventHandler Cancel;

		public void Initialize(int length)
		{
			this.length = length;
			position = 0;
			progressBar.Value = 0;
			Show();
			Application.DoEvents();
		}

		public void Progress(int write)
		{
			position += write;
			progressBar.Value = length > 0 ? (int)Math.Min(100L, position * 100L / length) : 100;
			Application.DoEvents();
		}

		public void Complete()
		{
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			buttonCancel.Enabled = false;
			EventHandler handler = Cancel;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
