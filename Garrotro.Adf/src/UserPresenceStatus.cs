namespace Garrotro.Adf
{
	/// <summary>
	/// Presence of a user; texts are the resources PC_ followed by the name.
	/// </summary>
	public enum UserPresenceStatus
	{
		Offline = 0,
		Online = 1,
		Away = 2,
		Busy = 3,
		AppearOffline = 4
	}
}
