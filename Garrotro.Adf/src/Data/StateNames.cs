namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Named values of IDataItem.State: Unlocked is an item not yet saved, which nothing can be
	/// linked to yet.
	/// </summary>
	public static class StateNames
	{
		public const int Unlocked = 0;
	}
}
