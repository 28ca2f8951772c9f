// Stand-in for Janus.Windows.UI.Appearance (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI
{
	public enum Appearance
	{
		Flat,
		FlatBorderless
	}
}
