using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// A yes/no condition of a selector dialog (its state is kept between openings).
	/// </summary>
	public class SelectorCheckParameter : CheckBox
	{
		public SelectorCheckParameter()
		{
			Height = 24;
		}
	}
}
