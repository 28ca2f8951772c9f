// Stand-in for WSE 3.0 (Microsoft.Web.Services3): a SOAP client that, under a username policy,
// puts the client credential into a WS-Security header of every request.
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		private Policy policy;
		private SecurityToken credential;

		public void SetPolicy(Policy policy)
		{
			this.policy = policy;
		}

		public void SetClientCredential<TSecurityToken>(TSecurityToken token) where TSecurityToken : SecurityToken
		{
			credential = token;
		}

		protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
		{
			if (credential != null && policy != null && policy.Assertions.OfType<UsernameOverTransportAssertion>().Any())
			{
				XmlDocument document = new XmlDocument();
				XmlElement security = document.CreateElement("wsse", "Security", UsernameToken.Namespace);
				security.AppendChild(credential.GetXml(document));
				SoapUnknownHeader header = new SoapUnknownHeader();
				header.Element = security;
				message.Headers.Add(header);
			}
			return base.GetWriterForMessage(message, bufferSize);
		}
	}
}
