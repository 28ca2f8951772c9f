namespace Garrotro.Adf.UI.ToolBar
{
	/// <summary>
	/// Normal: the button runs its command and its arrow opens the drop-down menu; DropDown: the
	/// whole button opens the menu.
	/// </summary>
	public enum SplitButtonStyle
	{
		Normal,
		DropDown
	}
}
