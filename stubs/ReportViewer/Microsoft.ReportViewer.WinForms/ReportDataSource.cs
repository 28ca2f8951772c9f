// Stand-in for Microsoft.Reporting.WinForms (Microsoft.ReportViewer.WinForms assembly), written from the project's callers.
namespace Microsoft.Reporting.WinForms
{
	/// <summary>A named data source of a report (a DataTable or a list).</summary>
	public class ReportDataSource
	{
		public ReportDataSource(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }

		public object Value { get; set; }
	}
}
