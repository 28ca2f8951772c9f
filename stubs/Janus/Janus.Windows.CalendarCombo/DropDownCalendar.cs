// Stand-in for the drop-down calendar of Janus.Windows.CalendarCombo.CalendarCombo (Janus.Windows.CalendarCombo assembly), written from the project's callers.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
	/// <summary>The settings of the month calendar a CalendarCombo drops down.</summary>
	public class DropDownCalendar : Control
	{
		public Font HeaderFont { get; set; }
		public DateTime FirstMonth { get; set; }
		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public DayOfWeekAbbreviation DayOfWeekAbbreviation { get; set; }
		public CalendarDayOfWeek FirstDayOfWeek { get; set; }
		public bool WeekNumbers { get; set; }
		public CalendarWeekRule WeekRule { get; set; }
	}
}
