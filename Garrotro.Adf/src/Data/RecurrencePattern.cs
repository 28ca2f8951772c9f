using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// When a recurring document repeats: every Interval days, weeks (on DayOfWeekMask), months (on
	/// DayOfMonth, or the Instance-th weekday) or years (MonthOfYear), from PatternStartDate until
	/// PatternEndDate, after Occurrences repeats, or with no end (NoEndData).
	/// </summary>
	public class RecurrencePattern
	{
		private RecurrenceType recurrenceType = RecurrenceType.Weekly;
		private DateTime patternStartDate = DateTime.Today;
		private DateTime patternEndDate = DateTime.Today.AddMonths(1);
		private bool noEndData = true;
		private int occurrences;
		private int interval = 1;
		private DayOfWeekMask dayOfWeekMask = (DayOfWeekMask)(1 << (int)DateTime.Today.DayOfWeek);
		private int instance = 1;
		private Month monthOfYear = (Month)DateTime.Today.Month;
		private int dayOfMonth = DateTime.Today.Day;

		public RecurrenceType RecurrenceType
		{
			get { return recurrenceType; }
			set { recurrenceType = value; }
		}

		public DateTime PatternStartDate
		{
			get { return patternStartDate; }
			set { patternStartDate = value; }
		}

		public DateTime PatternEndDate
		{
			get { return patternEndDate; }
			set { patternEndDate = value; }
		}

		/// <summary>
		/// No end date: the pattern repeats Occurrences times, or for ever when that is 0.
		/// </summary>
		public bool NoEndData
		{
			get { return noEndData; }
			set { noEndData = value; }
		}

		public int Occurrences
		{
			get { return occurrences; }
			set { occurrences = value; }
		}

		public int Interval
		{
			get { return interval; }
			set { interval = value; }
		}

		public DayOfWeekMask DayOfWeekMask
		{
			get { return dayOfWeekMask; }
			set { dayOfWeekMask = value; }
		}

		public int Instance
		{
			get { return instance; }
			set { instance = value; }
		}

		public Month MonthOfYear
		{
			get { return monthOfYear; }
			set { monthOfYear = value; }
		}

		public int DayOfMonth
		{
			get { return dayOfMonth; }
			set { dayOfMonth = value; }
		}
	}
}
