/*
 * Forms the base for day-column controls: it holds the first visible and selected dates, column,
 * row and header sizes, a working calendar and a style manager created on first use. Each setter
 * acts only on a real change and calls a virtual hook that lays out again, repaints, or both. The
 * two date hooks also raise public events stored in the control's Events list under static keys.
 * Setting SelectedDate scrolls the view to keep the selection inside GetScrollableSize, and
 * setting FirstVisibleDate first reports the change in days to an optional scroll callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Garrotro.ProjectMate.Booking.Data;
using Calendar = Garrotro.ProjectMate.Booking.Data.Calendar;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Represents a basic time-based control.
	/// </summary>
	public class TimeLineControl : LayeredControl
	{
		private StyleManager		styleManager;

		private DateTime		firstVisibleDate = DateTime.Today;
		private DateTime		selectedDate = DateTime.Today;
		private int			columnWidth = 24;
		private int			headerHeight = 32;
		private int			rowHeight = 20;
		private Calendar		calendar = new Calendar();

		private static readonly object	FirstVisibleDateChangedEvent = new object();
		private static readonly object	SelectedDateChangedEvent = new object();

		/// <summary>
		/// Initializes a new instance of the TimeLineControl class.
		/// </summary>
		public TimeLineControl() : base()
		{
			// All drawing happens in OnPaint into a double buffer, with no background erase. The
			// control repaints fully on resize and can take keyboard focus.
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			calendar.Changed += new EventHandler(calendar_Changed);
		}
		/// <summary>
		/// Content visibility makes the designer write the style manager's properties rather than
		/// replace the object.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public StyleManager StyleManager
		{
			get
			{
				// Created on first access and subscribed once, so style changes always reach
				// OnUIStyleChanged.
				if( styleManager == null )
				{
					styleManager = new StyleManager();
					styleManager.StyleChanged += new EventHandler(styleManager_StyleChanged);
				}

				return styleManager;
			}
		}
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Calendar Calendar
		{
			get
			{
				return calendar;
			}
		}
		[Browsable(false)]
		public DateTime SelectedDate
		{
			get
			{
				return selectedDate;
			}
			set
			{
				if( this.SelectedDate != value )
				{
					selectedDate = value;
					
					// A selection to the left of the view becomes the first visible day.
					if( selectedDate < this.FirstVisibleDate )
					{
						this.FirstVisibleDate = selectedDate;
					}
					else
					{
						Size size = GetScrollableSize();
						// The minus one counts whole visible columns only: 480 pixels at 24 per
						// column gives 19. Selecting the day 20 days after the first visible one
						// moves the view forward one day, which leaves the selection in the last
						// column. A ColumnWidth of zero makes this throw.
						int visibleDays = size.Width / this.ColumnWidth - 1;

						if( selectedDate >= this.FirstVisibleDate.AddDays(visibleDays) )
						{
							this.FirstVisibleDate = selectedDate.AddDays(-visibleDays);
						}
					}
					// The hook runs after any scrolling, so handlers see the final view.
					OnSelectedDateChanged(EventArgs.Empty);
				}
			}
		}

		protected virtual Size GetScrollableSize()
		{
			return this.ClientSize;
		}

		private bool ShouldSerializeSelectedDate()
		{
			return false;
		}
		[Browsable(false)]
		public DateTime FirstVisibleDate
		{
			get
			{
				return firstVisibleDate;
			}
			set
			{
				if( firstVisibleDate != value )
				{
					// TotalDays is truncated toward zero, so moving three days back gives −3. The
					// callback runs before the new date is stored and still sees the old
					// FirstVisibleDate.
					TimeSpan span = value - firstVisibleDate;
					int days = (int)span.TotalDays;
					if( scrollCalback != null )
					{
						this.scrollCalback( days );
					}
					this.FirstVisibleDateInternal = value;
				}
			}
		}
		/// <summary>
		/// Stores the date and raises the change without calling the scroll callback.
		/// </summary>
		internal DateTime FirstVisibleDateInternal
		{
			get
			{
				return firstVisibleDate;
			}
			set
			{
				if( firstVisibleDate != value )
				{
					firstVisibleDate = value;
					OnFirstVisibleDateChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// When set, receives the number of days the view moves on each change made through the
		/// public FirstVisibleDate setter.
		/// </summary>
		internal ScrollCalback scrollCalback = null;

		/// <summary>
		/// Returning false keeps this runtime date, like SelectedDate, out of designer-generated
		/// code.
		/// </summary>
		private bool ShouldSerializeFirstVisibleDate()
		{
			return false;
		}

		[DefaultValue(20)]
		public int RowHeight
		{
			get
			{
				return rowHeight;
			}
			set
			{
				if( this.rowHeight != value )
				{
					this.rowHeight = value;
					OnRowHeightChanged(EventArgs.Empty);
				}
			}
		}

		[DefaultValue(24)]
		public int ColumnWidth
		{
			get { return columnWidth; }
			set
			{
				if( columnWidth != value )
				{
					columnWidth = value;
					OnColumnWidthChanged(EventArgs.Empty);
				}
			}
		}

		[DefaultValue(32)]
		public int HeaderHeight
		{
			get
			{
				return headerHeight;
			}
			set
			{
				if( headerHeight != value )
				{
					headerHeight = value;
					OnHeaderHeightChanged(EventArgs.Empty);
				}
			}
		}

		public event EventHandler FirstVisibleDateChanged
		{
			add { Events.AddHandler( FirstVisibleDateChangedEvent, value ); }
			remove { Events.RemoveHandler( FirstVisibleDateChangedEvent, value ); }
		}

		public event EventHandler SelectedDateChanged
		{
			add { Events.AddHandler( SelectedDateChangedEvent, value ); }
			remove { Events.RemoveHandler( SelectedDateChangedEvent, value ); }
		}

		/// <summary>
		/// Called when the header height changes.
		/// </summary>
		protected virtual void OnHeaderHeightChanged(EventArgs e)
		{
			// Layout is redone before the repaint because the header height changes the geometry.
			this.PerformLayout();
			this.Invalidate();
		}

		/// <summary>
		/// Called when the column width changes.
		/// </summary>
		protected virtual void OnColumnWidthChanged(EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Called when the row height changes.
		/// </summary>
		protected virtual void OnRowHeightChanged(EventArgs e)
		{
			this.PerformLayout();
			this.Invalidate();
		}

		/// <summary>
		/// Raises the <see cref="FirstVisibleDateChanged"/> event.
		/// </summary>
		protected virtual void OnFirstVisibleDateChanged( EventArgs e )
		{
			this.Invalidate();

			// The repaint is requested first, and the handler is then looked up in Events at raise
			// time, so it reflects every add and remove made through the accessor.
			EventHandler handler = this.Events[FirstVisibleDateChangedEvent] as EventHandler;
			if( handler != null )
			{
				handler( this, e );
			}
		}

		/// <summary>
		/// Raises the <see cref="SelectedDateChanged"/> event.
		/// </summary>
		protected virtual void OnSelectedDateChanged( EventArgs e )
		{
			this.Invalidate();

			EventHandler handler = this.Events[SelectedDateChangedEvent] as EventHandler;
			if( handler != null )
			{
				handler( this, e );
			}
		}

		/// <summary>
		/// Called when the calendar changes.
		/// </summary>
		protected virtual void OnCalendarChanged(EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Called when the visual style changes.
		/// </summary>
		protected virtual void OnUIStyleChanged(EventArgs e)
		{
			this.Invalidate();
		}

		private void calendar_Changed(object sender, EventArgs e)
		{
			OnCalendarChanged(EventArgs.Empty);
		}

		private void styleManager_StyleChanged(object sender, EventArgs e)
		{
			OnUIStyleChanged(EventArgs.Empty);
		}
	}
}
