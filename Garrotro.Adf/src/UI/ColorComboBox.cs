using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A drop-down list of colours drawn as swatches. <see cref="Value"/> is the chosen colour as
	/// an ARGB int, or DBNull for the first, empty entry.
	/// </summary>
	public class ColorComboBox : ComboBox {
		public ColorComboBox() {
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Fills the list with "no colour" followed by the named (non-system) colours.
		/// </summary>
		public void FillWithStandardValues() {
			BeginUpdate();
			Items.Clear();
			Items.Add(DBNull.Value);
			foreach (Color color in TypeDescriptor.GetConverter(typeof(Color)).GetStandardValues()) {
				if (!color.IsSystemColor && color.A == 255)
					Items.Add(color);
			}
			EndUpdate();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value {
			get { return SelectedItem is Color ? (object)((Color)SelectedItem).ToArgb() : DBNull.Value; }
			set {
				if (value == null || value is DBNull) {
					SelectedIndex = Items.Count > 0 ? 0 : -1;
					return;
				}
				int argb = Convert.ToInt32(value);
				for (int i = 0; i < Items.Count; i++) {
					if (Items[i] is Color && ((Color)Items[i]).ToArgb() == argb) {
						SelectedIndex = i;
						return;
					}
				}
				SelectedIndex = Items.Add(Color.FromArgb(argb));
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e) {
			e.DrawBackground();
			if (e.Index >= 0 && Items[e.Index] is Color) {
				Color color = (Color)Items[e.Index];
				Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 20, e.Bounds.Height - 5);
				using (Brush brush = new SolidBrush(color))
					e.Graphics.FillRectangle(brush, swatch);
				e.Graphics.DrawRectangle(SystemPens.WindowText, swatch);
				TextRenderer.DrawText(e.Graphics, color.IsNamedColor ? color.Name : "#" + color.ToArgb().ToString("X8"), e.Font,
					new Point(swatch.Right + 4, e.Bounds.Top + 1), e.ForeColor);
			}
			e.DrawFocusRectangle();
			base.OnDrawItem(e);
		}
	}
}
