/*
 * Element is zero, so the default node kind is Element.
 */
namespace Garrotro.Adf
{
	public enum XmlFieldNodeType
	{
		Element = 0,
		Attribute = 1
	}
}
