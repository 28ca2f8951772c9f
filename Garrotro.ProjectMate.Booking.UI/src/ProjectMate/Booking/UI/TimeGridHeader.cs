/*
 * Paints the two-band header above the grid: a top band with one box per week labelled with the
 * week's start date, and a bottom band with one box per day labelled with the day's initial. Weeks
 * are laid out from the start of the week that holds the first visible date, so the day boxes line
 * up with the cell columns below.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Booking.UI
{
    public class TimeGridHeader : TimeGridLayer
    {
        /// <summary>
        /// Single upper-case initials of the current culture's day names, indexed by DayOfWeek with
        /// Sunday at 0.
        /// </summary>
        private string[] dayNames;

        public TimeGridHeader()
        {
            this.dayNames = DateTimeFormatInfo.CurrentInfo.DayNames;
            for (int i = 0; i < this.dayNames.Length; i++)
                this.dayNames[i] = this.dayNames[i].Substring(0, 1).ToUpper();
        }

        static TimeGridHeader()
        {
            dayFormat = new StringFormat(StringFormat.GenericTypographic);
            dayFormat.Alignment = StringAlignment.Center;
            dayFormat.LineAlignment = StringAlignment.Center;

            dateFormat = new StringFormat(StringFormat.GenericTypographic);
            dateFormat.Alignment = StringAlignment.Near;
            dateFormat.LineAlignment = StringAlignment.Center;
        }

        protected override void OnPaint(Graphics g)
        {
            DateTime began = Control.FirstVisibleDate;
            DateTime day = Common.GetStartOfWeek(began);
            Rectangle bounds = ClientRectangle;
            TimeSpan offset = day - began;
            int columnWidth = Control.ColumnWidth;
            // With a height of 31 the date band gets 15 pixels and the day band the remaining 16.
            int dateHeight = bounds.Height / 2;
            int dayHeight = bounds.Height - dateHeight;
            Font font = Control.Font;
            int weekWidth = columnWidth * 7;

            g.FillRectangle(StyleManager.HeadersBrush, bounds);

            Pen pen = StyleManager.HeadersPen;

            Brush foreBrush = StyleManager.HeadersText;

            // The offset in whole days times the column width places the first week; with bounds
            // at x 0, a week that began two days before the first visible date and columns 20
            // wide, x starts at -40.
            for (int x = bounds.X + (int)offset.TotalDays * columnWidth; x < bounds.Right; x += weekWidth)
            {
                //draw date
                Rectangle rect = new Rectangle(x, 0, weekWidth, dateHeight);
                g.DrawRectangle(pen, rect);

                if (Garrotro.Adf.SystemParameters.DpiX == 96)
                {
                    rect.Y += 1;
                }
                rect.X += 1;
                rect.Width -= 8;
                SolidBrush textBrush1 = (SolidBrush)foreBrush.Clone();

                TextFormatFlags flags = TextFormatFlags.PreserveGraphicsTranslateTransform;
                // Prints the day, the abbreviated month name, and an apostrophe followed by a
                // two-digit year.
                TextRenderer.DrawText(g, String.Format("{0:dd MMM \\'yy}", day), font, rect, textBrush1.Color, flags);

                //draw days under date
                for (int i = 0; i < 7; ++i)
                {
                    rect = new Rectangle(x + i * columnWidth, bounds.Height - dayHeight, columnWidth, dayHeight);
                    g.DrawRectangle(pen, rect);

                    DayOfWeek firstDay = DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;

                    //write the day of week.
                    rect.Y -= 1;

                    // Rotates by the culture's first day of week: with Monday first, i 0 reads
                    // index 1 and i 6 wraps to index 0, Sunday.
                    TextRenderer.DrawText(g, dayNames[(i + (int)firstDay) % 7], font, rect, textBrush1.Color);
                }
                textBrush1.Dispose();

                //setup for next week
                day = day.AddDays(7);
            }

        }

        private static readonly StringFormat dayFormat, dateFormat;
    }
}
