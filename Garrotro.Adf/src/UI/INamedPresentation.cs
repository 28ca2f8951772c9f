namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A presentation control whose name replaces the link text in the view header.
	/// </summary>
	public interface INamedPresentation
	{
		string Name { get; }
	}
}
