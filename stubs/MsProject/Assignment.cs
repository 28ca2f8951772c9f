// Stand-in for a Microsoft Project assignment of a resource to a task; its time-phased values are kept by day.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Microsoft.Office.Interop.MSProject
{
	public class Assignment
	{
		const int Days = 4;

		[XmlAttribute("uniqueID")] public int UniqueID { get; set; }
		[XmlAttribute("guid")] public Guid Guid { get; set; }
		[XmlAttribute("resource")] public int ResourceUniqueID { get; set; }
		[XmlAttribute("units")] public double Units { get; set; } = 1;
		[XmlAttribute("work")] public double Work { get; set; }
		[XmlAttribute("actualWork")] public double ActualWork { get; set; }
		[XmlElement("value")] public List<TimeScaleValue> Values { get; set; } = new List<TimeScaleValue>();

		[XmlIgnore] public double RemainingWork { get { return Math.Max(Work - ActualWork, 0); } }

		/// <summary>
		/// The values of one kind (8 work, 9 overtime work...) for each day from startDate until endDate; a day without
		/// a value has the empty text, and setting a value stores it.
		/// </summary>
		public List<TimeScaleValue> TimeScaleData(DateTime startDate, DateTime endDate, int type, int timescaleUnit)
		{
			if (timescaleUnit != Days)
				throw new NotSupportedException("The stand-in keeps time-phased values by day only.");
			List<TimeScaleValue> result = new List<TimeScaleValue>();
			for (DateTime day = startDate.Date; day < endDate; day = day.AddDays(1))
			{
				TimeScaleValue value = Values.Find(v => v.StartDate == day && v.Type == type);
				if (value == null)
				{
					value = new TimeScaleValue { StartDate = day, Type = type, Value = string.Empty };
					Values.Add(value);
				}
				result.Add(value);
			}
			return result;
		}
	}
}
