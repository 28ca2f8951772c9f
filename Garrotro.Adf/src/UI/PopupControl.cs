using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A borderless drop-down window (such as a color picker) that closes itself when it loses
	/// focus or Escape is pressed.
	/// </summary>
	public class PopupControl : Form
	{
		public PopupControl()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			KeyPreview = true;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			Close();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}
}
