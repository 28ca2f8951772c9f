// Stand-in for Janus.Windows.EditControls.UIProgressBar (Janus.Windows.UI assembly), written from the project's callers.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
	public class UIProgressBar : ProgressBar
	{
		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
	}
}
