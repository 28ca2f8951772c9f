namespace Garrotro.Adf.UI.Reminder
{
	/// <summary>
	/// States of a reminder as stored in the database.
	/// </summary>
	public enum ReminderStates
	{
		Active = 1
	}
}
