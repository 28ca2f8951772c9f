namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Whether the comments box of a document takes attachments.
	/// </summary>
	public enum AllowAttachmentsState
	{
		No,
		Yes,
		Readonly
	}
}
