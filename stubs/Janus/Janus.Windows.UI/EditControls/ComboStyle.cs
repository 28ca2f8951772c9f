// Stand-in for Janus.Windows.EditControls.ComboStyle (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.EditControls
{
	public enum ComboStyle
	{
		Combo,
		DropDownList
	}
}
