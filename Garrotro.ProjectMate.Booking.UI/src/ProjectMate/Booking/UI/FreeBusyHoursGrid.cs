/*
 * Paints the three-row number table between the chart and the footer. For each visible day column
 * it shows the planned, approved and actual hours of that day's entry. It then draws the column
 * separators, a solid top line and three row lines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.ProjectMate.Booking.Data;
using System.Drawing.Text;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyHoursGrid.
	/// </summary>
	public class FreeBusyHoursGrid : FreeBusyLayer
	{
		private static readonly StringFormat CellFormat;
		private static readonly Font SmallCellFont = new Font("Tahoma", 7.6f);

		static FreeBusyHoursGrid()
		{
			CellFormat = new StringFormat(StringFormat.GenericTypographic);
			CellFormat.Alignment = StringAlignment.Far;
			CellFormat.LineAlignment = StringAlignment.Center;
		}

		public FreeBusyHoursGrid()
		{
		}

		protected override void OnPaint(Graphics g)
		{
			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			Rectangle clientRect = this.ClientRectangle;

			int cellWidth = this.Control.ColumnWidth;
			Calendar calendar = this.Control.Calendar;
			int rowHeight = this.Control.RowHeight;
			Font font = this.Control.Font;
			Brush textBrush = this.StyleManager.HoursGridTextBrush;

			g.FillRectangle(this.StyleManager.HoursGridFill, this.ClientRectangle);

			DateTime date = Control.FirstVisibleDate;
			int left = 0;
			while (left < clientRect.Width)
			{
				Rectangle textRect = new Rectangle(left, 0, cellWidth, rowHeight);
				// The text box stops 4 pixels short of the column's right edge, so right-aligned
				// numbers do not touch the separator.
				textRect.Width -= 4;
				
				// Lookup is by exact DateTime, so days without an entry leave their cells blank.
				FreeBusyEntry entry = Control.Entries[date];

				if (entry != null)
				{
					SolidBrush brush = (SolidBrush) textBrush;

					TextFormatFlags stringFormat = TextFormatFlags.Right |
						TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding;
					// At 96 DPI the smaller fixed font is used and the rows move up one pixel.
					if (SystemParameters.DpiX == 96)
					{
						font = SmallCellFont;
						textRect.Y -= 1;
					}
					// Rows are planned, approved and actual, in that order. {0:0} prints whole
					// hours, so 1.75 shows as 2.
					TextRenderer.DrawText(g, String.Format("{0:0}", entry.PlannedHours), font, textRect, brush.Color, stringFormat);
					textRect.Offset(0, rowHeight);
					TextRenderer.DrawText(g, String.Format("{0:0}", entry.ApprovedHours), font, textRect, brush.Color, stringFormat);
					textRect.Offset(0, rowHeight);
					TextRenderer.DrawText(g, String.Format("{0:0}", entry.ActualHours), font, textRect, brush.Color, stringFormat);
				}

				left += cellWidth;
				date = date.AddDays(1);
			}

			date = Control.FirstVisibleDate;
			Pen stroke = this.StyleManager.GridLineStroke;
			DateTime today = DateTime.Today;
			int i = 0;

			while (i < clientRect.Width)
			{
				// Separators run only through the three table rows.
				g.DrawLine(stroke, i, 0, i, rowHeight * 3);

				i += cellWidth;
				date = date.AddDays(1);
			}

            g.DrawLine(StyleManager.SolidGridLinePen, 0, 0, clientRect.Width, 0);

			int j = rowHeight;

			// Lines at rowHeight, 2×rowHeight and 3×rowHeight mark the bottom of each row; the
			// solid line above is the top edge.
			for (i = 1; i < 4; i++)
			{
				g.DrawLine(stroke, 0, j, clientRect.Width, j);

				j += rowHeight;
			}
		}
	}
}
