// Stand-in for Crystal Reports (CrystalDecisions.Shared assembly), written from the project's callers.
namespace CrystalDecisions.Shared
{
	/// <summary>Where and in which format a report is exported.</summary>
	public class ExportOptions
	{
		public ExportDestinationType ExportDestinationType { get; set; }

		public ExportFormatType ExportFormatType { get; set; }

		public object DestinationOptions { get; set; }
	}
}
