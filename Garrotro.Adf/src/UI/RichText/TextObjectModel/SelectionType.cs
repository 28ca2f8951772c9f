namespace Garrotro.Adf.UI.RichText.TextObjectModel {
	/// <summary>
	/// Kind of selection (tomNoSelection ... tomSelectionShape).
	/// </summary>
	public enum SelectionType {
		None = 0,
		InsertionPoint = 1,
		Normal = 2,
		Frame = 3,
		Column = 4,
		Row = 5,
		Block = 6,
		InlineShape = 7,
		Shape = 8
	}
}
