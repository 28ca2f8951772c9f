namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Kind of story a range belongs to (tomUnknownStory ... tomFirstPageFooterStory).
	/// </summary>
	public enum StoryType {
		Unknown = 0,
		MainText = 1,
		Footnotes = 2,
		Endnotes = 3,
		Comments = 4,
		TextFrame = 5,
		EvenPagesHeader = 6,
		PrimaryHeader = 7,
		EvenPagesFooter = 8,
		PrimaryFooter = 9,
		FirstPageHeader = 10,
		FirstPageFooter = 11
	}
}
