using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Asks how a response to a task request goes out: edited first (ChangeResponse), sent at once
	/// (SendImmediate) or recorded without a message (NoResponse).
	/// </summary>
	public class TaskRequestResponseDialog : DialogBase
	{
		protected Label label1;
		protected RadioButton radioChangeResponse;
		protected RadioButton radioSendImmediate;
		protected RadioButton radioNoResponse;

		public TaskRequestResponseDialog()
		{
			label1 = new Label();
			radioChangeResponse = new RadioButton();
			radioSendImmediate = new RadioButton();
			radioNoResponse = new RadioButton();
			SuspendLayout();
			label1.Name = "label1";
			label1.SetBounds(12, 12, 300, 30);
			radioChangeResponse.Name = "radioChangeResponse";
			radioChangeResponse.Text = "Edit the response before sending";
			radioChangeResponse.SetBounds(24, 46, 288, 20);
			radioSendImmediate.Name = "radioSendImmediate";
			radioSendImmediate.Text = "Send the response now";
			radioSendImmediate.SetBounds(24, 70, 288, 20);
			radioSendImmediate.Checked = true;
			radioNoResponse.Name = "radioNoResponse";
			radioNoResponse.Text = "Don't send a response";
			radioNoResponse.SetBounds(24, 94, 288, 20);
			Text = "Task Request";
			ClientSize = new Size(324, 160);
			Controls.AddRange(new Control[] { label1, radioChangeResponse, radioSendImmediate, radioNoResponse });
			ResumeLayout(false);
		}

		/// <summary>
		/// How the response is to go out.
		/// </summary>
		public TaskRequestResponse Response
		{
			get
			{
				if (radioChangeResponse.Checked)
					return TaskRequestResponse.ChangeResponse;
				if (radioSendImmediate.Checked)
					return TaskRequestResponse.SendImmediate;
				return TaskRequestResponse.NoResponse;
			}
		}

		/// <summary>
		/// The answer the dialog gives.
		/// </summary>
		public virtual TaskRequestResponseType ResponseType
		{
			get { return TaskRequestResponseType.None; }
		}
	}
}
