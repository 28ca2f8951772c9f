// Stand-in for Janus.Windows.UI.AlphaMode (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI
{
	public enum AlphaMode
	{
		Opaque
	}
}
