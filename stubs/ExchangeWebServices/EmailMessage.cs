// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>A mail; Send delivers it to the inbox of each recipient's mailbox.</summary>
	public class EmailMessage : Item
	{
		static readonly PropertyDefinition ToRecipientsProperty = new PropertyDefinition("ToRecipients", typeof(StringList));

		public EmailMessage(ExchangeService service) : base(service)
		{
			Set(ToRecipientsProperty, new StringList());
		}

		public StringList ToRecipients
		{
			get { return Get<StringList>(ToRecipientsProperty); }
		}

		public void Send()
		{
			Service.Call("Send", Write(GetLoadedPropertyDefinitions()));
		}
	}
}
