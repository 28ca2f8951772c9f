// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>The mailbox whose items the requests work on, instead of the signed-in account's.</summary>
	public class ImpersonatedUserId
	{
		public ImpersonatedUserId(ConnectingIdType idType, string id)
		{
			IdType = idType;
			Id = id;
		}

		public ConnectingIdType IdType { get; }

		public string Id { get; }
	}
}
