/*
 * Holds the colors used to paint a bookings planner and turns them, on demand, into cached GDI+
 * pens and brushes. Each public color setter stores the new value, sets the cached pen or brush
 * built from it back to null, and raises StyleChanged. The next read of the matching internal
 * property then rebuilds that drawing object from the current color. The cached fields are the
 * shared state: null means "build on next read", and a non-null value is handed to every caller
 * until a setter clears it. Subscribers to StyleChanged are kept in the component's Events list
 * under a private key object.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
    /// A component to manage the drawing style of controls
	/// </summary>
	public class StyleManager : Component
	{
        /// <summary>
        /// Key for the StyleChanged delegate in the inherited Events list; being static, every
        /// instance uses the same key identity, while each instance keeps its own list of handlers.
        /// </summary>
        private static readonly object StyleChangedEvent = new object();

        /// <summary>
        /// Default colors; the three-argument FromArgb calls give fully opaque colors, while the
        /// four-argument ones take an explicit alpha first, so these fills and lines blend with
        /// whatever is painted beneath them.
        /// </summary>
        private Color hoursGridBackColor	= Color.FromArgb(255, 255, 220);
        private Color hoursGridForeColor	= SystemColors.InfoText;
        private Color headersBackColor		= SystemColors.Control;
        private Color headersForeColor		= SystemColors.ControlText;
        private Color headersLineColor		= SystemColors.ControlDark;
        private Color gridLineColor			= SystemColors.ControlDark;
        /// <summary>
        /// Alpha 60 out of 255 makes this pen mostly transparent, so the working-hours mark tints
        /// the cells under it instead of hiding them.
        /// </summary>
        private Color workingHoursColor		= Color.FromArgb(60, 255, 0, 0);
        private Color weekdayBackColor		= SystemColors.Window;
        /// <summary>
        /// Semi-transparent, like workingHoursColor, so the weekend shading lets the grid drawn
        /// beneath remain visible.
        /// </summary>
        private Color weekendBackColor		= Color.FromArgb(60, 200, 200, 200);
        private Color highlightColor		= SystemColors.Highlight;
        private Color highlightTextColor	= SystemColors.HighlightText;
        /// <summary>
        /// The bar fill colors share alpha 200, so bars stay largely solid but let some of the
        /// background show through.
        /// </summary>
        private Color overtimeBarColor		= Color.FromArgb(200, 190, 134, 161);
        private Color plannedBarColor		= Color.FromArgb(200, 255, 244, 188);
        private Color barOutlineColor		= Color.Black;
        private Color approvedBarColor		= Color.FromArgb(200, 179, 212, 151);
        private Color todayColor			= Color.FromArgb(187, 85, 3);

        /// <summary>
        /// Cached brushes, built lazily by the internal getters below; null means not yet built or
        /// invalidated by a color setter.
        /// </summary>
        private Brush hoursGridBrush;
        private Brush hoursGridTextBrush;
        private Brush headersBrush;
        private Brush headersText;
        private Brush weekdayBrush;
        private Brush weekendBrush;
        private Brush plannedBarBrush;
        private Brush overtimeBarBrush;
        private Brush approvedBarBrush;
        /// <summary>
        /// Filled with BarOutlineColor rather than a color of its own, so it is cleared by the
        /// BarOutlineColor setter.
        /// </summary>
        private Brush actualBarBrush;
        private Brush highlightBrush;
        private Brush highlightTextBrush;

        /// <summary>
        /// Cached pens, same lazy-build rule as the brushes above.
        /// </summary>
        private Pen headersPen;
        /// <summary>
        /// solidGridLinePen and gridLinePen both come from gridLineColor; the GridLineColor setter
        /// clears the two together.
        /// </summary>
        private Pen solidGridLinePen;
        private Pen gridLinePen;
        private Pen workingHoursPen;
        private Pen barOutlinePen;
        private Pen todayPen;

		/// <summary>
		/// Creates a new <see cref="StyleManager"/> with default style parameters.
		/// </summary>
        public StyleManager()
        {
            
        }

		/// <summary>
		/// Gets or sets the color to use for displaying today's date.
		/// </summary>
        [Category("Bookings Planner"), DisplayName("Today color"), Description("The color to use for displaying today's date.")]
        public Color TodayColor
        {
            get
            {
                return todayColor;
            }
            set
            {
                // The equality check keeps an unchanged assignment from discarding the pen and
                // raising StyleChanged; System.Drawing.Color equality also compares name and
                // known-color state, so setting Color.Red over an equal FromArgb(255, 0, 0) still
                // counts as a change.
                if (todayColor != value)
                {
                    todayColor = value;
                    // Clearing the cache makes the next TodayPen read build a pen from the new
                    // color; it happens before the event so handlers that repaint already get the
                    // new pen.
                    todayPen = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// Gets or sets the color to use to highlight bookings.
		/// </summary>
        [Category("Bookings Planner"), DisplayName("Highlight color"), Description("The color to use to highlight bookings.")]
        public Color HighlightColor
        {
            get
            {
                return highlightColor;
                
            }
            set
            {
                if (highlightColor != value)
                {
                    highlightColor = value;
                    // Same pattern as every setter: store the value, drop the derived brush, then
                    // notify.
                    highlightBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// Gets or sets the color to use to highlight bookings when the region is focused.
		/// </summary>
        [Category("Bookings Planner"), DisplayName("Highlight foreground color"), Description("The color to use to highlight bookings when the region is focused.")]
        public Color HighlightTextColor
        {
            get
            {
                return highlightTextColor;
                
            }
            set
            {
                if (highlightTextColor != value)
                {
                    highlightTextColor = value;
                    highlightTextBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the color to use to highlight bookings marked as overtime.
		/// </summary>
        [Category("Bookings Planner"), DisplayName("Overtime color"), Description("The color to use to highlight bookings marked as overtime.")]
        public Color OvertimeBarColor
        {
            get
            {
                return overtimeBarColor;
                
            }
            set
            {
                if (overtimeBarColor != value)
                {
                    overtimeBarColor = value;
                    // Only the overtime brush depends on this color, so only it is cleared.
                    overtimeBarBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the color to use to fill planned bookings.
		/// </summary>
        [Category("Bookings Planner"), DisplayName("Planned color"), Description("The color to use to fill planned bookings.")]
        public Color PlannedBarColor
        {
            get
            {
                return plannedBarColor;
                
            }
            set
            {
                if (plannedBarColor != value)
                {
                    plannedBarColor = value;
                    plannedBarBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the fill color for approved bookings.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Approved color"), Description("The fill color for approved bookings.")]
        public Color ApprovedBarColor
        {
            get
            {
                return approvedBarColor;
                
            }
            set
            {
                if (approvedBarColor != value)
                {
                    approvedBarColor = value;
                    approvedBarBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the color to use to draw the outline around bookings and otherrelated UI elements.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Outline color"), Description("The color to use to draw a surrounding outline for bookings, highlighted dates and the like.")]
        public Color BarOutlineColor
        {
            get
            {
                return barOutlineColor;

            }
            set
            {
                if (barOutlineColor != value)
                {
                    // The outline color feeds two cached objects, the outline pen and the
                    // actual-bar fill brush, so both are dropped here; missing one would leave it
                    // drawing in the old color.
                    barOutlineColor = value;
                    barOutlinePen = null;
                    actualBarBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the background color for weekdays.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Weekday background color"), Description("The background color for weekdays.")]
        public Color WeekdayBackColor
        {
            get
            {
                return weekdayBackColor;
                
            }
            set
            {
                if (weekdayBackColor != value)
                {
                    weekdayBackColor = value;
                    // Dropping weekdayBrush is enough; WeekdayBrush rebuilds it on the next read.
                    weekdayBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the background color for weekends.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Weekend background color"), Description("The background color for weekends.")]
        public Color WeekendBackColor
        {
            get
            {
                return weekendBackColor;
                
            }
            set
            {
                if (weekendBackColor != value)
                {
                    weekendBackColor = value;
                    weekendBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the color to use to mark the management working hours in the bookings planner.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Working hours color"), Description("The color to use to mark the management working hours in the bookings planner.")]
        public Color WorkingHoursColor
        {
            get
            {
                return workingHoursColor;
                
            }
            set
            {
                if (workingHoursColor != value)
                {
                    workingHoursColor = value;
                    // WorkingHoursPen rebuilds at width 2 from the new color on its next read.
                    workingHoursPen = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the foreground color for hours scale.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Hours scale foreground color"), Description("The foreground color for hours scale.")]
        public Color HoursGridForeColor
        {
            get
            {
                return hoursGridForeColor;
                
            }
            set
            {
                if (hoursGridForeColor != value)
                {
                    hoursGridForeColor = value;
                    hoursGridTextBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the background color for hours scale.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Hours scale background color"), Description("The background color for hours scale.")]
        public Color HoursGridBackColor
        {
            get
            {
                return hoursGridBackColor;
                
            }
            set
            {
                if (hoursGridBackColor != value)
                {
                    hoursGridBackColor = value;
                    hoursGridBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the foreground color for headers.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Headers foreground color"), Description("The foreground color for headers.")]
        public Color HeadersForeColor
        {
            get
            {
                return headersForeColor;
                
            }
            set
            {
                if (headersForeColor != value)
                {
                    headersForeColor = value;
                    // The cached field for this color is named headersText; it is the brush behind
                    // the internal HeadersText property.
                    headersText = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the background color for headers.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Headers background color"), Description("The background color for headers.")]
        public Color HeadersBackColor
        {
            get
            {
                return headersBackColor;
                
            }
            set
            {
                if (headersBackColor != value)
                {
                    headersBackColor = value;
                    headersBrush = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the line color for headers.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Headers line color"), Description("The line color for headers.")]
        public Color HeadersLineColor
        {
            get
            {
                return headersLineColor;
                
            }
            set
            {
                if (headersLineColor != value)
                {
                    headersLineColor = value;
                    headersPen = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
		/// Gets or sets the line color for the grid.
        /// </summary>
        [Category("Bookings Planner"), DisplayName("Grid line color"), Description("The color of grid lines.")]
        public Color GridLineColor
        {
            get
            {
                return gridLineColor;
                
            }
            set
            {
                if (gridLineColor != value)
                {
                    // Both grid pens derive from this color, so both are cleared before
                    // StyleChanged is raised.
                    gridLineColor = value;
                    gridLinePen = null;
                    solidGridLinePen = null;
                    OnStyleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Lazily builds a 2-pixel pen in TodayColor and returns the same instance on every later
        /// read until the TodayColor setter clears it; callers share this instance, so disposing it
        /// would affect every other caller that still holds it.
        /// </summary>
        internal Pen TodayPen
        {
            get
            {
                if (todayPen == null)
                {
                    todayPen = new Pen(TodayColor, 2);
                }
                return todayPen;
            }
        }

        /// <summary>
        /// One-pixel pen in BarOutlineColor, built on first read and shared until BarOutlineColor
        /// changes.
        /// </summary>
        internal Pen BarOutlinePen
        {
            get
            {
                if (barOutlinePen == null)
                {
                    barOutlinePen = new Pen(BarOutlineColor);
                }
                return barOutlinePen;
            }
        }

        /// <summary>
        /// A solid fill in the outline color, so bars drawn with it come out in the same color as
        /// their outlines.
        /// </summary>
        internal Brush ActualBarBrush
        {
            get
            {
                if (actualBarBrush == null)
                {
                    actualBarBrush = new SolidBrush(BarOutlineColor);
                }
                return actualBarBrush;
            }
        }

        /// <summary>
        /// Fill for planned bookings, rebuilt only after PlannedBarColor changes.
        /// </summary>
        internal Brush PlannedBarBrush
        {
            get
            {
                if (plannedBarBrush == null)
                {
                    plannedBarBrush = new SolidBrush(PlannedBarColor);
                }
                return plannedBarBrush;
            }
        }

        /// <summary>
        /// Fill for overtime bookings, cached until OvertimeBarColor changes.
        /// </summary>
        internal Brush OvertimeBarBrush
        {
            get
            {
                if (overtimeBarBrush == null)
                {
                    overtimeBarBrush = new SolidBrush(OvertimeBarColor);
                }
                return overtimeBarBrush;
            }
        }

        /// <summary>
        /// Fill for approved bookings, cached until ApprovedBarColor changes.
        /// </summary>
        internal Brush ApprovedBarBrush
        {
            get
            {
                if (approvedBarBrush == null)
                {
                    approvedBarBrush = new SolidBrush(ApprovedBarColor);
                }
                return approvedBarBrush;
            }
        }

        /// <summary>
        /// Two pixels wide like TodayPen; with the default alpha of 60 the stroke is a translucent
        /// band rather than a hard line.
        /// </summary>
        internal Pen WorkingHoursPen
        {
            get
            {
                if (workingHoursPen == null)
                {
                    workingHoursPen = new Pen(WorkingHoursColor, 2);
                }
                return workingHoursPen;
            }
        }

        /// <summary>
        /// Unbroken one-pixel counterpart to GridLineStroke, built from the same GridLineColor.
        /// </summary>
        internal Pen SolidGridLinePen
        {
            get
            {
                if (solidGridLinePen == null)
                {
                    solidGridLinePen = new Pen(GridLineColor);
                }
                return solidGridLinePen;
            }
        }

        /// <summary>
        /// Builds a one-pixel pen whose stroke is a 50% hatch of GridLineColor over transparent, so
        /// lines drawn with it show every other pixel and look dotted next to SolidGridLinePen.
        /// </summary>
        internal Pen GridLineStroke
        {
            get
            {
                if (gridLinePen == null)
                {
                    // The hatch brush is created inline and referenced only by this pen.
                    gridLinePen = new Pen(new HatchBrush(HatchStyle.Percent50, GridLineColor, Color.Transparent), 1);
                }
                return gridLinePen;
            }
        }

        /// <summary>
        /// Background fill for headers, from HeadersBackColor.
        /// </summary>
        internal Brush HeadersBrush
        {
            get
            {
                if (headersBrush == null)
                {
                    headersBrush = new SolidBrush(HeadersBackColor);
                }
                return headersBrush;
            }
        }

        /// <summary>
        /// Text brush for headers, from HeadersForeColor; its field is cleared by the
        /// HeadersForeColor setter.
        /// </summary>
        internal Brush HeadersText
        {
            get
            {
                if (headersText == null)
                {
                    headersText = new SolidBrush(HeadersForeColor);
                }
                return headersText;
            }
        }

        /// <summary>
        /// One-pixel line pen for headers, from HeadersLineColor.
        /// </summary>
        internal Pen HeadersPen
        {
            get
            {
                if (headersPen == null)
                {
                    headersPen = new Pen(HeadersLineColor);
                }
                return headersPen;
            }
        }

        /// <summary>
        /// Background fill for the hours scale; the default is an opaque pale color set in
        /// hoursGridBackColor.
        /// </summary>
        internal Brush HoursGridFill
        {
            get
            {
                if (hoursGridBrush == null)
                {
                    hoursGridBrush = new SolidBrush(HoursGridBackColor);
                }
                return hoursGridBrush;
            }
        }

        /// <summary>
        /// Text brush for the hours scale, from HoursGridForeColor.
        /// </summary>
        internal Brush HoursGridTextBrush
        {
            get
            {
                if (hoursGridTextBrush == null)
                {
                    hoursGridTextBrush = new SolidBrush(HoursGridForeColor);
                }
                return hoursGridTextBrush;
            }
        }

        /// <summary>
        /// Weekend background brush; with the default alpha of 60 it only tints what lies under it.
        /// </summary>
        internal Brush WeekendBrush
        {
            get
            {
                if (weekendBrush == null)
                {
                    weekendBrush = new SolidBrush(WeekendBackColor);
                }
                return weekendBrush;
            }
        }

        /// <summary>
        /// Weekday background brush, from WeekdayBackColor.
        /// </summary>
        internal Brush WeekdayBrush
        {
            get
            {
                if (weekdayBrush == null)
                {
                    weekdayBrush = new SolidBrush(WeekdayBackColor);
                }
                return weekdayBrush;
            }
        }

        /// <summary>
        /// Highlight fill for bookings, from HighlightColor.
        /// </summary>
        internal Brush HighlightBrush
        {
            get
            {
                if (highlightBrush == null)
                {
                    highlightBrush = new SolidBrush(HighlightColor);
                }
                return highlightBrush;
            }
        }

        /// <summary>
        /// Highlight text brush, from HighlightTextColor.
        /// </summary>
        internal Brush HighlightTextBrush
        {
            get
            {
                if (highlightTextBrush == null)
                {
                    highlightTextBrush = new SolidBrush(HighlightTextColor);
                }
                return highlightTextBrush;
            }
        }

        #region Style Changed Event
        /// <summary>
        /// Raises StyleChanged by fetching the combined delegate stored under StyleChangedEvent;
        /// the lookup yields null when no handler is attached, which the check below skips. Derived
        /// classes can override this and should call the base to keep notifying subscribers.
        /// </summary>
        protected virtual void OnStyleChanged(EventArgs e)
        {
            // Reading into a local means a handler removed during the call does not change the
            // delegate being invoked.
            EventHandler handler = Events[StyleChangedEvent] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Handlers are stored in the component's Events list rather than a delegate field; adding
        /// several combines them under the one key, and removing one detaches only that delegate.
        /// </summary>
        public event EventHandler StyleChanged
        {
            add { Events.AddHandler(StyleChangedEvent, value); }
            remove { Events.RemoveHandler(StyleChangedEvent, value); }
        }

        #endregion

    }
}
