// Stand-in for Janus.Windows.Schedule.SchedulePrintDocument (Janus.Windows.Schedule assembly), written from the project's callers.
using System;
using System.Drawing.Printing;

namespace Janus.Windows.Schedule
{
	/// <summary>The print document of a schedule's day view between StartTime and EndTime; this stand-in prints one plain page.</summary>
	public class SchedulePrintDocument : PrintDocument
	{
		public DayViewPrintMode DayViewPrintMode { get; set; }
		public TimeSpan StartTime { get; set; }
		public TimeSpan EndTime { get; set; }
	}
}
