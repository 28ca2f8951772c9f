namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Whether a document's data item is new (not yet saved) or a stored one being updated.
	/// </summary>
	public static class ObjectState
	{
		public const int New = 0;
		public const int Inserted = 0;
		public const int Updated = 1;
	}
}
