// Stand-in for Janus.Windows.EditControls.UIGroupBox (Janus.Windows.UI assembly), written from the project's callers.
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.Dock;

namespace Janus.Windows.EditControls
{
	public class UIGroupBox : GroupBox, ISupportInitialize
	{
		public PanelVisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
