// Stand-in for Janus.Windows.UI.Dock.UIPanelInnerContainer (Janus.Windows.UI assembly), written from the project's callers.
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
	/// <summary>The area of a UIPanel that holds its controls.</summary>
	public class UIPanelInnerContainer : Panel
	{
	}
}
