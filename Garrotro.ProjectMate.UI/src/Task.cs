/*
 * Edits a single task document. It builds a booking task from the document row, or from the chosen
 * project when the row is new. It mirrors the task's assignments, start date, due date and
 * duration into the controls, and writes its assignments and work entries back into the document's
 * data set on save. Handlers for the assignment list, start date, due date and duration push edits
 * into the booking task, and RefreshControls copies the resulting values back. Each of these
 * handlers unwires events first and rewires them afterwards so that writing recalculated values
 * does not re-enter them. They all rely on the booking task that PostInitialize creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.RichText;
using Garrotro.Adf.CommandBars;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Booking.Data;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.Notification.Reminder;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Task -- Projectmate task document view
	/// </summary>
	public sealed class Task : DocumentBaseControl
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public Task()
		{
			// This call is required by the designer.
			this.InitializeComponent();

				// Add any initialization after the InitializeComponent call

			float dpiX;
			// The screen's horizontal DPI is read from a device context for the desktop. At 120
			// DPI the comments box gets a bottom margin of 3 instead of the 2 that
			// InitializeComponent sets.
			using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
			{
			    dpiX = graphics.DpiX;
			}
			if (dpiX == 120)
            {
                this.gridLayoutManager1.SetMargin(this.textComments, new Thickness(0, 2, 0, 3));
			}
			// Replaces the top margin of 5 that InitializeComponent gives labelName with 3, at
			// every DPI.
			this.gridLayoutManager1.SetMargin(this.labelName, new Thickness(2, 3, 2, 2));
		}

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the designer container; the base class is disposed in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Overridden.
        /// </summary>
		protected override void WireEvents()
		{
			// Must stay in step with UnwireEvents: each handler subscribed here is removed there,
			// and the handlers call the pair around their own work to keep from re-entering.
			this.listAssignment.TextChanged += listAssignment_TextChanged;
			this.listAssignment.Validated += listAssignment_Validated;
			calendarStartDate.ValueChanged += calendarStartDate_ValueChanged;
			calendarDueDate.Validated += calendarDueDate_Validated;
			numericDuration.Validated += numericDuration_Validated;
			base.WireEvents();
		}

		/// <summary>
		/// Runs when the user leaves the assignment list. It acts only when TextChanged has flagged
		/// a change and the list is not empty. Each listed record is matched by its FileAs text
		/// against the Name column of the project's selectable assignments. Any matched assignment
		/// not yet in the booking task is added with the values 1 and 1, the same values the
		/// selector dialog path uses. Items with no matching row are skipped.
		/// </summary>
		void listAssignment_Validated(object sender, EventArgs e)
		{
			this.UnwireEvents();
			if(listAssignmentTextChanged && listAssignment.Items.Count > 0)
			{
				var table = App.DataManager.ExecuteDataTable("pjm5TaskAssignmentBrowseSelectorDialog", listProject.Value);
				for(int i=0; i < listAssignment.Items.Count; i++)
				{
					// Single quotes are doubled, so a name like it's yields the filter
					// [Name]='it''s'. A null FileAs is filtered as an empty name.
					DataRow[] rows = table.Select(string.Format("[Name]='{0}'", ((listAssignment.Items[i] as DocumentRecord).FileAs ?? string.Empty).Replace("'", "''")));
					if(rows.Length == 0)
						continue;
					int assignmentID = (int)rows[0]["ID"];
					// Check if the assignment is already included in the Task's assignment-collection.
					if (this.bookingTask.Assignments[new Garrotro.ProjectMate.Booking.Data.Assignment(assignmentID)] == null)
					{
						this.bookingTask.Assignments.Add(new Garrotro.ProjectMate.Booking.Data.Assignment(assignmentID), 1, 1);
					}
				}
				// The flag is cleared only after a non-empty list was processed; with an empty
				// list it stays set until a later validation.
				listAssignmentTextChanged = false;
			}

			// Runs even when nothing changed, resetting the date and duration controls to the
			// booking task's values.
			this.RefreshControls();

			this.WireEvents();
		}

        /// <summary>
        /// Overridden
        /// </summary>
		protected override void UnwireEvents()
		{
            this.listAssignment.TextChanged -= this.listAssignment_TextChanged;
			this.listAssignment.Validated -= this.listAssignment_Validated;
			calendarStartDate.ValueChanged -= calendarStartDate_ValueChanged;
			calendarDueDate.Validated -= calendarDueDate_Validated;
			numericDuration.Validated -= numericDuration_Validated;
			base.UnwireEvents();
		}

        /// <summary>
        /// Locks the schedule, assignment, name and comment controls whenever the data set's MsTask
        /// table holds any row, and unlocks them otherwise.
        /// </summary>
        private void SetLayout()
        {
            if (DataSource.DataSet.Tables["MsTask"].Rows.Count > 0)
            {
                pictureButtonAssignment.Enabled = false;
                listAssignment.ReadOnly = true;
                calendarStartDate.ReadOnly = true;
                calendarDueDate.ReadOnly = true;
                numericDuration.ReadOnly = true;
                checkMilestone.Enabled = false;
                textFileAs.ReadOnly = true;
                textComments.ReadOnly = true;

            }
            else
            {
                pictureButtonAssignment.Enabled = true;
                listAssignment.ReadOnly = false;
                calendarStartDate.ReadOnly = false;
                calendarDueDate.ReadOnly = false;
                numericDuration.ReadOnly = false;
                checkMilestone.Enabled = true;
                textFileAs.ReadOnly = false;
                textComments.ReadOnly = false;
            }
        }

		/// <summary>
		/// Overridden to initialize, align at DataSource row.
		/// </summary>
		protected override void PreInitialize()
		{
			// Errors here are shown but, unless critical, do not stop the base initialization that
			// follows.
			try
			{
				// Only enable project-button if no projectID has been set
				buttonProject.Enabled = (DataSource["ProjectID"] == DBNull.Value);

				// Disable projectReference if projectbutton is enabled
				listProject.ReadOnly = ! buttonProject.Enabled;

				// When the owning context item is a project template, the project field looks up
				// templates instead of projects. The IsProjectTemplateContext flag then keeps the
				// reminder off and disabled.
				if (ParentFrame.Context != null && ParentFrame.Context.Owner.DataItem != null &&
					App.DocumentManager.GetClassName(ParentFrame.Context.Owner.DataItem.Guid) == "Pjm5.ProjectTemplate")
				{
					this.listProject.DocumentClass = "Pjm5.ProjectTemplate";
					IsProjectTemplateContext = true;
				}
			}
			catch(Exception ex)
			{
			    if (Common.IsCriticalException(ex))
			        throw;
				App.ShowError(ex);
			}
			base.PreInitialize();
		}

        /// <summary>
        /// Overridden to perform further control initialization with layout and application data.
        /// Align at DataSource row.
        /// </summary>
        protected override void PostInitialize()
		{
            // The base runs first so that DataSource and the controls hold the document's values
            // before the booking task is built from them.
            base.PostInitialize();

            try
            {
                // Init task with assignments

                object id = DataSource.State == DocumentState.Detached ? DBNull.Value : DataSource["ID"];
                // A stored document loads its booking task by ID. A new one with a preset project
                // starts from that project. A new one without a project uses project -1 and seeds
                // start and duration from the controls.
                if (DataSource.State != DocumentState.Detached)
                {
                    this.bookingTask = new Garrotro.ProjectMate.Booking.Data.Task((int)id);
                }
                else if (DataSource["ProjectID"] != DBNull.Value)
                {
                    int projectID = (int)DataSource["ProjectID"];
                    this.bookingTask = new Garrotro.ProjectMate.Booking.Data.Task(new Project(projectID));
                }
                else
                {
                    this.bookingTask = new Garrotro.ProjectMate.Booking.Data.Task(new Project(-1));
                    this.bookingTask.StartDate = calendarStartDate.Value;
                    this.bookingTask.Duration = (decimal) numericDuration.Value;
                }

				// Assignments in list only if they are active
                if (this.bookingTask != null)
                {
                	// Only assignments that are both active and flagged MsAvailable are listed.
                	// The others stay in the booking task and are still written out by OnSaving.
                	listAssignment.Text = string.Empty;
                	foreach (TaskAssignment assignment in this.bookingTask.Assignments)
                	{
                		if (assignment.MsAvailable && assignment.State == TaskAssignmentState.Active)
                			this.listAssignment.Items.Add(App.DataManager.GetDocumentRecord("Pjm5.Assignment", assignment.Assignment.ID));
                	}
                }
				
				// Init reminder as project template
				if (DataSource.State == DocumentState.Detached)
				{
					// Reminder defaults are applied only to new documents, so a stored task keeps
					// its own reminder values.
					InitReminderSetting();
				}

				SetLayout();
            }
			catch (Exception ex)
			{
			    if (Common.IsCriticalException(ex))
			        throw;
				App.ShowError(ex);
			}
		}

		/// <summary> 
		/// Set the state of the reminder checkbox according to the pm reminder setting
		/// </summary>
		private void InitReminderSetting()
		{
			try
			{
				// Reads the initial reminder state and interval from the settings row for the task
				// class with subtype TD. An InitialState of 0 leaves the box unchecked and any
				// other value checks it. The due time is the due date minus InitialInterval
				// minutes, so an interval of 30 puts it half an hour before the due date's time.
				var reminderSettingService = new ReminderSettingService();
				reminderSettingService.RowFilter = string.Format("[Class]={0} AND [Subtype]='{1}'",
					App.DocumentManager.GetClass("Pjm5.Task"), "TD");
				checkReminder.Checked = reminderSettingService["InitialState"] == 0 ? false : true;
				calendarDueTime.Value = calendarDueDate.Value.AddMinutes(-reminderSettingService["InitialInterval"]);

				if (IsProjectTemplateContext)
				{
					checkReminder.Checked = false;
				}
			}
			catch (Exception ex)
			{
				// Any failure is shown, and the reminder controls keep whatever had been set
				// before it.
				App.ShowError(ex);
			}
		}


        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterValidate(EventArgs e)
        {
            // Both checks focus the offending control before throwing, so the user lands on the
            // field to fix. Equal start and due dates pass, and the base validation runs only when
            // both checks pass.
            if (listProject.Value == DBNull.Value)
            {
                buttonProject.Focus();
                throw new AdfException(Resources.FieldProjectIsRequired);
            }
            if (calendarStartDate.Value > calendarDueDate.Value)
            {
                this.calendarDueDate.Focus();
                throw new AdfException(Resources.StartCannotToBeMoreThanDue);
            }

            base.OnAfterValidate(e);
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="e"></param>
		protected override void OnSaving(CancelEventArgs e)
		{
			try
			{
				// The booking task is committed before its data is copied, so the values read
				// below are the ones it settled on.
				this.bookingTask.Commit();

				DataTable businesscardTable = DataSource.DataSet.Tables["BusinessCard"];
				DataTable bookingTaskTable = DataSource.DataSet.Tables["TaskAssignmentBooking"];
				// Both tables are rebuilt from scratch: one BusinessCard row per assignment,
				// active or inactive, and one TaskAssignmentBooking row per work entry.
				businesscardTable.Clear();
				bookingTaskTable.Clear();

				// Update assignments with new workload.
				foreach (TaskAssignment assignment in this.bookingTask.Assignments)
				{
					DataRow brow = businesscardTable.NewRow();
					brow["ID"] = assignment.Assignment.ID;
					brow["Units"] = assignment.Units;
					// Work is multiplied by 60 and truncated to an integer, so 1.5 becomes 90 and
					// 1.26 becomes 75.
					brow["Work"] = (int) (assignment.Work * 60);
					brow["TaskAssignmentState"] = assignment.State;
					businesscardTable.Rows.Add(brow);

					foreach (WorkEntry entry in assignment.WorkList)
					{
						// The values follow the table's column order: assignment ID, date,
						// minutes, committed flag.
						bookingTaskTable.Rows.Add(new object[] {assignment.Assignment.ID, entry.Date, entry.WorkMinutes, entry.Committed});
					}
				}

				DataSource["ManHour"] = this.bookingTask.Work;
			}
			catch (Exception ex)
			{
			    if (Common.IsCriticalException(ex))
			        throw;
				App.ShowError(ex);
				// Setting Cancel still lets the base handler below run, and it receives the
				// cancelled arguments.
				e.Cancel = true;
			}
			
			base.OnSaving(e);
		}


        #region Component Designer generated code
		/// <summary>
		/// Places each control through gridLayoutManager1 by row and column key. Columns 3 and 7
		/// are star-sized, and rowDefinition9, which holds the comments box, is the only star row,
		/// so they take the spare space.
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Task));
		    this.calendarDueDate = new Garrotro.Adf.UI.CalendarCombo();
		    this.labelStart = new System.Windows.Forms.Label();
		    this.calendarStartDate = new Garrotro.Adf.UI.CalendarCombo();
		    this.comboPriorityID = new Garrotro.Adf.UI.DropDownList();
		    this.label2 = new System.Windows.Forms.Label();
		    this.label4 = new System.Windows.Forms.Label();
		    this.listProject = new Garrotro.Adf.UI.DocumentReference();
		    this.buttonProject = new Garrotro.Adf.UI.BasicControl.ButtonEx();
		    this.checkMilestone = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
		    this.separator2 = new Garrotro.Adf.UI.Separator();
		    this.label3 = new System.Windows.Forms.Label();
		    this.labelDuration = new System.Windows.Forms.Label();
		    this.listAssignment = new Garrotro.Adf.UI.TextListBox();
		    this.pictureButtonAssignment = new Garrotro.Adf.UI.BasicControl.ButtonEx();
		    this.separator3 = new Garrotro.Adf.UI.Separator();
		    this.textRecurrence = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
		    this.labelRecurrence = new System.Windows.Forms.Label();
		    this.numericDuration = new Garrotro.Adf.UI.NumericEditEx();
		    this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
		    this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinitionWBS = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
		    this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
		    this.checkReminder = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
		    this.calendarDueTime = new Garrotro.Adf.UI.Calendar();
		    this.separator1 = new Garrotro.Adf.UI.Separator();
		    this.numericPercentComplete = new Garrotro.Adf.UI.NumericEditEx();
		    ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.separator3)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // labelName
		    // 
		    this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
		    this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
		    resources.ApplyResources(this.labelName, "labelName");
		    this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition1");
		    this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 5, 2, 2));
		    // 
		    // textComments
		    // 
		    this.textComments.AllowNotes = true;
		    this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
		    this.gridLayoutManager1.SetColumnSpan(this.textComments, 7);
		    resources.ApplyResources(this.textComments, "textComments");
		    this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
		    this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition9");
		    this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
		    // 
		    // textFileAs
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 6);
		    resources.ApplyResources(this.textFileAs, "textFileAs");
		    this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition1");
		    this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // listContacts
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
		    resources.ApplyResources(this.listContacts, "listContacts");
		    this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
		    this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition10");
		    this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // listCategories
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
		    this.gridLayoutManager1.SetColumnSpan(this.listCategories, 2);
		    resources.ApplyResources(this.listCategories, "listCategories");
		    this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
		    this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition10");
		    this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // buttonCategories
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
		    resources.ApplyResources(this.buttonCategories, "buttonCategories");
		    this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
		    this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition10");
		    this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // buttonContacts
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
		    resources.ApplyResources(this.buttonContacts, "buttonContacts");
		    this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
		    this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition10");
		    this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // calendarDueDate
		    // 
		    this.gridLayoutManager1.SetAlignment(this.calendarDueDate, System.Drawing.ContentAlignment.MiddleLeft);
		    this.gridLayoutManager1.SetColumnKey(this.calendarDueDate, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.calendarDueDate, 2);
		    this.calendarDueDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
		    this.calendarDueDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDueDate.DropDownCalendar.Font")));
		    this.calendarDueDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDueDate.DropDownCalendar.HeaderFont")));
		    this.calendarDueDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
		    this.calendarDueDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
		    resources.ApplyResources(this.calendarDueDate, "calendarDueDate");
		    this.calendarDueDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
		    this.calendarDueDate.Name = "calendarDueDate";
		    this.calendarDueDate.Nullable = true;
		    this.gridLayoutManager1.SetRowKey(this.calendarDueDate, "rowDefinition6");
		    this.calendarDueDate.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
		    // 
		    // labelStart
		    // 
		    this.gridLayoutManager1.SetAlignment(this.labelStart, System.Drawing.ContentAlignment.MiddleLeft);
		    resources.ApplyResources(this.labelStart, "labelStart");
		    this.gridLayoutManager1.SetColumnKey(this.labelStart, "columnDefinition1");
		    this.labelStart.Name = "labelStart";
		    this.gridLayoutManager1.SetRowKey(this.labelStart, "rowDefinition5");
		    // 
		    // calendarStartDate
		    // 
		    this.gridLayoutManager1.SetAlignment(this.calendarStartDate, System.Drawing.ContentAlignment.MiddleLeft);
		    this.gridLayoutManager1.SetColumnKey(this.calendarStartDate, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.calendarStartDate, 2);
		    this.calendarStartDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
		    this.calendarStartDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStartDate.DropDownCalendar.Font")));
		    this.calendarStartDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStartDate.DropDownCalendar.HeaderFont")));
		    this.calendarStartDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
		    this.calendarStartDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
		    resources.ApplyResources(this.calendarStartDate, "calendarStartDate");
		    this.calendarStartDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
		    this.calendarStartDate.Name = "calendarStartDate";
		    this.calendarStartDate.Nullable = true;
		    this.gridLayoutManager1.SetRowKey(this.calendarStartDate, "rowDefinition5");
		    this.calendarStartDate.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
		    // 
		    // comboPriorityID
		    // 
		    this.comboPriorityID.DisplayMember = "Name";
		    resources.ApplyResources(this.comboPriorityID, "comboPriorityID");
		    this.comboPriorityID.ItemSource = "Priority";
		    this.comboPriorityID.Name = "comboPriorityID";
		    this.gridLayoutManager1.SetRowKey(this.comboPriorityID, "rowDefinition5");
		    this.comboPriorityID.ShowOpenButton = false;
		    this.comboPriorityID.Sort = "ID ASC";
		    this.comboPriorityID.Sorted = false;
		    this.comboPriorityID.ValueMember = "ID";
		    // 
		    // label2
		    // 
		    resources.ApplyResources(this.label2, "label2");
		    this.label2.Name = "label2";
		    this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition5");
		    // 
		    // label4
		    // 
		    resources.ApplyResources(this.label4, "label4");
		    this.label4.Name = "label4";
		    this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition5");
		    // 
		    // listProject
		    // 
		    this.listProject.AutoCompleteList = "OwnProjects";
		    resources.ApplyResources(this.listProject, "listProject");
		    this.listProject.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Green;
		    this.gridLayoutManager1.SetColumnKey(this.listProject, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.listProject, 6);
		    this.listProject.DefaultForeColor = System.Drawing.SystemColors.WindowText;
		    this.listProject.DocumentClass = "Pjm5.Project";
		    this.listProject.Name = "listProject";
		    this.listProject.RowFilter = "[State] = 2";
		    this.gridLayoutManager1.SetRowKey(this.listProject, "rowDefinition2");
		    this.gridLayoutManager1.SetStretch(this.listProject, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // buttonProject
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.buttonProject, "columnDefinition1");
		    resources.ApplyResources(this.buttonProject, "buttonProject");
		    this.buttonProject.Name = "buttonProject";
		    this.gridLayoutManager1.SetRowKey(this.buttonProject, "rowDefinition2");
		    this.gridLayoutManager1.SetStretch(this.buttonProject, Garrotro.Adf.UI.Stretch.Horizontal);
		    this.buttonProject.Click += new System.EventHandler(this.buttonProject_Click);
		    // 
		    // checkMilestone
		    // 
		    this.gridLayoutManager1.SetAlignment(this.checkMilestone, System.Drawing.ContentAlignment.MiddleLeft);
		    resources.ApplyResources(this.checkMilestone, "checkMilestone");
		    this.checkMilestone.BackColor = System.Drawing.Color.Transparent;
		    this.checkMilestone.Name = "checkMilestone";
		    this.gridLayoutManager1.SetRowKey(this.checkMilestone, "rowDefinition6");
		    // 
		    // separator2
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
		    this.gridLayoutManager1.SetColumnSpan(this.separator2, 7);
		    resources.ApplyResources(this.separator2, "separator2");
		    this.separator2.Name = "separator2";
		    this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition4");
		    this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // label3
		    // 
		    this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
		    resources.ApplyResources(this.label3, "label3");
		    this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
		    this.label3.Name = "label3";
		    this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition6");
		    // 
		    // labelDuration
		    // 
		    resources.ApplyResources(this.labelDuration, "labelDuration");
		    this.labelDuration.Name = "labelDuration";
		    this.gridLayoutManager1.SetRowKey(this.labelDuration, "rowDefinition6");
		    // 
		    // listAssignment
		    // 
		    this.listAssignment.AutoCompleteList = "Employee";
		    resources.ApplyResources(this.listAssignment, "listAssignment");
		    this.listAssignment.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Green;
		    this.gridLayoutManager1.SetColumnKey(this.listAssignment, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.listAssignment, 6);
		    this.listAssignment.DefaultForeColor = System.Drawing.SystemColors.WindowText;
		    this.listAssignment.DocumentClass = "Adf.Employee";
		    this.listAssignment.Name = "listAssignment";
		    this.listAssignment.RowFilter = "[State]=1 AND ([Own]=1 OR [UserID] IS NOT NULL)";
		    this.gridLayoutManager1.SetRowKey(this.listAssignment, "rowDefinition3");
		    this.gridLayoutManager1.SetStretch(this.listAssignment, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // pictureButtonAssignment
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.pictureButtonAssignment, "columnDefinition1");
		    resources.ApplyResources(this.pictureButtonAssignment, "pictureButtonAssignment");
		    this.pictureButtonAssignment.Name = "pictureButtonAssignment";
		    this.gridLayoutManager1.SetRowKey(this.pictureButtonAssignment, "rowDefinition3");
		    this.gridLayoutManager1.SetStretch(this.pictureButtonAssignment, Garrotro.Adf.UI.Stretch.Horizontal);
		    this.pictureButtonAssignment.Click += new System.EventHandler(this.pictureButtonAssignment_Click);
		    // 
		    // separator3
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.separator3, "columnDefinition1");
		    this.gridLayoutManager1.SetColumnSpan(this.separator3, 7);
		    resources.ApplyResources(this.separator3, "separator3");
		    this.separator3.Name = "separator3";
		    this.gridLayoutManager1.SetRowKey(this.separator3, "rowDefinition12");
		    this.gridLayoutManager1.SetStretch(this.separator3, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // textRecurrence
		    // 
		    this.textRecurrence.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
		    this.gridLayoutManager1.SetColumnKey(this.textRecurrence, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.textRecurrence, 6);
		    resources.ApplyResources(this.textRecurrence, "textRecurrence");
		    this.textRecurrence.MinimumSize = new System.Drawing.Size(0, 21);
		    this.textRecurrence.Name = "textRecurrence";
		    this.textRecurrence.ReadOnly = true;
		    this.gridLayoutManager1.SetRowKey(this.textRecurrence, "rowDefinition8");
		    this.gridLayoutManager1.SetStretch(this.textRecurrence, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // labelRecurrence
		    // 
		    this.gridLayoutManager1.SetAlignment(this.labelRecurrence, System.Drawing.ContentAlignment.MiddleLeft);
		    resources.ApplyResources(this.labelRecurrence, "labelRecurrence");
		    this.gridLayoutManager1.SetColumnKey(this.labelRecurrence, "columnDefinition1");
		    this.labelRecurrence.Name = "labelRecurrence";
		    this.gridLayoutManager1.SetRowKey(this.labelRecurrence, "rowDefinition8");
		    // 
		    // numericDuration
		    // 
		    this.numericDuration.AllowNegative = true;
		    this.numericDuration.FormatString = "#0.##";
		    this.numericDuration.IsNull = false;
		    resources.ApplyResources(this.numericDuration, "numericDuration");
		    this.numericDuration.Name = "numericDuration";
		    this.numericDuration.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.EmptyString;
		    this.gridLayoutManager1.SetRowKey(this.numericDuration, "rowDefinition6");
		    // 
		    // gridLayoutManager1
		    // 
		    this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
		            this.columnDefinition1,
		            this.columnDefinition2,
		            this.columnDefinition3,
		            this.columnDefinition4,
		            this.columnDefinition5,
		            this.columnDefinition6,
		            this.columnDefinition7});
		    this.gridLayoutManager1.ContainerControl = this;
		    this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
		            this.rowDefinition1,
		            this.rowDefinition2,
		            this.rowDefinition3,
		            this.rowDefinitionWBS,
		            this.rowDefinition4,
		            this.rowDefinition5,
		            this.rowDefinition6,
		            this.rowDefinition7,
		            this.rowDefinition11,
		            this.rowDefinition12,
		            this.rowDefinition8,
		            this.rowDefinition9,
		            this.rowDefinition10});
		    // 
		    // columnDefinition1
		    // 
		    this.columnDefinition1.Key = "columnDefinition1";
		    this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
		    // 
		    // columnDefinition2
		    // 
		    this.columnDefinition2.Key = "columnDefinition2";
		    this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
		    // 
		    // columnDefinition3
		    // 
		    this.columnDefinition3.Key = "columnDefinition3";
		    this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
		    // 
		    // columnDefinition4
		    // 
		    this.columnDefinition4.Key = "columnDefinition4";
		    // 
		    // columnDefinition5
		    // 
		    this.columnDefinition5.Key = "columnDefinition5";
		    this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
		    // 
		    // columnDefinition6
		    // 
		    this.columnDefinition6.Key = "columnDefinition6";
		    this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
		    // 
		    // columnDefinition7
		    // 
		    this.columnDefinition7.Key = "columnDefinition7";
		    this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
		    // 
		    // rowDefinition1
		    // 
		    this.rowDefinition1.Key = "rowDefinition1";
		    // 
		    // rowDefinition2
		    // 
		    this.rowDefinition2.Key = "rowDefinition2";
		    // 
		    // rowDefinition3
		    // 
		    this.rowDefinition3.Key = "rowDefinition3";
		    // 
		    // rowDefinitionWBS
		    // 
		    this.rowDefinitionWBS.Key = "rowDefinitionWBS";
		    // 
		    // rowDefinition4
		    // 
		    this.rowDefinition4.Key = "rowDefinition4";
		    // 
		    // rowDefinition5
		    // 
		    this.rowDefinition5.Key = "rowDefinition5";
		    // 
		    // rowDefinition6
		    // 
		    this.rowDefinition6.Key = "rowDefinition6";
		    // 
		    // rowDefinition7
		    // 
		    this.rowDefinition7.Key = "rowDefinition7";
		    // 
		    // rowDefinition11
		    // 
		    this.rowDefinition11.Key = "rowDefinition11";
		    // 
		    // rowDefinition12
		    // 
		    this.rowDefinition12.Key = "rowDefinition12";
		    // 
		    // rowDefinition8
		    // 
		    this.rowDefinition8.Key = "rowDefinition8";
		    // 
		    // rowDefinition9
		    // 
		    this.rowDefinition9.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
		    this.rowDefinition9.Key = "rowDefinition9";
		    // 
		    // rowDefinition10
		    // 
		    this.rowDefinition10.Key = "rowDefinition10";
		    // 
		    // checkReminder
		    // 
		    this.gridLayoutManager1.SetAlignment(this.checkReminder, System.Drawing.ContentAlignment.MiddleLeft);
		    resources.ApplyResources(this.checkReminder, "checkReminder");
		    this.checkReminder.BackColor = System.Drawing.Color.Transparent;
		    this.gridLayoutManager1.SetColumnKey(this.checkReminder, "columnDefinition1");
		    this.checkReminder.Name = "checkReminder";
		    this.gridLayoutManager1.SetRowKey(this.checkReminder, "rowDefinition11");
		    // 
		    // calendarDueTime
		    // 
		    this.gridLayoutManager1.SetAlignment(this.calendarDueTime, System.Drawing.ContentAlignment.MiddleLeft);
		    this.gridLayoutManager1.SetColumnKey(this.calendarDueTime, "columnDefinition2");
		    this.gridLayoutManager1.SetColumnSpan(this.calendarDueTime, 2);
		    this.calendarDueTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
		    resources.ApplyResources(this.calendarDueTime, "calendarDueTime");
		    this.calendarDueTime.Interval = 15;
		    this.calendarDueTime.Name = "calendarDueTime";
		    this.gridLayoutManager1.SetRowKey(this.calendarDueTime, "rowDefinition11");
		    // 
		    // separator1
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
		    this.gridLayoutManager1.SetColumnSpan(this.separator1, 7);
		    resources.ApplyResources(this.separator1, "separator1");
		    this.separator1.Name = "separator1";
		    this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition7");
		    this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
		    // 
		    // numericPercentComplete
		    // 
		    this.numericPercentComplete.AllowNegative = true;
		    this.numericPercentComplete.DecimalDigits = 0;
		    this.numericPercentComplete.FormatString = "0";
		    this.numericPercentComplete.IsNull = true;
		    resources.ApplyResources(this.numericPercentComplete, "numericPercentComplete");
		    this.numericPercentComplete.Name = "numericPercentComplete";
		    this.numericPercentComplete.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.EmptyString;
		    this.numericPercentComplete.ReadOnly = true;
		    this.gridLayoutManager1.SetRowKey(this.numericPercentComplete, "rowDefinition5");
		    this.numericPercentComplete.TabStop = false;
		    // 
		    // Task
		    // 
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		    this.Controls.Add(this.numericPercentComplete);
		    this.Controls.Add(this.separator1);
		    this.Controls.Add(this.calendarDueTime);
		    this.Controls.Add(this.checkReminder);
		    this.Controls.Add(this.numericDuration);
		    this.Controls.Add(this.textRecurrence);
		    this.Controls.Add(this.labelRecurrence);
		    this.Controls.Add(this.listAssignment);
		    this.Controls.Add(this.pictureButtonAssignment);
		    this.Controls.Add(this.labelDuration);
		    this.Controls.Add(this.label3);
		    this.Controls.Add(this.separator2);
		    this.Controls.Add(this.checkMilestone);
		    this.Controls.Add(this.listProject);
		    this.Controls.Add(this.buttonProject);
		    this.Controls.Add(this.label4);
		    this.Controls.Add(this.comboPriorityID);
		    this.Controls.Add(this.label2);
		    this.Controls.Add(this.calendarDueDate);
		    this.Controls.Add(this.labelStart);
		    this.Controls.Add(this.calendarStartDate);
		    this.Controls.Add(this.separator3);
		    this.Name = "Task";
		    this.Controls.SetChildIndex(this.separator3, 0);
		    this.Controls.SetChildIndex(this.textFileAs, 0);
		    this.Controls.SetChildIndex(this.labelName, 0);
		    this.Controls.SetChildIndex(this.textComments, 0);
		    this.Controls.SetChildIndex(this.buttonCategories, 0);
		    this.Controls.SetChildIndex(this.buttonContacts, 0);
		    this.Controls.SetChildIndex(this.listCategories, 0);
		    this.Controls.SetChildIndex(this.listContacts, 0);
		    this.Controls.SetChildIndex(this.calendarStartDate, 0);
		    this.Controls.SetChildIndex(this.labelStart, 0);
		    this.Controls.SetChildIndex(this.calendarDueDate, 0);
		    this.Controls.SetChildIndex(this.label2, 0);
		    this.Controls.SetChildIndex(this.comboPriorityID, 0);
		    this.Controls.SetChildIndex(this.label4, 0);
		    this.Controls.SetChildIndex(this.buttonProject, 0);
		    this.Controls.SetChildIndex(this.listProject, 0);
		    this.Controls.SetChildIndex(this.checkMilestone, 0);
		    this.Controls.SetChildIndex(this.separator2, 0);
		    this.Controls.SetChildIndex(this.label3, 0);
		    this.Controls.SetChildIndex(this.labelDuration, 0);
		    this.Controls.SetChildIndex(this.pictureButtonAssignment, 0);
		    this.Controls.SetChildIndex(this.listAssignment, 0);
		    this.Controls.SetChildIndex(this.labelRecurrence, 0);
		    this.Controls.SetChildIndex(this.textRecurrence, 0);
		    this.Controls.SetChildIndex(this.numericDuration, 0);
		    this.Controls.SetChildIndex(this.checkReminder, 0);
		    this.Controls.SetChildIndex(this.calendarDueTime, 0);
		    this.Controls.SetChildIndex(this.separator1, 0);
		    this.Controls.SetChildIndex(this.numericPercentComplete, 0);
		    ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.separator3)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}
        #endregion

		Label labelStart;
		Label label2;
		Label label4;
		ButtonEx buttonProject;
		Garrotro.Adf.UI.Separator separator2;
		Label label3;
		Garrotro.Adf.UI.DropDownList comboPriorityID;
        Garrotro.Adf.UI.CalendarCombo calendarStartDate;
        Garrotro.Adf.UI.CalendarCombo calendarDueDate;
		private Label labelDuration;
		private CheckBoxEx checkMilestone;
		private DocumentReference listProject;
		private TextListBox listAssignment;
		private ButtonEx pictureButtonAssignment;
		private System.ComponentModel.IContainer components;
		private Separator separator3;
		private TextBoxEx textRecurrence;
		private Label labelRecurrence;
		RecurrencePattern pattern = new RecurrencePattern();
		private NumericEditEx numericDuration;
		private GridLayoutManager gridLayoutManager1;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition2;
		private RowDefinition rowDefinition3;
		private RowDefinition rowDefinition4;
		private RowDefinition rowDefinition5;
		private RowDefinition rowDefinition6;
		private RowDefinition rowDefinition7;
		private RowDefinition rowDefinition8;
		private RowDefinition rowDefinition9;
		private RowDefinition rowDefinition10;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private ColumnDefinition columnDefinition3;
		private ColumnDefinition columnDefinition4;
		private ColumnDefinition columnDefinition5;
		private ColumnDefinition columnDefinition6;
		private ColumnDefinition columnDefinition7;
		private RowDefinition rowDefinition11;
		private RowDefinition rowDefinition12;
		private CheckBoxEx checkReminder;
		private Separator separator1;
		private Garrotro.Adf.UI.Calendar calendarDueTime;
		/// <summary>
		/// Set in PreInitialize when the document is opened from a project template. It clears the
		/// reminder for new documents and disables it in OnUpdateUI.
		/// </summary>
		private bool IsProjectTemplateContext;
	    private void MakeCompilerHappy()
	    {
	        components = components;
	    }
	    private NumericEditEx numericPercentComplete;
	    private RowDefinition rowDefinitionWBS;

        #region Event handling

		#region Busy responding variables
		// Busy responding variables

		/// <summary>
		/// Set when assignments have been removed from the list and need revalidation.
		/// </summary>
		private bool listAssignmentTextChanged;

		/// <summary>
		/// The Booking Service Task object.
		/// </summary>
		private Garrotro.ProjectMate.Booking.Data.Task bookingTask;
		#endregion

		#region Select project
		// Select project
		private bool ClearAssignments()
		{
			// Confirm loss of Assignments
			if ( listAssignment.Text.Length > 0 && App.Question(Resources.QuestionClearEmployees) != DialogResult.Yes )
			{
				// Returns false only when the list holds text and the user declines the question;
				// an empty list needs no confirmation.
				return false;
			}
			return true;
		}

		private void buttonProject_Click(object sender, EventArgs e)
		{
			try
			{
				// The question is asked before the dialog opens, so answering yes and then
				// cancelling the dialog leaves the assignments in place.
				if( ! ClearAssignments() )
				{
					return;
				}

				using( ProjectSelectorDialog dialog = new ProjectSelectorDialog() )
				{
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        DocumentRecord projectRecord = dialog.SelectedItem;
                        // If new project selected - clear the work entries and assignments
                        if (!listProject.Value.Equals(projectRecord.ID))
                        {
                            // Picking the project already set changes nothing. A different one
                            // clears the list and replaces the booking task with a fresh one for
                            // that project, seeded from the current start date and duration, which
                            // drops every assignment and work entry.
                            listProject.Value = projectRecord.ID;
                            listAssignment.Text = string.Empty;
                            this.bookingTask = new Garrotro.ProjectMate.Booking.Data.Task(new Project(projectRecord.ID));
                            this.bookingTask.StartDate = calendarStartDate.Value;
                            this.bookingTask.Duration = (decimal) numericDuration.Value;
                        }
                    }

				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void pictureButtonAssignment_Click(object sender, EventArgs e)
		{
			try
			{
				// Assignments are chosen per project, so a project must be set first.
				if (listProject.Value == DBNull.Value)
				{
					App.ShowError(Resources.HaveToDefineProject);
					return;
				}

				using( AssignmentSelectorDialog dialog = new AssignmentSelectorDialog() )
				{
					dialog.ProjectId = (int) listProject.Value;
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						// Events are unwired only after the dialog returns OK and before the list
						// is edited, so adding items does not run listAssignment_TextChanged.
						UnwireEvents();
						DocumentRecord[] chosenAssignments = dialog.SelectedAssignments;

						// New assignments are added with 1 and 1. Inactive ones are reactivated
						// only if the user agrees and are otherwise skipped, and active ones are
						// skipped. Only added or reactivated ones go into the list, so no
						// assignment is listed twice.
						foreach (DocumentRecord assignment in chosenAssignments)
						{
							// Is the assignment 'already chosen?'... 
							if (this.bookingTask.Assignments.Contains(new Garrotro.ProjectMate.Booking.Data.Assignment(assignment.ID)))
							{
								// If so - is the Assignment deactivate?
								var assign = new Garrotro.ProjectMate.Booking.Data.Assignment(assignment.ID);
								TaskAssignment taskAssignment = this.bookingTask.Assignments[assign];
								if(taskAssignment.State == TaskAssignmentState.Inactive)
								{
									// If so - ask user if he wants to activate it.
									if (App.Question(Resources.ActivateTask) == DialogResult.Yes)
									{
										// Activate task
										this.bookingTask.Assignments.Activate(assign);
									}
									else
									{
										// Do nothing.
										continue;
									}
								}
								else
								{
									// Already active - nothing to do.
									continue;
								}
							}
							else
							{
								// Add assignment normally to task.
								this.bookingTask.Assignments.Add(new Garrotro.ProjectMate.Booking.Data.Assignment(assignment.ID), 1, 1);
							}
							// Add assignment to list.
							listAssignment.Items.Add(assignment);
						}

						// Refreshing shows the dates the booking task derives after the additions,
						// and Dirty marks the document as needing a save.
						this.RefreshControls();
						this.Dirty = true;
						WireEvents();
					}
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}
		#endregion

		#region Assignments
		/// <summary>
		/// Reconciles the booking task with the list after the user edits it. Each active
		/// assignment whose record is no longer in the list is removed outright if it has no actual
		/// work, or deactivated after confirmation if it has. Declining a deactivation returns at
		/// once: later removals are not made and the flag stays unset, though earlier removals
		/// stand, and the finally block still rewires events.
		/// </summary>
		private void listAssignment_TextChanged(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				// Built list of assignments that have been removed.
				ArrayList assignments = new ArrayList();
				// Removals are collected first because the second loop changes the booking task's
				// collection, which cannot be done while enumerating it.
				foreach (TaskAssignment reference in this.bookingTask.Assignments)
				{
					if (reference.State == TaskAssignmentState.Active)
					{
						DocumentRecord docRecord = App.DataManager.GetDocumentRecord("Pjm5.Assignment", reference.Assignment.ID);
						// If assignment does not exist in tasks assignment-list, it has been removed.
						if (!listAssignment.Items.Contains(docRecord))
						{
							assignments.Add(reference.Assignment);
						}
					}
				}

				// Remove assignments.
				foreach(Garrotro.ProjectMate.Booking.Data.Assignment removedAssignment in assignments)
				{
					TaskAssignment assignment = this.bookingTask.Assignments[
						new Garrotro.ProjectMate.Booking.Data.Assignment(removedAssignment.ID)];
					
					if (assignment.ActualWork <= 0)
					{
						bookingTask.Assignments.Remove(removedAssignment);
					}
					else
					{
						if(App.Question(Resources.DeactivateTask) == DialogResult.Yes)
						{
							// Deactivate the TaskAssignment
							bookingTask.Assignments.Unactivate(removedAssignment);
						}
						else
						{
							// return. Canceled by user.
							return;
						}
					}

					// Remove from listAssignment
					var docRecord = App.DataManager.GetDocumentRecord("Pjm5.Assignment", removedAssignment.ID);
					listAssignment.Items.Remove(docRecord);
				}

				this.RefreshControls();
				// Setting the flag makes listAssignment_Validated re-read the list against the
				// project's assignments when focus leaves.
				this.Dirty = true;
				// Assignment has been removed - validation has to database as well.
				listAssignmentTextChanged = true;
			}
			catch (Exception ex)
			{
			    if (Common.IsCriticalException(ex))
			        throw;
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
			}
		}
		#endregion

		#region Duration
		/// <summary>
		/// Derives the due date the new start implies: the start plus the whole-day part of the
		/// duration, minus one. A duration of 3 from day 10 gives day 12, and 2.5 gives day 11. An
		/// empty duration counts as 0 and gives the day before the start.
		/// </summary>
		private void calendarStartDate_ValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				decimal durationInWorkingDays = (numericDuration.Value == DBNull.Value) ? 0 : (decimal) numericDuration.Value;
				DateTime newDueDate;
				DateTime newStartDate = calendarStartDate.Value;
				{
					newDueDate = newStartDate.AddDays((int) durationInWorkingDays-1);
				}

				// The start is applied only if it differs from the booking task's and no inactive
				// assignment's uncommitted work would be lost, or the user agrees to lose it.
				// RefreshControls then writes back the booking task's values, which resets the
				// picker when the change was refused.
				if (this.bookingTask.StartDate != calendarStartDate.Value)
				{
					if (HaveDeactivateWorkEntryToDelete(newDueDate))
					{
						this.bookingTask.StartDate = calendarStartDate.Value;
					}
					this.RefreshControls();
				}
			}
			catch (Exception ex)
			{
			    if (Common.IsCriticalException(ex))
			        throw;
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
			}
		}
		#endregion

		#region Due date
		private void calendarDueDate_Validated(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				DateTime newDueDate = calendarDueDate.Value;

				// Same rule as for the start: the new due date is checked against deactivated work
				// entries, and a refused change is reverted by RefreshControls.
				if (this.bookingTask.DueDate != calendarDueDate.Value)
				{
					if(HaveDeactivateWorkEntryToDelete(newDueDate))
					{
						this.bookingTask.DueDate = calendarDueDate.Value;
					}
					this.RefreshControls();
				}
			}
			catch (Exception ex)
			{
			    if (Common.IsCriticalException(ex))
			        throw;
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
			}
		}
		#endregion

		#region Duration
		private void numericDuration_Validated(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				// An empty duration counts as 0. The due date for the check is derived as in
				// calendarStartDate_ValueChanged, and a refused change is reverted through
				// RefreshControls.
				decimal durationInWorkingDays = (numericDuration.Value == DBNull.Value) ? 0 : (decimal) numericDuration.Value;
				DateTime newDueDate;
				DateTime newStartDate = calendarStartDate.Value;
				{
					newDueDate = newStartDate.AddDays((int) durationInWorkingDays-1);
				}

				if (this.bookingTask.Duration != durationInWorkingDays)
				{
					if(HaveDeactivateWorkEntryToDelete(newDueDate))
					{
						this.bookingTask.Duration = durationInWorkingDays;
					}
					this.RefreshControls();
				}

			}
			catch (Exception ex)
			{
			    if (Common.IsCriticalException(ex))
			        throw;
				App.ShowError(ex);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// Looks for the first inactive assignment with uncommitted work that starts before the
		/// start picker's date or ends after dueDate. If the user answers yes, that assignment's
		/// work list is cut at dueDate and the method returns true without examining later
		/// assignments. A no returns false, and with no such assignment it returns true without
		/// asking.
		/// </summary>
		private bool HaveDeactivateWorkEntryToDelete(DateTime dueDate)
		{
			// Check if any WorkEntries on deactivated assignments is about to disappear
			// because of new duration. Set DueDate to new EndDate in this case.
			foreach (TaskAssignment taskAssignment in this.bookingTask.Assignments)
			{
				if ((taskAssignment.State == TaskAssignmentState.Inactive)
					&& taskAssignment.WorkList.ContainsUnCommitted
					&& ((taskAssignment.WorkList.UnCommitedStartDate < calendarStartDate.Value)
					|| (taskAssignment.WorkList.UnCommitedEndDate > dueDate)))
				{
					if(App.Question(Resources.AgreeToDeleteWorkEntries) == DialogResult.Yes)
					{
						taskAssignment.WorkList.EndDate = dueDate;
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion
        #endregion

	    protected override void OnCommandExecuted(CommandEventArgs e)
        {
            // Hands the timer command to the extension loaded by type name, passing the first row
            // of the data set's first table as the document record. The base handler runs for
            // every command, this one included.
            if (e.Command.CommandID == Commands.CreateTimerAndStartID)
            {
                var en = App.ExtensionManager.GetExtension("Garrotro.Adf.UI.SuperTimerManager, Garrotro.Adf.SuperTimer");

                e.Parameters["DocumentRecord"] = new DocumentRecord(DataSource.DataSet.Tables[0].Rows[0]);
                en.OnCommandExecuted(e);
            }
           
            base.OnCommandExecuted(e);
        }

        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();

            // The timer command is enabled only for an unchanged document whose assignment list
            // includes the current employee, matched by comparing each item's text with the
            // employee's Name.
            bool isAssigned = false;
            var employee = (string)App.ComboDataSources.LookUp("Employee", "Name", "ID=" + ProjectMate.Data.Utils.GetCurrentEmployeeID());
            bool enableTimer = DataSource != null && DataSource.State == DocumentState.Unchanged;
            
            for(int i=0; i<listAssignment.Items.Count; i++)
            {
                if(listAssignment.Items[i].ToString() == employee)
                {
                    isAssigned = true;
                }
            }
            if(!isAssigned)
            {
                enableTimer = false;
            }

            ParentFrame.CommandManager.EnableCommand(Commands.CreateTimerAndStartID, enableTimer);
            // The reminder stays disabled for deleted documents and in project template context.
            EnableReminder(DataSource.State != DocumentState.Deleted && !IsProjectTemplateContext);
        }

        private void EnableReminder(bool enable)
        {
            checkReminder.Enabled = enable;
            // The due time is editable only while the reminder box is both enabled and checked.
            calendarDueTime.Enabled = enable && checkReminder.Checked;
        }

        protected override System.Collections.ICollection GetActions()
        {
            // The document offers exactly one action, the timer command.
            var @return = new Command[1];
            @return[0] = Command.CreateInstance("CreateTimerAndStart");
            return @return;
        }

	    /// <summary>
	    /// Copies duration, start and due date from the booking task into the controls. Callers
	    /// unwire events first so these writes do not run the date and duration handlers again.
	    /// </summary>
	    private void RefreshControls()
		{
			this.numericDuration.Value = this.bookingTask.Duration;
			this.calendarStartDate.Value = this.bookingTask.StartDate;
            this.calendarDueDate.Value = this.bookingTask.DueDate;
		}

	}
}
