// Stand-in for Janus.Windows.TimeLine.GroupMode (Janus.Windows.TimeLine assembly), written from the project's callers.
namespace Janus.Windows.TimeLine
{
	public enum GroupMode
	{
		Expand,
		Collapse
	}
}
