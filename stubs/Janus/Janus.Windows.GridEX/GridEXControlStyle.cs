// Stand-in for the vendor's grid control style settings, written from the project's callers.
namespace Janus.Windows.GridEX
{
	public class GridEXControlStyle
	{
		public ButtonAppearance ButtonAppearance { get; set; }
	}
}
