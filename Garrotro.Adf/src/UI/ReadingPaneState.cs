namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Where the reading pane of a view is shown.
	/// </summary>
	public enum ReadingPaneState
	{
		Off,
		Right,
		Bottom
	}
}
