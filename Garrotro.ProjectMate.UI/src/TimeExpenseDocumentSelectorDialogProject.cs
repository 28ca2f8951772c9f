using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks the document (task, issue, service request...) a time entry or an expense is made for,
	/// from the combo list TableName of class Class, of the project when one is given.
	/// </summary>
	public class TimeExpenseDocumentSelectorDialogProject : DocumentListSelectorDialog
	{
		public TimeExpenseDocumentSelectorDialogProject()
			: base("Documents", "FileAs")
		{
		}

		public string Class { get; set; }

		public string TableName { get; set; }

		public int? ProjectID { get; set; }

		protected override DataView GetData()
		{
			if (!string.IsNullOrEmpty(Class))
				Text = App.DocumentManager.Documents[Class].Caption;
			Garrotro.Adf.Data.ComboDataSource source = App.ComboDataSources[TableName];
			string filter = ProjectID.HasValue && source.ContainsColumn("ProjectID") ? "[ProjectID]=" + ProjectID.Value : string.Empty;
			return source.GetDataView(filter, "FileAs");
		}
	}
}
