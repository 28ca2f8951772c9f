// Stand-in for a project inserted into a Microsoft Project project: its file and the summary task standing for it.
using System;
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.MSProject
{
	public class Subproject
	{
		[XmlAttribute("path")] public string Path { get; set; }
		[XmlAttribute("summary")] public Guid InsertedProjectSummaryGuid { get; set; }
	}
}
