// Stand-in for Janus.Windows.UI.InheritableBoolean (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI
{
	public enum InheritableBoolean
	{
		True,
		False
	}
}
