// Stand-in for a time-phased value of a Microsoft Project assignment: one day's value, as text.
using System;
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.MSProject
{
	public class TimeScaleValue
	{
		[XmlAttribute("date")] public DateTime StartDate { get; set; }
		[XmlAttribute("type")] public int Type { get; set; }
		[XmlAttribute("value")] public string Value { get; set; }

		[XmlIgnore] public DateTime EndDate { get { return StartDate.AddDays(1); } }
	}
}
