// Stand-in for Janus.Windows.EditControls.UICheckBase (Janus.Windows.UI assembly), written from the project's callers.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
	/// <summary>The check box behaviour of the WinForms control, with the look settings the callers set.</summary>
	public class UICheckBase : CheckBox
	{
		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public bool WordWrap { get; set; } = true;
	}
}
