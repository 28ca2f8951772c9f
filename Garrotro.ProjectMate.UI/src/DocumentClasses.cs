namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Class numbers of the document classes every installation has (Class.ID).
	/// </summary>
	public static class DocumentClasses
	{
		public const short Contact = 1;
	}
}
