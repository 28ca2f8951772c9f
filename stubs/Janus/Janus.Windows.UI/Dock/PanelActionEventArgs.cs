// Stand-in for Janus.Windows.UI.Dock.PanelActionEventArgs (Janus.Windows.UI assembly), written from the project's callers.
using System;

namespace Janus.Windows.UI.Dock
{
	public class PanelActionEventArgs : EventArgs
	{
		public PanelActionEventArgs(UIPanelBase panel)
		{
			Panel = panel;
		}

		public UIPanelBase Panel { get; }
	}
}
