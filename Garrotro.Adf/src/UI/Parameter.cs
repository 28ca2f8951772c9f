using System.Xml;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A visible-when or hidden-when condition of the configuration: either a value read from a
	/// table (tablename, column, filter) or a static property of a class (class, property),
	/// compared with the value attribute.
	/// </summary>
	public class Parameter
	{
		public Parameter(XmlNode root, bool visible)
		{
			ParameterVisible = visible;
			ParameterTablename = Utils.XmlAttributeValue(root, "tablename");
			ParameterColumn = Utils.XmlAttributeValue(root, "column");
			ParameterFilter = Utils.XmlAttributeValue(root, "filter");
			ParameterValue = Utils.XmlAttributeValue(root, "value");
			ClassName = Utils.XmlAttributeValue(root, "class");
			PropertyName = Utils.XmlAttributeValue(root, "property");
			ParameterType = ClassName != null ? ParameterType.Class : ParameterType.DB;
		}

		public ParameterType ParameterType { get; set; }
		public bool ParameterVisible { get; set; }
		public string ParameterTablename { get; set; }
		public string ParameterColumn { get; set; }
		public string ParameterFilter { get; set; }
		public string ParameterValue { get; set; }
		public string ClassName { get; set; }
		public string PropertyName { get; set; }
	}
}
