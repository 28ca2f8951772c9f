// Stand-in for WSE 3.0 (Microsoft.Web.Services3): a token that a SOAP message carries in its
// WS-Security header.
using System.Xml;

namespace Microsoft.Web.Services3.Security.Tokens
{
	public abstract class SecurityToken
	{
		public abstract XmlElement GetXml(XmlDocument document);
	}
}
