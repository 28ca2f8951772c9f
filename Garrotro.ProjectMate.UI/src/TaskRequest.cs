/*
 * Drives the editing card for a task request: a DocumentBaseControl that loads a task request data
 * source, decides what the current user may edit, and writes the assignee and recurrence tables
 * back before saving. PreInitialize reads the recurrence pattern and, when the linked project is a
 * draft or template, switches the project, supervisor, owner and assignee pickers from employee
 * records to project assignment records. That _isProjectTemplateContext flag then steers many
 * later branches. PostInitialize runs with window painting locked and sets edit rights, the linked
 * document card row, the assignee list, the owner filter, defaults for a new request and the
 * budget and man-hour rows. While the card is open, event handlers keep start and due dates in
 * order and the owner inside the assignee list, OnUpdateUI refreshes commands and toolbar buttons,
 * and OnCommandExecuted routes recurrence, supervisor-visibility, response and timer commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.Folder;
using Garrotro.ProjectMate.Notification.Reminder;
using Garrotro.Adf.UI.ToolBar;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI {
    /// <summary>
    /// TaskRequest Document - карточка запроса задачи исполнителю
    /// </summary>
    public class TaskRequest : DocumentBaseControl {
        /// <summary>
        /// Copied in PreInitialize from the session's AdvancedTimeExpenseform value. PostInitialize
        /// uses it to show or hide the create-time-entry and create-expense commands when no
        /// document card is linked.
        /// </summary>
        protected bool _advancedForm;

        /// <summary>
        /// Set in PreInitialize when the linked project's state is Draft or Template. While true,
        /// assignees, owner and supervisor are Pjm5.Assignment records keyed by AssignmentID and
        /// SupervisorAssignmentID instead of Adf.Employee records. The project picker, fact fields,
        /// timer and reminder buttons are also locked or hidden.
        /// </summary>
        private bool _isProjectTemplateContext;

        /// <summary>
        /// Raw user32 import; callers go through the LockWindowUpdate wrapper below rather than
        /// this entry point.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.DLL", EntryPoint = "LockWindowUpdate")]
        private static extern bool NativeLockWindowUpdate(IntPtr hWnd);

        /// <summary>
        /// Locks (or, with IntPtr.Zero, unlocks) the window's painting; where user32 is missing
        /// (Mono on Linux) painting is simply not locked.
        /// </summary>
        public static bool LockWindowUpdate(IntPtr hWnd) {
            // Only the two "library or entry point not found" exceptions are swallowed; any other
            // exception from the native call still propagates.
            try {
                // Maps the native success result to true, whether hWnd is being locked or
                // IntPtr.Zero is releasing the lock.
                return NativeLockWindowUpdate(hWnd);
            } catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException) {
                // False here means no lock was taken, so the matching unlock call with IntPtr.Zero
                // takes the same path and returns false too.
                return false;
            }
        }

        /// <summary>
        /// Re-entrancy guard shared by the two calendar handlers: while one of them is moving the
        /// other date, the other handler skips its own ordering check instead of adjusting back.
        /// </summary>
        private bool lockTimeChange;
        /// <summary>
        /// Designer container that owns non-visual components such as gridLayoutManager1; Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Places every control of the card on a grid by the row and column key strings set in
        /// InitializeComponent, so those strings must match the Key values of the definitions
        /// below.
        /// </summary>
        private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition5;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition6;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition7;
        private Garrotro.Adf.UI.RowDefinition rowDefinition1;
        private Garrotro.Adf.UI.RowDefinition rowDefinition2;
        private Garrotro.Adf.UI.RowDefinition rowDefinition3;
        private Garrotro.Adf.UI.RowDefinition rowDefinition4;
        private Garrotro.Adf.UI.RowDefinition rowDefinition5;
        private Garrotro.Adf.UI.RowDefinition rowDefinition6;
        private Garrotro.Adf.UI.RowDefinition rowDefinition7;
        private Garrotro.Adf.UI.RowDefinition rowDefinition8;
        private Garrotro.Adf.UI.RowDefinition rowDefinition9;
        private Garrotro.Adf.UI.RowDefinition rowDefinition10;
        /// <summary>
        /// Opens ProjectSelectorDialog; SetStateLayout enables it only for users with edit rights
        /// and never in the template context.
        /// </summary>
        private ButtonEx buttonProject;
        /// <summary>
        /// Linked project reference. It defaults to Pjm5.Project filtered to state 2, and
        /// PreInitialize switches it to Pjm5.ProjectTemplate in the template context, where the
        /// assignment and supervisor pickers cast its Value to int.
        /// </summary>
        private Garrotro.Adf.UI.DocumentReference listProject;
        /// <summary>
        /// Holds the assignees as DocumentRecord items; SetOwnerFilter, OnSaving and the owner
        /// check all cast Items to DocumentRecord, so every item must be one.
        /// </summary>
        private Garrotro.Adf.UI.TextListBox listAssignment;
        private ButtonEx buttonAssignment;

        private Label label3;
        private IntegerUpDown numericPercentComplete;
        private Separator separator2;
        private Label label4;
        private DropDownList comboPriorityID;
        private Label label2;
        private Label labelStart;
        private Separator separator1;
        /// <summary>
        /// Protected like calendarDueTime; both are read as either a DateTime or DBNull.Value by
        /// the ordering handlers.
        /// </summary>
        protected Garrotro.Adf.UI.Calendar calendarStartTime;
        protected Garrotro.Adf.UI.Calendar calendarDueTime;
        private CheckBoxEx checkReminder;
        private Garrotro.Adf.UI.RowDefinition rowDefinition11;
        protected Garrotro.Adf.UI.DurationControl durationReminder;
        private Garrotro.Adf.UI.RowDefinition rowDefinitionDocument;
        private Label labelDocument;
        /// <summary>
        /// Read-only reference shown only when the request has a DocumentCardID; PostInitialize
        /// points it at either the card or its document item.
        /// </summary>
        protected Garrotro.Adf.UI.DocumentReference documentDocumentCard;
        /// <summary>
        /// Actual end date; hidden in the template context and not part of the start and due
        /// ordering handled by the calendar handlers.
        /// </summary>
        protected Garrotro.Adf.UI.Calendar calendarEndTime;
        private Label label6;
        private Garrotro.Adf.UI.RowDefinition rowDefinition12;
        private Label label7;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textResolution;
        /// <summary>
        /// Owner picker: SetOwnerFilter rebuilds its RowFilter from the current assignee IDs and
        /// shows it only when there is more than one assignee.
        /// </summary>
        private DropDownList dropDownOwner;
        private Label labelOwner;
        private Garrotro.Adf.UI.RowDefinition rowDefinitionOwner;
        private Garrotro.Adf.UI.RowDefinition rowDefinitionSupervisor;
        /// <summary>
        /// Supervisor reference. Its Value is an employee ID, or an assignment ID in the template
        /// context, and OnUpdateUI hides it with its button unless the always-show command is
        /// checked or a value is set.
        /// </summary>
        protected Garrotro.Adf.UI.DocumentReference listSupervisor;
        private ButtonEx buttonSupervisor;
        private Separator separator3;
        private Garrotro.Adf.UI.RowDefinition rowDefinition13;
        /// <summary>
        /// Shown only when a document card is linked. It is enabled only for the request's creator
        /// or the card owner, and only when that user also has edit rights on the card's folder.
        /// </summary>
        private CheckBoxEx checkDocumentEditAccess;
        private Garrotro.Adf.UI.RowDefinition rowManHour;
        private Label manHourLabel;
        private Garrotro.Adf.UI.DurationControl manHourControl;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition8;
        private Label BudLabel;
        private Garrotro.Adf.UI.RowDefinition rowBudget;
        private Label ActBudLabel;
        private Label ActMHLabel;
        /// <summary>
        /// Planned budget; with the read-only actual budget below, it feeds the PercentBudget ratio
        /// in ShowBudgetAndManHour.
        /// </summary>
        private Garrotro.Adf.UI.NumericEditEx budgetControl;
        private Garrotro.Adf.UI.NumericEditEx actualBudgetControl;
        private Garrotro.Adf.UI.DurationControl actualManHourControl;
        private Label LabelCurrency;
        /// <summary>
        /// Read-only text box; PostInitialize fills it with actualManHourControl.ToString().
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.TextBoxEx MHLabel;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition9;
        /// <summary>
        /// PercentBudget and PercentMH are read-only results written by ShowBudgetAndManHour, never
        /// user input.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.TextBoxEx PercentBudget;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx PercentMH;
        private Separator separator4;
        private RowDefinition rowDefinition14;
        private ColumnDefinition columnDefinition10;

        /// <summary>
        /// One pattern per card: LoadRecurrence fills it from the first RecurrencePattern row,
        /// RecurrenceDialog edits this same object, and SaveRecurrence writes it back to that row.
        /// </summary>
        private Garrotro.Adf.Data.RecurrencePattern pattern = new Garrotro.Adf.Data.RecurrencePattern();

        /// <summary>
        /// Designer setup must come first, because the two lines after it override designer values;
        /// InitializeComponent gives labelName a top margin of 5, and the constructor lowers it to
        /// 3.
        /// </summary>
        public TaskRequest() {
            // This call is required by the InitializeComponent method.
            InitializeComponent();
            // Runs after InitializeComponent, so this setting wins over any designer setting for
            // the actual man-hour control.
            actualManHourControl.ReadOnly = false;

            // We don't want the top spacing to be the same as the left, since the
            // title's top is right up against the document controls. This eliminates
            // the blank space before the header, and leaves it plenty close to the top.
            gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
        }

        /// <summary>
        /// Decides whether the current user may edit the request and applies that to the editable
        /// controls. Added or Detached requests are always editable; ReadOnly and Deleted never
        /// are. Otherwise editing is allowed for holders of the ManageAllTaskRequest right, for the
        /// creator, for the supervisor employee, or for the manager or assistant of the linked
        /// project. Example: a user whose Employee row has ID 42 may edit a request with
        /// SupervisorEmployeeID 42 even without the right.
        /// </summary>
        private void SetStateLayout() {
            bool enable = false;
            if (this.DataSource.State == DocumentState.Added || this.DataSource.State == DocumentState.Detached) {
                enable = true;
            } else if (this.DataSource.State != DocumentState.ReadOnly && this.DataSource.State != DocumentState.Deleted) {
                if (App.Session.User.HasAccess("ManageAllTaskRequest")) {
                    enable = true; // Руководитель
                } else if (this.DataSource["CreatedBy"].Equals(App.Session.User.ID)) {
                    enable = true; // Выдавший задание
                } else {
                    // Maps the current user ID to that user's Employee ID through the Employee
                    // combo source; both the supervisor check and the project-manager check
                    // compare against this value.
                    object mgrID = App.ComboDataSources.LookUp("Employee", "ID", String.Format("[UserID]={0}", App.Session.User.ID));
                    if (this.DataSource["SupervisorEmployeeID"].Equals(mgrID)) {
                        enable = true; // Руководитель
                    } else if (this.DataSource["ProjectID"] != DBNull.Value) {
                        // The project is loaded only when no cheaper check has already granted
                        // access and the request has a project.
                        IDataItem project = App.DocumentManager.Documents["Pjm5.Project"].GetInfoByID(this.DataSource["ProjectID"]);
                        if (project["ProjectManagerEmployeeID"].Equals(mgrID) || project["ManagerAssistantEmployeeID"].Equals(mgrID)) {
                            enable = true; // Менеджер или ассистент проекта поручения
                        }
                    }
                }
            }

            // In the template context the project picker button stays disabled. The project
            // reference is read-only in the template context and for a user without edit rights.
            this.buttonProject.Enabled = enable &&
                                         !this._isProjectTemplateContext;
            this.listProject.ReadOnly = !enable ||
                                        this._isProjectTemplateContext;
            this.buttonSupervisor.Enabled = enable;
            this.buttonAssignment.Enabled = enable;
            // Priority, reminder and the fact fields are not touched here; only the controls
            // listed in this block follow the edit right.
            this.textFileAs.ReadOnly = !enable;
            this.listSupervisor.ReadOnly = !enable;
            this.listAssignment.ReadOnly = !enable;
            this.dropDownOwner.ReadOnly = !enable;
            this.calendarDueTime.ReadOnly = !enable;
            this.calendarStartTime.ReadOnly = !enable;
            this.textComments.ReadOnly = !enable;
            }

        #region PreInitialize and PostInitialize
        /// <summary>
        /// Order matters here. _advancedForm and the recurrence pattern are read before base
        /// initialization, and the always-show-supervisor command state after it. The template
        /// switch comes last, once base initialization has run, so the document classes and filters
        /// are set before the controls are filled.
        /// </summary>
        protected override void PreInitialize() {
            _advancedForm = App.Session.AdvancedTimeExpenseform.Value;
            LoadRecurrence();
            base.PreInitialize();
            LoadSuperVisorShowState();
            // With no project, the employee-based setup from the designer stays in place.
            if (this.DataSource["ProjectID"] != DBNull.Value) {
                DataView view = App.ComboDataSources["ProjectAll"].GetDataView(
                    "[ID] = " + DataSource["ProjectID"], "");
                // Stays 0 when the project cannot be found even after the reload; 0 is then
                // compared with the Draft and Template constants like any fetched state.
                int state = 0;
                // Если не нашли, перезагружаем ProjectAll
                if (view.Count == 0) {
                    // The cached ProjectAll source is reset and queried once more; there is no
                    // further retry.
                    App.ComboDataSources["ProjectAll"].Reset();
                    view = App.ComboDataSources["ProjectAll"].GetDataView(
                        "[ID] = " + DataSource["ProjectID"], "");
                }
                if (view.Count > 0) {
                    // State is read as an int from the first matching row.
                    state = (int)view[0]["State"];
                }
                // Draft and template projects switch the card to assignment records; any other
                // state keeps employees.
                if (state == ProjectState.Draft ||
                    state == ProjectState.Template) {
                    this.listProject.DocumentClass = "Pjm5.ProjectTemplate";
                    _isProjectTemplateContext = true;
                    // The owner drop-down, supervisor and assignee lists all move to the
                    // Assignment source, so their IDs become assignment IDs; the assignee filter
                    // keeps only rows with State 1.
                    this.dropDownOwner.ItemSource = "Assignment";
                    this.listSupervisor.DocumentClass = "Pjm5.Assignment";
                    this.listSupervisor.AutoCompleteList = "Assignment";
                    this.listAssignment.AutoCompleteList = "Assignment";
                    this.listAssignment.DocumentClass = "Pjm5.Assignment";
                    this.listAssignment.RowFilter = "[State]=1";
                }
            }
        }
        
        #region LoadSuperVisorShowState
        /// <summary>
        /// Syncs the check state of the Pjm6.AlwaysShowSupervisor command with the stored
        /// application setting. An unset (null) setting reads as unchecked, and a frame without
        /// that command is left alone; OnCommandExecuted writes toggled values back.
        /// </summary>
        private void LoadSuperVisorShowState()
        {
            Command cmdAlwaysShowSupervisor = base.ParentFrame.CommandManager.Commands["Pjm6.AlwaysShowSupervisor"];
            if (cmdAlwaysShowSupervisor != null)
            {
                object alwaysShowSupervisor = Garrotro.Adf.App.Settings.AlwaysShowSuperVisor;
                cmdAlwaysShowSupervisor.Checked = alwaysShowSupervisor != null && (bool)alwaysShowSupervisor;
            }
        }
        #endregion

        protected override void PostInitialize() {
            // Pre-Selecting the List<PersonListItem> causes the entire control to blink white
            // several times: It makes a dropshadow effect. It appears to be very harmless,
            // except for the visible change.  We hide (Lock) the control to stop the
            // repainting, which nicely disguises the change, then re-enable it.
            // Another alternative would be to hide the extra rows and columns in Design
            // mode. This could be hard to do in practice.
            base.PostInitialize();

            // Painting stays locked until the LockWindowUpdate(IntPtr.Zero) call at the end of
            // this method, so all the visibility changes in between appear at once.
            TaskRequest.LockWindowUpdate(base.Handle);

            // Edit rights are applied before visibility; the rest of the method does not revisit
            // the ReadOnly and Enabled flags set there.
            SetStateLayout();

            // Without a linked document card, the project row is shown and the time-entry and
            // expense commands follow the advanced-form flag. With a card, both commands are
            // hidden and the document row replaces the project row.
            if (this.DataSource["DocumentCardID"] == DBNull.Value) {
                labelDocument.Visible = false;
                documentDocumentCard.Visible = false;
                this.checkDocumentEditAccess.Visible = false;
                buttonProject.Visible = true;
                listProject.Visible = true;
                // Commands are looked up by name and may be absent from the frame, hence the null
                // checks.
                Command createTimeEntry = base.ParentFrame.CommandManager.Commands["Pjm5.CreateTimeEntry"];
                if (createTimeEntry != null) {
                    createTimeEntry.Visible = _advancedForm; //CreateTimeEntry
                }
                Command createExpense = base.ParentFrame.CommandManager.Commands["Pjm5.CreateExpense"];
                if (createExpense != null) {
                    createExpense.Visible = _advancedForm;
                }
            } else {
                // Loads the card's info row. The branch below may replace this variable with the
                // document item, and the folder and owner checks further down use whichever row it
                // holds.
                IDataItem documentCard = App.DocumentManager.Documents["Pjm5.DocumentCard"].GetInfoByID(this.DataSource["DocumentCardID"]);
                if (this.DataSource.State == DocumentState.Added) {
                    // Only a new request takes the card owner as supervisor; existing requests
                    // keep their stored supervisor.
                    this.listSupervisor.Value = documentCard["CardOwnerID"];
                }
                // A card without a CaseID is represented by its document item: the reference
                // switches to Pjm5.DocumentItem and the item's info row replaces documentCard.
                if (documentCard["CaseID"] == DBNull.Value) {
                    documentDocumentCard.DocumentClass = "Pjm5.DocumentItem";
                    documentDocumentCard.Value = documentCard["DocumentItemID"];
                    documentCard = App.DocumentManager.Documents[documentDocumentCard.DocumentClass].GetInfoByID(documentDocumentCard.Value);
                } else {
                    documentDocumentCard.DocumentClass = "Pjm5.DocumentCard";
                    documentDocumentCard.Value = documentCard["ID"];
                }
                labelDocument.Visible = true;
                documentDocumentCard.Visible = true;
                this.checkDocumentEditAccess.Visible = true;

                bool hasEnabled = false;
                // FolderID is cast to int, so the card or item must belong to a folder.
                Folder.Folder folder = Garrotro.ProjectMate.Folder.Folder.GetFolder((int)documentCard["FolderID"]);
                // Edit access means the EditAssigned folder right, or, for the user who created
                // the card or item, the EditOwn right.
                bool folderHasAccess = folder.AccessCollection.HasFolderAccessRight(AccessRight.EditAssigned);
                if (!folderHasAccess) {
                    folderHasAccess = documentCard["CreatedBy"].Equals(App.Session.User.ID) && folder.AccessCollection.HasFolderAccessRight(AccessRight.EditOwn);
                }
                // Only the request's creator or the employee owning the card can be enabled, and
                // only with folder access. Example: a creator without EditAssigned on a card
                // created by someone else gets a disabled check box.
                if (this.DataSource["CreatedBy"].Equals(App.Session.User.ID)) {
                    hasEnabled = folderHasAccess; // Выдавший задание
                }
                // The owner check runs only if the creator check did not already grant access and
                // the card has an owner.
                if (!hasEnabled && documentCard["CardOwnerID"] != DBNull.Value) {
                    object mgrID = App.ComboDataSources.LookUp("Employee", "ID", "[UserID]=" + App.Session.User.ID);
                    if (documentCard["CardOwnerID"].Equals(mgrID)) {
                        hasEnabled = folderHasAccess; // Владелец карторчки
                    }
                }
                this.checkDocumentEditAccess.Enabled = hasEnabled;


                // With a linked card the project row is hidden; its edit state was already set by
                // SetStateLayout.
                buttonProject.Visible = false;
                listProject.Visible = false;
                Command createTimeEntry = base.ParentFrame.CommandManager.Commands["Pjm5.CreateTimeEntry"];
                if (createTimeEntry != null) {
                    createTimeEntry.Visible = false; //CreateTimeEntry
                }
                Command createExpense = base.ParentFrame.CommandManager.Commands["Pjm5.CreateExpense"];
                if (createExpense != null) {
                    createExpense.Visible = false;
                }
            }
            // ProjectTemplate fills listAssignment, which SetOwnerFilter then reads, so these two
            // calls must stay in this order.
            ProjectTemplate();
            SetOwnerFilter();
            // Reminder defaults and working-day dates are loaded only for a new request, so
            // reopening a saved request keeps its stored values.
            if (this.DataSource.State == DocumentState.Added) {
                InitReminderSetting();
                LoadDefaultDates();
            }
                // Runs after ProjectTemplate, so in the advanced form it can make visible again
                // some of the fields that visibleFieldForProjectTemplate hid.
                ShowBudgetAndManHour();
                MHLabel.Text = actualManHourControl.ToString();
            // The reminder check box is usable only when a due time exists; the due-date handler
            // keeps this in step later.
            if (this.calendarDueTime.Value != DBNull.Value)
                EnableReminder(true);
            else
                EnableReminder(false);
            // Releases the painting lock taken at the start of the method.
            LockWindowUpdate(IntPtr.Zero);
        }

        #region ProjectTemplateSetting
        /// <summary>
        /// Reloads the assignee list from the TaskRequestAssignment table and sets the owner and
        /// supervisor from the matching columns. In the template context the values come from
        /// AssignmentID, SupervisorAssignmentID and Pjm5.Assignment records; otherwise from
        /// EmployeeID, SupervisorEmployeeID and Adf.Employee records. The owner filter is cleared
        /// here and rebuilt afterwards by SetOwnerFilter.
        /// </summary>
        private void ProjectTemplate()
        {
            DataTable assignments = this.DataSource.DataSet.Tables["TaskRequestAssignment"];
            // Clearing first keeps a repeated call from listing the same assignee twice.
            listAssignment.Clear();
            this.dropDownOwner.RowFilter = String.Empty;
            if (assignments.Rows.Count > 0) {
                this.listAssignment.Text = String.Empty;
            }

            if (_isProjectTemplateContext) {
               visibleFieldForProjectTemplate();
                this.listSupervisor.Value = this.DataSource["SupervisorAssignmentID"];
                this.dropDownOwner.Value = this.DataSource["AssignmentID"];
                foreach (DataRow r in assignments.Rows) {
                    // Each row's ID column is cast to int, so every stored row must carry a value
                    // in the column for the current context.
                    listAssignment.Items.Add( App.DataManager.GetDocumentRecord("Pjm5.Assignment", (int)r["AssignmentID"]) );
                }
            } else {
                this.listSupervisor.Value = this.DataSource["SupervisorEmployeeID"];
                this.dropDownOwner.Value = this.DataSource["EmployeeID"];
                foreach (DataRow r in assignments.Rows) {
                    listAssignment.Items.Add( App.DataManager.GetDocumentRecord("Adf.Employee", (int)r["EmployeeID"]) );
                }
            }

        }

        /// <summary>
        /// Отключить вывод полей факт, который не имеет смысла для шаблона задачи проекта.
        /// </summary>
        private void visibleFieldForProjectTemplate() {
            // The chained assignment passes false from right to left through every listed Visible
            // property in one statement.
            label6.Visible = calendarEndTime.Visible =
            label4.Visible = numericPercentComplete.Visible =
            ActMHLabel.Visible = MHLabel.Visible = PercentMH.Visible =
            ActBudLabel.Visible = actualBudgetControl.Visible = PercentBudget.Visible =
            label7.Visible = textResolution.Visible = 
            this.checkReminder.Visible = this.durationReminder.Visible =
            this.separator1.Visible =  // Отправка напоминаний
            this.LabelCurrency.Visible = false;
        }
        #endregion

        /// <summary>
        /// Asks the Pjm5GetNextWorkDayPeriod procedure for the work period after the current time
        /// and puts its StartTime and EndTime outputs into the start and due calendars. Failures
        /// are shown to the user; only exceptions that IsCriticalException marks as critical
        /// propagate.
        /// </summary>
        private void LoadDefaultDates()
        {
            try
            {
                // The using blocks dispose the connection and command even when the call fails.
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    using (AdfCommand cmd = App.DataManager.GetCommand("Pjm5GetNextWorkDayPeriod"))
                    {
                        cmd.Connection = conn;
                        cmd.Parameters["@Date"].Value = DateTime.Now;
                        // Output parameters start as DBNull; the DateTime casts below need the
                        // procedure to set both to a date.
                        cmd.Parameters["@StartTime"].Value = DBNull.Value;
                        cmd.Parameters["@EndTime"].Value = DBNull.Value;
                        cmd.ExecuteNonQuery();
                        this.calendarStartTime.Value = (DateTime)cmd.Parameters["@StartTime"].Value;
                        this.calendarDueTime.Value   = (DateTime)cmd.Parameters["@EndTime"].Value;
                    }
                }
            }
            catch(Exception ex)
            {
                // Critical exceptions are rethrown unchanged with throw; everything else ends in
                // an error message.
                if( Garrotro.Adf.Common.IsCriticalException(ex) )
                    throw;
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Fills the percentage fields and shows or hides the planned and actual man-hour and
        /// budget rows. Man-hour rows need the advanced form and a linked project; budget rows need
        /// the advanced form and HasFinanceAccess. The simple form hides all of them.
        /// </summary>
        private void ShowBudgetAndManHour()
        {
            // Read from the Pjm5 session parameter with a default of false, separately from the
            // _advancedForm flag used for the commands.
            bool advancedTimeAndExpenseForm = (bool)App.Session.GetParameterValue("Pjm5",
                                                                              "AdvancedTimeExpensesForm", false);
            // A missing HasFinanceAccess value counts as no access.
            bool hasFinAccess = this.DataSource["HasFinanceAccess"] != System.DBNull.Value
                                    ? (bool)this.DataSource["HasFinanceAccess"]
                                    : false;
            // A project counts as linked when its reference shows non-empty text.
            bool hasProject = (this.listProject.FileAs != "");

            // A zero plan shows centred text; any other plan shows a right-aligned percentage.
            if (Convert.ToDecimal(this.manHourControl.Value) == 0)
                this.PercentMH.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            else
                this.PercentMH.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            if (Convert.ToDouble(this.budgetControl.Value) == 0)
                this.PercentBudget.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            else
                this.PercentBudget.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            // The percent is actual over planned, formatted with "P". Example: 30 actual hours
            // over 40 planned gives 0.75, shown as 75 percent in the current culture's format; 0
            // planned shows the NA resource instead of dividing.
            this.PercentMH.Text = Convert.ToDecimal(this.manHourControl.Value) == 0 ? ProjectMate.UI.Properties.Resources.NA : (Convert.ToDecimal(this.actualManHourControl.Value) / Convert.ToDecimal(this.manHourControl.Value)).ToString("P");
            // Same rule for the budget in double arithmetic: 1500 actual over 1200 planned gives
            // 1.25, shown as 125 percent.
            this.PercentBudget.Text = Convert.ToDouble(this.budgetControl.Value) == 0 ? ProjectMate.UI.Properties.Resources.NA : (Convert.ToDouble(this.actualBudgetControl.Value) / Convert.ToDouble(this.budgetControl.Value)).ToString("P");

            if (advancedTimeAndExpenseForm)
            {
                if (hasProject)
                {
                    this.MHLabel.Visible = true;
                    this.manHourControl.Visible = true;
                    this.ActMHLabel.Visible = true;
                    this.manHourLabel.Visible = true;
                    this.PercentMH.Visible = true;
                }
                else
                {
                    this.manHourLabel.Visible = false;
                    this.ActMHLabel.Visible = false;
                    this.manHourControl.Visible = false;
                    this.MHLabel.Visible = false;
                    this.PercentMH.Visible = false;
                }
                if (hasFinAccess)
                {
                    // The currency label takes the request's CurrencyCode before it is shown.
                    this.LabelCurrency.Text = this.DataSource["CurrencyCode"].ToString();
                    this.actualBudgetControl.Visible = true;
                    this.ActBudLabel.Visible = true;
                    this.LabelCurrency.Visible = true;
                    this.budgetControl.Visible = true;
                    this.BudLabel.Visible = true;
                    this.PercentBudget.Visible = true;
                }
                else
                {
                    this.actualBudgetControl.Visible = false;
                    this.ActBudLabel.Visible = false;
                    this.LabelCurrency.Visible = false;
                    this.budgetControl.Visible = false;
                    this.BudLabel.Visible = false;
                    this.PercentBudget.Visible = false;
                }
            }
            else // форма упрощенная
            {
                // The simple form hides all eleven man-hour and budget controls regardless of
                // project or finance access.
                this.actualBudgetControl.Visible = false;
                this.ActBudLabel.Visible = false;
                this.LabelCurrency.Visible = false;
                this.MHLabel.Visible = false;
                this.manHourControl.Visible = false;
                this.ActMHLabel.Visible = false;
                this.manHourLabel.Visible = false;
                this.budgetControl.Visible = false;
                this.BudLabel.Visible = false;
                this.PercentMH.Visible = false;
                this.PercentBudget.Visible = false;
            }
        }

        /// <summary>
        /// Restricts the owner drop-down to the current assignees with an IN filter on their IDs;
        /// the leading 0 keeps the list well formed when there are no assignees. Example: assignees
        /// 5 and 9 give "[ID] IN (0,5,9)". A single assignee 5 gives "[ID] IN (0,5)" and is also
        /// chosen as owner.
        /// </summary>
        private void SetOwnerFilter() {
            string ownerFilter = "[ID] IN (0";
            for (int r = 0; r < listAssignment.Items.Count; r++) {
                DocumentRecord assignee = (DocumentRecord)listAssignment.Items[r];
                ownerFilter += String.Format(",{0}", assignee.ID);
            }
            ownerFilter += ")";
            this.dropDownOwner.RowFilter = ownerFilter;
            // A sole assignee becomes the owner automatically.
            if (listAssignment.Items.Count == 1) {
                DocumentRecord r = (DocumentRecord)listAssignment.Items[0];
                this.dropDownOwner.Value = r.ID;
            }
            // The owner row is shown only with two or more assignees; with zero or one it is
            // hidden.
            dropDownOwner.Visible = listAssignment.Items.Count > 1;
            labelOwner.Visible = listAssignment.Items.Count > 1;
        }

        /// <summary>
        /// Applies the default reminder state and interval for task requests, found by this
        /// document class and subtype "RD". InitialState 0 leaves the reminder unchecked; any other
        /// value checks it. Errors are shown and the controls keep their previous values.
        /// </summary>
        private void InitReminderSetting() {
            try {
                ReminderSettingService reminderSetting = new ReminderSettingService();
                reminderSetting.RowFilter = string.Format("[Class]={0} AND [Subtype]='{1}'",
                    App.DocumentManager.GetClass("Pjm5.TaskRequest"), "RD");
                this.checkReminder.Checked = reminderSetting["InitialState"] == 0 ? false : true;
                this.durationReminder.Value = reminderSetting["InitialInterval"];
            } catch (Exception ex) {
                App.ShowError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the TaskRequestAssignment table from the assignee list just before the base
        /// save, so the table mirrors what the list shows. In the template context each row gets
        /// the AssignmentID and a null EmployeeID. Otherwise each row is built from an array whose
        /// single value fills the table's first column.
        /// </summary>
        protected override void OnSaving(CancelEventArgs e) {
            DataTable assignments = this.DataSource.DataSet.Tables["TaskRequestAssignment"];
            // All rows are removed first; the loops then add one row per list item, in list order.
            assignments.Rows.Clear();
            int count = listAssignment.Items.Count;
            if (_isProjectTemplateContext) {
                for (int i = 0; i < count; i++) {
                    DocumentRecord r = (DocumentRecord)listAssignment.Items[i];
                    DataRow row = assignments.NewRow();
                    row["AssignmentID"] = r.ID;
                    row["EmployeeID"] = DBNull.Value;
                    assignments.Rows.Add(row);
                }
            } else {
                for (int i = 0; i < count; i++) {
                    DocumentRecord r = (DocumentRecord)listAssignment.Items[i];
                    assignments.Rows.Add(new object[] { r.ID });
                }
            }
            // The base save runs last so it sees the rebuilt table; if it cancels, the table stays
            // rebuilt.
            base.OnSaving(e);
        }

        /// <summary>
        /// Adds the date-order and assignee handlers on top of the base wiring. The calendar
        /// handlers run on Leave, when focus leaves the control, not on every value change;
        /// buttonAssignment_Click detaches and reattaches everything through these overrides.
        /// </summary>
        protected override void WireEvents() {
            base.WireEvents();
            this.calendarDueTime.Leave += new EventHandler(calendarDueTime_ValueChanged);
            this.calendarStartTime.Leave += new EventHandler(calendarStartTime_ValueChanged);
            this.listAssignment.TextChanged += new EventHandler(listAssignment_TextChanged);
            this.listAssignment.Validated += new EventHandler(listAssignment_Validated);
        }

        /// <summary>
        /// When focus leaves the start calendar, moves the due time forward to the start if it is
        /// earlier. A missing start counts as MinValue and a missing due as MaxValue, so the check
        /// acts only when both are set. Example: a start of 10 March 09:00 with a due of 8 March
        /// 12:00 makes the due 10 March 09:00.
        /// </summary>
        private void calendarStartTime_ValueChanged(object sender, EventArgs e) {
            try {
                if (!lockTimeChange) {
                    lockTimeChange = true;
                    DateTime startTime = DateTime.MinValue;
                    DateTime endTime = DateTime.MaxValue;
                    if (this.calendarStartTime.Value != DBNull.Value) {
                        startTime = (DateTime)calendarStartTime.Value;
                    }
                    if (this.calendarDueTime.Value != DBNull.Value) {
                        endTime = (DateTime)calendarDueTime.Value;
                    }
                    // Equal times are kept as they are.
                    if (endTime < startTime) {
                            calendarDueTime.Value = startTime;
                    }
                    // The guard is released only after the other calendar has changed, so that
                    // calendar's handler does not move this date in turn.
                    lockTimeChange = false;
                }
            } catch (Exception ex) {
                // Errors are shown instead of propagating out of the event handler.
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Mirror of the start handler: when the due time is earlier than the start, the start
        /// moves back to the due time. Example: a start of 10 March 09:00 with a due of 8 March
        /// 12:00 makes the start 8 March 12:00.
        /// </summary>
        private void calendarDueTime_ValueChanged(object sender, EventArgs e) {
            try {
                #region reminder setting
                // Runs before the guard, so the reminder check box follows the due date even while
                // the other handler holds the lock.
                EnableReminder(this.calendarDueTime.Value != DBNull.Value);
                #endregion
                if (!lockTimeChange) {
                    lockTimeChange = true;
                    DateTime startTime = DateTime.MinValue;
                    DateTime endTime = DateTime.MaxValue;
                    if (this.calendarStartTime.Value != DBNull.Value) {
                        startTime = (DateTime)calendarStartTime.Value;
                    }
                    if (this.calendarDueTime.Value != DBNull.Value) {
                        endTime = (DateTime)calendarDueTime.Value;
                    }
                    if (endTime < startTime) {
                            calendarStartTime.Value = endTime;
                    }
                    lockTimeChange = false;
                }
            } catch (Exception ex) {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// The owner cannot be removed from the assignees. If an edit dropped the owner, it is
        /// re-added as an Assignment record in the template context, otherwise as an Adf.Employee
        /// record, and an error is shown. This runs only while the owner
        /// drop-down is visible and has a value.
        /// </summary>
        private void listAssignment_TextChanged(object sender, EventArgs e) {
            // When the owner row is hidden (zero or one assignee) or no owner is set, the restore
            // check is skipped.
            if (dropDownOwner.Visible && dropDownOwner.Value != DBNull.Value) {
                int ownerID = (int)dropDownOwner.Value;
                bool hasOwner = false;
                for (int i = 0; i < this.listAssignment.Items.Count; i++) {
                    DocumentRecord d = (DocumentRecord)listAssignment.Items[i];
                    if (d.ID == ownerID) {
                        hasOwner = true;
                        break;
                    }
                }
                if (!hasOwner) {
                    // The restored record uses the record class of the current context, so its ID
                    // matches the owner value.
                    listAssignment.Items.Add(App.DataManager.GetDocumentRecord(_isProjectTemplateContext ? "Pjm5.Assignment" : "Adf.Employee", ownerID));
                    App.ShowError("Ответственного нельзя удалить из списка исполнителей.");
                }
            }
            // The filter is rebuilt and the card marked dirty after every text change, whether or
            // not the owner had to be restored.
            SetOwnerFilter();
            base.Dirty = true;
        }

        /// <summary>
        /// Removes the same four handlers that WireEvents adds. Delegates built from the same
        /// method compare equal, so each removal detaches one subscription.
        /// </summary>
        protected override void UnwireEvents() {
            this.listAssignment.TextChanged -= new EventHandler(listAssignment_TextChanged);
            this.calendarDueTime.Leave -= new EventHandler(calendarDueTime_ValueChanged);
            this.calendarStartTime.Leave -= new EventHandler(calendarStartTime_ValueChanged);
            this.listAssignment.Validated -= new EventHandler(listAssignment_Validated);
            base.UnwireEvents();
        }

        /// <summary>
        /// Once the list validates after losing focus, the owner filter is rebuilt from the final
        /// set of items.
        /// </summary>
        private void listAssignment_Validated(object sender, EventArgs e) {
            SetOwnerFilter();
        }

        /// <summary>
        /// A newly chosen project empties the assignee text; a cancelled dialog changes nothing.
        /// </summary>
        private void buttonProject_Click(object sender, EventArgs e) {
            using (ProjectSelectorDialog dialog = new ProjectSelectorDialog()) {
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    this.listProject.SelectedItem = dialog.SelectedItem;
                    this.listAssignment.Text = string.Empty;
                }
            }
        }

        #region Выбор поручившего и выполняющего задачу
        /// <summary>
        /// Adds people chosen in a selector dialog to the assignee list. In the template context it
        /// offers the linked project's assignments and needs a project value. Otherwise it offers
        /// employees, limited to the linked project when there is one, and the dialog can also set
        /// the supervisor. Existing items are not added again, and the first selected record
        /// becomes owner when none is set.
        /// </summary>
        private void buttonAssignment_Click(object sender, EventArgs e) {
            if (_isProjectTemplateContext) {
                using (AssignmentSelectorDialog dialog = new AssignmentSelectorDialog()) {
                    // The cast needs a linked project, since assignments belong to one project.
                    dialog.ProjectId = (int)listProject.Value;
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        // Handlers are detached while items are added, so the TextChanged owner
                        // check and dirty marking do not run for each record; they are attached
                        // again afterwards.
                        this.UnwireEvents();
                        Garrotro.Adf.Data.DocumentRecord[] selectedItems = dialog.SelectedAssignments;
                        if (selectedItems.Length > 0) {
                            foreach (DocumentRecord r in selectedItems) {
                                if (!listAssignment.Items.Contains(r)) {
                                    this.listAssignment.Items.Add(r);
                                }
                            }
                            SetOwnerFilter();
                            // The owner is set only after SetOwnerFilter, so the chosen ID lies
                            // inside the new filter.
                            if (dropDownOwner.Value == DBNull.Value) {
                                DocumentRecord r = dialog.SelectedAssignments[0];
                                dropDownOwner.Value = r.ID;
                            }
                            this.Dirty = true;
                        }
                        this.WireEvents();
                    }
                }
            } else {
                using (TaskRequestEmployeeSelectorDialog dialog = new TaskRequestEmployeeSelectorDialog()) {
                    // Select employees of selected project
                    if(listProject.Value != System.DBNull.Value) {
                        dialog.ProjectId = (int)listProject.Value;
                        dialog.IsProjectSelected = true;
                    }

                    if (dialog.ShowDialog(this) == DialogResult.OK) {
                        this.UnwireEvents();
                        // A supervisor chosen in the dialog replaces the current one; a null
                        // supervisor leaves it unchanged.
                        DocumentRecord r = dialog.Supervisor;
                        if (r != null) {
                            this.listSupervisor.Value = r.ID;
                            this.Dirty = true;
                        }
                        if (dialog.Employees.Length > 0) {
                            foreach (DocumentRecord employee in dialog.Employees) {
                                if (!listAssignment.Items.Contains(employee)) {
                                    this.listAssignment.Items.Add(employee);
                                }
                            }
                            SetOwnerFilter();
                            if (dropDownOwner.Value == DBNull.Value) {
                                // Example: with no owner and employees 12 and 15 picked, 12
                                // becomes owner and the drop-down offers 12 and 15 plus any
                                // earlier assignees.
                                DocumentRecord owner = dialog.Employees[0];
                                dropDownOwner.Value = owner.ID;
                            }
                            this.Dirty = true;
                        }
                        this.WireEvents();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The only extra action of this card is the CreateTimerAndStart command; OnUpdateUI
        /// enables it and OnCommandExecuted handles it by its CommandID.
        /// </summary>
        protected override ICollection GetActions() {
            Garrotro.Adf.CommandBars.Command tmControlSessionStart = Garrotro.Adf.CommandBars.Command.CreateInstance("CreateTimerAndStart");
            return new Garrotro.Adf.CommandBars.Command[] {
                tmControlSessionStart
            };
        }

        /// <summary>
        /// Обработчик события LinkInfoClick панели информации в меню "Вид". Открывает диалоговое окно состава задания запроса
        /// </summary>
        /// <param name="context"></param>
        public static void InfoPanelClick(IContext context) {
            // The assignment form takes the context's selected item as its data source and is
            // shown modally.
            TaskRequestAssignment f = new TaskRequestAssignment();
            f.DataSource = context.SelectedItem;
            f.ShowDialog();
        }

        /// <summary>
        /// Recomputed on every UI update: reminder interval enablement, the timer command,
        /// supervisor row visibility, response buttons and the recurrence check mark. Example: a
        /// saved, unchanged request opened by an assignee who did not create it and has not
        /// accepted it yet shows Accept and Decline; after accepting, only Decline remains.
        /// </summary>
        protected override void OnUpdateUI() {
            base.OnUpdateUI();
            durationReminder.Enabled = this.checkReminder.Enabled && this.checkReminder.Checked;
            // The timer command is enabled only for a saved request without pending edits.
            bool enabled = (this.DataSource != null && this.DataSource.State == DocumentState.Unchanged);
            this.ParentFrame.CommandManager.EnableCommand(Commands.CreateTimerAndStartID, enabled);

            // The Pjm6.AlwaysShowSupervisor command is read here without a null check, so it must
            // exist in the frame.
            listSupervisor.Visible = buttonSupervisor.Visible =
                ParentFrame.CommandManager.Commands["Pjm6.AlwaysShowSupervisor"].Checked ||
                listSupervisor.Value != System.DBNull.Value;


            #region ToolBarMobile
            // The frame's toolbar must be this ToolBar type for the button lookups below.
            Garrotro.Adf.UI.ToolBar.ToolBar _toolBarRating = (Garrotro.Adf.UI.ToolBar.ToolBar)base.ParentFrame.ToolBar;

            //Кнопки подтверждения всегда выводятся скрытыми, и только в определенных случаях открываются

            bool _accessToResponse = (IsAppointed && !IsOriginator);
            //Только для постановщика задачи - выпоняющий
            _toolBarRating.Buttons["Pjm5.AcceptTaskRequest"].Visible = (_accessToResponse && IsAssignment && !IsAccepted) ? true : false;
            //Только для постановщика или для тех кому назначен запрос задачи
            _toolBarRating.Buttons["Pjm5.DeclineTaskRequest"].Visible = (_accessToResponse && IsAssignment) ? true : false;
            #endregion
            #region recurrence
            // The recurrence command is checked whenever a pattern row exists.
            this.ParentFrame.CommandManager.CheckCommand("UD.Recurrence",
                (this.DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count != 0));
            #endregion
            //Скрываем кнопку СКР, если у нас назначены шаблоны задач
            _toolBarRating.Buttons["CreateTimerAndStart"].Visible = !_isProjectTemplateContext;
            // In the template context the Reminder button is hidden as well as the timer button.
            _toolBarRating.Buttons["Reminder"].Visible = !_isProjectTemplateContext;
        }
        
        #region Проверка роли для показа кнопок.
        /// <summary>
        /// Проверка! Это запрос? (да - тру, нет - фалс)
        /// </summary>
        private bool IsAppointed {
            // A missing data source or any state other than Unchanged gives false.
            get {
                if (this.DataSource == null || this.DataSource.State != DocumentState.Unchanged) {
                    return false;
                }
                return true;
            }
            }

        /// <summary>
        /// Проверка! Это Выполняющий задачу? (да - тру, нет - фалс)
        /// </summary>
        private bool IsAssignment {
            // Matches rows whose EmployeeID equals the current user's employee ID; rows with a
            // null EmployeeID never match.
            get {
                DataRow[] rows = this.DataSource.DataSet.Tables["TaskRequestAssignment"].Select(string.Format("EmployeeID={0}", ProjectMate.Data.Utils.GetCurrentEmployeeID()));
                if (rows.Length > 0) {
                    return true;
                }
                return false;
            }
            }

        /// <summary>
        /// Проверка! Поручение принято? (да - тру, нет - фалс)
        /// </summary>
        private bool IsAccepted {
            get {
                // Queries the table again through IsAssignment, then reads Accepted from the first
                // matching row; that column must hold a bool.
                if (IsAssignment) {
                    DataRow[] rows = this.DataSource.DataSet.Tables["TaskRequestAssignment"].Select(string.Format("EmployeeID={0}", ProjectMate.Data.Utils.GetCurrentEmployeeID()));
                    return (bool)rows[0]["Accepted"];
                }
                return false;
            }
            }

        /// <summary>
        /// Проверка! Поручивший? (да - тру, нет - фалс)
        /// </summary>
        private bool IsOriginator {
            // A new request counts as the current user's own; otherwise the CreatedBy user ID
            // decides.
            get {
                if (this.DataSource != null) {
                    if (this.DataSource.State == DocumentState.Added) {
                        return true;
                    }
                    return this.DataSource["CreatedBy"].Equals(App.Session.User.ID);
                }
                return false;
            }
        }
        #endregion

        #region Установить состояние напоминаний
        /// <summary>
        /// Only toggles Enabled; OnAfterValidate clears the checked state when the box is disabled.
        /// </summary>
        private void EnableReminder(bool enable) {
            this.checkReminder.Enabled = enable;
        }
        #endregion

        #region проверка на null, пришлось перегрузить OnBeforeValidate

        /// <summary>
        /// Validation is refused with the ReminderIntervalIsNotDefined message when an active
        /// reminder has no interval; this happens before base validation runs.
        /// </summary>
        protected override void OnBeforeValidate(EventArgs e) {
            if (this.checkReminder.Enabled && this.checkReminder.Checked && this.durationReminder.Value == DBNull.Value) {
                throw new ApplicationException(Garrotro.ProjectMate.UI.Properties.Resources.ReminderIntervalIsNotDefined);
            }
            base.OnBeforeValidate(e);
        }

        #endregion
        
        #region Обработка флага Always Show Supervisor

        protected override void OnAfterValidate(EventArgs e)
        {
            // A disabled reminder, meaning there is no due date, is unchecked so it is not stored
            // as active.
            if (!this.checkReminder.Enabled)
                this.checkReminder.Checked = false;
            base.OnAfterValidate(e);
        }

        /// <summary>
        /// Dispatches commands by name. Recurrence, the supervisor visibility toggle and the three
        /// responses are marked handled; the timer command is matched by CommandID and forwarded to
        /// the SuperTimer extension. The base handler runs afterwards for every command.
        /// </summary>
        protected override void OnCommandExecuted(CommandEventArgs e)
        {
            if (e.Command.Name == "UD.Recurrence")
            {
                DoRecurrenceCommand();
                e.Handled = true;
            }
            else if (e.Command.Name == "Pjm6.AlwaysShowSupervisor")
            {
                // The toggled check state is saved to application settings, which
                // LoadSuperVisorShowState reads for the next card.
                e.Command.Checked = !e.Command.Checked;
                Garrotro.Adf.App.Settings.AlwaysShowSuperVisor = e.Command.Checked;
                e.Handled = true;
            }
            else if (e.Command.Name == "Pjm5.AcceptTaskRequest")
            {
                SendResponse(TaskRequestResponseType.Accepted);
                e.Handled = true;
            }
            else if (e.Command.Name == "Pjm5.TentativeTaskRequest")
            {
                SendResponse(TaskRequestResponseType.Tentative);
                e.Handled = true;
            }
            else if (e.Command.Name == "Pjm5.DeclineTaskRequest")
            {
                SendResponse(TaskRequestResponseType.Declined);
                e.Handled = true;
            }
            else if (e.Command.CommandID == Commands.CreateTimerAndStartID)
            {
                    //Создать и запустить контрольную сессию
                    IApplicationExtension extSuperTimer = App.ExtensionManager.GetExtension("Garrotro.Adf.UI.SuperTimerManager, Garrotro.Adf.SuperTimer");
                    // The timer extension receives a DocumentRecord built from the first row of
                    // the data set's first table.
                    e.Parameters["DocumentRecord"] = new DocumentRecord(this.DataSource.DataSet.Tables[0].Rows[0]);
                    extSuperTimer.OnCommandExecuted(e);
            }
            base.OnCommandExecuted(e);
        }
        /// <summary>
        /// Opens RecurrenceDialog on the shared pattern; EnableDelete is set only when a pattern
        /// row already exists. OK saves the pattern to the table, Abort clears the table and marks
        /// the card dirty, and other results leave the table unchanged.
        /// </summary>
        private void DoRecurrenceCommand() {
            using (RecurrenceDialog dialog = new RecurrenceDialog()) {
                dialog.RecurrencePattern = pattern;
                if (DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count > 0) {
                    dialog.EnableDelete = true;
                } else {
                    dialog.EnableDelete = false;
                }
                DialogResult dialogResult = dialog.ShowDialog(this);
                if (dialogResult == DialogResult.OK)
                    SaveRecurrence();
                if (dialogResult == DialogResult.Abort) {
                    DataSource.DataSet.Tables["RecurrencePattern"].Clear();
                    Dirty = true;
                }
            }
        }
        /// <summary>
        /// Copies the first RecurrencePattern row into pattern; with no rows, pattern keeps its
        /// defaults. A null EndDate means open-ended, with an optional occurrence count where null
        /// becomes 0; a set EndDate means a fixed end and 0 occurrences. Type, StartDate, Interval,
        /// mask, Instance, month and day are cast directly and must not be null.
        /// </summary>
        private void LoadRecurrence() {
            DataTable dt = DataSource.DataSet.Tables["RecurrencePattern"];
            if (dt.Rows.Count == 0)
                return;
            DataRow row = dt.Rows[0];
            pattern.RecurrenceType = (RecurrenceType)((int)(row["RecurrenceType"]));
            pattern.PatternStartDate = (DateTime)(row["StartDate"]);
            if (row["EndDate"] == DBNull.Value) {
                pattern.NoEndData = true;
                if (row["Occurrences"] == DBNull.Value)
                    pattern.Occurrences = 0;
                else
                    pattern.Occurrences = (int)(row["Occurrences"]);
            } else {
                pattern.NoEndData = false;
                pattern.PatternEndDate = (DateTime)(row["EndDate"]);
                pattern.Occurrences = 0;
            }
            pattern.Interval = (int)row["Interval"];
            pattern.DayOfWeekMask = (DayOfWeekMask)((int)(row["DayOfWeekMask"]));
            pattern.Instance = (int)row["Instance"];
            pattern.MonthOfYear = (Month)((int)row["MonthOfYear"]);
            pattern.DayOfMonth = (int)row["DayOfMonth"];
        }
        /// <summary>
        /// Writes pattern back to the first row, creating it when the table is empty. Open-ended
        /// patterns store a null EndDate and an occurrence count only when it is above 0; fixed-end
        /// patterns store EndDate and a null count. Example: no end with 5 occurrences stores 5,
        /// and no end with 0 stores null. The card is marked dirty in every case.
        /// </summary>
        private void SaveRecurrence() {
            DataTable dt = DataSource.DataSet.Tables["RecurrencePattern"];
            DataRow row;
            bool newRow = false;
            if (dt.Rows.Count == 0) {
                row = dt.NewRow();
                newRow = true;
            } else
                row = dt.Rows[0];

            row["RecurrenceType"] = pattern.RecurrenceType;
            row["StartDate"] = pattern.PatternStartDate;
            if (pattern.NoEndData) {
                row["EndDate"] = DBNull.Value;
                if (pattern.Occurrences > 0)
                    row["Occurrences"] = pattern.Occurrences;
                else
                    row["Occurrences"] = DBNull.Value;
            } else {
                row["EndDate"] = pattern.PatternEndDate;
                row["Occurrences"] = DBNull.Value;
            }

            row["Interval"] = pattern.Interval;
            row["DayOfWeekMask"] = pattern.DayOfWeekMask;
            row["Instance"] = pattern.Instance;
            row["MonthOfYear"] = pattern.MonthOfYear;
            row["DayOfMonth"] = pattern.DayOfMonth;

            // A new row is added only after all its columns are filled.
            if (newRow)
                DataSource.DataSet.Tables["RecurrencePattern"].Rows.Add(row);

            Dirty = true;
        }
        /// <summary>
        /// Picks a single supervisor. In the template context it picks a project assignment, which
        /// needs a linked project, and stores SupervisorAssignmentID with a null
        /// SupervisorEmployeeID. Otherwise it picks an employee, limited to the linked project when
        /// there is one, stored as SupervisorEmployeeID with a null SupervisorAssignmentID. After a
        /// choice, only one of the two columns holds a value.
        /// </summary>
        private void buttonSupervisor_Click(object sender, EventArgs e) {
            if (this._isProjectTemplateContext) {
                using (AssignmentSelectorDialog dialog = new AssignmentSelectorDialog()) {
                    dialog.SetSingleSelect();
                    dialog.ProjectId = (int)this.listProject.Value;
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        DocumentRecord r = dialog.SelectedItem;
                        this.listSupervisor.SelectedItem = r;
                        this.Dirty = true;
                        this.DataSource["SupervisorAssignmentID"] = r.ID;
                        this.DataSource["SupervisorEmployeeID"] = DBNull.Value;
                    }
                }
            } else {
                using (EmployeeSelectorDialog dialog = new EmployeeSelectorDialog()) {
                    dialog.SetSingleSelect(); // Single selection
                    if (this.listProject.Value != System.DBNull.Value) {
                        dialog.ProjectId = (int)this.listProject.Value;
                    }
                    // A dialog closed with OK but without a selection changes nothing.
                    if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedItem != null) {
                        this.listSupervisor.Value = dialog.SelectedItem.ID;
                        this.Dirty = true;
                        this.DataSource["SupervisorAssignmentID"] = System.DBNull.Value;
                        this.DataSource["SupervisorEmployeeID"] = dialog.SelectedItem.ID;
                    }
                }
            }
        }
        #endregion

        #region Вывод формы подтверждения запроса задачи. Аля выбор подтвердить - Да | Нет | Окей - и выбор дополнительных кнопок в зависимости от выбора формы подтверждения
        /// <summary>
        /// Maps the response type to its dialog: Accepted and Tentative get their own dialog, and
        /// any other value gets the decline dialog.
        /// </summary>
        private static TaskRequestResponseDialog CreateResponseDialog(TaskRequestResponseType responseType) 
        {
            if (responseType == TaskRequestResponseType.Accepted)
                return new TaskRequestAcceptDialog();

            if (responseType == TaskRequestResponseType.Tentative)
                return new TaskRequestTentativeDialog();

            return new TaskRequestDeclineDialog();
        }

        /// <summary>
        /// Sends the user's reply to the request, rejecting None before any dialog opens. After OK,
        /// the reply is shown for changes, sent at once, or passed to SendNoResponse, as the dialog
        /// chose; the card's frame then closes. Cancel leaves the card open and sends nothing.
        /// </summary>
        private void SendResponse(TaskRequestResponseType responseType) {
            if (responseType == TaskRequestResponseType.None)
                throw new System.NotImplementedException();
            using (TaskRequestResponseDialog dialog = CreateResponseDialog(responseType)) {
                if (dialog.ShowDialog() == DialogResult.OK) { // Specify the reply mechanism
                    TaskRequestResponse response = dialog.Response;
                    // DataSource must be a Garrotro.ProjectMate.Data.TaskRequest for this cast.
                    Garrotro.ProjectMate.Data.TaskRequest taskRequest = (Garrotro.ProjectMate.Data.TaskRequest)this.DataSource;
                    // Built from the type the dialog reports rather than the type that was passed
                    // in.
                    TaskRequestChangeResponse changeResponse = new TaskRequestChangeResponse(taskRequest, dialog.ResponseType);
                    if (response == TaskRequestResponse.ChangeResponse) { // Show Schedule
                        changeResponse.Show();
                    } else {
                        if (response == TaskRequestResponse.SendImmediate) { // Send immediately if possible
                            changeResponse.SendResponse();
                        } else // Send later by using Outlook's outbox
                            changeResponse.SendNoResponse();
                    }
                    this.ParentFrame.Close();
                }
            }
            }
        #endregion

        /// <summary>
        /// When disposing, releases the designer container and its components, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout: nine column definitions and nineteen row definitions, with controls
        /// placed by key. Column 1 is fixed at 96 pixels and column 5 at 100; rowDefinition9 takes
        /// the remaining height and holds textComments across nine columns. Some values set here
        /// change later: the constructor lowers labelName's top margin from 5 to 3, and
        /// PreInitialize replaces the project class and the employee sources in the template
        /// context. The Leave handlers of both calendars are attached here as well as in
        /// WireEvents. Each control is then moved to child index 0 in turn, which fixes their
        /// z-order.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRequest));
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionDocument = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionSupervisor = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionOwner = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition14 = new Garrotro.Adf.UI.RowDefinition();
            this.rowManHour = new Garrotro.Adf.UI.RowDefinition();
            this.rowBudget = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.buttonProject = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listProject = new Garrotro.Adf.UI.DocumentReference();
            this.listAssignment = new Garrotro.Adf.UI.TextListBox();
            this.buttonAssignment = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label3 = new System.Windows.Forms.Label();
            this.numericPercentComplete = new Garrotro.Adf.UI.IntegerUpDown();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.label4 = new System.Windows.Forms.Label();
            this.comboPriorityID = new Garrotro.Adf.UI.DropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.calendarDueTime = new Garrotro.Adf.UI.Calendar();
            this.calendarStartTime = new Garrotro.Adf.UI.Calendar();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.checkReminder = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.durationReminder = new Garrotro.Adf.UI.DurationControl();
            this.labelDocument = new System.Windows.Forms.Label();
            this.documentDocumentCard = new Garrotro.Adf.UI.DocumentReference();
            this.calendarEndTime = new Garrotro.Adf.UI.Calendar();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textResolution = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.dropDownOwner = new Garrotro.Adf.UI.DropDownList();
            this.labelOwner = new System.Windows.Forms.Label();
            this.listSupervisor = new Garrotro.Adf.UI.DocumentReference();
            this.buttonSupervisor = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.separator3 = new Garrotro.Adf.UI.Separator();
            this.checkDocumentEditAccess = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.manHourLabel = new System.Windows.Forms.Label();
            this.manHourControl = new Garrotro.Adf.UI.DurationControl();
            this.BudLabel = new System.Windows.Forms.Label();
            this.ActMHLabel = new System.Windows.Forms.Label();
            this.ActBudLabel = new System.Windows.Forms.Label();
            this.budgetControl = new Garrotro.Adf.UI.NumericEditEx();
            this.actualBudgetControl = new Garrotro.Adf.UI.NumericEditEx();
            this.actualManHourControl = new Garrotro.Adf.UI.DurationControl();
            this.LabelCurrency = new System.Windows.Forms.Label();
            this.MHLabel = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.PercentBudget = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.PercentMH = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.separator4 = new Garrotro.Adf.UI.Separator();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
            resources.ApplyResources(this.labelName, "labelName");
            this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 5, 2, 2));
            this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition1");
            // 
            // textComments
            // 
            this.textComments.AllowNotes = true;
            this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textComments, 9);
            resources.ApplyResources(this.textComments, "textComments");
            this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0));
            this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
            // 
            // textFileAs
            // 
            this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 8);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listContacts
            // 
            this.gridLayoutManager1.SetAlignment(this.listContacts, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listContacts, 3);
            resources.ApplyResources(this.listContacts, "listContacts");
            this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.listCategories, 3);
            resources.ApplyResources(this.listCategories, "listCategories");
            this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
                this.columnDefinition1,
                this.columnDefinition2,
                this.columnDefinition3,
                this.columnDefinition10,
                this.columnDefinition9,
                this.columnDefinition5,
                this.columnDefinition6,
                this.columnDefinition7,
                this.columnDefinition8});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
                this.rowDefinition1,
                this.rowDefinitionDocument,
                this.rowDefinition2,
                this.rowDefinitionSupervisor,
                this.rowDefinition3,
                this.rowDefinitionOwner,
                this.rowDefinition4,
                this.rowDefinition5,
                this.rowDefinition6,
                this.rowDefinition14,
                this.rowManHour,
                this.rowBudget,
                this.rowDefinition12,
                this.rowDefinition7,
                this.rowDefinition11,
                this.rowDefinition13,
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
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            // 
            // columnDefinition10
            // 
            this.columnDefinition10.Key = "columnDefinition10";
            this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition9
            // 
            this.columnDefinition9.Key = "columnDefinition9";
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rows
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            this.rowDefinitionDocument.Key = "rowDefinitionDocument";
            this.rowDefinition2.Key = "rowDefinition2";
            this.rowDefinitionSupervisor.Key = "rowDefinitionSupervisor";
            this.rowDefinition3.Key = "rowDefinition3";
            this.rowDefinitionOwner.Key = "rowDefinitionOwner";
            this.rowDefinition4.Key = "rowDefinition4";
            this.rowDefinition5.Key = "rowDefinition5";
            this.rowDefinition6.Key = "rowDefinition6";
            this.rowDefinition14.Key = "rowDefinition14";
            this.rowManHour.Key = "rowManHour";
            this.rowBudget.Key = "rowBudget";
            this.rowDefinition12.Key = "rowDefinition12";
            this.rowDefinition7.Key = "rowDefinition7";
            this.rowDefinition11.Key = "rowDefinition11";
            this.rowDefinition13.Key = "rowDefinition13";
            this.rowDefinition8.Key = "rowDefinition8";
            this.rowDefinition9.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition9.Key = "rowDefinition9";
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // buttonProject
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonProject, "columnDefinition1");
            resources.ApplyResources(this.buttonProject, "buttonProject");
            this.buttonProject.Name = "buttonProject";
            this.gridLayoutManager1.SetRowKey(this.buttonProject, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.buttonProject, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonProject.Click += new System.EventHandler(this.buttonProject_Click);
            this.buttonProject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listProject
            // 
            this.listProject.AutoCompleteList = "OwnProjects";
            resources.ApplyResources(this.listProject, "listProject");
            this.listProject.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
            this.gridLayoutManager1.SetColumnKey(this.listProject, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listProject, 8);
            this.listProject.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listProject.DocumentClass = "Pjm5.Project";
            this.listProject.Name = "listProject";
            this.listProject.RowFilter = "[State] = 2";
            this.gridLayoutManager1.SetRowKey(this.listProject, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.listProject, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listAssignment
            // 
            this.listAssignment.AutoCompleteList = "Employee";
            resources.ApplyResources(this.listAssignment, "listAssignment");
            this.listAssignment.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
            this.gridLayoutManager1.SetColumnKey(this.listAssignment, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listAssignment, 8);
            this.listAssignment.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listAssignment.DocumentClass = "Adf.Employee";
            this.listAssignment.Name = "listAssignment";
            this.listAssignment.RowFilter = "[State]=1 AND ([Own]=1 OR [UserID] IS NOT NULL)";
            this.gridLayoutManager1.SetRowKey(this.listAssignment, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.listAssignment, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonAssignment
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonAssignment, "columnDefinition1");
            resources.ApplyResources(this.buttonAssignment, "buttonAssignment");
            this.buttonAssignment.Name = "buttonAssignment";
            this.gridLayoutManager1.SetRowKey(this.buttonAssignment, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.buttonAssignment, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonAssignment.Click += new System.EventHandler(this.buttonAssignment_Click);
            this.buttonAssignment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label3, "label3");
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
            this.label3.Name = "label3";
            this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition6");
            // 
            // numericPercentComplete
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPercentComplete, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericPercentComplete.Increment = 10;
            resources.ApplyResources(this.numericPercentComplete, "numericPercentComplete");
            this.numericPercentComplete.Name = "numericPercentComplete";
            this.numericPercentComplete.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.numericPercentComplete, "rowDefinition5");
            this.numericPercentComplete.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            // 
            // separator2
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 9);
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // label4
            // 
            this.gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.label4, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // comboPriorityID
            // 
            this.gridLayoutManager1.SetAlignment(this.comboPriorityID, System.Drawing.ContentAlignment.MiddleLeft);
            this.comboPriorityID.DisplayMember = "Name";
            resources.ApplyResources(this.comboPriorityID, "comboPriorityID");
            this.comboPriorityID.ItemSource = "Priority";
            this.comboPriorityID.Name = "comboPriorityID";
            this.gridLayoutManager1.SetRowKey(this.comboPriorityID, "rowDefinition5");
            this.comboPriorityID.SelectedIndex = -1;
            this.comboPriorityID.ShowOpenButton = false;
            this.comboPriorityID.Sort = "ID ASC";
            this.comboPriorityID.Sorted = false;
            this.comboPriorityID.ValueMember = "ID";
            // 
            // label2
            // 
            this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition5");
            // 
            // labelStart
            // 
            this.gridLayoutManager1.SetAlignment(this.labelStart, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelStart, "labelStart");
            this.gridLayoutManager1.SetColumnKey(this.labelStart, "columnDefinition1");
            this.labelStart.Name = "labelStart";
            this.gridLayoutManager1.SetRowKey(this.labelStart, "rowDefinition5");
            // 
            // calendarDueTime
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarDueTime, System.Drawing.ContentAlignment.MiddleLeft);
            this.calendarDueTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
            resources.ApplyResources(this.calendarDueTime, "calendarDueTime");
            this.calendarDueTime.Interval = 15;
            this.calendarDueTime.Name = "calendarDueTime";
            this.gridLayoutManager1.SetRowKey(this.calendarDueTime, "rowDefinition6");
            this.calendarDueTime.ShowNullButton = true;
            this.calendarDueTime.Leave += new System.EventHandler(this.calendarDueTime_ValueChanged);
            // 
            // calendarStartTime
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarStartTime, System.Drawing.ContentAlignment.MiddleLeft);
            this.calendarStartTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
            resources.ApplyResources(this.calendarStartTime, "calendarStartTime");
            this.calendarStartTime.Interval = 15;
            this.calendarStartTime.Name = "calendarStartTime";
            this.gridLayoutManager1.SetRowKey(this.calendarStartTime, "rowDefinition5");
            this.calendarStartTime.ShowNullButton = true;
            this.calendarStartTime.Leave += new System.EventHandler(this.calendarStartTime_ValueChanged);
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 9);
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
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
            // durationReminder
            // 
            this.gridLayoutManager1.SetAlignment(this.durationReminder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.durationReminder, "durationReminder");
            this.durationReminder.Name = "durationReminder";
            this.gridLayoutManager1.SetRowKey(this.durationReminder, "rowDefinition11");
            this.durationReminder.ValueListType = Garrotro.Adf.UI.ValueListType.Reminder;
            // 
            // labelDocument
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDocument, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDocument, "labelDocument");
            this.gridLayoutManager1.SetColumnKey(this.labelDocument, "columnDefinition1");
            this.labelDocument.Name = "labelDocument";
            this.gridLayoutManager1.SetRowKey(this.labelDocument, "rowDefinitionDocument");
            // 
            // documentDocumentCard
            // 
            this.gridLayoutManager1.SetAlignment(this.documentDocumentCard, System.Drawing.ContentAlignment.MiddleLeft);
            this.documentDocumentCard.AutoCompleteList = "DocumentCard";
            resources.ApplyResources(this.documentDocumentCard, "documentDocumentCard");
            this.documentDocumentCard.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
            this.documentDocumentCard.BackColor = System.Drawing.SystemColors.Window;
            this.gridLayoutManager1.SetColumnKey(this.documentDocumentCard, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.documentDocumentCard, 8);
            this.documentDocumentCard.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.documentDocumentCard.DocumentClass = "Pjm5.DocumentCard";
            this.documentDocumentCard.Name = "documentDocumentCard";
            this.documentDocumentCard.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.documentDocumentCard, "rowDefinitionDocument");
            this.gridLayoutManager1.SetStretch(this.documentDocumentCard, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // calendarEndTime
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarEndTime, System.Drawing.ContentAlignment.MiddleLeft);
            this.calendarEndTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
            resources.ApplyResources(this.calendarEndTime, "calendarEndTime");
            this.calendarEndTime.Interval = 15;
            this.calendarEndTime.Name = "calendarEndTime";
            this.gridLayoutManager1.SetRowKey(this.calendarEndTime, "rowDefinition6");
            this.calendarEndTime.ShowNullButton = true;
            // 
            // label6
            // 
            this.gridLayoutManager1.SetAlignment(this.label6, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.gridLayoutManager1.SetRowKey(this.label6, "rowDefinition6");
            // 
            // label7
            // 
            this.gridLayoutManager1.SetAlignment(this.label7, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label7, "label7");
            this.gridLayoutManager1.SetColumnKey(this.label7, "columnDefinition1");
            this.label7.Name = "label7";
            this.gridLayoutManager1.SetRowKey(this.label7, "rowDefinition12");
            // 
            // textResolution
            // 
            this.gridLayoutManager1.SetAlignment(this.textResolution, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textResolution, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textResolution, 8);
            resources.ApplyResources(this.textResolution, "textResolution");
            this.textResolution.Name = "textResolution";
            this.gridLayoutManager1.SetRowKey(this.textResolution, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.textResolution, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // dropDownOwner
            // 
            this.gridLayoutManager1.SetAlignment(this.dropDownOwner, System.Drawing.ContentAlignment.MiddleLeft);
            this.dropDownOwner.DisplayMember = "Name";
            resources.ApplyResources(this.dropDownOwner, "dropDownOwner");
            this.dropDownOwner.ItemSource = "Employee";
            this.dropDownOwner.Name = "dropDownOwner";
            this.gridLayoutManager1.SetRowKey(this.dropDownOwner, "rowDefinitionOwner");
            this.dropDownOwner.SelectedIndex = -1;
            this.dropDownOwner.ShowOpenButton = false;
            this.dropDownOwner.Sort = "Name ASC";
            this.dropDownOwner.ValueMember = "ID";
            // 
            // labelOwner
            // 
            this.gridLayoutManager1.SetAlignment(this.labelOwner, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelOwner, "labelOwner");
            this.gridLayoutManager1.SetColumnKey(this.labelOwner, "columnDefinition1");
            this.labelOwner.Name = "labelOwner";
            this.gridLayoutManager1.SetRowKey(this.labelOwner, "rowDefinitionOwner");
            // 
            // listSupervisor
            // 
            this.listSupervisor.AutoCompleteList = "Employee";
            resources.ApplyResources(this.listSupervisor, "listSupervisor");
            this.listSupervisor.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
            this.gridLayoutManager1.SetColumnKey(this.listSupervisor, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listSupervisor, 8);
            this.listSupervisor.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listSupervisor.DocumentClass = "Adf.Employee";
            this.listSupervisor.Name = "listSupervisor";
            this.listSupervisor.RowFilter = "[State]=1 AND ([Own]=1 OR [UserID] IS NOT NULL)";
            this.gridLayoutManager1.SetRowKey(this.listSupervisor, "rowDefinitionSupervisor");
            this.gridLayoutManager1.SetStretch(this.listSupervisor, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonSupervisor
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonSupervisor, "columnDefinition1");
            resources.ApplyResources(this.buttonSupervisor, "buttonSupervisor");
            this.buttonSupervisor.Name = "buttonSupervisor";
            this.gridLayoutManager1.SetRowKey(this.buttonSupervisor, "rowDefinitionSupervisor");
            this.gridLayoutManager1.SetStretch(this.buttonSupervisor, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonSupervisor.Click += new System.EventHandler(this.buttonSupervisor_Click);
            this.buttonSupervisor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // separator3
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator3, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator3, 9);
            resources.ApplyResources(this.separator3, "separator3");
            this.separator3.Name = "separator3";
            this.gridLayoutManager1.SetRowKey(this.separator3, "rowDefinition13");
            this.gridLayoutManager1.SetStretch(this.separator3, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // checkDocumentEditAccess
            // 
            this.gridLayoutManager1.SetAlignment(this.checkDocumentEditAccess, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkDocumentEditAccess, "checkDocumentEditAccess");
            this.checkDocumentEditAccess.BackColor = System.Drawing.Color.Transparent;
            this.checkDocumentEditAccess.Name = "checkDocumentEditAccess";
            this.gridLayoutManager1.SetRowKey(this.checkDocumentEditAccess, "rowDefinition11");
            // 
            // manHourLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.manHourLabel, System.Drawing.ContentAlignment.TopLeft);
            resources.ApplyResources(this.manHourLabel, "manHourLabel");
            this.gridLayoutManager1.SetColumnKey(this.manHourLabel, "columnDefinition1");
            this.manHourLabel.Name = "manHourLabel";
            this.gridLayoutManager1.SetRowKey(this.manHourLabel, "rowManHour");
            // 
            // manHourControl
            // 
            this.gridLayoutManager1.SetAlignment(this.manHourControl, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.manHourControl, "manHourControl");
            this.manHourControl.Name = "manHourControl";
            this.gridLayoutManager1.SetRowKey(this.manHourControl, "rowManHour");
            // 
            // BudLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.BudLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.BudLabel, "BudLabel");
            this.gridLayoutManager1.SetColumnKey(this.BudLabel, "columnDefinition1");
            this.BudLabel.Name = "BudLabel";
            this.gridLayoutManager1.SetRowKey(this.BudLabel, "rowBudget");
            // 
            // ActMHLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.ActMHLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.ActMHLabel, "ActMHLabel");
            this.ActMHLabel.Name = "ActMHLabel";
            this.gridLayoutManager1.SetRowKey(this.ActMHLabel, "rowManHour");
            // 
            // ActBudLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.ActBudLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.ActBudLabel, "ActBudLabel");
            this.ActBudLabel.Name = "ActBudLabel";
            this.gridLayoutManager1.SetRowKey(this.ActBudLabel, "rowBudget");
            // 
            // budgetControl
            // 
            this.budgetControl.IsNull = true;
            resources.ApplyResources(this.budgetControl, "budgetControl");
            this.budgetControl.Name = "budgetControl";
            this.budgetControl.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.gridLayoutManager1.SetRowKey(this.budgetControl, "rowBudget");
            // 
            // actualBudgetControl
            // 
            this.actualBudgetControl.IsNull = true;
            resources.ApplyResources(this.actualBudgetControl, "actualBudgetControl");
            this.actualBudgetControl.Name = "actualBudgetControl";
            this.actualBudgetControl.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.actualBudgetControl.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.actualBudgetControl, "rowBudget");
            // 
            // actualManHourControl
            // 
            this.gridLayoutManager1.SetAlignment(this.actualManHourControl, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.actualManHourControl, "actualManHourControl");
            this.actualManHourControl.Name = "actualManHourControl";
            this.gridLayoutManager1.SetRowKey(this.actualManHourControl, "rowDefinition9");
            // 
            // LabelCurrency
            // 
            this.gridLayoutManager1.SetAlignment(this.LabelCurrency, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.LabelCurrency, "LabelCurrency");
            this.LabelCurrency.Name = "LabelCurrency";
            this.gridLayoutManager1.SetRowKey(this.LabelCurrency, "rowBudget");
            // 
            // MHLabel
            // 
            resources.ApplyResources(this.MHLabel, "MHLabel");
            this.MHLabel.Name = "MHLabel";
            this.MHLabel.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.MHLabel, "rowManHour");
            // 
            // PercentBudget
            // 
            this.gridLayoutManager1.SetAlignment(this.PercentBudget, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.PercentBudget, "PercentBudget");
            this.PercentBudget.Name = "PercentBudget";
            this.PercentBudget.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.PercentBudget, "rowBudget");
            // 
            // PercentMH
            // 
            this.gridLayoutManager1.SetAlignment(this.PercentMH, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.PercentMH, "PercentMH");
            this.PercentMH.Name = "PercentMH";
            this.PercentMH.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.PercentMH, "rowManHour");
            // 
            // separator4
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator4, 9);
            resources.ApplyResources(this.separator4, "separator4");
            this.separator4.Name = "separator4";
            this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition14");
            this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // TaskRequest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.PercentBudget);
            this.Controls.Add(this.PercentMH);
            this.Controls.Add(this.MHLabel);
            this.Controls.Add(this.LabelCurrency);
            this.Controls.Add(this.actualManHourControl);
            this.Controls.Add(this.actualBudgetControl);
            this.Controls.Add(this.budgetControl);
            this.Controls.Add(this.ActBudLabel);
            this.Controls.Add(this.ActMHLabel);
            this.Controls.Add(this.BudLabel);
            this.Controls.Add(this.manHourControl);
            this.Controls.Add(this.manHourLabel);
            this.Controls.Add(this.checkDocumentEditAccess);
            this.Controls.Add(this.separator3);
            this.Controls.Add(this.listSupervisor);
            this.Controls.Add(this.buttonSupervisor);
            this.Controls.Add(this.dropDownOwner);
            this.Controls.Add(this.labelOwner);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textResolution);
            this.Controls.Add(this.calendarEndTime);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelDocument);
            this.Controls.Add(this.documentDocumentCard);
            this.Controls.Add(this.durationReminder);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.calendarStartTime);
            this.Controls.Add(this.calendarDueTime);
            this.Controls.Add(this.listAssignment);
            this.Controls.Add(this.buttonAssignment);
            this.Controls.Add(this.numericPercentComplete);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboPriorityID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.listProject);
            this.Controls.Add(this.buttonProject);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkReminder);
            this.Name = "TaskRequest";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.checkReminder, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.buttonProject, 0);
            this.Controls.SetChildIndex(this.listProject, 0);
            this.Controls.SetChildIndex(this.labelStart, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comboPriorityID, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.separator2, 0);
            this.Controls.SetChildIndex(this.numericPercentComplete, 0);
            this.Controls.SetChildIndex(this.buttonAssignment, 0);
            this.Controls.SetChildIndex(this.listAssignment, 0);
            this.Controls.SetChildIndex(this.calendarDueTime, 0);
            this.Controls.SetChildIndex(this.calendarStartTime, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.durationReminder, 0);
            this.Controls.SetChildIndex(this.documentDocumentCard, 0);
            this.Controls.SetChildIndex(this.labelDocument, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.calendarEndTime, 0);
            this.Controls.SetChildIndex(this.textResolution, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.labelOwner, 0);
            this.Controls.SetChildIndex(this.dropDownOwner, 0);
            this.Controls.SetChildIndex(this.buttonSupervisor, 0);
            this.Controls.SetChildIndex(this.listSupervisor, 0);
            this.Controls.SetChildIndex(this.separator3, 0);
            this.Controls.SetChildIndex(this.checkDocumentEditAccess, 0);
            this.Controls.SetChildIndex(this.manHourLabel, 0);
            this.Controls.SetChildIndex(this.manHourControl, 0);
            this.Controls.SetChildIndex(this.BudLabel, 0);
            this.Controls.SetChildIndex(this.ActMHLabel, 0);
            this.Controls.SetChildIndex(this.ActBudLabel, 0);
            this.Controls.SetChildIndex(this.budgetControl, 0);
            this.Controls.SetChildIndex(this.actualBudgetControl, 0);
            this.Controls.SetChildIndex(this.actualManHourControl, 0);
            this.Controls.SetChildIndex(this.LabelCurrency, 0);
            this.Controls.SetChildIndex(this.MHLabel, 0);
            this.Controls.SetChildIndex(this.PercentMH, 0);
            this.Controls.SetChildIndex(this.PercentBudget, 0);
            this.Controls.SetChildIndex(this.separator4, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
