namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Интерфейс, для события, которое поддерживает отсрочку
	/// </summary>
	public interface IEventSnoozable
	{
		/// <summary>
		/// The unit of interval is not fixed by this interface.
		/// </summary>
		void SnoozeEvent(int interval);
	}
}
