/*
 * Draws each part of the FreeBusy control as its own layer. A shared base casts the parent to
 * FreeBusy and exposes its StyleManager; the background fills with the weekday brush, the bar
 * chart draws one column per day from the first visible date, and the bottom-left layer draws a
 * three-row legend. Layer.Paint translates to the layer's bounds and clips to its client rectangle
 * first, so each OnPaint draws from (0,0).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.ProjectMate.Booking.Data;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Represents a layer of the <see cref="FreeBusy"/> control.
	/// </summary>
	public abstract class FreeBusyLayer : Layer
	{
		/// <summary>
		/// Initializes a new instance of the FreeBusyLayer class.
		/// </summary>
		protected FreeBusyLayer()
		{
		}

		/// <summary>
		/// The cast throws if the parent is not a FreeBusy, so these layers work on that control
		/// only.
		/// </summary>
		protected FreeBusy Control
		{
			get { return (FreeBusy)Parent; }
		}

		internal StyleManager StyleManager
		{
			get { return this.Control.StyleManager; }
		}
	}

	/// <summary>
	/// Represents a background layer of the <see cref="FreeBusy"/> control.
	/// </summary>
	public class FreeBusyBackground : FreeBusyLayer
	{
		/// <summary>
		/// Initializes a new instance of the FreeBusyBackground class. 
		/// </summary>
		public FreeBusyBackground()
		{
		}

		/// <summary>
		/// Draws the layer on the control it is assigned.
		/// </summary>
		/// <param name="g">The control's graphics.</param>
		protected override void OnPaint( Graphics g )
		{
			g.FillRectangle( this.StyleManager.WeekdayBrush, this.ClientRectangle );
		}
	}

	/// <summary>
	/// Represents a barchart layer of the <see cref="FreeBusy"/> control.
	/// </summary>
	public class FreeBusyBarChart : FreeBusyLayer
	{
		/// <summary>
		/// Initializes a new instance of the FreeBusyBarChart class.
		/// </summary>
		public FreeBusyBarChart()
		{
		}

		protected override void OnPaint( Graphics g )
		{
			FreeBusy control = (FreeBusy)this.Parent;
			int cellWidth = control.ColumnWidth;
			DateTime firstDate = control.FirstVisibleDate;
			Rectangle rect = this.ClientRectangle;
			// With the default 24-pixel column, the margin is 6 and the bar is 12 pixels wide,
			// centred in its column.
			int barMargin = cellWidth / 4;
			int barWidth = cellWidth - barMargin * 2;
			// Seeds the previous-day value with the calendar default, so the first column gets a
			// step line only when its day differs from that default.
			decimal previousWorkingHours = control.Calendar.WorkingHours;
			decimal maximumHours = control.MaximumHours;

			Pen		penHours = StyleManager.WorkingHoursPen;
			Brush	brushApproved = StyleManager.ApprovedBarBrush;
			Brush	brushPlanned = StyleManager.PlannedBarBrush;
			Brush	brushOvertime = StyleManager.OvertimeBarBrush;
			Brush	brushActual = StyleManager.ActualBarBrush;
			Pen		penBar = StyleManager.BarOutlinePen;

			int xPos = 0;
			int index = 0;
			// Columns are drawn left to right until the layer width is covered, so the last column
			// may be cut off by the clip.
			while( xPos < rect.Width )
			{
				// A null entry skips the bars, and only the working-hours line is drawn for that
				// day.
				FreeBusyEntry entry = control.Entries[firstDate];

                decimal workingHours;
                // Non-working days default to zero hours. An entry's own WorkingHours overrides
                // either value when it is zero or more; a negative value keeps the default.
                if (control.Calendar.IsWorkingDay(firstDate))
                {
                    workingHours = control.Calendar.WorkingHours;
                }
                else
                {
                    workingHours = 0;
                }

                if (entry != null)
                {
                    if (entry.WorkingHours >= 0)
                        workingHours = entry.WorkingHours;

                    // Heights scale against MaximumHours and rise from the bottom edge: in a
                    // 120-pixel layer with a maximum of 12, 4 approved hours give 40 pixels.
                    int approvedHeight = (int)(rect.Height * entry.ApprovedHours / maximumHours);
                    g.FillRectangle(brushApproved, (xPos + barMargin), rect.Height - approvedHeight, barWidth, approvedHeight);

                    // The planned segment sits on top of the approved one. It uses the overtime
                    // brush when approved plus planned exceeds the day's working hours, e.g. 4 + 5
                    // against 8.
                    int plannedHeight = (int)(rect.Height * entry.PlannedHours / maximumHours);
                    if (entry.PlannedHours + entry.ApprovedHours > workingHours)
                        g.FillRectangle(brushOvertime, (xPos + barMargin), rect.Height - approvedHeight - plannedHeight, barWidth, plannedHeight);
                    else
                        g.FillRectangle(brushPlanned, (xPos + barMargin), rect.Height - approvedHeight - plannedHeight, barWidth, plannedHeight);

                    int actualHeight = (int)(rect.Height * entry.ActualHours / maximumHours);
                    // Actual hours are a separate 4-pixel strip along the bar's right edge, drawn
                    // from the bottom and not stacked.
                    g.FillRectangle(brushActual, (xPos + barMargin + barWidth - 4), rect.Height - actualHeight, 4, actualHeight);

                    // The outline covers whichever is taller, the stacked bar or the actual strip.
                    int barHeight = Math.Max(approvedHeight + plannedHeight, actualHeight);
                    g.DrawRectangle(penBar, (xPos + barMargin), rect.Height - barHeight, barWidth, barHeight);
                }

                int workingHoursHeight = (int)(rect.Height * workingHours / maximumHours);

                // When the working hours differ from the previous day, a vertical segment at the
                // column's left edge joins the two levels into a step.
                if (previousWorkingHours != workingHours)
				{
					int previousWorkingHoursHeight = (int)((decimal)rect.Height * previousWorkingHours / maximumHours);
					g.DrawLine( penHours, xPos, rect.Height - workingHoursHeight, xPos, rect.Height - previousWorkingHoursHeight );
				}

				// The level line runs one pixel past each side of the column so that neighbouring
				// segments join.
				g.DrawLine( penHours, xPos - 1, rect.Height - workingHoursHeight, xPos + cellWidth + 1, rect.Height - workingHoursHeight );

				previousWorkingHours = workingHours;
				xPos += cellWidth;
				index++;
				firstDate = firstDate.AddDays( 1 );
			}
		}
	}

	/// <summary>
	/// Represents a legend layer of the <see cref="FreeBusy"/> control.
	/// </summary>
	public class FreeBusyBottomLeft : FreeBusyLayer
	{
		private static readonly StringFormat	CellFormat;

		static FreeBusyBottomLeft()
		{
			CellFormat = new StringFormat( StringFormat.GenericTypographic );
			CellFormat.LineAlignment = StringAlignment.Center;
			CellFormat.Alignment = StringAlignment.Near;
			CellFormat.Trimming = StringTrimming.EllipsisCharacter;
			CellFormat.FormatFlags = CellFormat.FormatFlags | StringFormatFlags.NoWrap;
		}

		/// <summary>
		/// Initializes a new instance of the FreeBusyBottomLeft class.
		/// </summary>
		public FreeBusyBottomLeft()
		{
		}

		private string[]	captions = new string[] { Properties.Resources.FBC_PlanU, Properties.Resources.FBC_Plan, Properties.Resources.FBC_Fact };

		/// <summary>
		/// Draws the layer on the control it is assigned.
		/// </summary>
		protected override void OnPaint( Graphics g )
		{
			int		lineHeight = this.Control.RowHeight;
			Rectangle	rect = this.ClientRectangle;

			g.FillRectangle( this.StyleManager.HeadersBrush, rect );
			Pen		pen = this.StyleManager.HeadersPen;
			Pen		penStroke = this.StyleManager.GridLineStroke;
			Brush	brustText = this.StyleManager.HoursGridTextBrush;
			Font	font = this.Control.Font;

			// The top three rows, one per legend entry, get the grid fill; the rest of the layer
			// keeps the header brush.
			g.FillRectangle( this.StyleManager.HoursGridFill, 0, 0, rect.Width, lineHeight * 3 );

			g.DrawLine( pen, 0, 0, rect.Width, 0 );

			// cellColors[i] is drawn beside captions[i], so the two arrays must keep the same
			// order.
			Brush[]	cellColors = new Brush[] { StyleManager.PlannedBarBrush, StyleManager.ApprovedBarBrush, StyleManager.ActualBarBrush };

			for( int i=1; i<=3; i++ )
			{
				Rectangle textRect = new Rectangle( 4, (i-1) * lineHeight, rect.Width - 8, lineHeight );
				g.DrawLine( penStroke, 0, i * lineHeight, rect.Width, i * lineHeight );

				// Each swatch is a square inset 3 pixels from its row's top and right: with
				// 20-pixel rows it is 14 by 14 at x = width − 17.
				int rectSize = lineHeight - 6;
				Rectangle colorRect = new Rectangle( rect.Width - lineHeight + 3, 3 + (i-1) * lineHeight, rectSize, rectSize );
				g.FillRectangle( cellColors[i-1], colorRect );
				// Shrinking by one pixel keeps the black outline inside the filled square, since
				// DrawRectangle covers Width+1 by Height+1 pixels.
				colorRect.Width -= 1;
				colorRect.Height -= 1;
				g.DrawRectangle( Pens.Black, colorRect );

				TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform;
				// At 120 DPI the caption moves 3 pixels left; in every case it then moves 3 pixels
				// down.
				if( SystemParameters.DpiX == 120 ) // Large Fonts
				{
					Point p0 = textRect.Location;
					textRect.Location = new Point( p0.X - 3, textRect.Location.Y );
				}
				Point p = textRect.Location;
				textRect.Location = new Point( p.X, textRect.Location.Y + 3 );
				// The text brush must be a SolidBrush, because only its colour is passed to
				// TextRenderer.
				TextRenderer.DrawText( g, 
						captions[i-1], 
						font, 
						textRect, 
						((SolidBrush)brustText).Color, 
						flags );
			}

			g.DrawLine( pen, 0, lineHeight * 3, rect.Width, lineHeight * 3 );
			// Drawn at Width − 1 so that the right border stays inside the layer's clip rectangle.
			g.DrawLine( pen, rect.Width - 1, 0, rect.Width - 1, rect.Height );
		}
	}
}
