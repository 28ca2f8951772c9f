// Stand-in for Janus.Windows.UI.TriState (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI
{
	public enum TriState
	{
		False,
		True
	}
}
