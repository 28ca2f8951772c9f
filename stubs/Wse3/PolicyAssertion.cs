// Stand-in for WSE 3.0 (Microsoft.Web.Services3): one requirement of a security policy.
namespace Microsoft.Web.Services3.Design
{
	public abstract class PolicyAssertion
	{
	}
}
