// Stand-in for Janus.Windows.UI.Tab.UITabPage (Janus.Windows.UI assembly), written from the project's callers.
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	public class UITabPage : TabPage
	{
		public UITabPage()
		{
		}

		public UITabPage(string text) : base(text)
		{
		}
	}
}
