namespace Garrotro.ProjectMate.Data.Import
{
	/// <summary>
	/// State of a parsed payment; the values are the indexes of the payment view's state images
	/// (2, Modified, is set by the view itself).
	/// </summary>
	public enum CurrentState
	{
		CanImport = 0,
		CanNotImport = 1,
		Imported = 3,
		Error = 4
	}
}
