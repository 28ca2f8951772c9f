// Stand-in for Microsoft.Reporting.WinForms (Microsoft.ReportViewer.WinForms assembly), written from the project's callers.
using System.ComponentModel;

namespace Microsoft.Reporting.WinForms
{
	public class ReportPrintEventArgs : CancelEventArgs
	{
	}

	public delegate void ReportPrintEventHandler(object sender, ReportPrintEventArgs e);
}
