// Stand-in for Janus.Windows.UI.Dock.PanelImageAlignment (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public enum PanelImageAlignment
	{
		Far
	}
}
