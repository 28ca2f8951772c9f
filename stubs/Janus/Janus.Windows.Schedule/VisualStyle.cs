// Stand-in for Janus.Windows.Schedule.VisualStyle (Janus.Windows.Schedule assembly), written from the project's callers.
namespace Janus.Windows.Schedule
{
	public enum VisualStyle
	{
		Office2007
	}
}
