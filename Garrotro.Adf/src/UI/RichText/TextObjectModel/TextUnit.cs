namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Units for moving and expanding a range (tomCharacter ... tomObject).
	/// </summary>
	public enum TextUnit {
		Character = 1,
		Word = 2,
		Sentence = 3,
		Paragraph = 4,
		Line = 5,
		Story = 6,
		Screen = 7,
		Section = 8,
		Column = 9,
		Row = 10,
		Window = 11,
		Cell = 12,
		CharFormat = 13,
		ParaFormat = 14,
		Table = 15,
		Object = 16
	}
}
