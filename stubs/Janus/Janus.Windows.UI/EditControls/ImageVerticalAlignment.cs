// Stand-in for Janus.Windows.EditControls.ImageVerticalAlignment (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.EditControls
{
	public enum ImageVerticalAlignment
	{
		Center,
		Bottom
	}
}
