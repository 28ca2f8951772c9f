using System;
using System.Collections;

namespace Garrotro.ProjectMate.Booking.Data
{
	/// <summary>
	/// The exclusions of a calendar, by date; a dated exclusion wins over a recurrent one. Every
	/// change raises the owner's Changed event.
	/// </summary>
	public class WorkingDayExclusionList : IEnumerable
	{
		private Calendar owner;
		private Hashtable dates = new Hashtable();
		private Hashtable recurrentDays = new Hashtable();

		public WorkingDayExclusionList( Calendar owner )
		{
			this.owner = owner;
		}

		public WorkingDayExclusion this[DateTime date]
		{
			get
			{
				date = date.Date;
				WorkingDayExclusion exclusion = ( WorkingDayExclusion )dates[date];
				if( exclusion == null )
				{
					exclusion = ( WorkingDayExclusion )recurrentDays[date.Month * 100 + date.Day];
				}
				return exclusion;
			}
		}

		public void Add( WorkingDayExclusion exclusion )
		{
			Put( exclusion );
			owner.InvokeCalendarChanged();
		}

		public void AddRange( WorkingDayExclusionList exclusions )
		{
			foreach( WorkingDayExclusion exclusion in exclusions )
			{
				Put( exclusion );
			}
			owner.InvokeCalendarChanged();
		}

		public void Clear()
		{
			dates.Clear();
			recurrentDays.Clear();
			owner.InvokeCalendarChanged();
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList all = new ArrayList( dates.Values );
			all.AddRange( recurrentDays.Values );
			return all.GetEnumerator();
		}

		private void Put( WorkingDayExclusion exclusion )
		{
			if( exclusion.Recurrent )
			{
				recurrentDays[exclusion.Date.Month * 100 + exclusion.Date.Day] = exclusion;
			}
			else
			{
				dates[exclusion.Date] = exclusion;
			}
		}
	}
}
