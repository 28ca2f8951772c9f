// Stand-in for Janus.Windows.EditControls.UIColorButton (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	/// <summary>A button that drops down a UIColorPicker and shows the colour picked.</summary>
	public class UIColorButton : UIButton
	{
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown();

		public UIColorButton()
		{
			ColorPicker = new UIColorPicker { Size = new Size(152, 97) };
			dropDown.Items.Add(new ToolStripControlHost(ColorPicker));
			ColorPicker.SelectedColorChanged += (s, e) =>
			{
				dropDown.Close();
				Invalidate();
			};
		}

		public UIColorPicker ColorPicker { get; }
		public bool UseColorName { get; set; } = true;

		protected override void OnClick(EventArgs e)
		{
			dropDown.Show(this, 0, Height);
			base.OnClick(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(4, 4, Height - 8, Height - 8);
			using (Brush b = new SolidBrush(ColorPicker.SelectedColor)) e.Graphics.FillRectangle(b, r);
			if (UseColorName) TextRenderer.DrawText(e.Graphics, ColorPicker.SelectedColor.Name, Font, new Point(r.Right + 4, 4), ForeColor);
		}
	}
}
