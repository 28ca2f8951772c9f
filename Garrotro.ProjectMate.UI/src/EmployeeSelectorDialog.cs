using System;
using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks employees: all of them, or those assigned to a project (ProjectId), or those of a
	/// qualification (QualificationId).
	/// </summary>
	public class EmployeeSelectorDialog : ListSelectorDialog
	{
		private int? projectId;
		private int? qualificationId;

		public EmployeeSelectorDialog()
		{
			Text = "Select Employees";
		}

		public int ProjectId
		{
			get { return projectId ?? 0; }
			set { projectId = value; }
		}

		public int QualificationId
		{
			get { return qualificationId ?? 0; }
			set { qualificationId = value; }
		}

		protected override DataTable Query()
		{
			return App.DataManager.ExecuteDataTable("pjm5EmployeeSelectorBrowse", (object)projectId ?? DBNull.Value, (object)qualificationId ?? DBNull.Value);
		}
	}
}
