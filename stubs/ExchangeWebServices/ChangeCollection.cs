// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>The changes after a sync state, and the state to carry on from.</summary>
	public class ChangeCollection<T> : IEnumerable<T>
	{
		readonly List<T> changes;

		internal ChangeCollection(List<T> changes, string syncState, bool moreChangesAvailable)
		{
			this.changes = changes;
			SyncState = syncState;
			MoreChangesAvailable = moreChangesAvailable;
		}

		public string SyncState { get; }

		public bool MoreChangesAvailable { get; }

		public IEnumerator<T> GetEnumerator()
		{
			return changes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
