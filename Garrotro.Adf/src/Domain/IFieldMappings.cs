/*
 * Lets callers ask whether a field name has a mapping.
 */
namespace Garrotro.Adf.Domain
{
	public interface IFieldMappings
	{
		bool HasMappingFor(string fieldName);
	}
}
