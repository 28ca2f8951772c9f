namespace Garrotro.Adf.UI {
	/// <summary>
	/// What a click does to a paused timer without asking (App.Settings.SuperTimerPausedOperation; 0 asks).
	/// </summary>
	public enum SuperTimerPausedOperation {
		Restart = 1,
		Reset = 2
	}
}
