/*
 * Draws the chart's background grid. Horizontal lines fall at hour steps scaled against
 * MaximumHours. Then each day column gets a vertical line, with non-working days shaded and week
 * ends drawn with the solid pen.
 */
using System;
using System.Drawing;
using Garrotro.Adf;
using Garrotro.ProjectMate.Booking.Data;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyGridLines.
	/// </summary>
	public class FreeBusyGridLines : FreeBusyLayer
	{
		public FreeBusyGridLines()
		{
		}

		protected override void OnPaint(Graphics g)
		{
			// Draw the Horizontal Lines
			this.DrawHorizontalLines(g);

			// Draw the Vertical Lines
			this.DrawVerticalLines(g);
		}

		private void DrawHorizontalLines(Graphics g)
		{
			Rectangle clientRect = this.ClientRectangle;

			decimal maxHours = this.Control.MaximumHours;
			decimal day = this.Control.Calendar.WorkingHours;
			int leap = 1;

			Font font = this.Control.Font;

			// leap is the smallest of 1, 2, 4 and 8 hours whose pixel spacing is taller than the
			// font. With height 100, MaximumHours 12 and a 13-pixel font, 1 hour gives 8 pixels
			// and 2 hours give 16, so lines fall every 2 hours. If none fits, the loop leaves leap
			// at 16.
			for (; leap <= 8; leap *= 2)
			{
				if ((int) (clientRect.Height * leap / maxHours) > font.Height)
				{
					break;
				}
			}

			Pen gridLineStroke = this.StyleManager.GridLineStroke;

			for (decimal i = 0; i < maxHours; i += leap)
			{
				// Hour 0 is the bottom edge and gets no line.
				if (i == 0)
					continue;

				// y counts up from the bottom edge.
				int y = clientRect.Height - (int) (clientRect.Height * i / maxHours);

				g.DrawLine(gridLineStroke, 0, y, clientRect.Width, y);
			}
		}

		private void DrawVerticalLines(Graphics g)
		{
			DateTime date = this.Control.FirstVisibleDate;
			Rectangle rectangle = this.ClientRectangle;
			int width = this.Control.ColumnWidth;
			Calendar wh = this.Control.Calendar;
			Pen gridLineStroke = this.StyleManager.GridLineStroke;
			Pen solidGridLinePen = this.StyleManager.SolidGridLinePen;
			Brush weekendBrush = this.StyleManager.WeekendBrush;

			g.DrawLine(gridLineStroke, 0, 0, 0, rectangle.Height);
            
			int left = 0,
				index = 0;

			while (left < rectangle.Width)
			{
				if (!wh.IsWorkingDay(date))
				{
					// The fill starts one pixel right of the column edge so the previous separator
					// line stays visible.
					g.FillRectangle(weekendBrush, left + 1, 0, width - 1, rectangle.Height);
				}

				if (wh.IsEndOfWeek(date))
				{
					g.DrawLine(solidGridLinePen, left + width, 0, left + width, rectangle.Height);
				}
				else
				{
					g.DrawLine(gridLineStroke, left + width, 0, left + width, rectangle.Height);
				}

				left += width;
				index ++;
				date = date.AddDays(1);
			}
		}
	}
}
