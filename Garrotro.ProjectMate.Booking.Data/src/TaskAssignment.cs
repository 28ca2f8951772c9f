using System;
using System.Collections;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// An assignment's share of a task. Work (hours) is Units times the calendar's working hours
	/// times the task's working days; setting one sets the other. The work not yet committed is
	/// spread evenly over the task's working days that have no committed entry.
	/// </summary>
	public class TaskAssignment
	{
		private Task task;
		private Assignment assignment;
		private int state;
		private decimal units;
		private decimal work;
		private bool msAvailable;
		private decimal remainingOvertimeWork;
		private WorkList workList;

		internal TaskAssignment( Task task,Assignment assignment,int state,decimal units,decimal work,bool msAvailable,decimal remainingOvertimeWork )
		{
			this.task = task;
			this.assignment = assignment;
			this.state = state;
			this.units = units;
			this.work = work;
			this.msAvailable = msAvailable;
			this.remainingOvertimeWork = remainingOvertimeWork;
			workList = new WorkList( this );
		}

		public Task Task
		{
			get { return task; }
		}

		public Assignment Assignment
		{
			get { return assignment; }
		}

		/// <summary>
		/// A TaskAssignmentState value.
		/// </summary>
		public int State
		{
			get { return state; }
			internal set { state = value; }
		}

		public bool MsAvailable
		{
			get { return msAvailable; }
		}

		public bool FromMsProject
		{
			get { return task.FromMsProject; }
		}

		public decimal Units
		{
			get { return units; }
			set
			{
				units = value;
				work = units * Capacity;
				Plan();
			}
		}

		public decimal Work
		{
			get { return work; }
			set
			{
				work = value;
				if( Capacity > 0 )
				{
					units = work / Capacity;
				}
				Plan();
			}
		}

		/// <summary>
		/// The committed work.
		/// </summary>
		public decimal ActualWork
		{
			get { return workList.CommittedMinutes / 60m; }
		}

		public decimal RemainingWork
		{
			get { return work - ActualWork; }
			set { Work = ActualWork + value; }
		}

		public decimal RemainingOvertimeWork
		{
			get { return remainingOvertimeWork; }
			set { remainingOvertimeWork = value; }
		}

		public WorkList WorkList
		{
			get { return workList; }
		}

		/// <summary>
		/// The hours one unit gives over the task's working days.
		/// </summary>
		private decimal Capacity
		{
			get { return task.Calendar.WorkingHours * task.Duration; }
		}

		/// <summary>
		/// Keeps the units, takes the work they give over the task's current dates and plans it.
		/// </summary>
		internal void Commit()
		{
			work = units * Capacity;
			Plan();
		}

		internal void Plan()
		{
			workList.ClearUnCommitted();
			ArrayList days = new ArrayList();
			for( DateTime day = task.StartDate; day <= task.DueDate; day = day.AddDays( 1 ) )
			{
				if( task.Calendar.IsWorkingDay( day ) && !workList.Contains( day ) )
				{
					days.Add( day );
				}
			}

			int minutes = ( int )( work * 60 ) - workList.CommittedMinutes;
			for( int i = 0; i < days.Count && minutes > 0; i++ )
			{
				int share = minutes / ( days.Count - i );
				if( share > 0 )
				{
					workList.Add( new WorkEntry( ( DateTime )days[i],share,false ) );
					minutes -= share;
				}
			}
		}
	}
}
