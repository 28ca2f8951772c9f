// Stand-in for WSE 3.0 (Microsoft.Web.Services3): what the security header of the request being
// served carried, as the server extension found it.
using System.Web;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
	public class RequestSoapContext
	{
		public static RequestSoapContext Current
		{
			get
			{
				RequestSoapContext context = (RequestSoapContext)HttpContext.Current.Items[typeof(RequestSoapContext)];
				if (context == null)
					HttpContext.Current.Items[typeof(RequestSoapContext)] = context = new RequestSoapContext();
				return context;
			}
		}

		public SecurityToken IdentityToken { get; internal set; }
	}
}
