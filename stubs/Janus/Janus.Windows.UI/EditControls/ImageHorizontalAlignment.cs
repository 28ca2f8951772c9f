// Stand-in for Janus.Windows.EditControls.ImageHorizontalAlignment (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.EditControls
{
	public enum ImageHorizontalAlignment
	{
		Near,
		Center
	}
}
