// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	public class ItemId
	{
		public ItemId(string uniqueId)
		{
			UniqueId = uniqueId;
		}

		public string UniqueId { get; }
	}
}
