// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
	public class StringList : List<string>
	{
		public StringList()
		{
		}

		public StringList(IEnumerable<string> strings) : base(strings)
		{
		}
	}
}
