/*
 * Optional is zero, so an unset value defaults to Optional.
 */
namespace Garrotro.Adf
{
	public enum XmlFieldNodeFlags
	{
		Optional = 0,
		Required = 1
	}
}
