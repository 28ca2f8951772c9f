// Stand-in for Janus.Windows.Common.JanusColorScheme (Janus.Windows.Common assembly), written from the project's callers.
using System.Drawing;

namespace Janus.Windows.Common
{
	/// <summary>A named set of look settings that a VisualStyleManager hands to its controls.</summary>
	public class JanusColorScheme
	{
		public string Name { get; set; }
		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Color Office2007CustomColor { get; set; }
		public Color HighlightTextColor { get; set; }
	}
}
