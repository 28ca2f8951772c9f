using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Garrotro.Adf
{
	/// <summary>
	/// Fills the fields marked with XmlObjectField from the nodes their XPath selects under the
	/// object's node. XmlObject fields are built from their node; other values are converted from
	/// text with the invariant culture; localizable fields take the text for the UI culture. Fields and
	/// properties marked with XmlCollectionItem are filled with an item for each node selected.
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
					// A collection field always gets a new list of the field's type.
					if (field.IsDefined(typeof(XmlCollectionItemAttribute), false))
						field.SetValue(obj, FillList((IList)Activator.CreateInstance(field.FieldType), field, node));
				}
				// A collection property adds to the list its getter returns.
				foreach (PropertyInfo prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (prop.IsDefined(typeof(XmlCollectionItemAttribute), false))
						FillList((IList)prop.GetValue(obj, null), prop, node);
			}
		}

		/// <summary>
		/// Adds an item for each node each XmlCollectionItem attribute of the member selects: XmlObject
		/// types are built from their node, others converted from its text; empty elements are skipped.
		/// </summary>
		private static IList FillList(IList list, MemberInfo member, XmlNode node)
		{
			foreach (XmlCollectionItemAttribute attr in member.GetCustomAttributes(typeof(XmlCollectionItemAttribute), false))
				foreach (XmlNode n in node.SelectNodes(attr.XPath))
				{
					if (typeof(XmlObject).IsAssignableFrom(attr.Type))
						list.Add(Activator.CreateInstance(attr.Type, n));
					else if (n is XmlAttribute || n.FirstChild != null)
						list.Add(TypeDescriptor.GetConverter(attr.Type).ConvertFromString(null, CultureInfo.InvariantCulture, n is XmlAttribute ? n.Value : n.FirstChild.Value));
				}
			return list;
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
