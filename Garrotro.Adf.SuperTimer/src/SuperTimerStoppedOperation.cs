namespace Garrotro.Adf.UI {
	/// <summary>
	/// What a click does to a stopped timer without asking (App.Settings.SuperTimerStoppedOperation; 0 asks).
	/// </summary>
	public enum SuperTimerStoppedOperation {
		Restart = 1
	}
}
