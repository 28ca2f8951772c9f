namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The view of a <see cref="CommentsControl"/>, in the order of <see cref="CommentsTextBoxMode"/>.
	/// </summary>
	public enum CommentsView
	{
		TEXT,
		RTF,
		HYPERLINK
	}
}
