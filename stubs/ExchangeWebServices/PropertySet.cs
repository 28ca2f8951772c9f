// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>The properties to load; a property outside the set is not loaded.</summary>
	public class PropertySet : IEnumerable<PropertyDefinitionBase>
	{
		readonly List<PropertyDefinitionBase> properties = new List<PropertyDefinitionBase>();

		public static readonly PropertySet IdOnly = new PropertySet { ItemSchema.Id };

		public BodyType RequestedBodyType { get; set; }

		public void Add(PropertyDefinitionBase property)
		{
			properties.Add(property);
		}

		public IEnumerator<PropertyDefinitionBase> GetEnumerator()
		{
			return properties.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
