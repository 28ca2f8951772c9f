using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks an employee, of those assigned to the project when one is given (pjm5JournalEmployeeBrowse).
	/// </summary>
	public class JournalEmployeeSelectorDialog : DocumentListSelectorDialog
	{
		public JournalEmployeeSelectorDialog()
			: base("Employees", "FileAs")
		{
		}

		public int? ProjectId { get; set; }

		protected override DataView GetData()
		{
			return App.DataManager.ExecuteDataSet("pjm5JournalEmployeeBrowse", (object)ProjectId ?? System.DBNull.Value).Tables[0].DefaultView;
		}
	}
}
