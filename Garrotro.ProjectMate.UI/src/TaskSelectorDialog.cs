using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks a task, of the project when one is given, in the State given (any when null)
	/// (pjm5TaskBrowseSelectorDialog).
	/// </summary>
	public class TaskSelectorDialog : DocumentListSelectorDialog
	{
		public TaskSelectorDialog()
			: base("Tasks", "FileAs", "ProjectName")
		{
			State = 1;
		}

		public int? ProjectId { get; set; }

		public int? State { get; set; }

		protected override DataView GetData()
		{
			return App.DataManager.ExecuteDataSet("pjm5TaskBrowseSelectorDialog", (object)ProjectId ?? System.DBNull.Value,
				(object)State ?? System.DBNull.Value).Tables[0].DefaultView;
		}
	}
}
