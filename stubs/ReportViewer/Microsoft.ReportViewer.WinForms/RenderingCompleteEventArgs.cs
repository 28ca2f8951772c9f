// Stand-in for Microsoft.Reporting.WinForms (Microsoft.ReportViewer.WinForms assembly), written from the project's callers.
using System;

namespace Microsoft.Reporting.WinForms
{
	public class RenderingCompleteEventArgs : EventArgs
	{
	}

	public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);
}
