// Stand-in for Janus.Windows.UI.Dock.PanelDockStyle (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public enum PanelDockStyle
	{
		Left,
		Right,
		Top,
		Fill
	}
}
