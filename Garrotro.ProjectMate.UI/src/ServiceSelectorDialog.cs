using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks a service, of those assigned to the project when one is given (pjm5ServiceBrowseSelectorDialog).
	/// </summary>
	public class ServiceSelectorDialog : DocumentListSelectorDialog
	{
		public ServiceSelectorDialog()
			: base("Services", "Code", "FileAs")
		{
		}

		public int? ProjectId { get; set; }

		protected override DataView GetData()
		{
			return App.DataManager.ExecuteDataSet("pjm5ServiceBrowseSelectorDialog", (object)ProjectId ?? System.DBNull.Value).Tables[0].DefaultView;
		}
	}
}
