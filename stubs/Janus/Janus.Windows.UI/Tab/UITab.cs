// Stand-in for Janus.Windows.UI.Tab.UITab (Janus.Windows.UI assembly), written from the project's callers.
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	/// <summary>The WinForms tab control, holding UITabPage pages.</summary>
	public class UITab : TabControl, ISupportInitialize
	{
		public TabVisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
