/*
 * Shows one task assignment in a modal dialog and writes edits back to it. OnLoad asks a stored
 * procedure for the user's role on the assignment and task, decides which fields are editable or
 * visible, and loads the values. On each numeric field, Validating rejects negative input and
 * Validated writes the value to the TaskAssignment. RefreshControls then reloads every control
 * from the assignment. OK refreshes the controls, checks other assignments for uncommitted work
 * past the end date, and saves the task.
 */
using System;

using Janus.Windows.CalendarCombo;
using Janus.Windows.GridEX.EditControls;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Booking.UI
{
	/// <summary>
	/// Summary description for TaskAssignmentDialog.
	/// </summary>
	public class TaskAssignmentDialog : Garrotro.Adf.UI.ModalDialog
	{
		private ButtonEx buttonOK;
		private ButtonEx buttonCancel;
		private GroupBoxEx groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public TextBoxEx textAssignment;
		private NumericEditEx numericWork;
		private System.ComponentModel.IContainer components;
		private NumericEditEx numericUnits;
		private System.Windows.Forms.Label label3;
		public TextBoxEx textTask;
		private System.Windows.Forms.Label label6;
		private ButtonEx button1;
		private NumericEditEx numericRemaining;
		private System.Windows.Forms.Label labelRemaining;
		protected Garrotro.Adf.UI.Separator separatorRemaining;
		private Garrotro.Adf.UI.NumericEditEx numericOvertimeRemaining;
		private System.Windows.Forms.Label labelOvertimeRemaining;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		public Garrotro.Adf.UI.CalendarCombo calendarEnd;
		public Garrotro.Adf.UI.CalendarCombo calendarStart;
		private NumericEditEx numericActualWork;
		private System.Windows.Forms.Label label7;

		private Garrotro.ProjectMate.Booking.Data.TaskAssignment taskAssignment;

		public TaskAssignmentDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TaskAssignmentDialog ) );
			this.buttonOK = new ButtonEx();
			this.buttonCancel = new ButtonEx();
			this.groupBox1 = new GroupBoxEx();
			this.numericActualWork = new Garrotro.Adf.UI.NumericEditEx();
			this.label7 = new System.Windows.Forms.Label();
			this.numericOvertimeRemaining = new Garrotro.Adf.UI.NumericEditEx();
			this.labelOvertimeRemaining = new System.Windows.Forms.Label();
			this.separatorRemaining = new Garrotro.Adf.UI.Separator();
			this.numericRemaining = new Garrotro.Adf.UI.NumericEditEx();
			this.labelRemaining = new System.Windows.Forms.Label();
			this.textTask = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label6 = new System.Windows.Forms.Label();
			this.numericUnits = new Garrotro.Adf.UI.NumericEditEx();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.calendarEnd = new Garrotro.Adf.UI.CalendarCombo();
			this.calendarStart = new Garrotro.Adf.UI.CalendarCombo();
			this.numericWork = new Garrotro.Adf.UI.NumericEditEx();
			this.label2 = new System.Windows.Forms.Label();
			this.textAssignment = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new ButtonEx();
			this.groupBox1.BeginInit();
			this.groupBox1.SuspendLayout();
			this.separatorRemaining.BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			resources.ApplyResources( this.buttonOK, "buttonOK" );
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			resources.ApplyResources( this.buttonCancel, "buttonCancel" );
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// groupBox1
			// 
			resources.ApplyResources( this.groupBox1, "groupBox1" );
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add( this.numericActualWork );
			this.groupBox1.Controls.Add( this.label7 );
			this.groupBox1.Controls.Add( this.numericOvertimeRemaining );
			this.groupBox1.Controls.Add( this.labelOvertimeRemaining );
			this.groupBox1.Controls.Add( this.separatorRemaining );
			this.groupBox1.Controls.Add( this.numericRemaining );
			this.groupBox1.Controls.Add( this.labelRemaining );
			this.groupBox1.Controls.Add( this.textTask );
			this.groupBox1.Controls.Add( this.label6 );
			this.groupBox1.Controls.Add( this.numericUnits );
			this.groupBox1.Controls.Add( this.label3 );
			this.groupBox1.Controls.Add( this.label5 );
			this.groupBox1.Controls.Add( this.label4 );
			this.groupBox1.Controls.Add( this.calendarEnd );
			this.groupBox1.Controls.Add( this.calendarStart );
			this.groupBox1.Controls.Add( this.numericWork );
			this.groupBox1.Controls.Add( this.label2 );
			this.groupBox1.Controls.Add( this.textAssignment );
			this.groupBox1.Controls.Add( this.label1 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Enter += new System.EventHandler( this.groupBox1_Enter );
			// 
			// numericActualWork
			// 
			this.numericActualWork.AllowNegative = true;
			this.numericActualWork.FormatString = "#,##0.##";
			this.numericActualWork.IsNull = false;
			resources.ApplyResources( this.numericActualWork, "numericActualWork" );
			this.numericActualWork.Name = "numericActualWork";
			this.numericActualWork.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
			this.numericActualWork.ReadOnly = true;
			this.numericActualWork.TextChanged += new System.EventHandler( this.numericEditEx1_TextChanged );
			// 
			// label7
			// 
			resources.ApplyResources( this.label7, "label7" );
			this.label7.Name = "label7";
			this.label7.Click += new System.EventHandler( this.label7_Click );
			// 
			// numericOvertimeRemaining
			// 
			this.numericOvertimeRemaining.AllowNegative = true;
			this.numericOvertimeRemaining.FormatString = "#,##0.##";
			this.numericOvertimeRemaining.IsNull = false;
			resources.ApplyResources( this.numericOvertimeRemaining, "numericOvertimeRemaining" );
			this.numericOvertimeRemaining.Name = "numericOvertimeRemaining";
			this.numericOvertimeRemaining.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
			this.numericOvertimeRemaining.ReadOnly = true;
			this.numericOvertimeRemaining.Validating += new System.ComponentModel.CancelEventHandler ( this.ValidateDecimalValue );
			this.numericOvertimeRemaining.Validated += new System.EventHandler( this.numericRemainingOvertime_Validated );
			// 
			// labelOvertimeRemaining
			// 
			resources.ApplyResources( this.labelOvertimeRemaining, "labelOvertimeRemaining" );
			this.labelOvertimeRemaining.Name = "labelOvertimeRemaining";
			// 
			// separatorRemaining
			// 
			resources.ApplyResources( this.separatorRemaining, "separatorRemaining" );
			this.separatorRemaining.Name = "separatorRemaining";
			// 
			// numericRemaining
			// 
			this.numericRemaining.AllowNegative = true;
			this.numericRemaining.FormatString = "#,##0.##";
			this.numericRemaining.IsNull = false;
			resources.ApplyResources( this.numericRemaining, "numericRemaining" );
			this.numericRemaining.Name = "numericRemaining";
			this.numericRemaining.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
			this.numericRemaining.ReadOnly = true;
			this.numericRemaining.Validating += new System.ComponentModel.CancelEventHandler( this.ValidateDecimalValue );
			this.numericRemaining.Validated += new System.EventHandler( this.numericRemaining_Validated );
			// 
			// labelRemaining
			// 
			resources.ApplyResources( this.labelRemaining, "labelRemaining" );
			this.labelRemaining.Name = "labelRemaining";
			// 
			// textTask
			// 
			resources.ApplyResources( this.textTask, "textTask" );
			this.textTask.Name = "textTask";
			this.textTask.ReadOnly = true;
			// 
			// label6
			// 
			resources.ApplyResources( this.label6, "label6" );
			this.label6.Name = "label6";
			// 
			// numericUnits
			// 
			this.numericUnits.AllowNegative = false;
			this.numericUnits.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Percentage;
			this.numericUnits.FormatString = "0%";
			this.numericUnits.IsNull = false;
			resources.ApplyResources( this.numericUnits, "numericUnits" );
			this.numericUnits.Name = "numericUnits";
			this.numericUnits.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
			this.numericUnits.ReadOnly = true;
			this.numericUnits.Validating += new System.ComponentModel.CancelEventHandler( this.ValidateDecimalValue );
			this.numericUnits.Validated += new System.EventHandler( this.numericUnits_Validated );
			// 
			// label3
			// 
			resources.ApplyResources( this.label3, "label3" );
			this.label3.Name = "label3";
			// 
			// label5
			// 
			resources.ApplyResources( this.label5, "label5" );
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources( this.label4, "label4" );
			this.label4.Name = "label4";
			// 
			// calendarEnd
			// 
			this.calendarEnd.DropDownCalendar.FirstMonth = new System.DateTime( 2006, 7, 1, 0, 0, 0, 0 );
			this.calendarEnd.DropDownCalendar.Font = ( (System.Drawing.Font)( resources.GetObject( "calendarEnd.DropDownCalendar.Font" ) ) );
			this.calendarEnd.DropDownCalendar.HeaderFont = ( (System.Drawing.Font)( resources.GetObject( "calendarEnd.DropDownCalendar.HeaderFont" ) ) );
			this.calendarEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			resources.ApplyResources( this.calendarEnd, "calendarEnd" );
			this.calendarEnd.MinDate = new System.DateTime( 1753, 1, 1, 0, 0, 0, 0 );
			this.calendarEnd.Name = "calendarEnd";
			this.calendarEnd.Nullable = true;
			this.calendarEnd.ReadOnly = true;
			this.calendarEnd.TabStop = false;
			this.calendarEnd.Value = new System.DateTime( 2005, 4, 28, 0, 0, 0, 0 );
			// 
			// calendarStart
			// 
			this.calendarStart.DropDownCalendar.FirstMonth = new System.DateTime( 2006, 7, 1, 0, 0, 0, 0 );
			this.calendarStart.DropDownCalendar.Font = ( (System.Drawing.Font)( resources.GetObject( "calendarStart.DropDownCalendar.Font" ) ) );
			this.calendarStart.DropDownCalendar.HeaderFont = ( (System.Drawing.Font)( resources.GetObject( "calendarStart.DropDownCalendar.HeaderFont" ) ) );
			this.calendarStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
			resources.ApplyResources( this.calendarStart, "calendarStart" );
			this.calendarStart.MinDate = new System.DateTime( 1753, 1, 1, 0, 0, 0, 0 );
			this.calendarStart.Name = "calendarStart";
			this.calendarStart.Nullable = true;
			this.calendarStart.ReadOnly = true;
			this.calendarStart.TabStop = false;
			this.calendarStart.Value = new System.DateTime( 2005, 4, 28, 0, 0, 0, 0 );
			// 
			// numericWork
			// 
			this.numericWork.AllowNegative = false;
			this.numericWork.FormatString = "#,##0.##";
			this.numericWork.IsNull = false;
			resources.ApplyResources( this.numericWork, "numericWork" );
			this.numericWork.Name = "numericWork";
			this.numericWork.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
			this.numericWork.ReadOnly = true;
			this.numericWork.Validating += new System.ComponentModel.CancelEventHandler ( this.ValidateDecimalValue );
			this.numericWork.Validated += new System.EventHandler( this.numericWork_Validated );
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// textAssignment
			// 
			resources.ApplyResources( this.textAssignment, "textAssignment" );
			this.textAssignment.Name = "textAssignment";
			this.textAssignment.ReadOnly = true;
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// button1
			// 
			resources.ApplyResources( this.button1, "button1" );
			this.button1.Name = "button1";
			this.button1.Click += new System.EventHandler( this.button1_Click );
			// 
			// TaskAssignmentDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.button1 );
			this.Controls.Add( this.groupBox1 );
			this.Controls.Add( this.buttonOK );
			this.Controls.Add( this.buttonCancel );
			this.Name = "TaskAssignmentDialog";
			this.groupBox1.EndInit();
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.separatorRemaining.EndInit();
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Must be set before the dialog loads, because OnLoad dereferences it and its Assignment
		/// and Task without a null check.
		/// </summary>
		public Garrotro.ProjectMate.Booking.Data.TaskAssignment TaskAssignment
		{
			get { return taskAssignment; }
			set  { taskAssignment = value; }
		}

		/// <summary>
		/// Bit flags built from the integer that the role stored procedure returns.
		/// </summary>
		[Flags()]
		private enum PermissionMode
		{
			None      = 0x0,
			Employee  = 0x1,
			Manager   = 0x2
		}

		protected override void OnLoad( EventArgs e )
		{
			// The scalar is unboxed as int before the enum cast, so the procedure must return an
			// integer.
			PermissionMode permissionMode = (PermissionMode) (int)App.DataManager.ExecuteScalar
				( "pjm6TaskBookingAccessRoleGet", TaskAssignment.Assignment.ID, TaskAssignment.Task.ID );

			// Read-only if any one holds: the item is ReadOnly, MsAvailable is false, or neither
			// role bit is set. For example, a result of 2 (Manager) passes the role test, and a
			// result of 0 fails it.
			bool isReadOnly = TaskAssignment.State == DataItemState.ReadOnly | !TaskAssignment.MsAvailable
				| ( permissionMode & ( PermissionMode.Employee | PermissionMode.Manager ) ) == 0;
			
			// Closed and Deleted both count as not open, which hides the remaining-work fields.
			bool IsTaskOpen = TaskAssignment.Task.State != Data.TaskState.Closed && TaskAssignment.Task.State != Data.TaskState.Deleted;
			bool IsFromMsProject = TaskAssignment.FromMsProject;

			numericOvertimeRemaining.ReadOnly = isReadOnly;
			numericRemaining.ReadOnly = isReadOnly;

			this.numericRemaining.Visible = IsTaskOpen;
			this.labelRemaining.Visible = IsTaskOpen;
			this.separatorRemaining.Visible = IsTaskOpen;
			this.numericOvertimeRemaining.Visible = ( IsTaskOpen && IsFromMsProject );
			this.labelOvertimeRemaining.Visible = ( IsTaskOpen && IsFromMsProject );

			if ( !IsTaskOpen )
			{
				// Removes the remaining-work band from the form height. With a separator 8 high at
				// Y 100 and numericRemaining at Y 110, the form shrinks by 16 + 10 = 26 pixels.
				int height = ( 2 * separatorRemaining.Height ) + numericRemaining.Location.Y - separatorRemaining.Location.Y;

				Size = new System.Drawing.Size( Size.Width, Size.Height - height );
			}

			numericUnits.ReadOnly = false;
			numericWork.ReadOnly = false;

			if ( !IsFromMsProject )
			{
				this.numericOvertimeRemaining.Visible = false;
				this.labelOvertimeRemaining.Visible = false;
			}

			// Puts the initial focus on the units field.
			ActiveControl = numericUnits;

			// Values are loaded only after the ReadOnly and Visible settings; the date calendars
			// are filled in RefreshControls, not here.
			numericWork.Value = TaskAssignment.Work;
			numericActualWork.Value = taskAssignment.ActualWork;
			numericUnits.Value = TaskAssignment.Units;
			numericRemaining.Value = TaskAssignment.RemainingWork;
			numericOvertimeRemaining.Value = TaskAssignment.RemainingOvertimeWork;                
            
			base.OnLoad( e );
		}

		private void numericWork_Validated( object sender, EventArgs e )
		{
			try
			{
				// The same pattern is used by each Validated handler: DBNull becomes 0, the value
				// is written to the assignment, and then every control is reloaded so it shows
				// what the assignment holds after the write.
				TaskAssignment.Work = (numericWork.Value is DBNull) ? 0 : (decimal)numericWork.Value;

				RefreshControls();				
			}
			catch (Exception ex)
			{
				// Critical exceptions propagate; any other error is shown and the dialog stays
				// open.
				if (Common.IsCriticalException(ex))
					throw;

				App.ShowError( ex );
			}			
		}

		private void numericUnits_Validated( object sender, EventArgs e )
		{
			try
			{
				TaskAssignment.Units = (numericUnits.Value is DBNull) ? 0 : (decimal)numericUnits.Value;

				RefreshControls();
			}
			catch(Exception ex)
			{
				if ( Common.IsCriticalException( ex ) )
					throw;

				App.ShowError( ex );
			}			
		}

		private void numericRemaining_Validated( object sender, EventArgs e )
		{
			try
			{
				TaskAssignment.RemainingWork = (numericRemaining.Value is DBNull) ? 0 : (decimal)numericRemaining.Value;

				RefreshControls();
			}
			catch(Exception ex)
			{
				if ( Common.IsCriticalException( ex ) )
					throw;

				App.ShowError( ex );
			}			
		}

		private void numericRemainingOvertime_Validated(object sender, EventArgs e)
		{
			try
			{
				TaskAssignment.RemainingOvertimeWork = (numericOvertimeRemaining.Value is DBNull) ? 0 : (decimal)numericOvertimeRemaining.Value;

				RefreshControls();
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;

				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Shared Validating handler for the numeric fields; it runs before the matching Validated
		/// handler.
		/// </summary>
		private void ValidateDecimalValue( object sender, System.ComponentModel.CancelEventArgs e )
		{
			try
			{
				NumericEditEx control = (NumericEditEx)sender;

				decimal value = (control.Value is DBNull) ? 0 : (decimal)control.Value;

				if ( value < 0 )
				{
					// The message key is the control name plus a suffix, e.g. numericWork gives
					// "numericWorkCannotBeLessThanZero".
					App.ShowError( Properties.Resources.ResourceManager.GetString( control.Name + "CannotBeLessThanZero" ) );
					// Cancelling keeps focus in the field and stops Validated from running, so the
					// negative value never reaches the assignment.
					e.Cancel = true;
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
		/// Reads units, work, actual work, the work-list dates and the remaining values back from
		/// the assignment. It is the only place the date calendars are set.
		/// </summary>
		private void RefreshControls()
		{
			//refresh the numeric values
			numericUnits.Value = TaskAssignment.Units;
			numericWork.Value = TaskAssignment.Work;
			numericActualWork.Value = taskAssignment.ActualWork;

			//refresh the dates
			calendarStart.Value = TaskAssignment.WorkList.StartDate;
			calendarEnd.Value = TaskAssignment.WorkList.EndDate;

			//refesh the remaining work
			numericOvertimeRemaining.Value = TaskAssignment.RemainingOvertimeWork;
			numericRemaining.Value = TaskAssignment.RemainingWork;
		}

		private void button1_Click( object sender, EventArgs e )
		{
		}

		private void buttonOK_Click( object sender, EventArgs e )
		{
			try
			{
				// Refreshes first so calendarEnd holds the current WorkList.EndDate before the
				// date check reads it.
				RefreshControls();

				// With a read-only item, DialogResult stays OK and the dialog closes without
				// saving.
				if ( TaskAssignment.State == DataItemState.ReadOnly )
					return;

				if ( CheckWorkEntriesOutOfTaskDates() )
				{
					TaskAssignment.Task.Save();
				}
				else
				{
					// Setting None overrides the OK result of buttonOK and keeps the dialog open.
					DialogResult = System.Windows.Forms.DialogResult.None;
				}
			}
			catch (Exception ex)
			{
				DialogResult = System.Windows.Forms.DialogResult.None;

				App.ShowError( ex );
			}
		}

		/// <summary>
		/// Method to check whether the task end date is able to move inside the work list bounds of
		/// the task assignments.  If another assignment has uncommitted work entries after the task end date,
		/// the employee is asked whether those work entries may be deleted.
		/// </summary>
		/// <returns>True if no issues exist.  False if the employee decided not to change the task end date</returns>
		private Boolean CheckWorkEntriesOutOfTaskDates()
		{
			foreach ( Data.TaskAssignment assignment in TaskAssignment.Task.Assignments )
			{
				// Only other assignments are checked, matched by Assignment.ID, and only those
				// with uncommitted entries ending after the chosen end date.
				if ( assignment.WorkList.ContainsUnCommitted && assignment.WorkList.UnCommitedEndDate > calendarEnd.Value 
					&& TaskAssignment.Assignment.ID != assignment.Assignment.ID )
				{
					//if state is new, just set the date and go on to the next assignment
					if ( assignment.State == DataItemState.New )
					{
						// New assignments are trimmed to the end date without asking.
						assignment.WorkList.EndDate = (DateTime)calendarEnd.Value;
						continue;
					}

					// A Yes moves the end date of every ReadOnly assignment in the task whose
					// uncommitted end is later; the outer loop then continues and may ask again
					// for a later assignment.
					if ( App.Question( Properties.Resources.AgreeToDeleteWorkEntries ) == System.Windows.Forms.DialogResult.Yes )
					{
						foreach ( Data.TaskAssignment assigment in TaskAssignment.Task.Assignments )
						{
							if ( assigment.WorkList.UnCommitedEndDate > calendarEnd.Value && assigment.State == DataItemState.ReadOnly )
							{
								assigment.WorkList.EndDate = (DateTime)calendarEnd.Value;
							}
						}
					}
					else
					{
						// A No stops the check at once, and the caller keeps the dialog open.
						return false;
					}
				}
			}
			
			return true;
		}

		private void groupBox1_Enter( object sender, EventArgs e )
		{
		}

		private void label7_Click( object sender, EventArgs e )
		{
		}

		private void numericEditEx1_TextChanged( object sender, EventArgs e )
		{
		}
	}
}
