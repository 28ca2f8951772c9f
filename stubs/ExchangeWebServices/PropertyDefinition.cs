// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
	public sealed class PropertyDefinition : PropertyDefinitionBase
	{
		internal PropertyDefinition(string name, Type type) : base(name, type)
		{
		}
	}
}
