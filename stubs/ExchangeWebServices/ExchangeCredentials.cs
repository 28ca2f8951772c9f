// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System.Net;

namespace Microsoft.Exchange.WebServices.Data
{
	public abstract class ExchangeCredentials
	{
		internal abstract ICredentials Credentials { get; }
	}
}
