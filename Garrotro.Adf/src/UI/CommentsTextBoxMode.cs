namespace Garrotro.Adf.UI
{
	/// <summary>
	/// What a comments text box holds: plain text, rich text or text with hyperlinks.
	/// </summary>
	public enum CommentsTextBoxMode
	{
		Text,
		Rtf,
		HyperLink
	}
}
