using System;
using System.ComponentModel;
using System.Xml;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A &lt;value&gt; element of an option: its value (attribute "value", else the element's text)
	/// converted to the option's value type, and the text shown for it ("text", localizable; the
	/// value itself when absent). An empty value is DBNull.
	/// </summary>
	public class OptionValue
	{
		private object value;
		private string text;

		public OptionValue(XmlNode node, TypeConverter converter)
		{
			XmlAttribute attribute = node.Attributes["value"];
			string s = attribute != null ? attribute.Value : node.SelectSingleNode("*") == null ? node.InnerText.Trim() : string.Empty;
			value = s.Length == 0 ? (object)DBNull.Value : converter.ConvertFromInvariantString(s);
			text = Common.GetNodeUIValue(node, "text") ?? s;
		}

		public object Value
		{
			get { return value; }
		}

		public string Text
		{
			get { return text; }
		}
	}
}
