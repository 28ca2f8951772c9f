using System;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using Garrotro.ProjectMate.Exchange.Properties;

namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// Map collection of lookups by calendar owner name to a project code
	/// </summary>
	public class MeetingProjectMap
	{
		/// <summary>
		/// Keys are matched case-insensitively, so two owner names that differ only in case count
		/// as duplicates and cannot both be added.
		/// </summary>
		private Dictionary<string,string> map = new Dictionary<string, string>( new StringComparer() );

		/// <summary>
		/// Constructor -- (internal only) - loads default values
		/// </summary>
		internal MeetingProjectMap() 
		{
			Hashtable defaults = Settings.Default.MeetingMapping;
			if( defaults != null ) {
				// A duplicate key (ignoring case) in the default settings makes Add throw, which
				// aborts construction.
				foreach(string key in defaults.Keys)
					Add( key, (string)defaults[ key ] );
			}
		}

		/// <summary>
		/// Add a mailbox to the dictionary
		/// </summary>
		public void Add(string mailbox, string projectCode)
		{
			// Throws on a null mailbox and on a mailbox already present in any casing; existing
			// entries are never replaced.
			map.Add( mailbox, projectCode );
		}

		/// <summary>
		/// Returns the number of mailboxes in this map
		/// </summary>
		public int Count
		{
			get { return map.Count; }
		}

		/// <summary>
		/// Empty this collection
		/// </summary>
		public void Clear()
		{
			// Swaps in a new dictionary with the same comparer so lookups stay case-insensitive
			// after clearing.
			map = new Dictionary<string,string>( new StringComparer() );
		}

		/// <summary>
		/// Given a mailbox, return its corresponding project code
		/// </summary>
		public string this[ string mailbox ]
		{
			get {
				string result;
				// An unknown mailbox yields null rather than throwing; callers must check for
				// null.
				if( map.TryGetValue( mailbox, out result ) )
					return result;
				return null;
			}
		}

		/// <summary>
		/// Comparator to compare two strings (case-insensitive) to determine if they are the same
		/// </summary>
		private class StringComparer : IEqualityComparer<string>
		{
			/// <summary>
			/// Returns true if the two objects are the same (implementation: case-insensitive string compare)
			/// </summary>
			public bool Equals(string x, string y)
			{
				return ( String.Compare( x, y, true ) == 0 );
			}

			/// <summary>
			/// Returns the hash for a given == operation (implementation: uppercased object then computes string type hash code)
			/// </summary>
			public int GetHashCode(string obj)
			{
				// Hashing the uppercased string keeps equal hashes for names that Equals treats as
				// the same, e.g. "Room1" and "ROOM1".
				return obj.ToUpper().GetHashCode();
			}
		}
	}
}
