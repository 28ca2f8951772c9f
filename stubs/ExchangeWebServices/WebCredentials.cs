// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System.Net;

namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>Credentials sent with each request.</summary>
	public class WebCredentials : ExchangeCredentials
	{
		readonly ICredentials credentials;

		public WebCredentials(ICredentials credentials)
		{
			this.credentials = credentials;
		}

		internal override ICredentials Credentials
		{
			get { return credentials; }
		}
	}
}
