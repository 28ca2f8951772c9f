// Stand-in for Janus.Windows.Common.Layouts.JanusLayoutReferenceCollection (Janus.Windows.Common assembly), written from the project's callers.
using System.Collections.ObjectModel;

namespace Janus.Windows.Common.Layouts
{
	public class JanusLayoutReferenceCollection : Collection<JanusLayoutReference>
	{
		public void AddRange(JanusLayoutReference[] references)
		{
			foreach (JanusLayoutReference reference in references)
				Add(reference);
		}
	}
}
