namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Record states a document's data item is compared with: Editable is a saved document open to
	/// changes.
	/// </summary>
	public static class RecordState
	{
		public const int Editable = 1;
	}
}
