namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Values of IDataItem.State for row-like documents; 0 is a row not yet saved.
	/// </summary>
	public static class RowState
	{
		public const int New = 0;
		public const int Adding = 0;
		public const int Created = 0;
		public const int Editing = 2;
	}
}
