// Stand-in for Janus.Windows.EditControls.TextAlignment (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.EditControls
{
	public enum TextAlignment
	{
		Near,
		Center,
		Far
	}
}
