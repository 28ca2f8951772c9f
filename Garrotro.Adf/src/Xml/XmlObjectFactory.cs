using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace Garrotro.Adf.Xml
{
	/// <summary>
	/// Creates the object of the class a node names (class attribute) and sets its properties from
	/// the node's other attributes and simple child elements, matched to property names without
	/// regard to case. The callback may refuse or change each value; unknown names are skipped.
	/// </summary>
	public static class XmlObjectFactory
	{
		public static object CreateInstance(XmlNode node, object[] args)
		{
			return CreateInstance(node, args, null);
		}

		public static object CreateInstance(XmlNode node, object[] args, ValidatePropertyCallback validate)
		{
			Type type = Common.ResolveType(node.Attributes["class"].Value);
			object instance = Activator.CreateInstance(type, args ?? new object[0]);
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(instance);
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name != "class")
					SetProperty(instance, properties, attribute.Name, attribute.Value, validate);
			}
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element && (!child.HasChildNodes || (child.ChildNodes.Count == 1 && child.FirstChild.NodeType == XmlNodeType.Text)))
					SetProperty(instance, properties, child.Name, child.InnerText, validate);
			}
			return instance;
		}

		private static void SetProperty(object instance, PropertyDescriptorCollection properties, string name, string text, ValidatePropertyCallback validate)
		{
			object value = text;
			if (validate != null && !validate(instance, name, ref value))
				return;
			PropertyDescriptor property = properties.Find(name.Replace("-", string.Empty), true);
			if (property == null || property.IsReadOnly)
				return;
			if (value is string && property.PropertyType != typeof(string))
				value = property.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, (string)value);
			property.SetValue(instance, value);
		}
	}
}
