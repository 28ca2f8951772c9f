// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Exchange.WebServices.Data
{
	public class FindItemsResults<T> : IEnumerable<T>
	{
		internal FindItemsResults(IList<T> items, bool moreAvailable)
		{
			Items = new Collection<T>(items);
			MoreAvailable = moreAvailable;
		}

		public Collection<T> Items { get; }

		public bool MoreAvailable { get; }

		public IEnumerator<T> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
