namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Colors of a sticker note.
	/// </summary>
	public enum NoteColor
	{
		Yellow,
		Blue,
		Green,
		Pink,
		White
	}
}
