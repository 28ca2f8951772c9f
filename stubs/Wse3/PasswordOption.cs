// Stand-in for WSE 3.0 (Microsoft.Web.Services3): how a username token carries its password.
namespace Microsoft.Web.Services3.Security.Tokens
{
	public enum PasswordOption
	{
		SendNone,
		SendHashed,
		SendPlainText
	}
}
