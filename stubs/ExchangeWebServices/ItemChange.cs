// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	public class ItemChange
	{
		internal ItemChange(ChangeType changeType, ItemId itemId)
		{
			ChangeType = changeType;
			ItemId = itemId;
		}

		public ChangeType ChangeType { get; }

		public ItemId ItemId { get; }
	}
}
