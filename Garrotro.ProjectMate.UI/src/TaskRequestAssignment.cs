using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The assignees of a task request and their answers (its TaskRequestAssignment table), opened
	/// from the info panel.
	/// </summary>
	public class TaskRequestAssignment : ModalDialog
	{
		private GridEX grid;
		private Button buttonClose;
		private IDataItem dataSource;

		public TaskRequestAssignment()
		{
			grid = new GridEX();
			buttonClose = new Button();
			SuspendLayout();
			grid.Name = "grid";
			grid.SetBounds(8, 8, 404, 200);
			grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grid.AllowEdit = InheritableBoolean.False;
			grid.GroupByBoxVisible = false;
			buttonClose.Name = "buttonClose";
			buttonClose.Text = "Close";
			buttonClose.DialogResult = DialogResult.Cancel;
			buttonClose.SetBounds(337, 216, 75, 23);
			buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			Text = "Task Request Assignees";
			ClientSize = new Size(420, 247);
			CancelButton = buttonClose;
			Controls.AddRange(new Control[] { grid, buttonClose });
			ResumeLayout(false);
		}

		/// <summary>
		/// The task request whose assignees are shown.
		/// </summary>
		public IDataItem DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				if (dataSource != null && dataSource.DataSet != null)
					grid.DataSource = dataSource.DataSet.Tables["TaskRequestAssignment"];
			}
		}
	}
}
