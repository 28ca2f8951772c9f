/*
 * Shows a two-part gantt view: a data grid on the left bound to the TimeSeries table of
 * timeLineDataSet, and on the right a panel holding a TimeGrid with its own scroll bars. The
 * vertical scroll bar sets the first row of both the grid and the timeline, which keeps their rows
 * aligned. The horizontal bar shifts the first visible date by days and tracks its position in
 * scrollValue; the TimeGrid reports its own scrolling back through a callback. The grid width and
 * column widths are saved unscaled to session state on dispose, then restored and scaled in
 * OnLoad. Setting Presentation triggers Requery, which subclasses override to load data; the Open
 * command, Enter and double-click all open the selected row's assignment dialog.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Janus.Windows.CalendarCombo;
using Janus.Windows.GridEX;

using Garrotro.ProjectMate.Booking.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// A gantt chart time grid.
	/// </summary>
	public class TimeGridControl : UserControl, IBrowserControl, IPresentationControl, ICommandHandler
	{
        #region private Fields
		private Presentation presentation;
		protected TimeGrid timeGrid;
        private HScrollBar hScrollBar1;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Horizontal position in days, built up from scroll events and the timeline callback; it
        /// can run past the scroll bar's range because only the displayed value is clamped.
        /// </summary>
        private int scrollValue;
        private VScrollBar vScrollBar1;
        private Panel panelTimeLine;
        private GridEx gridEX1;
        private Splitter splitter1;
        protected TimeLineDataSet timeLineDataSet;
        /// <summary>
        /// First visible date captured in OnLoad; a thumb value of 45 maps to this date when
        /// dragging.
        /// </summary>
        private DateTime referenceDate;
        #endregion
		#region constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
		public TimeGridControl()
		{			
			InitializeComponent();
			// Only the colors are set here; OnLoad scales the widths once after restoring
			// the saved widths.
			Initialize(true);
            // Painting all in WM_PAINT skips the separate background erase step.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #endregion
        #region Dispose and processMessage methods

        /// <summary>
		/// Override the Dispose method to persist the grid layout.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// persist the width of the left grid
				if (App.IsCreated)
				{
                    // Keys use the concrete type's assembly-qualified name, so each subclass keeps
                    // its own saved layout.
                    App.Session.State[string.Format("{0}.GridWidth",
                        GetType().AssemblyQualifiedName)] = gridEX1.Width;
					for (int columnIndex = 0; columnIndex < gridEX1.RootTable.Columns.Count; columnIndex++)
					{
                        string implicitName = string.Format("{0}.Column[{1}].Width", 
							GetType().AssemblyQualifiedName, columnIndex);
						// Stored widths are divided by the DPI scale so OnLoad can restore and
						// rescale them. With ScaleX 1.5, a width of 151 is stored as 100
						// (truncated), then restored as 100 and scaled back to 150.
						App.Session.State[implicitName] = 
							(int)(gridEX1.RootTable.Columns[columnIndex].Width / SystemParameters.ScaleX);
					}
				}

				if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose (disposing);
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// The horizontal bar starts at value 45, the position hScrollBar1_Scroll treats as
        /// referenceDate when the thumb is dragged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeGridControl));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.timeGrid = new Garrotro.ProjectMate.Booking.UI.TimeGrid();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.panelTimeLine = new System.Windows.Forms.Panel();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.timeLineDataSet = new Garrotro.ProjectMate.Booking.Data.TimeLineDataSet();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelTimeLine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeLineDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // timeGrid
            // 
            this.timeGrid.AccessibleDescription = null;
            this.timeGrid.AccessibleName = null;
            resources.ApplyResources(this.timeGrid, "timeGrid");
            this.timeGrid.BackgroundImage = null;
            this.timeGrid.Font = null;
            this.timeGrid.Name = "timeGrid";
            this.timeGrid.StyleManager.ApprovedBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(179)))), ((int)(((byte)(212)))), ((int)(((byte)(151)))));
            this.timeGrid.StyleManager.BarOutlineColor = System.Drawing.Color.Black;
            this.timeGrid.StyleManager.GridLineColor = System.Drawing.SystemColors.ControlDark;
            this.timeGrid.StyleManager.HeadersBackColor = System.Drawing.SystemColors.Control;
            this.timeGrid.StyleManager.HeadersForeColor = System.Drawing.SystemColors.ControlText;
            this.timeGrid.StyleManager.HeadersLineColor = System.Drawing.SystemColors.ControlDark;
            this.timeGrid.StyleManager.HighlightColor = System.Drawing.SystemColors.Highlight;
            this.timeGrid.StyleManager.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            this.timeGrid.StyleManager.HoursGridBackColor = System.Drawing.SystemColors.Info;
            this.timeGrid.StyleManager.HoursGridForeColor = System.Drawing.SystemColors.InfoText;
            this.timeGrid.StyleManager.OvertimeBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(190)))), ((int)(((byte)(134)))), ((int)(((byte)(161)))));
            this.timeGrid.StyleManager.PlannedBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(255)))), ((int)(((byte)(244)))), ((int)(((byte)(188)))));
            this.timeGrid.StyleManager.TodayColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(85)))), ((int)(((byte)(3)))));
            this.timeGrid.StyleManager.WeekdayBackColor = System.Drawing.SystemColors.Window;
            this.timeGrid.StyleManager.WeekendBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.timeGrid.StyleManager.WorkingHoursColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.AccessibleDescription = null;
            this.hScrollBar1.AccessibleName = null;
            resources.ApplyResources(this.hScrollBar1, "hScrollBar1");
            this.hScrollBar1.BackgroundImage = null;
            this.hScrollBar1.Font = null;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Value = 45;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.AccessibleDescription = null;
            this.vScrollBar1.AccessibleName = null;
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.BackgroundImage = null;
            this.vScrollBar1.Font = null;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // panelTimeLine
            // 
            this.panelTimeLine.AccessibleDescription = null;
            this.panelTimeLine.AccessibleName = null;
            resources.ApplyResources(this.panelTimeLine, "panelTimeLine");
            this.panelTimeLine.BackgroundImage = null;
            this.panelTimeLine.Controls.Add(this.timeGrid);
            this.panelTimeLine.Controls.Add(this.hScrollBar1);
            this.panelTimeLine.Controls.Add(this.vScrollBar1);
            this.panelTimeLine.Font = null;
            this.panelTimeLine.Name = "panelTimeLine";
            // 
            // gridEX1
            // 
            this.gridEX1.AcceptsEscape = false;
            this.gridEX1.AccessibleDescription = null;
            this.gridEX1.AccessibleName = null;
            this.gridEX1.AllowColumnDrag = false;
            this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.AutomaticSort = false;
            this.gridEX1.BackgroundImage = null;
            this.gridEX1.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.gridEX1.DataMember = "TimeSeries";
            this.gridEX1.DataSource = this.timeLineDataSet;
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.EmptyRows = true;
            this.gridEX1.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.MoveToNextRow;
            this.gridEX1.FrozenColumns = -1;
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridEX1.ScrollBars = Janus.Windows.GridEX.ScrollBars.Both;
            this.gridEX1.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gridEX1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridEX1_KeyDown);
            this.gridEX1.LinkClicked += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX1_LinkClicked);
            // 
            // timeLineDataSet
            // 
            this.timeLineDataSet.DataSetName = "TimeLineDataSet";
            this.timeLineDataSet.Locale = new System.Globalization.CultureInfo("en-US");
            this.timeLineDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // splitter1
            // 
            this.splitter1.AccessibleDescription = null;
            this.splitter1.AccessibleName = null;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.BackgroundImage = null;
            this.splitter1.Font = null;
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // TimeGridControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.panelTimeLine);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.gridEX1);
            this.Name = "TimeGridControl";
            this.panelTimeLine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeLineDataSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region initialiaze and selection support

        /// <summary>
        /// Initialize the control.
        /// </summary>
        /// <param name="colorsOnly">If true, only the colors are set from system, 
        /// the size is unchanged/</param>
		private void Initialize(bool colorsOnly)
		{
            // These values only a general elements, they may be changed depending on current
            // style.
			timeGrid.StyleManager.HeadersBackColor = SchemaManager.GetColor(ColorIndex.HeaderBack);
			timeGrid.StyleManager.HeadersLineColor = SchemaManager.GetColor(ColorIndex.HeaderLine);
			timeGrid.StyleManager.HeadersForeColor = SystemColors.ControlText;
			gridEX1.HeaderFormatStyle.BackColor = SchemaManager.GetColor(ColorIndex.HeaderBack);
            
			// Only OnLoad passes false; the constructor and the system-colors handler pass true,
			// so widths are scaled once per load.
			if(!colorsOnly)
			{
				// Adding 0.5 before truncating rounds to nearest: a width of 17 at ScaleX 1.25
				// gives 21.25 + 0.5, which becomes 21.
				timeGrid.ColumnWidth = (int)(timeGrid.ColumnWidth*SystemParameters.ScaleX + 0.5);
				
				// This loop scales the column widths, including the restored session widths,
				// which are stored unscaled.
				foreach(GridEXColumn column in gridEX1.RootTable.Columns)
				{
					column.Width = (int)(column.Width*SystemParameters.ScaleX + 0.5);
				}
			}
		}

		/// <summary>
		/// The frame form of the current control.
		/// </summary>
		protected FrameWindowBase ParentFrame { get { return (FrameWindowBase)ParentForm; } }
		
        /// <summary>
        /// Event handler for onload.
        /// </summary>
        /// <param name="e">Forwarded event arfuments.</param>
		protected override void OnLoad(EventArgs e)
		{
			// restore the width of the left grid
			if (App.IsCreated)
			{
				// Values that are missing or not an Int32 are skipped, leaving the designer
				// widths.
				object value = App.Session.State[string.Format("{0}.GridWidth", 
					GetType().AssemblyQualifiedName)];
				if (value is Int32)
				{
					gridEX1.Width = (int)value;
				}

				// restore the column widths of the left grid
				for (int columnIndex = 0; columnIndex < gridEX1.RootTable.Columns.Count; columnIndex++)
				{
					string implicitName = string.Format("{0}.Column[{1}].Width", 
						GetType().AssemblyQualifiedName, columnIndex);
					value = App.Session.State[implicitName];
					if (value is Int32)
					{
						gridEX1.RootTable.Columns[columnIndex].Width = (int)value;
					}
				}
			}

			// Runs after restoring so the unscaled saved widths are scaled to the current DPI.
			Initialize(false);
            // The time grid reports its own scrolling, in days, to OnScroll so the horizontal bar
            // follows it.
            timeGrid.scrollCalback = new ScrollCalback(OnScroll);
			// Both baselines are taken after all other setup, so later scrolling is measured from
			// the bar's designer value and the first visible date of this moment.
			scrollValue = hScrollBar1.Value;
			referenceDate = timeGrid.FirstVisibleDate;
			panelTimeLine.Layout += new LayoutEventHandler(panelTimeLine_Layout);
			SystemColorsChanged += new EventHandler(TimeGridControl_SystemColorsChanged);
			gridEX1.DoubleClick += new EventHandler(gridEX1_DoubleClick);
			base.OnLoad (e);
		}

		private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			try
			{
				// Each small or large step moves the first visible date by that many days, in the
				// same units as scrollValue.
				int smallChange = hScrollBar1.SmallChange;
				int largeChange = hScrollBar1.LargeChange;
				switch (e.Type)
				{
					case ScrollEventType.LargeDecrement:
						scrollValue -= largeChange;
						timeGrid.FirstVisibleDate = timeGrid.FirstVisibleDate.AddDays(-largeChange);
						break;

					case ScrollEventType.LargeIncrement:
						scrollValue += largeChange;
						timeGrid.FirstVisibleDate = timeGrid.FirstVisibleDate.AddDays(largeChange);
						break;

					case ScrollEventType.SmallDecrement:
						scrollValue -= smallChange;
						timeGrid.FirstVisibleDate = timeGrid.FirstVisibleDate.AddDays(-smallChange);
						break;

					case ScrollEventType.SmallIncrement:
						scrollValue += smallChange;
						timeGrid.FirstVisibleDate = timeGrid.FirstVisibleDate.AddDays(smallChange);
						break;

					// Dragging sets the date absolutely from referenceDate: a thumb value of 50
					// shows referenceDate plus 5 days. It returns before the clamping below.
					case ScrollEventType.ThumbTrack:
						timeGrid.FirstVisibleDate = referenceDate.AddDays(e.NewValue - 45);
						scrollValue = e.NewValue;
						return;

					// Other scroll types, such as EndScroll or ThumbPosition, leave the date and
					// position unchanged.
					default:
						return;
				}

				// Only the thumb position is clamped; scrollValue and the date keep moving. At
				// Maximum, a further increment still advances the date while the thumb stays at
				// the end.
				if (scrollValue < hScrollBar1.Minimum)
				{
					e.NewValue = hScrollBar1.Minimum;
				}
				else if (scrollValue > hScrollBar1.Maximum)
				{
					e.NewValue = hScrollBar1.Maximum;
				}
				else
				{
					e.NewValue = scrollValue;
				}			
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// The scroll amount is added to the same day count the bar uses. Setting Value raises no
		/// Scroll event, so this does not loop back into hScrollBar1_Scroll.
		/// </summary>
		private void OnScroll(int scroll)
		{
			scrollValue += scroll;
			if (scrollValue < hScrollBar1.Minimum)
			{
				hScrollBar1.Value = hScrollBar1.Minimum;
			}
			else if (scrollValue > hScrollBar1.Maximum)
			{
				hScrollBar1.Value = hScrollBar1.Maximum;
			}
			else
			{
				hScrollBar1.Value = scrollValue;
			}
		}

		private void panelTimeLine_Layout(object sender, LayoutEventArgs e)
		{
			try
			{
				// The scroll bars and grid are placed by hand. For a 400x300 client with 17-pixel
				// bars, the vertical bar sits at x 383 with height 283, the horizontal bar sits at
				// y 283 with width 383, and the time grid takes 383x283.
				int width = SystemInformation.VerticalScrollBarWidth;
				int height = SystemInformation.HorizontalScrollBarHeight;
				Size containerSize = panelTimeLine.ClientSize;

				vScrollBar1.SetBounds(
					containerSize.Width - width, 
					0, 
					width, 
					containerSize.Height - height);
					
				hScrollBar1.SetBounds(
					0, 
					containerSize.Height - height, 
					containerSize.Width - width, 
					height);

				timeGrid.SetBounds(
					0, 
					0, 
					containerSize.Width - width, 
					containerSize.Height - height);
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		private void TimeGridControl_SystemColorsChanged(object sender, EventArgs e)
		{
			try
			{
				// Colors only, so the column widths are not scaled a second time.
				Initialize(true);
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

        #endregion
        #region IBrowserControl implementation

        #region Row

		/// <summary>
		/// The current row (starting from 0).
		/// </summary>
		public int Row
		{
			// Row tracking is not used; the getter always returns 0 and the setter ignores its
			// value.
			get { return 0; }
			set {}			
		}
		#endregion

        #region Items support

        /// <summary>
        /// Get the selected items.
        /// </summary>
        /// <returns>Null. Items are not supported.</returns>
		public System.Collections.ICollection GetSelectedItems()
		{
			return null;
		}

		/// <summary>
		/// Reset the grid.
		/// </summary>
		public void Reset()
		{
		}

		/// <summary>
		/// The number of records present in the grid.
		/// </summary>
        /// <value>Row count.</value>
		public int RecordCount { get { return gridEX1.RowCount; } }

        /// <summary>
        /// Does the grid have a selection.
        /// </summary>
        /// <value>Always false.</value>
		public bool HasSelection { get { return false; } }

        /// <summary>
        /// Requery.
        /// </summary>
		public virtual void Requery()
		{
			timeGrid.Refresh();
		}

		/// <summary>
		/// Get the number of selected items.
		/// </summary>
        /// <returns>Always 0.</returns>
		public int SelectionCount
		{
			get { return 0; }
		}

		private static readonly object SelectionChangedEvent = new object();

		/// <summary>
		/// Occurs when the selection changes.
		/// </summary>
		public event EventHandler SelectionChanged
		{
			// Handlers are kept in the control's Events list under a private static key.
			add { Events.AddHandler(SelectionChangedEvent, value); }
			remove { Events.RemoveHandler(SelectionChangedEvent, value); }
		}

        /// <summary>
        /// The primary selection of the grid.
        /// </summary>
        /// <value>Always null.</value>
        public IDataItem PrimarySelection
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Defaults available for the presentation to set in the child frame's data item.
        /// </summary>
        /// <value>Always returns null.</value>
        public IDictionary PresentationDefaults
        {
            get 
            { 
                return null; 
            }
        }

        /// <summary>
        /// Additional commands provided by this extension.
        /// </summary>
        /// <value>An empty array of Command objects.</value>
        public Command[] Actions
        {
            get
            {
                // A new empty array is returned on each read.
                return new Command[0];
            }
        }

        #endregion

        #region Presentation setter

        /// <summary>
        /// Set the presenation of the control.
        /// </summary>
        /// <value>Presentation.</value>
        public Presentation Presentation
        {
            set
            {
                // The field is assigned before Requery because overrides read Presentation while
                // requerying.
                presentation = value;

                // Requery.
                Requery();
            }

            get
            {
                return presentation;
            }
        }
        #endregion
        #endregion double click

        private void gridEX1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Detect where the user clicked on the grid and perform the corresponding
                // action.
                GridArea gridArea = gridEX1.HitTest();
                // Only a cell or a row header counts; clicks on headers or empty areas are
                // ignored.
                if (gridArea == GridArea.Cell || gridArea == GridArea.RowHeaderCell)
                {
                    // The user clicked on a cell. Check if the click took place on a row.
                    Point point = gridEX1.PointToClient(Control.MousePosition);
                    int rowIndex = gridEX1.RowPositionFromPoint(point.X, point.Y);
                    // A negative index means the point is not over a row, for example in the empty
                    // rows area.
                    if (rowIndex >= 0)
                    {
                        // Execute open action.
                        this.OnOpenSelectedItem(e);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
        }

        #region gridEX member and selection row data

        /// <summary>
        /// Access the underlying grid.
        /// </summary>
        /// <value>GridEx.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GridEx Grid { get { return gridEX1; } }

        #endregion
        #region OnPaint handler
        /// <summary>
        /// OnPaint event handler.
        /// </summary>
        /// <param name="e">Forwarded arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws a one-pixel border in the list border color before the base handler paints.
            using (Pen topPen = new Pen(Garrotro.Adf.SchemaManager.GetColor(Garrotro.Adf.UI.ColorIndex.ListBorder)))
            {
                // Get the edges.
                Rectangle bounds = ClientRectangle;

                // Subtract one pixel.
                --bounds.Width;
                // Width and height are reduced because DrawRectangle covers one pixel more than
                // the rectangle's size, which would clip the right and bottom edges.
                --bounds.Height;

                // Draw the line.
                e.Graphics.DrawRectangle(topPen, bounds);
            }

            // The base handler draws the background.
            base.OnPaint(e);
        }
        #endregion
        #region OnOpenSelectedItem
        /// <summary>
        /// Opens the selected item.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/>
        /// containing event data.</param>
        /// <remarks>In this case, the open action (for a selected row) is to show a dialog.</remarks>
		protected virtual void OnOpenSelectedItem(EventArgs e)
		{
            try
            {
                using (TaskAssignmentDialog dialog = new TaskAssignmentDialog())
                {
                    // Callers check for a selected row first; a null row would fail below and be
                    // reported by the catch.
                    DataRowView row = SelectedRow;

                    // Display data.
                    dialog.textTask.Text = row["TaskName"].ToString();
                    dialog.textAssignment.Text = row["AssignmentName"].ToString();
                    dialog.calendarStart.BindableValue = row["StartDate"];
                    dialog.calendarEnd.BindableValue = row["DueDate"];

                    // Display assignment task data.
                    Task task = new Task((int)row["TaskID"]);
                    dialog.TaskAssignment = task.Assignments[new Assignment((int)row["AssignmentID"])];

                    // The data is requeried only when the dialog is confirmed with OK.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        Requery();
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
		}
        #endregion
        #region LinkClicked

        /// <summary>
        /// Called when a link in a record row of the grid is clicked.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/>
        /// containing event data.</param>
        /// <remarks>Overriden in order to track opening of a task.</remarks>
        protected virtual void OnLinkClicked(EventArgs e)
		{
			// Nothing here.
		}

		private void gridEX1_LinkClicked(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			try
			{
                // Open a task only for a record row.
                GridEXRow row = gridEX1.GetRow();
                // Link clicks on non-record rows, such as group rows, are ignored.
                if (row != null && row.RowType == RowType.Record)
                {
                    // Raise the event.
                    OnLinkClicked(EventArgs.Empty);
                }
            }
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

        #endregion
        #region SelectedRow
        /// <summary>
		/// The row of the selected item.
		/// </summary>
		public DataRowView SelectedRow
		{
			get
			{
				// Returns null when the grid has no current row.
				GridEXRow row = gridEX1.GetRow();
				if (row != null) 
				{
					return (DataRowView)row.DataRow;
				}
				return null;
			}
        }
        #endregion
        #region InitializeCalendar
        /// <summary>
        /// Initialize the calendar.
        /// </summary>
        /// <param name="calendar">Calendar.</param>
        /// <remarks>Performed as a global operation.</remarks>
        internal void InitializeCalendar(Data.Calendar calendar)
        {
            // Copies the working days, hours and exclusions into the time grid's calendar, which
            // is shared by every row shown.
            timeGrid.Calendar.WorkingDays = calendar.WorkingDays;
            timeGrid.Calendar.WorkingHours = calendar.WorkingHours;
            // Clearing first makes the exclusions a replacement rather than an addition to earlier
            // ones.
            timeGrid.Calendar.Exclusions.Clear();
            timeGrid.Calendar.Exclusions.AddRange(calendar.Exclusions);

        }
        #endregion
        #region ICommandHandler

		// Part of ICommandHandler interface.
		#pragma warning disable

		void ICommandHandler.OnQueryCommandText(QueryCommandTextEventArgs e)
		{
		}

		#pragma warning restore

		/// <summary>
		/// Handle the command.
		/// </summary>
		/// <param name="e">CommandEventArgs / contains command data.</param>
		public  void OnCommandExecuted(CommandEventArgs e)
		{
            // Only the Open command is handled; any other command is left unhandled.
            if (e.Command.CommandID == Commands.OpenID)
            {
                OnOpenSelectedItem(EventArgs.Empty);
                e.Handled = true;
            }
        }

		/// <summary>
		/// Handle UI updates.
		/// </summary>
		public void OnUpdateUI()
		{
			// Copy state.
			bool enabled = SelectedRow != null;
			// Open is enabled only while the grid has a current row.
			ParentFrame.CommandManager.EnableCommand(Commands.OpenID, enabled);

			// Ensure scrolling bar is in sync.
			vScrollBar1.Value = gridEX1.FirstRow;
		}
        #endregion
        #region Event overrides

		// Handle event: gridEX1_KeyDown
		private void gridEX1_KeyDown(object sender, KeyEventArgs e)
		{
            try
            {
                // Was enter pressed?
                if (e.KeyData == Keys.Return && SelectedRow != null)
                {
                    OnOpenSelectedItem(EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Handle layout.
        /// </summary>
        /// <param name="levent"></param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Row and header heights are estimated from the grid font. With a 13-pixel font, rows
            // are 19 and the header 32; a 300-pixel client then shows (300 - 32) / 19 = 14 rows.
            int rowCount = gridEX1.RowCount;
            int rowHeight = gridEX1.Font.Height + 6;
            int headerHeight = gridEX1.Font.Height*2 + 6;
            Size viewableSize = gridEX1.ClientSize;
            int viewableRows = Math.Max((viewableSize.Height - headerHeight) / rowHeight, 0);

            // Setup range.
            vScrollBar1.Minimum = 0;
            // With Maximum equal to the row count and LargeChange equal to the visible rows, a
            // user can scroll at most to Maximum - LargeChange + 1, leaving the last page on
            // screen.
            vScrollBar1.Maximum = rowCount;
            vScrollBar1.SmallChange = 1;
            vScrollBar1.LargeChange = viewableRows;
            // After a resize, the value is pulled back so the view does not start past the last
            // full page.
            if (vScrollBar1.Value + vScrollBar1.LargeChange > vScrollBar1.Maximum)
            {
                vScrollBar1.Value = Math.Max(vScrollBar1.Maximum - vScrollBar1.LargeChange, 
                    vScrollBar1.Minimum);
            }

            // Disable if all rows are visible.
            vScrollBar1.Enabled = viewableRows < rowCount;
            // When all rows fit, the bar is reset to 0, and through ValueChanged both views go
            // back to the first row.
            if (!vScrollBar1.Enabled)
            {
                vScrollBar1.Value = 0;
            }
            
            // Finish.
            base.OnLayout (levent);
        }

        #endregion
        #region Scroll support

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
        }

        // Handle event: vScrollBar1_ValueChanged
        // call back: grid row value -> scroll bar
        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            // This handles both updates from the control (because the row has changed) 
            // and from the scroll bar (user interaction).
            try
            {
                // The grid and the timeline are given the same first row so their rows stay
                // aligned.
                gridEX1.FirstRow = vScrollBar1.Value;
                timeGrid.FirstRow = vScrollBar1.Value;
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
        }
        #endregion
	}
}
