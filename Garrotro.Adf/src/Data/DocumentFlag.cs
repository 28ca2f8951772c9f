namespace Garrotro.Adf.Data
{
	/// <summary>
	/// The flag of a document, stored as a byte in its Flag column; the order is that of the flag
	/// menu.
	/// </summary>
	public enum DocumentFlag : byte
	{
		None = 0,
		Blue = 1,
		Green = 2,
		Orange = 3,
		Red = 4,
		Violet = 5,
		Yellow = 6
	}
}
