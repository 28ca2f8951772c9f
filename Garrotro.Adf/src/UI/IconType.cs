namespace Garrotro.Adf.UI {
	/// <summary>
	/// Pictures a <see cref="SystemIcon"/> can show.
	/// </summary>
	public enum IconType {
		Message,
		GreenBall,
		YellowCross,
		RedBall
	}
}
