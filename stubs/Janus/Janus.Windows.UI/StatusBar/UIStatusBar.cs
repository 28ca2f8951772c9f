// Stand-in for Janus.Windows.UI.StatusBar.UIStatusBar (Janus.Windows.UI assembly), written from the project's callers.
using System.Windows.Forms;

namespace Janus.Windows.UI.StatusBar
{
	/// <summary>The WinForms status bar showing its UIStatusBarPanel panels.</summary>
	public class UIStatusBar : System.Windows.Forms.StatusBar
	{
		public UIStatusBar()
		{
			ShowPanels = true;
			Dock = DockStyle.Bottom;
		}

		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
	}
}
