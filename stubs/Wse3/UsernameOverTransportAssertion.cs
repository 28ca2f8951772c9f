// Stand-in for WSE 3.0 (Microsoft.Web.Services3): the policy that sends the client's username
// token in the message over a secured transport.
namespace Microsoft.Web.Services3.Design
{
	public class UsernameOverTransportAssertion : PolicyAssertion
	{
	}
}
