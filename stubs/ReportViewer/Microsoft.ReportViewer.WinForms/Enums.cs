// Stand-in for Microsoft.Reporting.WinForms (Microsoft.ReportViewer.WinForms assembly), written from the project's callers.
namespace Microsoft.Reporting.WinForms
{
	public enum ProcessingMode { Local, Remote }

	public enum DisplayMode { Normal, PrintLayout }

	public enum ZoomMode { FullPage, PageWidth, Percent }
}
