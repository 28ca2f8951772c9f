// Stand-in for WSE 3.0 (Microsoft.Web.Services3): a WS-Security username token.
using System.Security.Principal;
using System.Xml;

namespace Microsoft.Web.Services3.Security.Tokens
{
	public class UsernameToken : SecurityToken
	{
		public const string Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
		public const string PasswordTextType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

		public UsernameToken(string username, string password, PasswordOption passwordOption)
		{
			Username = username;
			Password = password;
			PasswordOption = passwordOption;
		}

		public string Username { get; private set; }
		public string Password { get; private set; }
		public PasswordOption PasswordOption { get; private set; }
		public IPrincipal Principal { get; set; }

		/// <summary>
		/// The wsse:UsernameToken element; the password is written only as plain text.
		/// </summary>
		public override XmlElement GetXml(XmlDocument document)
		{
			XmlElement token = document.CreateElement("wsse", "UsernameToken", Namespace);
			XmlElement user = document.CreateElement("wsse", "Username", Namespace);
			user.InnerText = Username;
			token.AppendChild(user);
			if (PasswordOption == PasswordOption.SendPlainText)
			{
				XmlElement password = document.CreateElement("wsse", "Password", Namespace);
				password.SetAttribute("Type", PasswordTextType);
				password.InnerText = Password;
				token.AppendChild(password);
			}
			return token;
		}
	}
}
