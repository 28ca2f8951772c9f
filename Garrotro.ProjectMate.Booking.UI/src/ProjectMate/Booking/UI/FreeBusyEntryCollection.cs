/*
 * Stores chart entries twice: in insertion order for index access, and keyed by Date for lookup by
 * day.
 */
using System;
using System.Collections;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyEntryCollection.
	/// </summary>
	public class FreeBusyEntryCollection
	{
		private ArrayList entries = new ArrayList();
		private Hashtable entriesByDate = new Hashtable();
		private FreeBusy owner;

		public FreeBusyEntryCollection(FreeBusy owner)
		{
			this.owner = owner;
		}

		public void Add(FreeBusyEntry value)
		{
			entries.Add(value);
			// A second entry with an equal Date, time part included, makes Hashtable.Add throw
			// ArgumentException.
			entriesByDate.Add(value.Date, value);
		}

		public FreeBusyEntry this[int index]
		{
			get { return (FreeBusyEntry) entries[index]; }
		}

		public FreeBusyEntry this[DateTime date]
		{
			// Returns null when no entry has exactly this date.
			get { return (FreeBusyEntry) entriesByDate[date]; }
		}

		public void Clear()
		{
			entries = new ArrayList();
			entriesByDate = new Hashtable();
		}

		public int Count
		{
			get { return entries.Count; }
		}
	}
}
