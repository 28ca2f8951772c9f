using System;
using System.Collections;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// The work entries of a task assignment in date order. Without entries it spans the task.
	/// </summary>
	public class WorkList : IEnumerable
	{
		private TaskAssignment owner;
		private SortedList entries = new SortedList();

		internal WorkList( TaskAssignment owner )
		{
			this.owner = owner;
		}

		public DateTime StartDate
		{
			get { return entries.Count == 0 ? owner.Task.StartDate : ( DateTime )entries.GetKey( 0 ); }
		}

		/// <summary>
		/// Setting it drops the uncommitted entries after the date.
		/// </summary>
		public DateTime EndDate
		{
			get { return entries.Count == 0 ? owner.Task.DueDate : ( DateTime )entries.GetKey( entries.Count - 1 ); }
			set
			{
				for( int i = entries.Count - 1; i >= 0 && ( DateTime )entries.GetKey( i ) > value; i-- )
				{
					if( !( ( WorkEntry )entries.GetByIndex( i ) ).Committed )
					{
						entries.RemoveAt( i );
					}
				}
			}
		}

		public bool ContainsUnCommitted
		{
			get { return UnCommitedEndDate != DateTime.MinValue; }
		}

		/// <summary>
		/// The first uncommitted entry's date; DateTime.MaxValue when there is none.
		/// </summary>
		public DateTime UnCommitedStartDate
		{
			get
			{
				foreach( WorkEntry entry in entries.Values )
				{
					if( !entry.Committed ) return entry.Date;
				}
				return DateTime.MaxValue;
			}
		}

		/// <summary>
		/// The last uncommitted entry's date; DateTime.MinValue when there is none.
		/// </summary>
		public DateTime UnCommitedEndDate
		{
			get
			{
				DateTime date = DateTime.MinValue;
				foreach( WorkEntry entry in entries.Values )
				{
					if( !entry.Committed ) date = entry.Date;
				}
				return date;
			}
		}

		internal int CommittedMinutes
		{
			get
			{
				int minutes = 0;
				foreach( WorkEntry entry in entries.Values )
				{
					if( entry.Committed ) minutes += entry.WorkMinutes;
				}
				return minutes;
			}
		}

		internal bool Contains( DateTime date )
		{
			return entries.ContainsKey( date.Date );
		}

		internal void Add( WorkEntry entry )
		{
			entries[entry.Date] = entry;
		}

		internal void ClearUnCommitted()
		{
			for( int i = entries.Count - 1; i >= 0; i-- )
			{
				if( !( ( WorkEntry )entries.GetByIndex( i ) ).Committed )
				{
					entries.RemoveAt( i );
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return entries.Values.GetEnumerator();
		}
	}
}
