/*
 * Shows a day-by-day free/busy bar chart on top of TimeLineControl. The constructor stacks the
 * drawing layers, and a FreeBusyLayoutManager created with the window handle places them; when
 * painting, the layers read Entries, MaximumHours and the inherited calendar and dates. The bar
 * chart layer is captured through OnLayerAdded, and its laid-out size drives scrolling in the base
 * class. The first handle creation puts today near the middle of the view, and the arrow keys move
 * the selection or scroll by a day.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Garrotro.ProjectMate.Booking.Data;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Represents a free-busy time management control.
	/// </summary>
	public class FreeBusy : TimeLineControl
	{
		private System.ComponentModel.Container	components;
		private FreeBusyEntryCollection		entries;
		private FreeBusyBarChart			barChart;

		/// <summary>
		/// Starts at MinValue so that OnHandleCreated can tell no starting date has been chosen
		/// yet; OnHandleCreated is the only place that sets it.
		/// </summary>
		private DateTime			firstVisibleDate = DateTime.MinValue;
		private DateTime			selectedDate = DateTime.Today;
		private decimal				maximumHours = 12;
		private int					hoursWidth = 32;

		/// <summary>
		/// Initializes a new instance of the FreeBusy class.
		/// </summary>
		public FreeBusy() : base()
		{
			this.InitializeComponent();
			entries = new FreeBusyEntryCollection(this);

			// LayeredControl.OnPaint paints layers in index order, so these calls set the stacking
			// from background to legend corner. Adding the bar chart here is also what assigns
			// barChart through OnLayerAdded.
			this.Layers.Add( new FreeBusyBackground() );
			this.Layers.Add( new FreeBusyFooter() );
			this.Layers.Add( new FreeBusyHours() );
			this.Layers.Add( new FreeBusyGridLines() );
			this.Layers.Add( new FreeBusyBarChart() );
			this.Layers.Add( new FreeBusyHoursGrid() );
			this.Layers.Add( new FreeBusyToday() );
			this.Layers.Add( new FreeBusySelection() );
			this.Layers.Add( new FreeBusyBottomLeft() );
		}

		/// <summary>
		/// Releases the unmanaged resources used by the FreeBusy and its child controls and optionally releases the managed resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
		}
		#endregion

		[Browsable(false)]
		public FreeBusyEntryCollection Entries
		{
			get { return entries; }
		}

		[DefaultValue(12)]
		public decimal MaximumHours
		{
			get
			{
				return maximumHours;
			}
			set
			{
				// The bar chart divides every height by this value, so zero makes its paint throw,
				// and LayeredControl then draws the exception text instead.
				if( maximumHours != value )
				{
					maximumHours = value;
					OnMaximumHoursChanged( EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// Gives the bar chart's area rather than the client area, so the base SelectedDate setter
		/// counts only chart columns; it needs barChart to be set already.
		/// </summary>
		protected override Size GetScrollableSize()
		{
			return barChart.Bounds.Size;
		}

		[DefaultValue(32)]
		public int HoursWidth
		{
			get
			{
				return hoursWidth;
			}
			set
			{
				if( hoursWidth != value )
				{
					hoursWidth = value;
					OnHoursWidthChanged( EventArgs.Empty );
				}
			}
		}

		public int FooterHeight
		{
			get
			{
				return this.HeaderHeight;
			}
			set
			{
				this.HeaderHeight = value;
			}
		}
		/// <summary>
		/// FooterHeight only mirrors HeaderHeight, so the designer is told not to write the same
		/// value a second time.
		/// </summary>
		private bool ShouldSerializeFooterHeight()
		{
			return false;
		}

		protected virtual void OnHoursWidthChanged( EventArgs e )
		{
			this.PerformLayout();
			this.Invalidate();
		}

		protected virtual void OnWorkingHoursChanged( EventArgs e )
		{
			this.Invalidate();
		}

		protected virtual void OnMaximumHoursChanged( EventArgs e )
		{
			this.Invalidate();
		}

		protected override LayeredLayoutManager CreateLayoutManager()
		{
			return new FreeBusyLayoutManager(this);
		}

		protected override void OnLayerAdded( CollectionChangeEventArgs e )
		{
			if( e.Element is FreeBusyBarChart )
				barChart = (FreeBusyBarChart)e.Element;

			base.OnLayerAdded (e);
		}

		protected override void OnHandleCreated( EventArgs e )
		{
			// The base call runs first, so the layout manager is created and initialized before
			// the bar chart's width is read below.
			base.OnHandleCreated (e);

			if( firstVisibleDate == DateTime.MinValue )
			{
				// Integer division halves the count of whole columns: a 480-pixel chart with
				// 24-pixel columns holds 20, so the view starts 10 days before today. The value
				// then goes through the base property, which raises its change and calls any
				// scroll callback.
				this.firstVisibleDate = DateTime.Today.AddDays( -(barChart.Bounds.Width / this.ColumnWidth / 2) );
				this.FirstVisibleDate = this.firstVisibleDate;
			}

			if( this.DesignMode )
			{
				this.InitializeDesignTime();
			}
		}

		protected override void OnGotFocus( EventArgs e )
		{
			this.Invalidate();
			base.OnGotFocus (e);
		}

		protected override void OnLostFocus( EventArgs e )
		{
			this.Invalidate();
			base.OnLostFocus (e);
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown (e);
		}

		protected override bool IsInputKey( Keys keyData )
		{
			// Modifier bits are stripped so that Shift, Ctrl and Alt arrows are also kept as input
			// keys instead of moving focus.
			switch( keyData & ~(Keys.Shift | Keys.Control | Keys.Alt) )
			{
			case Keys.Left:
			case Keys.Right:
			case Keys.Up:
			case Keys.Down:
				return true;
			}

			return base.IsInputKey (keyData);
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			// Exact KeyData matches: plain Left/Right move the selection one day and scroll if
			// needed, while Shift+Left/Right scroll the view one day and leave the selection. Up,
			// Down and other combinations reach only the base handler.
			if( e.KeyData == Keys.Left )
			{
				this.SelectedDate = this.SelectedDate.AddDays( -1 );
			}
			else if( e.KeyData == Keys.Right )
			{
				this.SelectedDate = this.SelectedDate.AddDays( 1 );
			}
			else if( e.KeyData == (Keys.Left|Keys.Shift) )
			{
				this.FirstVisibleDate = this.FirstVisibleDate.AddDays( -1 );
			}
			else if( e.KeyData == (Keys.Right|Keys.Shift) )
			{
				this.FirstVisibleDate = this.FirstVisibleDate.AddDays( 1 );
			}

			base.OnKeyDown (e);
		}

		/// <summary>
		/// Fills sample entries and calendar exclusions so that the chart has content in the
		/// designer; it is called only when DesignMode is true.
		/// </summary>
		private void InitializeDesignTime()
		{
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 20 ), 4, 4, 3 ) );
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 21 ), 4, 3, 3 ) );
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 22 ), 5, 2, 1 ) );
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 23 ), 0, 0, 3 ) );

			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 24 ), 4, 1, 3, 4 ) );

			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 26 ), 4, 4, 3, 4 ) );
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 27 ), 4, 3, 3 ) );
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 28 ), 5, 2, 1 ) );
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 29 ), 6, 2, 3 ) );
			this.Entries.Add( new FreeBusyEntry( new DateTime( 2005, 4, 30 ), 0, 0, 6 ) );

			this.Calendar.Exclusions.Add( new WorkingDayExclusion( new DateTime( 2005, 4, 24 ), true ) );
			this.Calendar.Exclusions.Add( new WorkingDayExclusion( new DateTime( 2005, 4, 25 ) ) );

			this.FirstVisibleDate = new DateTime( 2005, 4, 20 );
		}
	}
}
