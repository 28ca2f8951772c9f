/*
 * Positions every layer of a FreeBusy control by its type on each layout pass. The left side is an
 * hours column HoursWidth wide; the right side holds the chart area above a three-row hours grid
 * and the footer. Layers of any type not listed keep their bounds.
 */
using System.Drawing;

using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Booking.UI
{
	public class FreeBusyLayoutManager : LayeredLayoutManager
	{
		public FreeBusyLayoutManager(FreeBusy control)
			: base(control)
		{
		}

		private FreeBusy Control
		{
			get { return (FreeBusy) this.Owner; }
		}

		protected override void OnInitLayout()
		{
			// The first layout runs as soon as layout is initialised, before any Layout event.
			this.PerformLayout();

			base.OnInitLayout();
		}

		protected override void OnLayout()
		{
			// Example: with a 600×400 client, HoursWidth 64, FooterHeight 32 and RowHeight 19,
			// chart layers get (64, 0, 536, 311), the hours grid (64, 311, 536, 57), the footer
			// (64, 368, 536, 32) and the hours column (0, 0, 65, 311).
			Rectangle rectangle = this.Control.ClientRectangle;
			int width = rectangle.Width;
			int height = rectangle.Height;
			foreach (Layer t in this.Control.Layers)
			{
				// The hours column and the bottom-left block are one pixel wider than HoursWidth,
				// so their right border at x = HoursWidth coincides with the chart's left edge.
				// The today and selection markers reach down to the footer, across the hours grid.
				if (t is FreeBusyBackground || t is FreeBusyGridLines)
					t.Bounds = new Rectangle(this.Control.HoursWidth, 0,
						width - this.Control.HoursWidth, height - this.Control.FooterHeight - (this.Control.RowHeight * 3));
				else if (t is FreeBusyFooter)
					t.Bounds = new Rectangle(this.Control.HoursWidth, height - this.Control.FooterHeight,
						width - this.Control.HoursWidth, this.Control.FooterHeight);
				else if (t is FreeBusyBarChart)
					t.Bounds = new Rectangle(this.Control.HoursWidth, 0, 
						width - this.Control.HoursWidth, height - this.Control.FooterHeight - (this.Control.RowHeight * 3));
				else if (t is FreeBusyHours)
					t.Bounds = new Rectangle(0, 0, 
						this.Control.HoursWidth + 1, height - this.Control.FooterHeight - (this.Control.RowHeight * 3));
				else if (t is FreeBusyBottomLeft)
					t.Bounds = new Rectangle(0, height - this.Control.FooterHeight - (this.Control.RowHeight * 3),
						this.Control.HoursWidth + 1, this.Control.FooterHeight + (this.Control.RowHeight * 3));
				else if (t is FreeBusyHoursGrid)
					t.Bounds = new Rectangle(this.Control.HoursWidth, height - this.Control.FooterHeight - (this.Control.RowHeight * 3),
						width - this.Control.HoursWidth, this.Control.RowHeight * 3);
				else if (t is FreeBusyToday)
					t.Bounds = new Rectangle(this.Control.HoursWidth, 0, 
						width - this.Control.HoursWidth, height - this.Control.FooterHeight);
				else if (t is FreeBusySelection)
					t.Bounds = new Rectangle(this.Control.HoursWidth, 0, 
						width - this.Control.HoursWidth, height - this.Control.FooterHeight);

			}
		}
	}
}
