// Stand-in for Crystal Reports (CrystalDecisions.Shared assembly), written from the project's callers.
namespace CrystalDecisions.Shared
{
	public enum ExportDestinationType { NoDestination, DiskFile }

	public enum ExportFormatType { NoFormat, Excel, WordForWindows }

	public enum OpenReportMethod { OpenReportByDefault, OpenReportByTempCopy }
}
