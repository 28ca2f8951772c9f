/*
 * Marks today's column with two vertical TodayPen lines just inside its edges, scanning columns
 * from FirstVisibleDate.
 */
using System;
using System.Drawing;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyToday.
	/// </summary>
	public class FreeBusyToday : FreeBusyLayer
	{
		public FreeBusyToday()
		{
		}

		protected override void OnPaint(Graphics g)
		{
			DateTime startDate = this.Control.FirstVisibleDate;
			Rectangle rectangle = this.ClientRectangle;
			int width = this.Control.ColumnWidth;
			int left = 0, index = 0;

			while (left < rectangle.Width)
			{
				// DateTime.Today has no time part, so a first visible date that carries a time
				// never matches and no marker appears.
				if (startDate == DateTime.Today)
				{
					g.DrawLine(this.StyleManager.TodayPen, left + 2, 0, left + 2, rectangle.Height);
					g.DrawLine(this.StyleManager.TodayPen, left + width - 1, 0, left + width - 1, rectangle.Height);

					break;
				}

				left += width;
				index ++;
				startDate = startDate.AddDays(1);
			}
		}
	}
}
