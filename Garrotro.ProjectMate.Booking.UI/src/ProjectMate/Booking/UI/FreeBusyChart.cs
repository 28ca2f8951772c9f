/*
 * Hosts a FreeBusy chart that fills the client area above a horizontal scroll bar. It loads an
 * employee calendar into the chart and keeps the bar and the chart's first visible date moving
 * together. On load and on each Refresh command, DoRefresh reads three result tables into the
 * chart's Calendar and Entries. The bar and the date are tied through scrollValue and
 * referenceDate: bar position 45 stands for the date first visible at load, and each step of the
 * bar shifts the chart by that many days. Scrolling that starts inside the chart comes back
 * through the OnScroll callback.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Booking.Data;
using Calendar = Garrotro.ProjectMate.Booking.Data.Calendar;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for FreeBusyChart.
	/// </summary>
	public class FreeBusyChart : System.Windows.Forms.UserControl, ICommandHandler
	{
		private FreeBusy fb;
		private System.Windows.Forms.HScrollBar hScrollBar1;
		/// <summary>
		/// Running bar position that mirrors the chart's day offset. It is never clamped; only the
		/// value handed back to the bar is.
		/// </summary>
		private int scrollValue;
		/// <summary>
		/// First visible date at load time, which is the date that bar position 45 maps to.
		/// </summary>
		private DateTime referenceDate;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FreeBusyChart()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent, so schema header colors and DPI-scaled sizes replace
			// the designer values. The widths are scaled only here, once.
			Initialize(false);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.fb = new Garrotro.ProjectMate.Booking.UI.FreeBusy();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // fb
            // 
            this.fb.BackColor = System.Drawing.SystemColors.Window;
            this.fb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fb.HoursWidth = 64;
            this.fb.Location = new System.Drawing.Point(1, 1);
            this.fb.MaximumHours = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.fb.Name = "fb";
            this.fb.Size = new System.Drawing.Size(602, 369);
            this.fb.StyleManager.ApprovedBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.fb.StyleManager.BarOutlineColor = System.Drawing.Color.Navy;
            this.fb.StyleManager.GridLineColor = System.Drawing.SystemColors.ControlDark;
            this.fb.StyleManager.HeadersBackColor = System.Drawing.SystemColors.Control;
            this.fb.StyleManager.HeadersForeColor = System.Drawing.SystemColors.ControlText;
            this.fb.StyleManager.HeadersLineColor = System.Drawing.SystemColors.ControlDark;
            this.fb.StyleManager.HighlightColor = System.Drawing.SystemColors.Highlight;
            this.fb.StyleManager.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            this.fb.StyleManager.HoursGridBackColor = System.Drawing.SystemColors.Info;
            this.fb.StyleManager.HoursGridForeColor = System.Drawing.SystemColors.InfoText;
            this.fb.StyleManager.OvertimeBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.fb.StyleManager.PlannedBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.fb.StyleManager.TodayColor = System.Drawing.SystemColors.Highlight;
            this.fb.StyleManager.WeekdayBackColor = System.Drawing.SystemColors.Window;
            this.fb.StyleManager.WeekendBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(60)))), ((int)(((byte)(100)))), ((int)(((byte)(230)))));
            this.fb.StyleManager.WorkingHoursColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.fb.TabIndex = 0;
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.Location = new System.Drawing.Point(1, 370);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(602, 17);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.Value = 45;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // FreeBusyChart
            // 
            this.Controls.Add(this.fb);
            this.Controls.Add(this.hScrollBar1);
            this.DockPadding.All = 1;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "FreeBusyChart";
            this.Size = new System.Drawing.Size(604, 388);
            this.ResumeLayout(false);

		}
		#endregion

		private FrameWindowBase ParentFrame
		{
			// Throws InvalidCastException if the hosting form is not a FrameWindowBase, so
			// DoRefresh and OnUpdateUI depend on such a form.
			get { return (FrameWindowBase)(this.ParentForm); }
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				// The callback and both scroll anchors are set before the first refresh, so later
				// scrolling has a starting point.
				fb.scrollCalback = new ScrollCalback(OnScroll);
				scrollValue = hScrollBar1.Value;
				referenceDate = fb.FirstVisibleDate;

				// While App is not created, no data is loaded, and the chart stays empty until a
				// Refresh command.
				if (App.IsCreated)
				{
					DoRefresh();
				}

				SystemColorsChanged += new EventHandler(FreeBusyChart_SystemColorsChanged);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				// base.OnLoad runs in finally, so the Load event is raised even when loading data
				// fails.
				base.OnLoad(e);
			}
		}

		private void DoRefresh()
		{
			using (new WaitCursor())
			{
				DataManager dm = App.DataManager;
				// Table 0 holds work time and working days, table 1 the calendar exclusions, and
				// table 2 the per-day hours. All time values arrive in minutes.
				DataSet calendar = dm.ExecuteDataSet("EmployeeCalendarBrowse", ParentFrame.DataItem["ID"]);

				// Minutes become decimal hours: 480 gives 8 and 450 gives 7.5. An empty table 0
				// makes Rows[0] throw, and the callers report that through App.ShowError.
				fb.Calendar.WorkingHours = (int) calendar.Tables[0].Rows[0]["WorkTime"] / 60m;
				fb.Calendar.WorkingDays = (DayOfWeekMask) calendar.Tables[0].Rows[0]["WorkingDays"];

				fb.Calendar.Exclusions.Clear();
				foreach (DataRow row in calendar.Tables[1].Rows)
				{
					// The NonWorkingTime flag is negated before it is passed to the exclusion.
					WorkingDayExclusion wde = new WorkingDayExclusion((DateTime) row["Date"], !(bool) row["NonWorkingTime"], (bool) row["Recurrent"]);
					fb.Calendar.Exclusions.Add(wde);
				}

				fb.Entries.Clear();
				foreach (DataRow row in calendar.Tables[2].Rows)
				{
					// Each count is divided by 60m, so Planned 90 becomes 1.5 hours. A second row
					// with the same Date makes the entry collection throw.
					FreeBusyEntry entry = new FreeBusyEntry((DateTime) row["Date"], (int) row["Planned"] / 60m, (int) row["Approved"] / 60m, (int) row["Actual"] / 60m,
						(int) row["Working"] / 60m);
					fb.Entries.Add(entry);
				}

				fb.Invalidate();
			}
		}

		[Browsable(false)]
		public FreeBusyEntryCollection Entries
		{
			get { return(fb.Entries); }
		}

		public Calendar Calendar
		{
			get { return(fb.Calendar); }
		}

		protected override void OnEnter(EventArgs e)
		{
			// Entering the container passes focus straight to the inner chart.
			fb.Focus();
			base.OnEnter(e);
		}

		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			try
			{
				// With the ScrollBar defaults (SmallChange 1, LargeChange 10, range 0 to 100), a
				// LargeIncrement from 45 makes scrollValue 55 and moves the chart ten days later.
				int small = hScrollBar1.SmallChange, 
					large = hScrollBar1.LargeChange;

				switch (e.Type)
				{
					case ScrollEventType.LargeDecrement:
						scrollValue -= large;
						fb.FirstVisibleDateInternal = fb.FirstVisibleDate.AddDays(-large);
						break;
					case ScrollEventType.LargeIncrement:
						scrollValue += large;
						fb.FirstVisibleDateInternal = fb.FirstVisibleDate.AddDays(large);
						break;
					case ScrollEventType.SmallDecrement:
						scrollValue -= small;
						fb.FirstVisibleDateInternal = fb.FirstVisibleDate.AddDays(-small);
						break;
					case ScrollEventType.SmallIncrement:
						scrollValue += small;
						fb.FirstVisibleDateInternal = fb.FirstVisibleDate.AddDays(small);
						break;
					case ScrollEventType.ThumbTrack:
						// The thumb maps absolutely from referenceDate: dragging to 50 shows the
						// day five days after the load-time date. Returning early leaves
						// e.NewValue as the user placed it.
						fb.FirstVisibleDateInternal = referenceDate.AddDays(e.NewValue - 45);
						scrollValue = e.NewValue;
						return;
					// Other event types, such as EndScroll or ThumbPosition, change nothing.
					default:
						return;
				}

				// e.NewValue is set to the running value so the bar matches the chart. Values past
				// either end pin the bar at Minimum or Maximum.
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
			catch (Exception ex)
			{
				// Critical exceptions are rethrown; any other error is shown to the user.
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Adds the delta reported by the chart to scrollValue and moves the bar to it, pinned to
		/// Minimum or Maximum.
		/// </summary>
		private void OnScroll(int scroll)
		{
			try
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
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// With colorsOnly true, only the header colors are refreshed, which is what
		/// SystemColorsChanged needs. Sizes are left alone so DPI scaling is not applied twice.
		/// </summary>
		private void Initialize(bool colorsOnly)
		{
			fb.StyleManager.HeadersBackColor = SchemaManager.GetColor(ColorIndex.ChartHeadersBack);
			fb.StyleManager.HeadersLineColor = SchemaManager.GetColor(ColorIndex.ChartHeadersFore);
			fb.StyleManager.HeadersForeColor = SchemaManager.GetColor(ColorIndex.ChartHeadersFore);

			if (!colorsOnly)
			{
				// Rows and footer follow the font: a 13-pixel font gives 19-pixel rows and a
				// 32-pixel footer.
				fb.RowHeight = this.Font.Height + 6;
				// Adding 0.5 before truncation rounds the result: 64 at ScaleX 1.26 is 80.64, and
				// 81.14 truncates to 81.
				fb.HoursWidth = (int) (fb.HoursWidth * SystemParameters.ScaleX + 0.5f);
				fb.FooterHeight = (this.Font.Height * 2) + 6;
				fb.ColumnWidth = (int) (fb.ColumnWidth * SystemParameters.ScaleX + 0.5f);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The one-pixel border fills the DockPadding of 1 around the chart and the scroll bar.
			using (Pen borderPen = new Pen(SchemaManager.GetColor(ColorIndex.ChartHeadersFore)))
			{
				Rectangle rectangle = this.ClientRectangle;
				// Width and height shrink by one because DrawRectangle covers one pixel past them,
				// which would fall outside the client area.
				rectangle.Width -= 1;
				rectangle.Height -= 1;
				e.Graphics.DrawRectangle(borderPen, rectangle);
			}
			base.OnPaint(e);
		}

		private void FreeBusyChart_SystemColorsChanged(object sender, System.EventArgs e)
		{
			try
			{
				Initialize(true);
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}

		void ICommandHandler.OnQueryCommandText(QueryCommandTextEventArgs e)
		{
		}

		public void OnCommandExecuted(CommandEventArgs e)
		{
			try
			{
				// Only Refresh is handled; for other commands Handled stays unset.
				if (e.Command.CommandID == Commands.RefreshID)
				{
					DoRefresh();
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;
				App.ShowError(ex);
			}
		}

		public void OnUpdateUI()
		{
			// Delete is disabled on every UI update.
			this.ParentFrame.CommandManager.EnableCommand(Commands.DeleteID, false);
		}
	}
}
