namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Интерфейс, для события, которое поддерживает тревогу
	/// </summary>
	public interface IEventAlertable
	{
		/// <summary>
		/// Whether the alert for this event has already been raised.
		/// </summary>
		bool Alerted { get; set; }
	}
}
