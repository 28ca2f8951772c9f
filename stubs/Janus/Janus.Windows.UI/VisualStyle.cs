// Stand-in for Janus.Windows.UI.VisualStyle (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI
{
	public enum VisualStyle
	{
		Office2003,
		Office2007,
		VS2005
	}
}
