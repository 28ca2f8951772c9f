/*
 * Specializes the time grid to show tasks. On load it shows the TaskName column, hides
 * AssignmentName and starts the timeline at today. Requery refills the shared dataset through the
 * presentation's list command, takes the working calendar from the first row's task, and rebuilds
 * one highlighted time series per row from that row's child entries. Clicking a link in a record
 * row opens that row's task as a document window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.ProjectMate.Booking.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// A gantt chart time grid for all or a subset of all the user's tasks.
	/// </summary>
	public class EmployeeTasksGrid : TimeGridControl
	{
		private System.ComponentModel.IContainer components;

		#region constructor
		public EmployeeTasksGrid()
		{
			InitializeComponent();
		}
        #endregion
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Designer generated code
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeTasksGrid));
            ((System.ComponentModel.ISupportInitialize)(this.timeLineDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // timeGrid
            // 
            this.timeGrid.HeaderHeight = 32;
            resources.ApplyResources(this.timeGrid, "timeGrid");
            this.timeGrid.StyleManager.ApprovedBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(179)))), ((int)(((byte)(212)))), ((int)(((byte)(151)))));
            this.timeGrid.StyleManager.BarOutlineColor = System.Drawing.Color.Black;
            this.timeGrid.StyleManager.GridLineColor = System.Drawing.SystemColors.ControlDark;
            this.timeGrid.StyleManager.HeadersBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(254)))));
            this.timeGrid.StyleManager.HeadersForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.timeGrid.StyleManager.HeadersLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.timeGrid.StyleManager.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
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
            // EmployeeTasksGrid
            // 
            this.Name = "EmployeeTasksGrid";
            ((System.ComponentModel.ISupportInitialize)(this.timeLineDataSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region Initialization and Requery
        // Handle loading of the control.
        protected override void OnLoad(EventArgs e)
        {
            // Set visibility.
            Grid.RootTable.Columns["TaskName"].Visible = true;
            Grid.RootTable.Columns["AssignmentName"].Visible = false;
            timeGrid.FirstVisibleDate = DateTime.Today;
            base.OnLoad(e);
        }

        // Requery.
        public override void Requery()
		{
			if (App.IsCreated)
			{
				using (AdfCommand command = Presentation.DataProvider.GetCommand(DataCommandRole.List))
				{
					// Clearing first keeps rows from an earlier requery from piling up with the
					// newly filled ones.
					timeLineDataSet.Clear();
					Presentation.FillDataSet(timeLineDataSet, ParentFrame.DataItem, command);

					timeGrid.TimeSeries.Clear();
					// Only the first row's task supplies the calendar; an empty table leaves the
					// calendar as it was.
					bool init = true;
					foreach (DataRow timeSeriesRow in timeLineDataSet.Tables[0].Rows)
					{
						if (init)
						{
							Task task = new Task((int)timeSeriesRow["TaskID"]);
							InitializeCalendar(task.Calendar);
							init = false;
						}
						TimeSeries timeSeries = new TimeSeries();
						// Each series row's daily entries come from its child rows through the
						// TimeSeriesTimeSeriesEntry relation.
						DataRow[] entryRows = timeSeriesRow.GetChildRows("TimeSeriesTimeSeriesEntry");
						foreach (DataRow entryRow in entryRows)
						{
							timeSeries.Add(new TimeSeriesEntry((DateTime)entryRow["Date"], 
								entryRow["Value"], (bool)entryRow["Committed"]));
						}
						// The bar is highlighted from the row's StartDate to its DueDate.
						timeSeries.HighlightStart = (DateTime)timeSeriesRow["StartDate"];
						timeSeries.HighlightEnd = (DateTime)timeSeriesRow["DueDate"];
						timeGrid.TimeSeries.Add(timeSeries);
					}
				}
			}
			// Runs even when App is not created; the base refreshes timeGrid so the rebuilt series
			// are painted.
			base.Requery();
		}

        #endregion
        #region OnLinkClicked

        /// <summary>
        /// Opens the task of the clicked row.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/>
        /// containing event data.</param>
		protected override void OnLinkClicked(EventArgs e)
		{
			try
			{
				DataRowView row = (DataRowView)Grid.GetRow().DataRow;
				// The task is opened through the document registered under the class name
				// Pjm5.Task, looked up by the row's TaskID.
				Guid documentClassID = App.DocumentManager.GetClassGuid("Pjm5.Task");
				Document documentObj = App.DocumentManager.Documents[documentClassID];
				IDataItem dataItem = documentObj.GetByID(new object[] { row["TaskID"] });
				App.WindowManager.Open(dataItem, (IContext)null);
			}
			catch(Exception x)
			{
				// Critical exceptions propagate, and any other failure is shown to the user
				// instead of escaping the click.
				if (Common.IsCriticalException(x))
					throw;
				App.ShowError(x);
			}
			finally
			{
				// Placed in finally so the base notification runs whether or not opening the task
				// failed.
				base.OnLinkClicked (e);
			}
		}
        #endregion
    }
}
