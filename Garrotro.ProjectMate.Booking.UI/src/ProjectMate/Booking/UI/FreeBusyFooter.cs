/*
 * Paints the date strip under the chart. The upper row shows the first letter of each weekday in
 * every column, and the lower row has one cell per week labelled with that week's starting date.
 * Painting starts from the week that contains FirstVisibleDate and repeats week by week until it
 * passes the layer's right edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyFooter.
	/// </summary>
	public class FreeBusyFooter : FreeBusyLayer
	{
		private static readonly StringFormat dayFormat, dateFormat;
		private string[] dayNames;

		static FreeBusyFooter()
		{
			dayFormat = new StringFormat(StringFormat.GenericTypographic);
			dayFormat.Alignment = StringAlignment.Center;
			dayFormat.LineAlignment = StringAlignment.Center;

			dateFormat = new StringFormat(StringFormat.GenericTypographic);
			dateFormat.Alignment = StringAlignment.Near;
			dateFormat.LineAlignment = StringAlignment.Center;
		}

		public FreeBusyFooter()
		{
			// Each name is cut to its first letter and uppercased. The array is indexed by
			// DayOfWeek, with Sunday at 0.
			dayNames = CultureInfo.CurrentCulture.DateTimeFormat.DayNames;

			for (int i = 0; i < dayNames.Length; i++)
			{
				dayNames[i] = dayNames[i].Substring(0, 1).ToUpper();
			}
		}

		protected override void OnPaint(Graphics g)
		{
			DateTime firstVisibleDate = this.Control.FirstVisibleDate;
			DateTime week = Common.GetStartOfWeek(firstVisibleDate);
			Rectangle rectangle = this.ClientRectangle;
			// span is negative when the week starts before the first visible day. For example,
			// starting on a Wednesday with weeks beginning Monday gives -2 days; with 20-pixel
			// columns, left starts at -40 and the first week is drawn partly off the left edge.
			TimeSpan span = week - firstVisibleDate;
			int width = this.Control.ColumnWidth;
			int height = this.Control.FooterHeight;
			// The footer is split into two rows, and an odd height gives the spare pixel to the
			// lower row: 33 becomes 16 and 17.
			int heightFirst = height / 2;
			int heightSecond = height - heightFirst;
			Font font = this.Control.Font;
			int w = width * 7;

			g.FillRectangle(this.StyleManager.HeadersBrush, rectangle);

			Pen borderStroke = this.StyleManager.HeadersPen;
			Brush headersText = this.StyleManager.HeadersText;
			int left = rectangle.X + (int) span.TotalDays * width;

			while (left < rectangle.Right)
			{
				Rectangle cellRectangle = new Rectangle(left, rectangle.Height - heightSecond, w, heightSecond);

				g.DrawRectangle(borderStroke, cellRectangle);

				cellRectangle.X += 1;
				// The label box starts one pixel inside the cell and stops eight pixels short of
				// its right side.
				cellRectangle.Width -= 8;
				TextFormatFlags stringFormat = TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsClipping |
					TextFormatFlags.PreserveGraphicsTranslateTransform;
				// The format gives day, abbreviated month, an apostrophe and a two-digit year; the
				// escaped quote is printed literally. HeadersText must be a SolidBrush for the
				// cast.
				TextRenderer.DrawText(g, String.Format("{0:dd MMM \\'yy}", week), font, cellRectangle, ((SolidBrush) headersText).Color, stringFormat);

				for (int j = 0; j < 7; j++)
				{
					cellRectangle = new Rectangle(left + j * width, 0, width, heightFirst);

					g.DrawRectangle(borderStroke, cellRectangle);

					DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
					cellRectangle = new Rectangle(cellRectangle.X + 7, cellRectangle.Y, cellRectangle.Width, cellRectangle.Height);
					// Letters are rotated to the culture's first day of week. With Monday (1)
					// first, column 0 shows DayNames[1] and column 6 shows DayNames[0], Sunday.
					TextRenderer.DrawText(g, dayNames[(j + (int) firstDayOfWeek) % 7], font, cellRectangle, ((SolidBrush) headersText).Color, stringFormat);
				}

				week = week.AddDays(7);
				left += w;
			}
		}
	}
}
