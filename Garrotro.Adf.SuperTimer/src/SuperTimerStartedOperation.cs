namespace Garrotro.Adf.UI {
	/// <summary>
	/// What a click does to a started timer without asking (App.Settings.SuperTimerStartedOperation; 0 asks).
	/// </summary>
	public enum SuperTimerStartedOperation {
		Reset = 1,
		Pause = 2
	}
}
