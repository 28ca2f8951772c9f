// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
	public abstract class SearchFilter
	{
		internal abstract object[] ToXml();

		/// <summary>Items whose property holds the value.</summary>
		public sealed class IsEqualTo : SearchFilter
		{
			readonly PropertyDefinitionBase property;
			readonly object value;

			public IsEqualTo(PropertyDefinitionBase propertyDefinition, object value)
			{
				property = propertyDefinition;
				this.value = value;
			}

			internal override object[] ToXml()
			{
				return new object[] { new XAttribute("Property", property.Name), new XAttribute("Value", Item.Encode(value)) };
			}
		}
	}
}
