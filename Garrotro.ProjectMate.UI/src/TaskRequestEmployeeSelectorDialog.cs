using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks the employees a task is requested from and, below them, a supervisor.
	/// </summary>
	public class TaskRequestEmployeeSelectorDialog : EmployeeSelectorDialog
	{
		private ButtonEx buttonSelector2;
		private TextBox listSelector2;
		private bool isProjectSelected;
		private DocumentRecord supervisor;

		public TaskRequestEmployeeSelectorDialog()
		{
			buttonSelector2 = new ButtonEx();
			listSelector2 = new TextBox();
			SuspendLayout();
			gridList.Height -= 30;
			buttonSelector2.Name = "buttonSelector2";
			buttonSelector2.Text = "Supervisor...";
			buttonSelector2.SetBounds(8, 226, 90, 23);
			buttonSelector2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonSelector2.Click += new EventHandler(buttonSelector2_Click);
			listSelector2.Name = "listSelector2";
			listSelector2.ReadOnly = true;
			listSelector2.SetBounds(104, 227, 248, 21);
			listSelector2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(buttonSelector2);
			Controls.Add(listSelector2);
			Text = "Select Assignees";
			ResumeLayout(false);
		}

		/// <summary>
		/// The employees are those assigned to the project (ProjectId).
		/// </summary>
		public bool IsProjectSelected
		{
			get { return isProjectSelected; }
			set { isProjectSelected = value; }
		}

		public DocumentRecord[] Employees
		{
			get { return SelectedItems; }
		}

		public DocumentRecord Supervisor
		{
			get { return supervisor; }
		}

		private void buttonSelector2_Click(object sender, EventArgs e)
		{
			try
			{
				using (EmployeeSelectorDialog dialog = new EmployeeSelectorDialog())
				{
					dialog.SetSingleSelect();
					if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedItem != null)
					{
						supervisor = dialog.SelectedItem;
						listSelector2.Text = supervisor.FileAs;
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}
	}
}
