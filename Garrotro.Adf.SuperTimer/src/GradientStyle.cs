namespace Garrotro.Adf.UI {
	/// <summary>
	/// Direction of the background gradient of a <see cref="Style"/>.
	/// </summary>
	public enum GradientStyle {
		None,
		Vertical
	}
}
