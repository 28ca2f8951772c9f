// Stand-in for the vendor's Janus.Windows.GridEX.Design.GridEXDesigner, written from the project's
// callers: the design-time designer of the grid.
using System.Windows.Forms.Design;

namespace Janus.Windows.GridEX.Design
{
	public class GridEXDesigner : ControlDesigner
	{
	}
}
