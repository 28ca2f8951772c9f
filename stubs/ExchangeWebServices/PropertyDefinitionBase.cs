// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>A property of an item: its name on the wire and the type of its value.</summary>
	public abstract class PropertyDefinitionBase
	{
		internal PropertyDefinitionBase(string name, Type type)
		{
			Name = name;
			Type = type;
		}

		internal string Name { get; }

		internal Type Type { get; }
	}
}
