namespace Garrotro.Adf.Data
{
	/// <summary>
	/// How a recurrence pattern repeats (stored as an int in RecurrencePattern.RecurrenceType).
	/// </summary>
	public enum RecurrenceType
	{
		Daily = 0,
		Weekly = 1,
		Monthly = 2,
		MonthNth = 3,
		Yearly = 5,
		YearNth = 6
	}
}
