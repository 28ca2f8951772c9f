// Stand-in for Janus.Windows.UI.CommandBars (Janus.Windows.UI assembly): the project's files name the namespace
// (ServiceRequest in Garrotro.ProjectMate.UI) but none of its types, so this one component only gives the namespace a member.
using System.ComponentModel;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandManager : Component
	{
	}
}
