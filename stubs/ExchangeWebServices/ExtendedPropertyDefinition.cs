// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>A named string property of the public property set.</summary>
	public sealed class ExtendedPropertyDefinition : PropertyDefinitionBase
	{
		public ExtendedPropertyDefinition(DefaultExtendedPropertySet propertySet, string name, MapiPropertyType mapiType)
			: base(name, typeof(string))
		{
		}
	}
}
