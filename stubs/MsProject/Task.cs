// Stand-in for a Microsoft Project task: its work is the sum of its assignments' work (minutes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.MSProject
{
	public class Task
	{
		[XmlAttribute("id")] public int ID { get; set; }
		[XmlAttribute("uniqueID")] public int UniqueID { get; set; }
		[XmlAttribute("guid")] public Guid Guid { get; set; }
		// The summary task this one belongs to (Guid.Empty: none).
		[XmlAttribute("parent")] public Guid OutlineParentGuid { get; set; }
		[XmlAttribute("name")] public string Name { get; set; }
		[XmlAttribute("wbs")] public string WBS { get; set; }
		[XmlAttribute("start")] public DateTime Start { get; set; }
		[XmlAttribute("finish")] public DateTime Finish { get; set; }
		// Minutes.
		[XmlAttribute("duration")] public int Duration { get; set; }
		[XmlAttribute("priority")] public int Priority { get; set; } = 500;
		[XmlAttribute("milestone")] public bool Milestone { get; set; }
		[XmlAttribute("percentComplete")] public int PercentComplete { get; set; }
		[XmlElement("notes")] public string Notes { get; set; }
		[XmlElement("assignment")] public List<Assignment> Assignments { get; set; } = new List<Assignment>();

		[XmlIgnore] public double Work { get { return Assignments.Sum(a => a.Work); } }
		[XmlIgnore] public double ActualWork { get { return Assignments.Sum(a => a.ActualWork); } }
		[XmlIgnore] public double RemainingWork { get { return Assignments.Sum(a => a.RemainingWork); } }
	}
}
