namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Values of a document's State (IDataItem.State) in the order of its life: new (0), active or
	/// opened (1), approved, posting, archived; Copied and Loading are the states of a document being
	/// copied or loaded, ReadOnly one that may not change.
	/// </summary>
	public static class DataState
	{
		public const int New = 0;
		public const int Insert = 0;
		public const int Inserted = 0;
		public const int Active = 1;
		public const int Selected = 1;
		public const int Approved = 2;
		public const int Posting = 3;
		public const int Archive = 4;
		public const int Copied = 5;
		public const int Loading = 6;
		public const int ReadOnly = -1;
	}
}
