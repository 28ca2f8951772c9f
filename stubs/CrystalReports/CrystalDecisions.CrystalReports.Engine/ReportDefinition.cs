// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine assembly), written from the project's callers.
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>The objects of a report; the stand-in reads no report file, so it has none.</summary>
	public class ReportDefinition
	{
		private readonly List<ReportObject> reportObjects = new List<ReportObject>();

		public List<ReportObject> ReportObjects
		{
			get { return reportObjects; }
		}
	}
}
