// Stand-in for Janus.Windows.EditControls.UICheckBox (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.EditControls
{
	public class UICheckBox : UICheckBase
	{
	}
}
