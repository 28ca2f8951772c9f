using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Garrotro.Adf
{
	/// <summary>
	/// Fills the fields marked with XmlObjectField from the nodes their XPath selects under the
	/// object's node. XmlObject fields are built from their node; other values are converted from
	/// text with the invariant culture; localizable fields take the text for the UI culture.
	/// </summary>
	internal static class XmlObjectReader
	{
		public static void ReadObject(XmlObject obj, XmlNode node)
		{
			for (Type type = obj.GetType(); type != typeof(XmlObject); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object[] attrs = field.GetCustomAttributes(typeof(XmlObjectFieldAttribute), false);
					if (attrs.Length > 0)
						InitField(obj, field, (XmlObjectFieldAttribute)attrs[0], node);
				}
			}
		}

		private static void InitField(XmlObject obj, FieldInfo field, XmlObjectFieldAttribute attr, XmlNode node)
		{
			XmlNode n = attr.Localizable ? Common.FindUINode(node, attr.XPath) : node.SelectSingleNode(attr.XPath);
			if (n == null && attr.Localizable)
				n = node.SelectSingleNode(attr.XPath);
			if (n == null)
			{
				if (attr.Flags == XmlFieldNodeFlags.Required)
					throw new ApplicationException(string.Format("field {0} is required", attr.XPath));
				if (attr.DefaultValue != null || !field.FieldType.IsValueType)
					field.SetValue(obj, attr.DefaultValue);
			}
			else if (typeof(XmlObject).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(obj, Activator.CreateInstance(field.FieldType, n));
			}
			else
			{
				string text = n is XmlElement ? n.InnerText : n.Value;
				if (field.FieldType == typeof(string))
					field.SetValue(obj, text);
				else
					field.SetValue(obj, TypeDescriptor.GetConverter(field.FieldType).ConvertFromString(null, CultureInfo.InvariantCulture, text));
			}
		}
	}
}
