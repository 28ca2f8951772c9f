using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A borderless tool-tip window that shows without taking focus, with an image at its top
	/// left corner.
	/// </summary>
	public class PopupWindow : Form
	{
		private Image image;

		public PopupWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			BackColor = SystemColors.Info;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		[DefaultValue(null)]
		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (image != null)
			{
				e.Graphics.DrawImage(image, 9, 9, 32, 32);
			}
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.InfoText, ButtonBorderStyle.Solid);
		}
	}
}
