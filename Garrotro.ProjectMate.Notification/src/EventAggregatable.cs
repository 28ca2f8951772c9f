namespace Garrotro.ProjectMate.Notification
{
	#region NotificationEventType
	/// <summary>
	/// Перечисление возможных типов событий
	/// </summary>
	public enum NotificationEventType
	{
		/// <summary>
		/// Values start at 1, so a default of zero matches no member.
		/// </summary>
		SubscriptionEvent = 1,
		ReminderEvent
	} 
	#endregion

	/// <summary>
	/// Событие оповещения, которое можно афрегировать с другими
	/// </summary>
	public interface IEventAggregatable
	{
		/// <summary>
		/// Event that can absorb other events into one; Events lists those it holds.
		/// </summary>
		bool IsAggregated { get; }
		int EventCount { get; }
		bool CheckAggregatable(NotificationEvent e);
		void AggregateEvent(NotificationEvent e);
		void DeaggregateEvent(NotificationEvent e);
		NotificationEvent[] Events { get; }
	}
}
