/*
 * Presets the Janus CalendarCombo with the Office2007 blue look, nullable values and a fixed
 * minimum date. The attached designer hides VisualStyle and Office2007ColorScheme from the
 * property grid, so the styles set in the constructor are kept.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Janus.Windows.CalendarCombo;

namespace Garrotro.Adf.UI {
	internal class CalendarComboDesigner : ControlDesigner {
		protected override void PostFilterProperties(IDictionary properties) {
			base.PostFilterProperties (properties);
			// Removal runs after the base filter, so the property grid never lists these two
			// properties.
			properties.Remove("Office2007ColorScheme");
			properties.Remove("VisualStyle");
		}
	}

	[Designer(typeof(CalendarComboDesigner))]
	public class CalendarCombo : Janus.Windows.CalendarCombo.CalendarCombo {
		public CalendarCombo() {
			DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			DropDownCalendar.Name = "";
			DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			Nullable = true;
			VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Blue;
		}
	}
}
