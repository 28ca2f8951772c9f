/*
 * Outlines the column of the control's SelectedDate, scanning day columns from FirstVisibleDate.
 * Nothing is drawn when that date is not visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusySelection.
	/// </summary>
	public class FreeBusySelection : FreeBusyLayer
	{
		public FreeBusySelection()
		{
		}

		protected override void OnPaint(Graphics g)
		{
			DateTime startDate = this.Control.FirstVisibleDate;
			DateTime selected = this.Control.SelectedDate;
			Rectangle rectangle = this.ClientRectangle;
			int width = this.Control.ColumnWidth;
			int left = 0, index = 0;

			while (left < rectangle.Width)
			{
				if (startDate == selected)
				{
					// Draws two-pixel lines just inside both column edges: black when the parent
					// control has focus, gray otherwise. The dates must match exactly, time part
					// included.
					using (Pen pen = new Pen(this.Parent.Focused ? Color.Black : Color.Gray, 2))
					{
						g.DrawLine(pen, left + 2, 0, left + 2, rectangle.Height);
						g.DrawLine(pen, left + width - 1, 0, left + width - 1, rectangle.Height);
					}

					break;
				}

				left += width;
				index++;
				startDate = startDate.AddDays(1);
			}
		}
	}
}
