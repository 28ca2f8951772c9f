using System;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Booking.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The company's working calendar (the weekday mask Pjm5.WorkingDays and the calendar's
	/// exclusions), for counting and adding working days.
	/// </summary>
	public static class EnterpriseCalendar
	{
		private static Calendar calendar;

		private static Calendar Calendar
		{
			get
			{
				if (calendar == null)
				{
					Calendar value = new Calendar();
					object days = App.Session.GetParameterValue("Pjm5", "WorkingDays");
					if (days != null && days != DBNull.Value)
						value.WorkingDays = (DayOfWeekMask)Convert.ToInt32(days);
					calendar = value;
				}
				return calendar;
			}
		}

		/// <summary>
		/// The working days from start to end, both counted.
		/// </summary>
		public static double GetWorkingDays(DateTime start, DateTime end)
		{
			return Calendar.GetWorkingDays(start, end);
		}

		/// <summary>
		/// The day on which the given number of working days from the date (counted) ends.
		/// </summary>
		public static DateTime AddWorkingDays(DateTime date, double days)
		{
			return Calendar.AddWorkingDays(date, (decimal)days);
		}
	}
}
