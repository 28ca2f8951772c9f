using System;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// A day that is worked or not worked whatever the weekday mask says; a recurrent one comes
	/// back every year on the same month and day.
	/// </summary>
	public class WorkingDayExclusion
	{
		private DateTime date;
		private bool workingDay;
		private bool recurrent;

		public WorkingDayExclusion( DateTime date ) : this( date,false )
		{
		}

		public WorkingDayExclusion( DateTime date,bool workingDay ) : this( date,workingDay,false )
		{
		}

		public WorkingDayExclusion( DateTime date,bool workingDay,bool recurrent )
		{
			this.date = date.Date;
			this.workingDay = workingDay;
			this.recurrent = recurrent;
		}

		public DateTime Date
		{
			get { return date; }
		}

		public bool WorkingDay
		{
			get { return workingDay; }
		}

		public bool Recurrent
		{
			get { return recurrent; }
		}
	}
}
