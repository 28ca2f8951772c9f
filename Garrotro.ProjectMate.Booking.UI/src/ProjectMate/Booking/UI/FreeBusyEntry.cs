/*
 * Holds one day's figures for the free/busy chart: working, planned, approved and actual hours as
 * decimals, plus two derived totals.
 */
using System;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyEntry.
	/// </summary>
	public class FreeBusyEntry
	{
		private DateTime date;
		private decimal workingHours;
		private decimal plannedHours;
		private decimal approvedHours;
		private decimal actualHours;

		public FreeBusyEntry()
		{
		}

		public FreeBusyEntry(DateTime date, decimal plannedHours, decimal approvedHours, decimal actualHours)
		{
			this.date = date;
			this.plannedHours = plannedHours;
			this.approvedHours = approvedHours;
			this.actualHours = actualHours;
			// Without a working-hours argument the value is -1, so FreeHours then comes out
			// negative.
			this.workingHours = -1;
		}

		public FreeBusyEntry(DateTime date, decimal plannedHours, decimal approvedHours, decimal actualHours, decimal workingHours)
		{
			this.date = date;
			this.plannedHours = plannedHours;
			this.approvedHours = approvedHours;
			this.actualHours = actualHours;
			this.workingHours = workingHours;
		}

		public DateTime Date
		{
			get { return date;}
			set { date = value; }
		}

		public decimal WorkingHours
		{
			get { return workingHours; }
			set { workingHours = value; }
		}

		public decimal PlannedHours
		{
			get { return plannedHours; }
			set { plannedHours = value; }
		}

		public decimal ApprovedHours
		{
			get { return approvedHours; }
			set { approvedHours = value; }
		}

		public decimal ActualHours
		{
			get { return actualHours; }
			set { actualHours = value; }
		}

		public decimal TotalPlanned
		{
			get { return(plannedHours + approvedHours); }
		}

		/// <summary>
		/// Free time is working minus planned minus approved; actual hours do not count. Working 8,
		/// planned 3 and approved 2.5 leave 2.5 free. With working hours at -1, the same day gives
		/// -6.5.
		/// </summary>
		public decimal FreeHours
		{
			get { return(WorkingHours - plannedHours - approvedHours); }
		}
	}
}
