// Stand-in for Microsoft.Reporting.WinForms (Microsoft.ReportViewer.WinForms assembly), written from the project's callers.
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
	/// <summary>A report processed on the client: its definition file and its data sources.</summary>
	public class LocalReport
	{
		private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();

		public string ReportPath { get; set; }

		public string DisplayName { get; set; }

		public Collection<ReportDataSource> DataSources
		{
			get { return dataSources; }
		}

		/// <summary>The data are shown on one page.</summary>
		public int GetTotalPages()
		{
			return dataSources.Count > 0 ? 1 : 0;
		}
	}
}
