// Stand-in for WSE 3.0 (Microsoft.Web.Services3): the server side. Registered in web.config's
// soapExtensionTypes, it reads the WS-Security header of each request to a web service whose
// [Policy] asks for a username token, has the configured token manager check the token and keeps
// it for RequestSoapContext.Current.
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3
{
	public class SecurityServerExtension : SoapExtension
	{
		private UsernameTokenManager manager;
		private Stream wire;
		private Stream message;

		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return null;
		}

		/// <summary>
		/// The token manager of the service's policy, or null when the policy asks for no username token.
		/// </summary>
		public override object GetInitializer(Type serviceType)
		{
			PolicyAttribute attribute = (PolicyAttribute)Attribute.GetCustomAttribute(serviceType, typeof(PolicyAttribute));
			if (attribute == null)
				return null;
			XmlNode section = (XmlNode)ConfigurationManager.GetSection("microsoft.web.services3");
			XmlDocument policies = new XmlDocument();
			policies.Load(Path.Combine(HttpRuntime.AppDomainAppPath, section.SelectSingleNode("policy/@fileName").Value));
			XmlNode policy = policies.SelectSingleNode("policies/policy[@name='" + attribute.PolicyName + "']");
			if (policy == null)
				throw new ConfigurationErrorsException("The policy " + attribute.PolicyName + " is not defined.");
			if (policy.SelectSingleNode("usernameOverTransportSecurity") == null)
				return null;
			XmlElement add = (XmlElement)section.SelectSingleNode("security/securityTokenManager/add[@localName='UsernameToken']");
			return Activator.CreateInstance(Type.GetType(add.GetAttribute("type"), true), add.ChildNodes);
		}

		public override void Initialize(object initializer)
		{
			manager = (UsernameTokenManager)initializer;
		}

		public override Stream ChainStream(Stream stream)
		{
			wire = stream;
			return message = new MemoryStream();
		}

		public override void ProcessMessage(SoapMessage soapMessage)
		{
			if (soapMessage.Stage == SoapMessageStage.BeforeDeserialize)
			{
				wire.CopyTo(message);
				message.Position = 0;
				if (manager != null)
				{
					XmlDocument envelope = new XmlDocument();
					envelope.Load(message);
					message.Position = 0;
					XmlNamespaceManager ns = new XmlNamespaceManager(envelope.NameTable);
					ns.AddNamespace("wsse", UsernameToken.Namespace);
					XmlElement token = (XmlElement)envelope.SelectSingleNode("//wsse:Security/wsse:UsernameToken", ns);
					if (token == null)
						throw new SoapException("The request carries no username token.", SoapException.ClientFaultCode);
					XmlElement password = token["Password", UsernameToken.Namespace];
					PasswordOption option = password == null ? PasswordOption.SendNone
						: password.GetAttribute("Type") == UsernameToken.PasswordTextType ? PasswordOption.SendPlainText : PasswordOption.SendHashed;
					UsernameToken identity = new UsernameToken(token["Username", UsernameToken.Namespace].InnerText, password == null ? null : password.InnerText, option);
					manager.VerifyToken(identity);
					RequestSoapContext.Current.IdentityToken = identity;
				}
			}
			else if (soapMessage.Stage == SoapMessageStage.AfterSerialize)
			{
				message.Position = 0;
				message.CopyTo(wire);
			}
		}
	}
}
