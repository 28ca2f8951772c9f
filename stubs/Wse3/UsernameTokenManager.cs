// Stand-in for WSE 3.0 (Microsoft.Web.Services3): checks the username tokens that requests carry.
using System.Web.Services.Protocols;
using System.Xml;

namespace Microsoft.Web.Services3.Security.Tokens
{
	public class UsernameTokenManager
	{
		public UsernameTokenManager()
		{
		}

		public UsernameTokenManager(XmlNodeList configData)
		{
		}

		/// <summary>
		/// The password the token must carry, or null to refuse it; no system accounts are known here.
		/// </summary>
		protected virtual string AuthenticateToken(UsernameToken token)
		{
			return null;
		}

		internal void VerifyToken(UsernameToken token)
		{
			string password = AuthenticateToken(token);
			if (password == null || token.PasswordOption == PasswordOption.SendPlainText && password != token.Password)
				throw new SoapException("The security token could not be authenticated or authorized.", SoapException.ClientFaultCode);
		}
	}
}
