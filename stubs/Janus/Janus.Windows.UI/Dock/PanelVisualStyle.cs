// Stand-in for Janus.Windows.UI.Dock.PanelVisualStyle (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public enum PanelVisualStyle
	{
		Office2007,
		VS2005
	}
}
