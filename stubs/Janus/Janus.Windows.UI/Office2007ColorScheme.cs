// Stand-in for Janus.Windows.UI.Office2007ColorScheme (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI
{
	public enum Office2007ColorScheme
	{
		Default,
		Blue,
		Silver,
		Black,
		Custom
	}
}
