namespace Garrotro.Adf.UI {
	/// <summary>
	/// Unit of a <see cref="GridLength"/>; the order Auto, Pixel, Star is the one GridLengthConverter reads.
	/// </summary>
	public enum GridUnitType {
		Auto = 0,
		Pixel = 1,
		Star = 2,
		Absolute = Pixel,
		Proportional = Star,
		Fill = Star
	}
}
