// Stand-in for Janus.Windows.TimeLine.TimeLinePrintDocument (Janus.Windows.TimeLine assembly), written from the project's callers.
using System.Drawing.Printing;

namespace Janus.Windows.TimeLine
{
	public class TimeLinePrintDocument : PrintDocument
	{
		/// <summary>Lays the pages out again after the page settings changed; this stand-in prints one plain page.</summary>
		public void PrepareDocument()
		{
		}
	}
}
