// Stand-in for the vendor's GridEXFormatStyle, written from the project's callers.
using System.Drawing;

namespace Janus.Windows.GridEX
{
	public class GridEXFormatStyle
	{
		public GridEXFormatStyle() { }

		public GridEXFormatStyle(GridEXFormatStyle style)
		{
			if (style == null)
				return;
			ForeColor = style.ForeColor;
			BackColor = style.BackColor;
			Font = style.Font;
			FontBold = style.FontBold;
			FontItalic = style.FontItalic;
		}

		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public Font Font { get; set; }
		public TriState FontBold { get; set; }
		public TriState FontItalic { get; set; }
		public Color BackColorGradient { get; set; }
		public Appearance Appearance { get; set; }
		public ImageHorizontalAlignment ImageHorizontalAlignment { get; set; }

		Font styledFrom, styled;

		/// <summary>The style's font, or the given one, made bold or italic as the style says.</summary>
		internal Font GetFont(Font baseFont)
		{
			Font font = Font ?? baseFont;
			if (font == null || (FontBold == TriState.Empty && FontItalic == TriState.Empty))
				return font;
			FontStyle style = font.Style;
			if (FontBold != TriState.Empty)
				style = FontBold == TriState.True ? style | FontStyle.Bold : style & ~FontStyle.Bold;
			if (FontItalic != TriState.Empty)
				style = FontItalic == TriState.True ? style | FontStyle.Italic : style & ~FontStyle.Italic;
			if (styledFrom != font || styled.Style != style)
			{
				styledFrom = font;
				styled = new Font(font, style);
			}
			return styled;
		}
	}
}
