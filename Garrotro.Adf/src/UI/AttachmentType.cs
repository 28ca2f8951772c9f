namespace Garrotro.Adf.UI
{
	/// <summary>
	/// What an attachment is: a file kept in the database, or a link to another document.
	/// </summary>
	public enum AttachmentType
	{
		File = 0,
		Document = 1
	}
}
