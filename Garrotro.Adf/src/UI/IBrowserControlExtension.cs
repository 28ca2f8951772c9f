namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Extends the list control of a layout (the layout's extension attribute names the type).
	/// </summary>
	public interface IBrowserControlExtension
	{
		void Initialize(IBrowserControl browserControl);
	}
}
