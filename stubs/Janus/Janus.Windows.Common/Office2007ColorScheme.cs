// Stand-in for Janus.Windows.Common.Office2007ColorScheme (Janus.Windows.Common assembly), written from the project's callers.
namespace Janus.Windows.Common
{
	public enum Office2007ColorScheme
	{
		Silver
	}
}
