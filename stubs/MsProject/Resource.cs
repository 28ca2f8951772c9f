// Stand-in for a Microsoft Project resource (Type 0 work, 1 material, 2 cost).
using System;
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.MSProject
{
	public class Resource
	{
		[XmlAttribute("uniqueID")] public int UniqueID { get; set; }
		[XmlAttribute("guid")] public Guid Guid { get; set; }
		[XmlAttribute("name")] public string Name { get; set; }
		[XmlAttribute("initials")] public string Initials { get; set; }
		[XmlAttribute("code")] public string Code { get; set; }
		[XmlAttribute("type")] public int Type { get; set; }
	}
}
