/*
 * Accepts WS-Security username tokens sent in plain text, gives each a role-less GenericPrincipal
 * and returns the token's own password, so SQL Server checks the credentials later when
 * SqlDataService connects with them.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Security.Principal;


namespace Garrotro.Adf.Data
{
    public class SqlUsernameTokenManager : Microsoft.Web.Services3.Security.Tokens.UsernameTokenManager
    {
        public SqlUsernameTokenManager()
            : base()
        {
        }

        public SqlUsernameTokenManager( XmlNodeList configData )
            : base(configData)
        {
        }

        protected override string AuthenticateToken(Microsoft.Web.Services3.Security.Tokens.UsernameToken token)
        {
            // Tokens with hashed or omitted passwords get null, because the SQL login needs the
            // clear password.
            if (token.PasswordOption != Microsoft.Web.Services3.Security.Tokens.PasswordOption.SendPlainText)
                return null;

            GenericIdentity identity = new GenericIdentity(token.Username);
            token.Principal = new GenericPrincipal(identity, new string[] {});
            
            return token.Password;
        }
    }
}
