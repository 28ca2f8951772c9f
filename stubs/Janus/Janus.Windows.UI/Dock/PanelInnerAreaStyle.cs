// Stand-in for Janus.Windows.UI.Dock.PanelInnerAreaStyle (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public enum PanelInnerAreaStyle
	{
		Window,
		ContainerPanel,
		ControlContainer
	}
}
