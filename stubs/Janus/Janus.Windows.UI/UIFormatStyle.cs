// Stand-in for the format style of the Janus.Windows.UI assembly, written from the project's callers.
using System.Drawing;

namespace Janus.Windows.UI
{
	/// <summary>Font and colours that a part of a control is drawn with; empty values mean the control's own.</summary>
	public class UIFormatStyle
	{
		public Font Font { get; set; }
		public TriState FontBold { get; set; }
		public Color BackColor { get; set; } = Color.Empty;
		public Color ForeColor { get; set; } = Color.Empty;
		public AlphaMode BackColorAlphaMode { get; set; }
	}
}
