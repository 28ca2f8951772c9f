namespace Garrotro.Adf.Data
{
	/// <summary>
	/// A record identifying a document, as put on the clipboard.
	/// </summary>
	public interface IDocumentRecord
	{
	}
}
