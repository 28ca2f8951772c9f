/*
 * Shows the work entries of every assignment of a task as time series in a grid. Requery fills the
 * dataset for the parent item, loads the task's calendar, and shows or hides the MS Project and
 * remaining-work columns. It then builds one series per assignment row from its child entry rows,
 * highlighted between the task start and due dates. OnLoad adjusts the name columns and the first
 * visible date, and a link click opens the assignment of the current row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;

using Garrotro.Adf.Data;
using Garrotro.Adf;
using Garrotro.Adf.UI.BasicControl;

using Point = System.Drawing.Point;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Time grid that shows the work entries of all assignments of a task.
	/// </summary>
	public class TaskAssignmentsGrid : TimeGridControl
	{		
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskAssignmentsGrid()
		{			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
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

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			( ( System.ComponentModel.ISupportInitialize )( this.timeLineDataSet ) ).BeginInit();
			this.SuspendLayout();
			// 
			// timeGrid
			// 
			this.timeGrid.Size = new System.Drawing.Size( 377, 433 );
			this.timeGrid.StyleManager.ApprovedBarColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 200 ) ), ( ( System.Byte )( 179 ) ), ( ( System.Byte )( 212 ) ), ( ( System.Byte )( 151 ) ) );
			this.timeGrid.StyleManager.BarOutlineColor = System.Drawing.Color.Black;
			this.timeGrid.StyleManager.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.timeGrid.StyleManager.HeadersBackColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 221 ) ), ( ( System.Byte )( 236 ) ), ( ( System.Byte )( 254 ) ) );
			this.timeGrid.StyleManager.HeadersForeColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 0 ) ), ( ( System.Byte )( 45 ) ), ( ( System.Byte )( 150 ) ) );
			this.timeGrid.StyleManager.HeadersLineColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 0 ) ), ( ( System.Byte )( 45 ) ), ( ( System.Byte )( 150 ) ) );
			this.timeGrid.StyleManager.HighlightColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 192 ) ), ( ( System.Byte )( 255 ) ), ( ( System.Byte )( 255 ) ), ( ( System.Byte )( 255 ) ) );
			this.timeGrid.StyleManager.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
			this.timeGrid.StyleManager.HoursGridBackColor = System.Drawing.SystemColors.Info;
			this.timeGrid.StyleManager.HoursGridForeColor = System.Drawing.SystemColors.InfoText;
			this.timeGrid.StyleManager.OvertimeBarColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 200 ) ), ( ( System.Byte )( 190 ) ), ( ( System.Byte )( 134 ) ), ( ( System.Byte )( 161 ) ) );
			this.timeGrid.StyleManager.PlannedBarColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 200 ) ), ( ( System.Byte )( 255 ) ), ( ( System.Byte )( 244 ) ), ( ( System.Byte )( 188 ) ) );
			this.timeGrid.StyleManager.TodayColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 187 ) ), ( ( System.Byte )( 85 ) ), ( ( System.Byte )( 3 ) ) );
			this.timeGrid.StyleManager.WeekdayBackColor = System.Drawing.SystemColors.Window;
			this.timeGrid.StyleManager.WeekendBackColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 60 ) ), ( ( System.Byte )( 200 ) ), ( ( System.Byte )( 200 ) ), ( ( System.Byte )( 200 ) ) );
			this.timeGrid.StyleManager.WorkingHoursColor = System.Drawing.Color.FromArgb( ( ( System.Byte )( 60 ) ), ( ( System.Byte )( 255 ) ), ( ( System.Byte )( 0 ) ), ( ( System.Byte )( 0 ) ) );
			// 
			// TaskAssignmentsGrid
			// 
			this.Name = "TaskAssignmentsGrid";
			( ( System.ComponentModel.ISupportInitialize )( this.timeLineDataSet ) ).EndInit();
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// Called when UserControl is loaded.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnLoad( System.EventArgs e )
		{
			// The task name is the same for every row here, so rows are told apart by assignment
			// name.
			Grid.RootTable.Columns ["TaskName"].Visible = false;
			Grid.RootTable.Columns ["AssignmentName"].Visible = true;
			
			//to prevent drawing 01/01/1753 and wrong first day column
			timeGrid.FirstVisibleDate = (DateTime)ParentFrame.DataItem ["StartDate"];

			base.OnLoad (e);
		}

		/// <summary>
		/// Requeries this instance.
		/// </summary>
		public override void Requery()
		{
			// When the application is not created, only base.Requery runs.
			if ( App.IsCreated ) 
			{
				using ( AdfCommand command = Presentation.DataProvider.GetCommand( DataCommandRole.Select ) ) 
				{
					// Clearing both the series and the dataset first keeps repeated requeries from
					// adding series twice.
					this.timeGrid.TimeSeries.Clear();
					this.timeLineDataSet.Clear();
					Presentation.FillDataSet( this.timeLineDataSet, ParentFrame.DataItem, command );

					//fill up with data
					int taskID = (int)ParentFrame.DataItem ["ID"];
					// The task is loaded by the parent item's ID for its calendar, state and date
					// range.
					Data.Task task = new Data.Task ( taskID );

					InitializeCalendar ( task.Calendar );

					// refresh the grid's columns according to the ms proj flag
					if ( timeLineDataSet.Tables [0].Rows.Count != 0 ) 
					{
						// Only the first row's FromMsProject flag decides the column visibility.
						// With no rows, the columns keep their previous visibility.
						bool isMsUsed = (bool)timeLineDataSet.Tables [0].Rows [0]["FromMsProject"];
                        Boolean IsOpen = task.State != Data.TaskState.Closed && task.State != Data.TaskState.Deleted;
						
						Grid.RootTable.Columns["MsAvailable"].Visible = IsOpen && isMsUsed;
						Grid.RootTable.Columns["RemainingOvertimeWork"].Visible = IsOpen && isMsUsed;
						Grid.RootTable.Columns["RemainingWork"].Visible = IsOpen;
					}

					foreach ( DataRow taskRow in timeLineDataSet.Tables [0].Rows ) 
					{
						TimeSeries series = new TimeSeries ();
						// Entries come through the TimeSeriesTimeSeriesEntry relation, so each
						// assignment row gets only its own entries.
						DataRow [] rows = taskRow.GetChildRows ("TimeSeriesTimeSeriesEntry");
						foreach ( DataRow row in rows ) 
						{
							series.Add ( new TimeSeriesEntry ( ( DateTime ) row["Date"], row ["Value"], ( bool ) row ["Committed"] ) );
						}
						
						// Each series highlights the span from the task start date to its due
						// date.
						series.HighlightStart = task.StartDate;
						series.HighlightEnd = task.DueDate;
						timeGrid.TimeSeries.Add ( series );
					}
				}
			}
			
			base.Requery();
		}

		/// <summary>
		/// Called when link is clicked.
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected override void OnLinkClicked ( System.EventArgs e )
		{
			try
			{
				// Uses the grid's current row, whose AssignmentID selects the item to open.
				DataRowView row = ( DataRowView )Grid.GetRow().DataRow;
				
				Document documentAssignment = App.DocumentManager.Documents["Pjm5.Assignment"];				
				IDataItem itemAssignment = documentAssignment.GetByID ( row["AssignmentID"] );

				App.WindowManager.Open ( itemAssignment, null );
			}
			catch(Exception ex)
			{
				if ( Common.IsCriticalException( ex ) )
					throw;

				App.ShowError(ex);
			}
			finally
			{
				// Runs in finally, so the base handler is called even when a critical exception is
				// rethrown.
				base.OnLinkClicked(e);
			}
		}
	}
}
