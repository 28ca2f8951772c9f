// Stand-in for Crystal Reports (CrystalDecisions.Windows.Forms assembly), written from the project's callers.
using System;

namespace CrystalDecisions.Windows.Forms
{
	public class NavigateEventArgs : EventArgs
	{
		public NavigateEventArgs(int newPageNumber)
		{
			NewPageNumber = newPageNumber;
		}

		public int NewPageNumber { get; private set; }
	}

	public delegate void NavigateEventHandler(object source, NavigateEventArgs e);
}
