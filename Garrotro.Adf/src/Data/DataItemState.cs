namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Values of IDataItem.State that the screens test; 0 is an item not yet saved.
	/// </summary>
	public static class DataItemState
	{
		public const int New = 0;
		public const int Added = 0;
		public const int Created = 1;
		public const int ReadOnly = -1;
	}
}
