// Stand-in for Crystal Reports (CrystalDecisions.Windows.Forms assembly), written from the project's callers.
using System;

namespace CrystalDecisions.Windows.Forms
{
	public class ZoomEventArgs : EventArgs
	{
		public ZoomEventArgs(int newZoomFactor)
		{
			NewZoomFactor = newZoomFactor;
		}

		public int NewZoomFactor { get; private set; }
	}

	public delegate void ZoomEventHandler(object source, ZoomEventArgs e);
}
