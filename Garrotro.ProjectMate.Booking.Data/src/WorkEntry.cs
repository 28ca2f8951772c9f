using System;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// The work of an assignment on one day. A committed entry is fixed: planning leaves it and
	/// counts it as actual work.
	/// </summary>
	public class WorkEntry
	{
		private DateTime date;
		private int workMinutes;
		private bool committed;

		internal WorkEntry( DateTime date,int workMinutes,bool committed )
		{
			this.date = date.Date;
			this.workMinutes = workMinutes;
			this.committed = committed;
		}

		public DateTime Date
		{
			get { return date; }
		}

		public int WorkMinutes
		{
			get { return workMinutes; }
		}

		public bool Committed
		{
			get { return committed; }
		}
	}
}
