namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Marks a presentation layout that is shown in a grid.
	/// </summary>
	public interface IGridLayout
	{
	}
}
