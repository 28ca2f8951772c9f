namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// How often the billing assistant's document recurs (the first values are those of Garrotro.Adf.Data.RecurrenceType; Workly is every ten days).
	/// </summary>
	public enum AssistantRecurrenceType
	{
		Daily = 0,
		Weekly = 1,
		Monthly = 2,
		MonthNth = 3,
		Yearly = 5,
		YearNth = 6,
		Workly = 10,
		Monthly24 = 24,
		Yearly29 = 29
	}
}
