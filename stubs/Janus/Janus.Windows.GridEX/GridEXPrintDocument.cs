// Stand-in for the vendor's GridEXPrintDocument, written from the project's callers: prints the
// grid's column captions and rows, as shown, page after page.
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace Janus.Windows.GridEX
{
	public class GridEXPrintDocument : PrintDocument
	{
		GridEXRow[] rows = new GridEXRow[0];
		int next;

		public GridEX GridEX { get; set; }

		/// <summary>Takes the rows to print from the grid.</summary>
		public void PrepareDocument()
		{
			rows = GridEX == null ? new GridEXRow[0] : GridEX.GetRows();
			next = 0;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			PrepareDocument();
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			Rectangle area = e.MarginBounds;
			var columns = GridEX == null ? new GridEXColumn[0] : GridEX.RootTable.Columns.Ordered.Where(c => c.Visible).ToArray();
			int total = columns.Sum(c => c.Width);
			Font font = GridEX?.Font ?? SystemFonts.DefaultFont;
			float height = font.GetHeight(e.Graphics) + 2, y = area.Top;
			using (Font bold = new Font(font, FontStyle.Bold))
				DrawLine(e.Graphics, bold, area, y, total, columns, c => c.Caption);
			y += height;
			for (; next < rows.Length && y + height <= area.Bottom; next++, y += height)
				DrawLine(e.Graphics, font, area, y, total, columns, c => rows[next].Cells[c].Text);
			e.HasMorePages = next < rows.Length;
		}

		static void DrawLine(Graphics graphics, Font font, Rectangle area, float y, int total, GridEXColumn[] columns, System.Func<GridEXColumn, string> text)
		{
			float x = area.Left;
			foreach (GridEXColumn column in columns)
			{
				float width = total == 0 ? 0 : area.Width * column.Width / (float)total;
				graphics.DrawString(text(column), font, Brushes.Black, new RectangleF(x, y, width, font.Height));
				x += width;
			}
		}
	}
}
