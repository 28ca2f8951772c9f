using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks a period: one of the named periods added with AddPeriod, or a custom one between two
	/// dates.
	/// </summary>
	public class DatePeriodControl : UserControl
	{
		public enum PeriodType
		{
			Today,
			ThisWeek,
			ThisMonth,
			ThisQuarter,
			Yesterday,
			LastWeek,
			LastMonth,
			LastQuarter,
			Custom
		}

		private ComboBox comboPeriod = new ComboBox();
		private CalendarCombo calendarStart = new CalendarCombo();
		private CalendarCombo calendarEnd = new CalendarCombo();

		public DatePeriodControl()
		{
			SuspendLayout();
			comboPeriod.Name = "comboPeriod";
			comboPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
			comboPeriod.SetBounds(0, 0, 130, 21);
			comboPeriod.SelectedIndexChanged += new EventHandler(comboPeriod_SelectedIndexChanged);
			calendarStart.Name = "calendarStart";
			calendarStart.SetBounds(136, 0, 100, 21);
			calendarEnd.Name = "calendarEnd";
			calendarEnd.SetBounds(242, 0, 100, 21);
			Controls.Add(comboPeriod);
			Controls.Add(calendarStart);
			Controls.Add(calendarEnd);
			Size = new Size(342, 21);
			ResumeLayout(false);
		}

		public void AddPeriod(PeriodType type)
		{
			AddPeriod(type, false);
		}

		public void AddPeriod(PeriodType type, bool selected)
		{
			comboPeriod.Items.Add(type);
			if (selected)
				comboPeriod.SelectedItem = type;
		}

		public DateTime StartDate
		{
			get { return calendarStart.Value.Date; }
		}

		public DateTime EndDate
		{
			get { return calendarEnd.Value.Date.AddDays(1).AddTicks(-1); }
		}

		private void comboPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			PeriodType type = (PeriodType)comboPeriod.SelectedItem;
			calendarStart.Enabled = calendarEnd.Enabled = type == PeriodType.Custom;
			if (type == PeriodType.Custom)
				return;
			DateTime start, end;
			GetPeriod(type, DateTime.Today, out start, out end);
			calendarStart.Value = start;
			calendarEnd.Value = end;
		}

		/// <summary>
		/// The first and last day of a named period around <paramref name="today"/>; weeks start on Monday.
		/// </summary>
		internal static void GetPeriod(PeriodType type, DateTime today, out DateTime start, out DateTime end)
		{
			DateTime week = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
			DateTime month = new DateTime(today.Year, today.Month, 1);
			DateTime quarter = new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1);
			switch (type)
			{
				case PeriodType.Yesterday:
					start = end = today.AddDays(-1);
					break;
				case PeriodType.ThisWeek:
					start = week;
					end = week.AddDays(6);
					break;
				case PeriodType.LastWeek:
					start = week.AddDays(-7);
					end = week.AddDays(-1);
					break;
				case PeriodType.ThisMonth:
					start = month;
					end = month.AddMonths(1).AddDays(-1);
					break;
				case PeriodType.LastMonth:
					start = month.AddMonths(-1);
					end = month.AddDays(-1);
					break;
				case PeriodType.ThisQuarter:
					start = quarter;
					end = quarter.AddMonths(3).AddDays(-1);
					break;
				case PeriodType.LastQuarter:
					start = quarter.AddMonths(-3);
					end = quarter.AddDays(-1);
					break;
				default:
					start = end = today;
					break;
			}
		}
	}
}
