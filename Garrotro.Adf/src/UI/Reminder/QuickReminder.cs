namespace Garrotro.Adf.UI.Reminder
{
	/// <summary>
	/// The quick reminders: today, tomorrow, this week, next week.
	/// </summary>
	public enum QuickReminder
	{
		Today,
		Tommorow,
		ThisWeek,
		NextWeek
	}
}
