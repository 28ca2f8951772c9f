using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Edits a project task's place in the task list (its index) and its WBS code.
	/// </summary>
	public class TaskIndexAndWbsDialog : DialogBase
	{
		private object taskID;
		private NumericUpDown numericIndex;
		private TextBox textWbs;

		public TaskIndexAndWbsDialog(object taskID, int taskIndex, string wbs)
		{
			this.taskID = taskID;
			numericIndex = new NumericUpDown();
			textWbs = new TextBox();
			SuspendLayout();
			Label labelIndex = new Label { Text = "Index:", Location = new Point(12, 15), AutoSize = true };
			numericIndex.Name = "numericIndex";
			numericIndex.SetBounds(80, 12, 80, 21);
			numericIndex.Maximum = int.MaxValue;
			numericIndex.Value = Math.Max(0, taskIndex);
			Label labelWbs = new Label { Text = "WBS:", Location = new Point(12, 43), AutoSize = true };
			textWbs.Name = "textWbs";
			textWbs.SetBounds(80, 40, 200, 21);
			textWbs.Text = wbs;
			Text = "Task Index and WBS";
			ClientSize = new Size(292, 108);
			Controls.AddRange(new Control[] { labelIndex, numericIndex, labelWbs, textWbs });
			ResumeLayout(false);
		}

		protected override void OnOK()
		{
			App.DataManager.ExecuteNonQuery("pjm6TaskIndexAndWbsUpdate", taskID, (int)numericIndex.Value, textWbs.Text);
		}
	}
}
