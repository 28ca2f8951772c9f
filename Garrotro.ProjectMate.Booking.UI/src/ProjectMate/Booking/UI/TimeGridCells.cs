/*
 * Paints the body of the grid, with one column per day from the control's first visible date and
 * one row per time series from FirstRow. It draws in passes whose order decides what lies on top:
 * the background, then non-working-day columns, then each row's highlight and value, and last the
 * grid lines so they stay visible over the fills. Sizes, calendar, font and brushes all come from
 * the owning TimeGrid and its StyleManager.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.Booking.UI
{
    public class TimeGridCells : TimeGridLayer
    {
        private static readonly StringFormat CellFormat;

        static TimeGridCells()
        {
            CellFormat = new StringFormat(StringFormat.GenericTypographic);
            CellFormat.Alignment = StringAlignment.Far;
            CellFormat.LineAlignment = StringAlignment.Center;
        }

        public TimeGridCells()
        {
        }

        protected override void OnPaint(Graphics g)
        {
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            Rectangle bounds = ClientRectangle;
            int columnWidth = Control.ColumnWidth;
            Garrotro.ProjectMate.Booking.Data.Calendar calendar = Control.Calendar;
            int rowHeight = Control.RowHeight;
            Font font = Control.Font;
            Font dpiFont = null;
            Brush textBrush = StyleManager.HoursGridTextBrush;

            //draw background
            g.FillRectangle(StyleManager.HoursGridFill, ClientRectangle);

            //draw non-working days
            DateTime day = Control.FirstVisibleDate;
            // With columnWidth 20 and a width of 130, columns start at 0, 20 … 120, so a partly
            // shown last column is drawn too.
            for (int x = 0; x < bounds.Width; x += columnWidth)
            {
                //draw Weekend highlight
                if (!calendar.IsWorkingDay(day))
                {
                    Rectangle rect = new Rectangle(x, 0, columnWidth, bounds.Height);
                    g.FillRectangle(StyleManager.WeekendBrush, rect);
                }

                day = day.AddDays(1);
            }

            day = Control.FirstVisibleDate;
            Brush highlightBrush = StyleManager.HighlightBrush;

            // FirstRow is -1 when there are no series, so it is clamped to 0 before it is used as
            // an index.
            int firstRow = System.Math.Max(Control.FirstRow, 0);

            //draw highlighted cells and values
            for (int x = 0; x < bounds.Width; x += columnWidth)
            {
                //draw cell value
                Rectangle cell = new Rectangle(x, 0, columnWidth, rowHeight);
                for (int i = Control.TimeSeries.Count, rowIndex = firstRow; rowIndex < i; ++rowIndex)
                {
                    // Returns null unless the series holds an entry whose Date equals this day
                    // exactly, time of day included.
                    TimeSeriesEntry entry = Control.TimeSeries[rowIndex][day];

                    // The highlight range is inclusive at both ends.
                    if (Control.TimeSeries[rowIndex].HighlightStart <= day && Control.TimeSeries[rowIndex].HighlightEnd >= day)
                    {
                        g.FillRectangle(highlightBrush, cell);
                    }
                    if (entry != null)
                    {
                        Rectangle cellRect = cell;
                        // At a DpiX of 120 the text moves one pixel right in the control font; at
                        // any other DpiX it moves one pixel up and uses a smaller Tahoma font,
                        // created at most once per paint and disposed at the end.
                        if (Adf.SystemParameters.DpiX == 120)
                        {
                            cellRect.X += 1;
                        }
                        else
                        {
                            cellRect.Y -= 1;
                            if (dpiFont == null)
                                dpiFont = new Font("Tahoma", 7.6F);
                            font = dpiFont;
                        }
                        // The text brush must be a SolidBrush or the cast throws; only its colour
                        // is used.
                        SolidBrush fontBrush = (SolidBrush)textBrush.Clone();

                        TextFormatFlags flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsTranslateTransform;
                        // Shows at most two decimals with no trailing zeros, so 8 prints as 8 and
                        // 7.5 as 7.5.
                        TextRenderer.DrawText(g, String.Format("{0:0.##}", entry.Value), font, cellRect, fontBrush.Color, flags);
                        fontBrush.Dispose();
                    }

                    cell.Offset(0, rowHeight);
                    // Stops the column once a row would start below the visible area.
                    if (cell.Top > bounds.Height)
                        break;
                }

                day = day.AddDays(1);
            }

            //draw vertical lines

            Pen gridLinePen = StyleManager.GridLineStroke;

            for (int x = 0; x < bounds.Width; x += columnWidth)
            {
                //draw line

                g.DrawLine(gridLinePen, x, 0, x, bounds.Height);
            }

            //draw horiztonal lines

            g.DrawLine(StyleManager.SolidGridLinePen, 0, 0, bounds.Width, 0);
            for (int y = rowHeight; y < bounds.Height; y += rowHeight)
            {
                g.DrawLine(gridLinePen, 0, y, bounds.Width, y);
            }

            if (dpiFont != null)
                dpiFont.Dispose();
        }
    }
}
