// Stand-in for Janus.Windows.Schedule.DayViewPrintMode (Janus.Windows.Schedule assembly), written from the project's callers.
namespace Janus.Windows.Schedule
{
	public enum DayViewPrintMode
	{
		MaximizeScheduleArea
	}
}
