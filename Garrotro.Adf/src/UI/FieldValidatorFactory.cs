using System;
using System.Xml;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Builds a validator of the class named by a field-validator node's type attribute; the class
	/// takes the node in its constructor.
	/// </summary>
	internal static class FieldValidatorFactory
	{
		public static FieldValidator CreateInstance(XmlNode node)
		{
			Type type = Common.ResolveType(node.Attributes["type"].Value);
			return (FieldValidator)Activator.CreateInstance(type, node);
		}
	}
}
