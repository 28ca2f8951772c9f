namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Перечисление возможных вариантов использования способа оповещения
	/// </summary>
	public enum RuleNotificationWayState
	{
		/// <summary>
		/// NotExists means the way is not used: it is left out of the XML and its description text
		/// is empty.
		/// </summary>
		NotExists,
		Immediate,
		Recurrence
	}
}
