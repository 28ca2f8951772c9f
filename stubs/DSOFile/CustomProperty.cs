// Stand-in for DSOFile: one custom property, its value kept in the Office Open XML variant type of its kind
// (see OleDocumentPropertiesClass.cs).
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace DSOFile
{
	public enum dsoFilePropertyType
	{
		dsoPropTypeUnknown = 0,
		dsoPropTypeString = 1,
		dsoPropTypeLong = 2,
		dsoPropTypeDouble = 3,
		dsoPropTypeBool = 4,
		dsoPropTypeDate = 5
	}

	public class CustomProperty
	{
		readonly XElement element;

		internal CustomProperty(XElement element)
		{
			this.element = element;
		}

		public string Name
		{
			get { return (string)element.Attribute("name"); }
		}

		XElement ValueElement
		{
			get { return element.Elements().FirstOrDefault(); }
		}

		public dsoFilePropertyType Type
		{
			get
			{
				switch (ValueElement == null ? null : ValueElement.Name.LocalName)
				{
					case "lpwstr": case "lpstr": case "bstr": return dsoFilePropertyType.dsoPropTypeString;
					case "i4": case "i2": case "int": return dsoFilePropertyType.dsoPropTypeLong;
					case "r8": case "r4": return dsoFilePropertyType.dsoPropTypeDouble;
					case "bool": return dsoFilePropertyType.dsoPropTypeBool;
					case "filetime": return dsoFilePropertyType.dsoPropTypeDate;
					default: return dsoFilePropertyType.dsoPropTypeUnknown;
				}
			}
		}

		public object Value
		{
			get
			{
				string text = ValueElement == null ? null : ValueElement.Value;
				switch (Type)
				{
					case dsoFilePropertyType.dsoPropTypeLong: return int.Parse(text, CultureInfo.InvariantCulture);
					case dsoFilePropertyType.dsoPropTypeDouble: return double.Parse(text, CultureInfo.InvariantCulture);
					case dsoFilePropertyType.dsoPropTypeBool: return XmlConvert.ToBoolean(text);
					case dsoFilePropertyType.dsoPropTypeDate: return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Local);
					default: return text;
				}
			}
			set
			{
				string kind, text;
				if (value is bool)
				{
					kind = "bool";
					text = XmlConvert.ToString((bool)value);
				}
				else if (value is DateTime)
				{
					kind = "filetime";
					text = XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc);
				}
				else if (value is int || value is short)
				{
					kind = "i4";
					text = Convert.ToString(value, CultureInfo.InvariantCulture);
				}
				else if (value is double || value is float || value is decimal)
				{
					kind = "r8";
					text = Convert.ToString(value, CultureInfo.InvariantCulture);
				}
				else
				{
					kind = "lpwstr";
					text = Convert.ToString(value, CultureInfo.InvariantCulture);
				}
				element.RemoveNodes();
				element.Add(new XElement(OleDocumentPropertiesClass.Vt + kind, text));
			}
		}
	}
}
