/*
 * Paints the hour scale to the left of the chart: a header-coloured strip with a right border, and
 * at each hour step a short tick and a right-aligned label. It uses the same step rule and y
 * positions as FreeBusyGridLines, so the labels line up with those lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyHours.
	/// </summary>
	public class FreeBusyHours : FreeBusyLayer
	{
		private static readonly StringFormat textFormat;

		static FreeBusyHours()
		{
			textFormat = new StringFormat(StringFormat.GenericTypographic);
			textFormat.LineAlignment = StringAlignment.Center;
			textFormat.Alignment = StringAlignment.Far;
		}

		public FreeBusyHours()
		{
		}

		protected override void OnPaint(Graphics g)
		{
			Rectangle clientRect = this.ClientRectangle;

			g.FillRectangle(this.StyleManager.HeadersBrush, clientRect);

			Pen borderStroke = this.StyleManager.HeadersPen;

			g.DrawLine(borderStroke, clientRect.Width - 1, 0, clientRect.Width - 1, clientRect.Height);

			decimal maxHours = this.Control.MaximumHours;
			decimal day = this.Control.Calendar.WorkingHours;
			Font font = this.Control.Font;

			Brush textBrush = this.StyleManager.HeadersText;

			int leap = 1;
			// Same rule as the grid: the first of 1, 2, 4 and 8 hours whose pixel spacing exceeds
			// the font height.
			for (; leap <= 8; leap *= 2)
			{
				if ((int) (clientRect.Height * leap / maxHours) > font.Height)
				{
					break;
				}
			}

			for (decimal i = 0; i < maxHours; i += leap)
			{
				if (i == 0)
					continue;

				int y = clientRect.Height - (int) (clientRect.Height * i / maxHours);

				g.DrawLine(borderStroke, clientRect.Width - 4, y, clientRect.Width, y);

				Rectangle textRect;
				// At 120 DPI the label spans nearly the full width. At any other DPI it keeps 6
				// pixels clear of the ticks and moves down 3 pixels.
				if (SystemParameters.DpiX == 120)
					textRect = new Rectangle(0, y - font.Height / 2, clientRect.Width-1, font.Height);
				else
				{
					textRect = new Rectangle(0, y - font.Height / 2, clientRect.Width-6, font.Height);
					textRect.Y += 3;
				}

				// The brush is cloned only to read its color and is then disposed, leaving the
				// shared StyleManager brush untouched. HeadersText must be a SolidBrush for the
				// cast.
				SolidBrush brush = (SolidBrush) textBrush.Clone();

				TextFormatFlags stringFormat = TextFormatFlags.Right;

				TextRenderer.DrawText(g, String.Format("{0:0}", i), font, textRect, brush.Color, stringFormat);
				brush.Dispose();
			}
		}
	}
}
