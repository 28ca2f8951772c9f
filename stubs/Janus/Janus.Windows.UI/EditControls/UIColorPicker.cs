// Stand-in for Janus.Windows.EditControls.UIColorPicker (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	/// <summary>A grid of colour cells; a click on a cell selects its colour.</summary>
	public class UIColorPicker : Control
	{
		private const int Columns = 8;
		private static readonly Color[] Palette =
		{
			Color.Black, Color.Brown, Color.Olive, Color.DarkGreen, Color.Teal, Color.Navy, Color.Indigo, Color.DimGray,
			Color.DarkRed, Color.Orange, Color.YellowGreen, Color.Green, Color.DarkCyan, Color.Blue, Color.SlateGray, Color.Gray,
			Color.Red, Color.SandyBrown, Color.LimeGreen, Color.SeaGreen, Color.Aqua, Color.RoyalBlue, Color.Purple, Color.DarkGray,
			Color.Pink, Color.Gold, Color.Yellow, Color.Lime, Color.Turquoise, Color.SkyBlue, Color.Plum, Color.Silver,
			Color.MistyRose, Color.Tan, Color.LightYellow, Color.PaleGreen, Color.PaleTurquoise, Color.LightBlue, Color.Lavender, Color.White
		};
		private Color selectedColor = Color.Empty;

		public UIColorPicker()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public event EventHandler SelectedColorChanged;

		public bool ShowAutomaticButton { get; set; }
		public bool ShowMoreColorsButton { get; set; }

		public Color SelectedColor
		{
			get { return selectedColor; }
			set
			{
				if (selectedColor == value) return;
				selectedColor = value;
				Invalidate();
				SelectedColorChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private Rectangle Cell(int i)
		{
			int w = Math.Max(1, ClientSize.Width / Columns), h = Math.Max(1, ClientSize.Height / (Palette.Length / Columns));
			return new Rectangle(i % Columns * w, i / Columns * h, w, h);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			for (int i = 0; i < Palette.Length; i++)
			{
				Rectangle r = Cell(i);
				r.Inflate(-2, -2);
				using (Brush b = new SolidBrush(Palette[i])) e.Graphics.FillRectangle(b, r);
				e.Graphics.DrawRectangle(Palette[i].ToArgb() == selectedColor.ToArgb() ? Pens.Orange : Pens.Gray, r);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			for (int i = 0; i < Palette.Length; i++)
				if (Cell(i).Contains(e.Location)) SelectedColor = Palette[i];
			base.OnMouseClick(e);
		}
	}
}
