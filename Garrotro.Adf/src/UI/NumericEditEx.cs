using System;
using System.ComponentModel;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Numeric edit box in the framework's look, with <see cref="IsNull"/> to empty it and
	/// <see cref="SimulationPercent"/> to show a ratio as a percentage.
	/// </summary>
	public class NumericEditEx : Janus.Windows.GridEX.EditControls.NumericEditBox {
		private bool simulationPercent;

		public NumericEditEx() {
			VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;
		}

		/// <summary>
		/// True when the box is empty (Value is DBNull); setting false puts 0 in an empty box.
		/// </summary>
		[DefaultValue(false)]
		public bool IsNull {
			get { return Value is DBNull; }
			set {
				if (value)
					Value = DBNull.Value;
				else if (Value is DBNull)
					Value = 0m;
			}
		}

		/// <summary>
		/// Shows the value, a ratio, as a percentage (0.15 reads "15%"; 15 typed is 0.15).
		/// </summary>
		[DefaultValue(false)]
		public bool SimulationPercent {
			get { return simulationPercent; }
			set {
				simulationPercent = value;
				FormatMask = value ? Janus.Windows.GridEX.NumericEditFormatMask.Percent : Janus.Windows.GridEX.NumericEditFormatMask.Standard;
				FormatString = value ? "#,##0.##%" : string.Empty;
				Value = Value;
			}
		}
	}
}
