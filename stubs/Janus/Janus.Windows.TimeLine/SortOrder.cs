// Stand-in for Janus.Windows.TimeLine.SortOrder (Janus.Windows.TimeLine assembly), written from the project's callers.
namespace Janus.Windows.TimeLine
{
	public enum SortOrder
	{
		Ascending,
		Descending
	}
}
