// Stand-in for a custom document property of a Microsoft Project file.
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.MSProject
{
	public class DocumentProperty
	{
		[XmlAttribute("name")] public string Name { get; set; }
		[XmlAttribute("type")] public int Type { get; set; }
		[XmlAttribute("value")] public string Value { get; set; }
	}
}
