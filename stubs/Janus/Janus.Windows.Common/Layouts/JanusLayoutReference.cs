// Stand-in for Janus.Windows.Common.Layouts.JanusLayoutReference (Janus.Windows.Common assembly), written from the project's callers.
namespace Janus.Windows.Common.Layouts
{
	/// <summary>An object (an image, an image stream) that a layout string names by its path.</summary>
	public class JanusLayoutReference
	{
		public JanusLayoutReference(string path) { Path = path; }

		public string Path { get; }
		public object Instance { get; set; }
	}
}
