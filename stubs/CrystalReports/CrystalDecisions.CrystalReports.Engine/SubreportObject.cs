// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine assembly), written from the project's callers.
namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>A subreport placed in a report.</summary>
	public class SubreportObject : ReportObject
	{
		private readonly ReportDocument subreport = new ReportDocument();

		public string SubreportName { get; set; }

		public ReportDocument OpenSubreport(string subreportName)
		{
			return subreport;
		}
	}
}
