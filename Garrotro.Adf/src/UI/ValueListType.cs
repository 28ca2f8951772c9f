namespace Garrotro.Adf.UI {
	/// <summary>
	/// The durations a <see cref="DurationControl"/> offers: reminder intervals, periods up to
	/// weeks, or hours and minutes only (no days).
	/// </summary>
	public enum ValueListType {
		Period,
		Reminder,
		UnitsWithOutSingleDay
	}
}
