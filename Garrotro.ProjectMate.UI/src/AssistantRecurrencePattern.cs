using System;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The schedule of a document the billing assistant makes for a project, kept in the project
	/// column ColumnName (AssistantRecurrence row).
	/// </summary>
	public class AssistantRecurrencePattern : RecurrencePattern
	{
		public AssistantRecurrencePattern()
		{
			IsNew = true;
			base.RecurrenceType = Garrotro.Adf.Data.RecurrenceType.Monthly;
		}

		public bool IsNew { get; set; }

		public AssistantDocumentType DocumentType { get; set; }

		public object ColumnName { get; set; }

		public DayTransferRule PatternDayTransferRule { get; set; }

		public new AssistantRecurrenceType RecurrenceType
		{
			get { return (AssistantRecurrenceType)(int)base.RecurrenceType; }
			set { base.RecurrenceType = (Garrotro.Adf.Data.RecurrenceType)(int)value; }
		}

		public override string ToString()
		{
			string every = Interval > 1 ? string.Format("every {0} ", Interval) : "every ";
			string unit;
			switch (RecurrenceType)
			{
				case AssistantRecurrenceType.Daily:
					unit = Interval > 1 ? "days" : "day";
					break;
				case AssistantRecurrenceType.Weekly:
					unit = (Interval > 1 ? "weeks" : "week") + " on " + DayOfWeekMask;
					break;
				case AssistantRecurrenceType.Yearly:
				case AssistantRecurrenceType.YearNth:
					unit = (Interval > 1 ? "years" : "year") + string.Format(" on {0} {1}", DayOfMonth, MonthOfYear);
					break;
				default:
					unit = (Interval > 1 ? "months" : "month") + string.Format(" on day {0}", DayOfMonth);
					break;
			}
			string end = !NoEndData ? string.Format(" until {0:d}", PatternEndDate)
				: Occurrences > 0 ? string.Format(", {0} times", Occurrences) : string.Empty;
			return string.Format("{0}{1} from {2:d}{3}", every, unit, PatternStartDate, end);
		}
	}
}
