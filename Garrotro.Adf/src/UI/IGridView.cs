namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Marks a presentation control that shows a grid view.
	/// </summary>
	public interface IGridView
	{
	}
}
