// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>One page of a search: at most PageSize items from Offset on.</summary>
	public class ItemView
	{
		public ItemView(int pageSize)
		{
			PageSize = pageSize;
		}

		public int PageSize { get; }

		public int Offset { get; set; }

		public PropertySet PropertySet { get; set; }
	}
}
