namespace Garrotro.Adf.UI {
	/// <summary>
	/// Integer up-down box in the framework's look.
	/// </summary>
	public class IntegerUpDown : Janus.Windows.GridEX.EditControls.IntegerUpDown {
		public IntegerUpDown() {
			VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;
		}
	}
}
