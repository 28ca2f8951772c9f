// Stand-in for WSE 3.0 (Microsoft.Web.Services3): names the policy (in the policy file of the
// microsoft.web.services3 configuration section) that a web service's messages must follow.
using System;

namespace Microsoft.Web.Services3
{
	[AttributeUsage(AttributeTargets.Class)]
	public class PolicyAttribute : Attribute
	{
		public PolicyAttribute(string policyName)
		{
			PolicyName = policyName;
		}

		public string PolicyName { get; private set; }
	}
}
