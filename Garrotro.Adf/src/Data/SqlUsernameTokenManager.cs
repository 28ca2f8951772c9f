namespace Garrotro.Adf.Data
{
    using System.Data.SqlClient;
    using System.Xml;
    using Microsoft.Web.Services3.Design;
    using Microsoft.Web.Services3.Security.Tokens;
    using System.Security.Principal;

    public class SqlUsernameTokenManager : UsernameTokenManager
    {
        public SqlUsernameTokenManager()
            : base()
        {
        }

        public SqlUsernameTokenManager(XmlNodeList configData)
            : base(configData)
        {
        }

        protected override string AuthenticateToken(UsernameToken token)
        {
            if (token.PasswordOption != PasswordOption.SendPlainText)
            {
                return null;
            }

            IIdentity identity = new GenericIdentity(token.Username);
            token.Principal = new GenericPrincipal(identity, new string[] { });

            return token.Password;
        }
    }
}
