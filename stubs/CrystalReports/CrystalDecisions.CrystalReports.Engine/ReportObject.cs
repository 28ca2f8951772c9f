// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine assembly), written from the project's callers.
namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>An object placed in a report definition.</summary>
	public class ReportObject
	{
	}
}
