namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A print document that knows its page count.
	/// </summary>
	public interface IPrintDocument
	{
		int PageCount { get; }
	}
}
