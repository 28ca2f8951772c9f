// Stand-in for Janus.Windows.Common.VisualStyle (Janus.Windows.Common assembly), written from the project's callers.
namespace Janus.Windows.Common
{
	public enum VisualStyle
	{
		Office2007
	}
}
