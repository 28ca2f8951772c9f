/*
 * Presets the Janus UIColorButton with the Office2007 blue look, no color name, empty text and a
 * picker without the automatic and more-colors buttons. The designer hides both style properties
 * so these presets stay.
 */
using System.Collections;
using System.ComponentModel;
using System.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Janus.Windows.EditControls;

namespace Garrotro.Adf.UI {
	internal class ColorButtonDesigner : ControlDesigner {
		protected override void PostFilterProperties(IDictionary properties) {
			base.PostFilterProperties (properties);
			properties.Remove("VisualStyle");
			properties.Remove("Office2007ColorScheme");
		}
	}

	[Designer(typeof(ColorButtonDesigner))]
	public class ColorButton : UIColorButton {
		public ColorButton() {
			VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Blue;
			UseColorName = false;
			Text = "";
			ColorPicker.ShowAutomaticButton = false;
			ColorPicker.ShowMoreColorsButton = false;
		}
	}
}
