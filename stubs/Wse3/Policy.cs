// Stand-in for WSE 3.0 (Microsoft.Web.Services3): a security policy, a list of assertions.
using System.Collections.ObjectModel;

namespace Microsoft.Web.Services3.Design
{
	public class Policy
	{
		private readonly Collection<PolicyAssertion> assertions = new Collection<PolicyAssertion>();

		public Policy(PolicyAssertion[] assertions)
		{
			foreach (PolicyAssertion assertion in assertions)
				this.assertions.Add(assertion);
		}

		public Collection<PolicyAssertion> Assertions
		{
			get { return assertions; }
		}
	}
}
