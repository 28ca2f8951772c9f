// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	public class MessageBody
	{
		public MessageBody(BodyType bodyType, string text)
		{
			BodyType = bodyType;
			Text = text;
		}

		public BodyType BodyType { get; }

		public string Text { get; }

		public static implicit operator MessageBody(string text)
		{
			return new MessageBody(BodyType.Text, text);
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
