using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A picture box that shows an <see cref="System.Drawing.Icon"/>, centred.
	/// </summary>
	public class IconBox : PictureBox {
		private Icon icon;

		public IconBox() {
			SizeMode = PictureBoxSizeMode.CenterImage;
		}

		[DefaultValue(null)]
		public Icon Icon {
			get { return icon; }
			set {
				icon = value;
				Image = value == null ? null : value.ToBitmap();
			}
		}

		public void BeginInit() {
			((ISupportInitialize)this).BeginInit();
		}

		public void EndInit() {
			((ISupportInitialize)this).EndInit();
		}
	}
}
