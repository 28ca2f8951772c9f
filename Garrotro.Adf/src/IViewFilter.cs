namespace Garrotro.Adf
{
	/// <summary>
	/// The filter of a presentation layout.
	/// </summary>
	public interface IViewFilter
	{
	}
}
