namespace Garrotro.Adf.Data
{
	public static class ItemState
	{
		/// <summary>
		/// The item is locked by another user and cannot be opened.
		/// </summary>
		public const int Locked = -2;
	}
}
