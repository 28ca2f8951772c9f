namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Record states in their workflow order: Inserted (not yet saved), ValidatedAndCommitted,
	/// then Editable.
	/// </summary>
	public static class DataRecordState
	{
		public const int Inserted = 0;
		public const int ValidatedAndCommitted = 1;
		public const int Editable = 2;
	}
}
