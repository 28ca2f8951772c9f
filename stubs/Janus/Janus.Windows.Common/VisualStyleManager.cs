// Stand-in for Janus.Windows.Common.VisualStyleManager (Janus.Windows.Common assembly), written from the project's callers.
using System.Collections.Generic;
using System.ComponentModel;

namespace Janus.Windows.Common
{
	/// <summary>Holds the colour schemes that controls pointing at it share.</summary>
	public class VisualStyleManager : Component
	{
		public VisualStyleManager()
		{
		}

		public VisualStyleManager(IContainer container)
		{
			container?.Add(this);
		}

		public List<JanusColorScheme> ColorSchemes { get; } = new List<JanusColorScheme>();

		public string DefaultColorScheme { get; set; }
	}
}
