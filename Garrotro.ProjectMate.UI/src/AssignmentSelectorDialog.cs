using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks assignments (employees' memberships) of a project.
	/// </summary>
	public class AssignmentSelectorDialog : ListSelectorDialog
	{
		private int projectId;

		public AssignmentSelectorDialog()
		{
			Text = "Select Assignments";
		}

		public int ProjectId
		{
			get { return projectId; }
			set { projectId = value; }
		}

		public DocumentRecord[] SelectedAssignments
		{
			get { return SelectedItems; }
		}

		protected override DataTable Query()
		{
			return App.DataManager.ExecuteDataTable("pjm5TaskAssignmentBrowseSelectorDialog", projectId);
		}
	}
}
