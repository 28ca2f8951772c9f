namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Values of a document's State (IDataItem.State) that the screens test: 0 is a document not
	/// yet saved, 1 a saved active one; Template and NewTemplate are the states of project
	/// templates.
	/// </summary>
	public static class DocumentState
	{
		public const int New = 0;
		public const int Added = 0;
		public const int Detached = 0;
		public const int Unchanged = 1;
		public const int Active = 1;
		public const int Deleted = 2;
		public const int NewTemplate = 3;
		public const int Template = 4;
		public const int ReadOnly = -1;
	}
}
