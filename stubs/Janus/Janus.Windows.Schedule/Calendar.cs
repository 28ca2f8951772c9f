// Stand-in for Janus.Windows.Schedule.Calendar (Janus.Windows.Schedule assembly), written from the project's callers.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.Schedule
{
	/// <summary>The WinForms month calendar; SelectionChanged tells of each date picked.</summary>
	public class Calendar : MonthCalendar, ISupportInitialize
	{
		public event EventHandler SelectionChanged;

		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }

		public DateTime CurrentDate
		{
			get { return SelectionStart.Date; }
			set { SetDate(value); }
		}

		public DateTime FirstMonth { get; set; }

		protected override void OnDateChanged(DateRangeEventArgs drevent)
		{
			base.OnDateChanged(drevent);
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
