/*
 * Builds and runs the editing form for an issue record on top of a numbered document base. The
 * constructor lays out the controls on a grid and limits assignees to the own company.
 * PreInitialize fills a default project for new records and loads that project's custom field
 * lists. PostInitialize then sets reminder defaults, budget and man-hour percentages and the
 * visibility of the time and expense commands. A project change clears the assignee, stores the
 * project as the default and reloads the lists, while the validation, save and UI-update hooks
 * keep the reminder, the assignment and the work values consistent.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Garrotro.Adf.UI;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.StyledControls;

using Garrotro.ProjectMate.Data;

using Adf = Garrotro.Adf;

using StringList = System.Collections.Generic.List<string>;
using BasicControl = Garrotro.Adf.UI.BasicControl;

using Garrotro.ProjectMate.Notification.Reminder;
using Garrotro.ProjectMate.Notification;
using Garrotro.ProjectMate.Folder;

#endregion

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for Issue.
	/// </summary>
	public class Issue : NumberedDocumentControl
	{
		#region Fields
		/// <summary>
		/// Set from the session in PreInitialize and read in PostInitialize to show or hide the
		/// time entry and expense commands.
		/// </summary>
		protected bool _advancedForm;
		/// <summary>
		/// Employee reference. The constructor adds a filter for active employees of the own
		/// company on top of the designer row filter.
		/// </summary>
		private DocumentReferenceFiltered listAssignment;
        /// <summary>
        /// Its value drives whether the assignment can be edited, which custom field lists are
        /// shown, and the default project for the next new issue.
        /// </summary>
        private DocumentReference listProject;
        private BasicControl.ButtonEx buttonProject;
        private DropDownList comboPriority;
        private Label label2;
        private DropDownList comboSeverity;
        private Label label1;
        private BasicControl.ButtonEx buttonAssignment;
        private Separator separator1;
        private Label labelUDF1;
        private UDFComboBox comboUDF1;
        private UDFComboBox comboUDF2;
        private Label labelUDF2;
        private AutoComplete autoComplete1;
        private AutoCompleteStorage autoCompleteStorage1;
        /// <summary>
        /// DBNull here means no due time, and that is the condition that disables the reminder
        /// check.
        /// </summary>
        protected Adf.UI.Calendar calendarDueTime;
        /// <summary>
        /// Places controls by string row and column keys. Each key must match a Key set on a
        /// RowDefinition or ColumnDefinition, not the field name.
        /// </summary>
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
        /// <summary>
        /// Reminder interval. OnUpdateUI enables it only while the reminder check is enabled and
        /// checked.
        /// </summary>
        protected DurationControl durationReminder;
        private BasicControl.CheckBoxEx checkReminder;
        /// <summary>
        /// Planned work. It is the divisor for the man-hour percentage, and OnSaving checks that it
        /// is valid.
        /// </summary>
        private DurationControl manHourControl;
        /// <summary>
        /// This row's Key is "rowManHour", and the man-hour controls find the row by that string.
        /// </summary>
        private RowDefinition rowMaHour;
        /// <summary>
        /// Actual work, made read-only in the constructor. It is the dividend for the man-hour
        /// percentage.
        /// </summary>
        private DurationControl actualManHourControl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private RowDefinition rowBudget;
        /// <summary>
        /// Actual amount, read-only and nullable. It is divided by budgetControl for PercentBudget.
        /// </summary>
        private NumericEditEx actualBudgetControl;
        private NumericEditEx budgetControl;
        private ColumnDefinition columnDefinition8;
        private ColumnDefinition columnDefinition9;
        private Label LabelCurrency;
        private Label BudLabel;
        private Label ActBudLabel;
        /// <summary>
        /// Read-only text box that shows the text of actualManHourControl, set in PostInitialize.
        /// </summary>
        private BasicControl.TextBoxEx MHLabel;
        private BasicControl.TextBoxEx PercentBudget;
        private BasicControl.TextBoxEx PercentMH;
        private Separator separator2;
        /// <summary>
        /// Row that holds separator2, between the due-time row and the man-hour row.
        /// </summary>
        private RowDefinition rowDefinition11;
        private ColumnDefinition columnDefinition10;
        private ColumnDefinition columnDefinition11;
        /// <summary>
        /// Owns the components created with it, such as the layout manager and the auto-complete
        /// storage, and Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        # region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of <see cref="Issue"/> class.
        /// </summary>
        public Issue()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // DPI of the screen device context, read once to decide the extra margins below.
            float dpiX;
            // The Graphics object for the desktop window (handle zero) is disposed right after the
            // DPI is read.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
            }
            // At 120 DPI these controls get extra vertical margin. Other DPI values keep the
            // margins set in the designer.
            if (dpiX == 120)
            {
                gridLayoutManager1.SetMargin(buttonCategories, new Thickness(2, 4, 2, 4));
                gridLayoutManager1.SetMargin(buttonContacts, new Thickness(2, 4, 2, 4));
                gridLayoutManager1.SetMargin(listCategories, new Thickness(2, 4, 2, 4));
                gridLayoutManager1.SetMargin(listContacts, new Thickness(2, 4, 2, 4));
            }
            // Overrides the top margin of 5 set in InitializeComponent.
            gridLayoutManager1.SetMargin(labelName, new Thickness(2, 3, 2, 2));

			// The lookup and the filter are guarded so that a failure never stops construction.
			try
			{
                this.actualManHourControl.ReadOnly = true;
                // Limits assignees to active employees of the own company. If the lookup fails,
                // the error is shown, the form is still built, and no additional filter is set.
                int ownCompanyId = Convert.ToInt32(App.ComboDataSources.LookUp("Company", "ID",  "[Own] = 1"));
                // Example: if the lookup returns 3, the filter becomes "[CompanyID] = 3 AND
                // [State] = 1".
                listAssignment.AdditionalFilter =  string.Format("[CompanyID] = {0} AND [State] = 1", ownCompanyId);
			}
			catch (Exception ex)
			{
				// Only the message text is shown here, whereas most other handlers pass the
				// exception itself.
				App.ShowError(ex.Message);
			}
		}

        /// <summary>
        /// Subscribed in WireEvents and removed in UnwireEvents, so it only reacts while events are
        /// wired.
        /// </summary>
        private void calendarDueTime_ValueChanged(object sender, EventArgs e)
        {
            // The reminder can be switched on only while a due time is set.
            EnableReminder(calendarDueTime.Value != DBNull.Value);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true. On the finalizer path
            // only the base class runs.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            // The base dispose runs in both paths and after the components are released.
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Issue));
            this.listAssignment = new DocumentReferenceFiltered();
            this.buttonAssignment = new BasicControl.ButtonEx();
            this.listProject = new DocumentReference();
            this.buttonProject = new BasicControl.ButtonEx();
            this.comboPriority = new DropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.comboSeverity = new DropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.separator1 = new Separator();
            this.labelUDF1 = new System.Windows.Forms.Label();
            this.labelUDF2 = new System.Windows.Forms.Label();
            this.autoComplete1 = new AutoComplete();
            this.autoCompleteStorage1 = new AutoCompleteStorage(this.components);
            this.calendarDueTime = new Adf.UI.Calendar();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowMaHour = new Garrotro.Adf.UI.RowDefinition();
            this.rowBudget = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.durationReminder = new Garrotro.Adf.UI.DurationControl();
            this.checkReminder = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.manHourControl = new Garrotro.Adf.UI.DurationControl();
            this.actualManHourControl = new Garrotro.Adf.UI.DurationControl();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.budgetControl = new Garrotro.Adf.UI.NumericEditEx();
            this.actualBudgetControl = new Garrotro.Adf.UI.NumericEditEx();
            this.LabelCurrency = new System.Windows.Forms.Label();
            this.BudLabel = new System.Windows.Forms.Label();
            this.ActBudLabel = new System.Windows.Forms.Label();
            this.MHLabel = new BasicControl.TextBoxEx();
            this.PercentBudget = new BasicControl.TextBoxEx();
            this.PercentMH = new BasicControl.TextBoxEx();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.comboUDF2 = new UDFComboBox();
            this.comboUDF1 = new UDFComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDate
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelDate, "columnDefinition1");
            resources.ApplyResources(this.labelDate, "labelDate");
            this.gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition7");
            // 
            // calendarDate
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.calendarDate, "columnDefinition3");
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Silver;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.gridLayoutManager1.SetRowKey(this.calendarDate, "rowDefinition7");
            this.calendarDate.ShowNullButton = true;
            // 
            // labelNumber
            // 
            this.gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelNumber, "columnDefinition1");
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.gridLayoutManager1.SetRowKey(this.labelNumber, "rowDefinition1");
            // 
            // textNumber
            // 
            this.gridLayoutManager1.SetAlignment(this.textNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textNumber, "columnDefinition3");
            resources.ApplyResources(this.textNumber, "textNumber");
            this.textNumber.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.textNumber, Garrotro.Adf.UI.Stretch.Horizontal);
            this.textNumber.TabStop = false;
            // 
            // labelName
            // 
            this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
            resources.ApplyResources(this.labelName, "labelName");
            this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 5, 2, 2));
            this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition4");
            // 
            // textComments
            //
            this.textComments.AllowNotes = true;
            this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textComments, 11);
            resources.ApplyResources(this.textComments, "textComments");
            this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 3, 0, 0));
            this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
            // 
            // textFileAs
            // 
            this.textFileAs.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textFileAs.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 9);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listContacts, 4);
            resources.ApplyResources(this.listContacts, "listContacts");
            this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition8");
            this.gridLayoutManager1.SetColumnSpan(this.listCategories, 3);
            resources.ApplyResources(this.listCategories, "listCategories");
            this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            this.listCategories.TextChanged += new System.EventHandler(this.listCategories_TextChanged);
            // 
            // buttonCategories
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonCategories, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
            this.gridLayoutManager1.SetColumnSpan(this.buttonCategories, 2);
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition10");
            // 
            // buttonContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listAssignment
            // 
            this.listAssignment.AdditionalFilter = null;
            this.listAssignment.AdditionalFilterLite = null;
            ((DocumentReference)(this.listAssignment)).AutoCompleteList = "Employee";
            resources.ApplyResources(this.listAssignment, "listAssignment");
            this.listAssignment.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Office2003;
            this.gridLayoutManager1.SetColumnKey(this.listAssignment, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.listAssignment, 9);
            ((DocumentReference)(this.listAssignment)).DefaultForeColor = System.Drawing.SystemColors.WindowText;
            ((DocumentReference)(this.listAssignment)).DocumentClass = "Adf.Employee";
            this.listAssignment.Name = "listAssignment";
            this.listAssignment.OnlyAdditionalFilters = false;
            ((DocumentReference)(this.listAssignment)).RowFilter = "[State]=1 AND ([Own]=1 OR [UserID] IS NOT NULL)";
            this.gridLayoutManager1.SetRowKey(this.listAssignment, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.listAssignment, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonAssignment
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonAssignment, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.buttonAssignment, 2);
            resources.ApplyResources(this.buttonAssignment, "buttonAssignment");
            this.buttonAssignment.Name = "buttonAssignment";
            this.gridLayoutManager1.SetRowKey(this.buttonAssignment, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.buttonAssignment, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonAssignment.Click += new System.EventHandler(this.buttonAssignment_Click);
            this.buttonAssignment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listProject
            // 
            ((DocumentReference)(this.listProject)).AutoCompleteList = "OwnProjects";
            resources.ApplyResources(this.listProject, "listProject");
            this.listProject.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Office2003;
            this.gridLayoutManager1.SetColumnKey(this.listProject, "columnDefinition3");
            this.gridLayoutManager1.SetColumnSpan(this.listProject, 9);
            ((DocumentReference)(this.listProject)).DefaultForeColor = System.Drawing.SystemColors.WindowText;
            ((DocumentReference)(this.listProject)).DocumentClass = "Pjm5.Project";
            this.listProject.Name = "listProject";
            ((DocumentReference)(this.listProject)).RowFilter = "[State] = 2";
            this.gridLayoutManager1.SetRowKey(this.listProject, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.listProject, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonProject
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonProject, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.buttonProject, 2);
            resources.ApplyResources(this.buttonProject, "buttonProject");
            this.buttonProject.Name = "buttonProject";
            this.gridLayoutManager1.SetRowKey(this.buttonProject, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.buttonProject, Garrotro.Adf.UI.Stretch.Horizontal);
            this.buttonProject.Click += new System.EventHandler(this.buttonProject_Click);
            this.buttonProject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboPriority
            // 
            this.gridLayoutManager1.SetAlignment(this.comboPriority, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboPriority, "columnDefinition3");
            this.comboPriority.DisplayMember = "Name";
            resources.ApplyResources(this.comboPriority, "comboPriority");
            this.comboPriority.ItemSource = "Priority";
            this.comboPriority.Name = "comboPriority";
            this.gridLayoutManager1.SetRowKey(this.comboPriority, "rowDefinition6");
            this.comboPriority.ShowOpenButton = false;
            this.comboPriority.Sort = "ID ASC";
            this.comboPriority.Sorted = false;
            this.gridLayoutManager1.SetStretch(this.comboPriority, Garrotro.Adf.UI.Stretch.Horizontal);
            this.comboPriority.ValueMember = "ID";
            // 
            // label2
            // 
            this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition6");
            // 
            // comboSeverity
            // 
            this.gridLayoutManager1.SetAlignment(this.comboSeverity, System.Drawing.ContentAlignment.MiddleLeft);
            this.comboSeverity.DisplayMember = "Name";
            resources.ApplyResources(this.comboSeverity, "comboSeverity");
            this.comboSeverity.ItemSource = "Severity";
            this.comboSeverity.Name = "comboSeverity";
            this.gridLayoutManager1.SetRowKey(this.comboSeverity, "rowDefinition6");
            this.comboSeverity.ShowOpenButton = false;
            this.comboSeverity.Sort = "ID ASC";
            this.comboSeverity.Sorted = false;
            this.comboSeverity.ValueMember = "ID";
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.label1, 3);
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition6");
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 11);
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition5");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelUDF1

            this.gridLayoutManager1.SetAlignment(this.labelUDF1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelUDF1, "labelUDF1");
            this.gridLayoutManager1.SetColumnKey(this.labelUDF1, "columnDefinition1");
            this.labelUDF1.Name = "labelUDF1";
            this.gridLayoutManager1.SetRowKey(this.labelUDF1, "rowDefinition8");
            // 
            // labelUDF2
            // 
            this.gridLayoutManager1.SetAlignment(this.labelUDF2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelUDF2, "labelUDF2");
            this.gridLayoutManager1.SetColumnKey(this.labelUDF2, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.labelUDF2, 3);
            this.labelUDF2.Name = "labelUDF2";
            this.gridLayoutManager1.SetRowKey(this.labelUDF2, "rowDefinition8");
            // 
            // autoComplete1
            // 
            this.autoComplete1.Storage = this.autoCompleteStorage1;
            // 
            // calendarDueTime
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarDueTime, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.calendarDueTime, "columnDefinition3");
            this.calendarDueTime.DefaultTime = System.TimeSpan.Parse("12:00:00");
            resources.ApplyResources(this.calendarDueTime, "calendarDueTime");
            this.calendarDueTime.Interval = 15;
            this.calendarDueTime.Name = "calendarDueTime";
            this.gridLayoutManager1.SetRowKey(this.calendarDueTime, "rowDefinition7");
            this.calendarDueTime.ShowNullButton = true;
            this.gridLayoutManager1.SetStretch(this.calendarDueTime, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition10,
            this.columnDefinition4,
            this.columnDefinition11,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition8,
            this.columnDefinition9,
            this.columnDefinition7});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition11,
            this.rowMaHour,
            this.rowBudget,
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
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(180, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition10
            // 
            this.columnDefinition10.Key = "columnDefinition10";
            this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition11
            // 
            this.columnDefinition11.Key = "columnDefinition11";
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(45, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(54, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(126, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition9
            // 
            this.columnDefinition9.Key = "columnDefinition9";
            this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(62, Garrotro.Adf.UI.GridUnitType.Pixel);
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
            // rowMaHour
            // 
            this.rowMaHour.Key = "rowManHour";
            // 
            // rowBudget
            // 
            this.rowBudget.Key = "rowBudget";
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
            // durationReminder
            // 
            this.gridLayoutManager1.SetAlignment(this.durationReminder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.durationReminder, "durationReminder");
            this.durationReminder.Name = "durationReminder";
            this.gridLayoutManager1.SetRowKey(this.durationReminder, "rowDefinition7");
            this.durationReminder.ValueListType = Garrotro.Adf.UI.ValueListType.UnitsWithOutSingleDay;
            // 
            // checkReminder
            // 
            this.gridLayoutManager1.SetAlignment(this.checkReminder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkReminder, "checkReminder");
            this.checkReminder.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkReminder, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.checkReminder, 3);
            this.checkReminder.Name = "checkReminder";
            this.gridLayoutManager1.SetRowKey(this.checkReminder, "rowDefinition7");
            // 
            // manHourControl
            // 
            this.gridLayoutManager1.SetAlignment(this.manHourControl, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.manHourControl, "columnDefinition3");
            resources.ApplyResources(this.manHourControl, "manHourControl");
            this.manHourControl.Name = "manHourControl";
            this.gridLayoutManager1.SetRowKey(this.manHourControl, "rowManHour");
            this.gridLayoutManager1.SetStretch(this.manHourControl, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // actualManHourControl
            // 
            this.gridLayoutManager1.SetAlignment(this.actualManHourControl, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.actualManHourControl, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.actualManHourControl, 3);
            resources.ApplyResources(this.actualManHourControl, "actualManHourControl");
            this.actualManHourControl.Name = "actualManHourControl";
            this.gridLayoutManager1.SetRowKey(this.actualManHourControl, "rowManHour");
            // 
            // label3
            // 
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.TopLeft);
            resources.ApplyResources(this.label3, "label3");
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
            this.label3.Name = "label3";
            this.gridLayoutManager1.SetRowKey(this.label3, "rowManHour");
            // 
            // label4
            // 
            this.gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label4, "label4");
            this.gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.label4, 3);
            this.label4.Name = "label4";
            this.gridLayoutManager1.SetRowKey(this.label4, "rowManHour");
            // 
            // budgetControl
            // 
            this.budgetControl.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.budgetControl, "columnDefinition3");
            resources.ApplyResources(this.budgetControl, "budgetControl");
            this.budgetControl.IsNull = true;
            this.budgetControl.Name = "budgetControl";
            this.budgetControl.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.IsNull;
            this.gridLayoutManager1.SetRowKey(this.budgetControl, "rowBudget");
            this.gridLayoutManager1.SetStretch(this.budgetControl, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // actualBudgetControl
            // 
            this.actualBudgetControl.AllowNegative = true;
            resources.ApplyResources(this.actualBudgetControl, "actualBudgetControl");
            this.actualBudgetControl.IsNull = true;
            this.actualBudgetControl.Name = "actualBudgetControl";
            this.actualBudgetControl.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.IsNull;
            this.actualBudgetControl.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.actualBudgetControl, "rowBudget");
            // 
            // LabelCurrency
            // 
            this.gridLayoutManager1.SetAlignment(this.LabelCurrency, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.LabelCurrency, "LabelCurrency");
            this.LabelCurrency.Name = "LabelCurrency";
            this.gridLayoutManager1.SetRowKey(this.LabelCurrency, "rowBudget");
            // 
            // BudLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.BudLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.BudLabel, "BudLabel");
            this.gridLayoutManager1.SetColumnKey(this.BudLabel, "columnDefinition1");
            this.BudLabel.Name = "BudLabel";
            this.gridLayoutManager1.SetRowKey(this.BudLabel, "rowBudget");
            // 
            // ActBudLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.ActBudLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.ActBudLabel, "ActBudLabel");
            this.gridLayoutManager1.SetColumnKey(this.ActBudLabel, "columnDefinition4");
            this.gridLayoutManager1.SetColumnSpan(this.ActBudLabel, 3);
            this.ActBudLabel.Name = "ActBudLabel";
            this.gridLayoutManager1.SetRowKey(this.ActBudLabel, "rowBudget");
            // 
            // MHLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.MHLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.MHLabel, "MHLabel");
            this.MHLabel.MinimumSize = new System.Drawing.Size(0, 21);
            this.MHLabel.Name = "MHLabel";
            this.MHLabel.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.MHLabel, "rowManHour");
            // 
            // PercentBudget
            // 
            this.gridLayoutManager1.SetAlignment(this.PercentBudget, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.PercentBudget, "PercentBudget");
            this.gridLayoutManager1.SetMargin(this.PercentBudget, new Garrotro.Adf.UI.Thickness(2, 2, 18, 2));
            this.PercentBudget.MinimumSize = new System.Drawing.Size(0, 21);
            this.PercentBudget.Name = "PercentBudget";
            this.PercentBudget.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.PercentBudget, "rowBudget");
            // 
            // PercentMH
            // 
            this.gridLayoutManager1.SetAlignment(this.PercentMH, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.PercentMH, "PercentMH");
            this.gridLayoutManager1.SetMargin(this.PercentMH, new Garrotro.Adf.UI.Thickness(2, 2, 18, 2));
            this.PercentMH.MinimumSize = new System.Drawing.Size(0, 21);
            this.PercentMH.Name = "PercentMH";
            this.PercentMH.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.PercentMH, "rowManHour");
            // 
            // separator2
            // 
            resources.ApplyResources(this.separator2, "separator2");
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 11);
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // comboUDF2
            // 
            this.gridLayoutManager1.SetAlignment(this.comboUDF2, System.Drawing.ContentAlignment.MiddleLeft);
            this.comboUDF2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboUDF2.DropDownWidth = 176;
            resources.ApplyResources(this.comboUDF2, "comboUDF2");
            this.comboUDF2.Name = "comboUDF2";
            this.gridLayoutManager1.SetRowKey(this.comboUDF2, "rowDefinition8");
            // 
            // comboUDF1
            // 
            this.gridLayoutManager1.SetAlignment(this.comboUDF1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboUDF1, "columnDefinition3");
            this.comboUDF1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboUDF1.DropDownWidth = 176;
            resources.ApplyResources(this.comboUDF1, "comboUDF1");
            this.comboUDF1.Name = "comboUDF1";
            this.gridLayoutManager1.SetRowKey(this.comboUDF1, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.comboUDF1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // Issue
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.PercentBudget);
            this.Controls.Add(this.PercentMH);
            this.Controls.Add(this.MHLabel);
            this.Controls.Add(this.ActBudLabel);
            this.Controls.Add(this.BudLabel);
            this.Controls.Add(this.LabelCurrency);
            this.Controls.Add(this.actualBudgetControl);
            this.Controls.Add(this.budgetControl);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.actualManHourControl);
            this.Controls.Add(this.manHourControl);
            this.Controls.Add(this.durationReminder);
            this.Controls.Add(this.checkReminder);
            this.Controls.Add(this.calendarDueTime);
            this.Controls.Add(this.comboUDF2);
            this.Controls.Add(this.labelUDF2);
            this.Controls.Add(this.comboUDF1);
            this.Controls.Add(this.labelUDF1);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.comboSeverity);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboPriority);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listAssignment);
            this.Controls.Add(this.buttonAssignment);
            this.Controls.Add(this.listProject);
            this.Controls.Add(this.buttonProject);
            resources.ApplyResources(this, "$this");
            this.Name = "Issue";
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.textNumber, 0);
            this.Controls.SetChildIndex(this.buttonProject, 0);
            this.Controls.SetChildIndex(this.listProject, 0);
            this.Controls.SetChildIndex(this.buttonAssignment, 0);
            this.Controls.SetChildIndex(this.listAssignment, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comboPriority, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comboSeverity, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.labelUDF1, 0);
            this.Controls.SetChildIndex(this.comboUDF1, 0);
            this.Controls.SetChildIndex(this.labelUDF2, 0);
            this.Controls.SetChildIndex(this.comboUDF2, 0);
            this.Controls.SetChildIndex(this.calendarDueTime, 0);
            this.Controls.SetChildIndex(this.checkReminder, 0);
            this.Controls.SetChildIndex(this.durationReminder, 0);
            this.Controls.SetChildIndex(this.manHourControl, 0);
            this.Controls.SetChildIndex(this.actualManHourControl, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.budgetControl, 0);
            this.Controls.SetChildIndex(this.actualBudgetControl, 0);
            this.Controls.SetChildIndex(this.LabelCurrency, 0);
            this.Controls.SetChildIndex(this.BudLabel, 0);
            this.Controls.SetChildIndex(this.ActBudLabel, 0);
            this.Controls.SetChildIndex(this.MHLabel, 0);
            this.Controls.SetChildIndex(this.PercentMH, 0);
            this.Controls.SetChildIndex(this.PercentBudget, 0);
            this.Controls.SetChildIndex(this.separator2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

		#endregion

		#region Methods

        /// <summary>
        /// Adds one command to the form's actions. OnCommandExecuted handles it, and OnUpdateUI
        /// enables it only in the Selected state.
        /// </summary>
        protected override System.Collections.ICollection GetActions()
        {
            return new Command[] { 
                Command.CreateInstance("CreateTimerAndStart") 
            };
        }

        /// <summary>
        /// Runs before the base PreInitialize, so the default project and the custom field lists
        /// are in place before the base class continues.
        /// </summary>
        protected override void PreInitialize()
        {
            // Cached here because PostInitialize uses it to show or hide the time entry and
            // expense commands.
            _advancedForm = App.Session.AdvancedTimeExpenseform.Value;

            // Defaults apply only to records being inserted. Existing records keep their stored
            // project.
            if (this.DataSource.State == DataState.Insert)
            {
                // A project that is already set on the new record is never overwritten by a saved
                // default.
                if (this.DataSource["ProjectID"] == DBNull.Value)
                {
                    // The default saved for IssueExtension is tried first. The form's own type is
                    // used when that default is DBNull or a non-positive id.
                    object defaultProject = ProjectMate.Data.Settings.GetDefaultProject(typeof(IssueExtension));
                    // The && binds tighter than the ||, and the type test comes before the cast,
                    // so a non-int value never reaches the cast. Example: a stored 0 falls through
                    // to the form type's default.
                    if (defaultProject == DBNull.Value || defaultProject is int && (int)defaultProject <= 0)
                    {
                        defaultProject = ProjectMate.Data.Settings.GetDefaultProject(this.GetType());
                    }

                    // If the fallback is also DBNull, ProjectID stays empty and the lists below
                    // are built for no project.
                    if (defaultProject != DBNull.Value)
                    {
                        this.DataSource["ProjectID"] = defaultProject;
                    }
                }

                // New issues open with the focus in the file-as text box.
                this.ActiveControl = textFileAs;
            }

            // Must run after the default project is written into ProjectID above. Otherwise a new
            // issue would build its custom field lists for an empty project.
            this.InitializeUDFLists(DataSource["ProjectID"]);

            // The base class runs last, after this form's data changes.
            base.PreInitialize();
        }

        /// <summary>
        /// The base runs first, so the data source values are loaded before the controls are
        /// adjusted below.
        /// </summary>
        protected override void PostInitialize()
        {
            base.PostInitialize();

            if (this.DataSource.State == DataState.Insert)
            {
                // New issues start with no due time. The reminder check then stays disabled until
                // a date is picked, and the reminder defaults loaded next only matter once one is.
                calendarDueTime.Value = DBNull.Value;
                // Reminder defaults are loaded only for new records. Existing issues keep their
                // stored reminder.
                this.InitReminderSetting();
            }
            // Recomputes the percentages and sets the budget visibility from the values now in the
            // controls.
            this.ShowBudgetAndManHour();
            this.MHLabel.Text = actualManHourControl.ToString();

            // Keeps the reminder check in step with the due time as loaded, including records that
            // skip the insert branch above.
            this.EnableReminder(this.calendarDueTime.Value != DBNull.Value);

            // Either command may be absent from the frame, so both are null-checked.
            Command commandTimeEntry = ParentFrame.CommandManager.Commands["Pjm5.CreateTimeEntry"];
            // Both commands are looked up in the parent frame by string ID.
            Command commandExpense = ParentFrame.CommandManager.Commands["Pjm5.CreateExpense"];

            // Both commands follow the flag cached in PreInitialize, not the parameter read in
            // ShowBudgetAndManHour.
            if (commandTimeEntry != null)
                commandTimeEntry.Visible = _advancedForm;

            if (commandExpense != null)
                commandExpense.Visible = _advancedForm;
        }

        /// <summary>
        /// Reads its own session parameter, separate from _advancedForm, to decide the budget
        /// visibility.
        /// </summary>
        private void ShowBudgetAndManHour()
        {
            // The cast throws if the parameter is not a bool.
            bool advancedForm = (bool)App.Session.GetParameterValue("Pjm5", "AdvancedTimeExpensesForm", false);
            // A DBNull flag counts as false. Any other value must be a bool, or the cast throws.
            bool hasFinanceAccess = DataSource["HasFinanceAccess"] != DBNull.Value
                ? (bool)DataSource["HasFinanceAccess"]
                : false;

            // A zero plan centres the NA text. Other values are right-aligned (Far) like a number.
            if (Convert.ToDecimal(manHourControl.Value) == 0m)
                PercentMH.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            else
                PercentMH.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            // The same alignment rule, applied to the money percentage.
            if (Convert.ToDouble(budgetControl.Value) == 0d)
                PercentBudget.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            else
                PercentBudget.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            // A zero plan shows the NA resource centred instead of dividing by zero. Example: 30
            // actual hours against 40 planned gives 0.75, shown through the "P" format as a
            // percentage such as 75.00 %.
            PercentMH.Text = Convert.ToDecimal(manHourControl.Value) == 0m
                ? ProjectMate.UI.Properties.Resources.NA
                : (Convert.ToDecimal(actualManHourControl.Value) / Convert.ToDecimal(manHourControl.Value)).ToString("P");

            // Same rule for money: a zero budget shows NA. An actual of 1200 against a budget of
            // 1000 gives 1.2, shown as 120.00 %.
            PercentBudget.Text = Convert.ToDouble(budgetControl.Value) == 0d
                ? ProjectMate.UI.Properties.Resources.NA
                : (Convert.ToDouble(actualBudgetControl.Value) / Convert.ToDouble(budgetControl.Value)).ToString("P");

            // Budget fields appear only when the session parameter is set and the record grants
            // finance access. A missing HasFinanceAccess value counts as no access.
            if (advancedForm && hasFinanceAccess)
            {
                // The currency label takes the record's CurrencyCode as text. It is only set when
                // the budget fields are shown.
                LabelCurrency.Text = DataSource["CurrencyCode"].ToString();
                actualBudgetControl.Visible = true;
                budgetControl.Visible = true;
                ActBudLabel.Visible = true;
                LabelCurrency.Visible = true;
                BudLabel.Visible = true;
                PercentBudget.Visible = true;
            }
            else
            {
                // All budget widgets are hidden together. The man-hour row and PercentMH stay
                // visible in both branches.
                actualBudgetControl.Visible = false;
                ActBudLabel.Visible = false;
                LabelCurrency.Visible = false;
                budgetControl.Visible = false;
                BudLabel.Visible = false;
                PercentBudget.Visible = false;
            }
        }

        #region UDF
        /// <summary>
        /// Called only from PostInitialize for new issues. It loads the stored reminder defaults
        /// for the issue class.
        /// </summary>
        private void InitReminderSetting()
        {
            try
            {
                //get default setting for reminder.
                ReminderSettingService reminderSettingService =
                    new ReminderSettingService();
                // Example: if GetClass returns 12, the filter reads "[Class]=12 AND
                // [Subtype]='ID'".
                reminderSettingService.RowFilter = string.Format(
                    "[Class]={0} AND [Subtype]='{1}'",
                    App.DocumentManager.GetClass("Pjm5.Issue"),
                    "ID");

                // The casts throw when no matching reminder setting exists. The catch shows the
                // error, and the form opens without reminder defaults.
                checkReminder.Checked = (reminderSettingService["InitialState"] != 0)
                    ? true : false;

                // The stored interval goes into the duration control as is. OnBeforeValidate later
                // requires it when the reminder is checked.
                durationReminder.Value = reminderSettingService["InitialInterval"];
            }
            catch (Exception ex)
            {
                // The error is shown, and the check and interval keep their designer state.
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Initializes UDF lists.
        /// </summary>
        private void InitializeUDFLists(object projectId)
        {
            // Rewrites the row's caption, sort and list columns first, so the checks below read
            // values for this project.
            this.GetUDFData(projectId);

            // A DBNull list ID means the project has no list for this slot, so both the combo and
            // its label are hidden.
            if (DataSource["UDF1List"] != DBNull.Value)
            {
                // When a list exists, UDF1SortOrder must hold a bool or the cast throws. The combo
                // draws its items from Tables[1], which GetUDFData has just refilled.
                this.comboUDF1.Initialize(
                    (int)DataSource["UDF1List"],
                    (bool)DataSource["UDF1SortOrder"],
                    DataSource.DataSet.Tables[1]);

                this.comboUDF1.Visible = true;
                this.labelUDF1.Text = DataSource["UDF1Caption"].ToString();
                this.labelUDF1.Visible = true;
            }
            else
            {
                this.comboUDF1.Visible = false;
                this.labelUDF1.Visible = false;
            }

            // The second slot follows the same rule. UDF3 and UDF4 are written to the row but have
            // no controls on this form.
            if (DataSource["UDF2List"] != DBNull.Value)
            {
                this.comboUDF2.Initialize(
                    (int)DataSource["UDF2List"],
                    (bool)DataSource["UDF2SortOrder"],
                    DataSource.DataSet.Tables[1]);

                this.comboUDF2.Visible = true;
                this.labelUDF2.Text = DataSource["UDF2Caption"].ToString();
                this.labelUDF2.Visible = true;
            }
            else
            {
                this.comboUDF2.Visible = false;
                this.labelUDF2.Visible = false;
            }
        }

        /// <summary>
        /// Copies the project's custom field setup from the "IssueUDFListBrowse" result into the
        /// issue's own data set.
        /// </summary>
        private void GetUDFData(object projectId)
        {
            try
            {
                // The result is expected to hold a settings table first and the list items second.
                DataSet data = App.DataManager.ExecuteDataSet(
                    "IssueUDFListBrowse", projectId);

                // Writes the caption, sort and list settings into row 0 of the issue table.
                // Tables[1] is emptied first, so list items from the previous project never mix
                // with the new project's items.
                DataRow row = DataSource.DataSet.Tables[0].Rows[0];
                DataSource.DataSet.Tables[1].Clear();

                // Only the first settings row is used. Any further rows are ignored.
                if (data.Tables[0].Rows.Count > 0)
                {
                    DataRow udf = data.Tables[0].Rows[0];
                    row["UDF1Caption"] = udf["UDF1Caption"];
                    row["UDF2Caption"] = udf["UDF2Caption"];
                    row["UDF3Caption"] = udf["UDF3Caption"];
                    row["UDF4Caption"] = udf["UDF4Caption"];
                    row["UDF1SortOrder"] = udf["UDF1SortOrder"];
                    row["UDF2SortOrder"] = udf["UDF2SortOrder"];
                    row["UDF3SortOrder"] = udf["UDF3SortOrder"];
                    row["UDF4SortOrder"] = udf["UDF4SortOrder"];
                    row["UDF1List"] = udf["UDF1List"];
                    row["UDF2List"] = udf["UDF2List"];
                    row["UDF3List"] = udf["UDF3List"];
                    row["UDF4List"] = udf["UDF4List"];

                    // Each item row is appended in the order the browse returns it.
                    foreach (DataRow additionalData in data.Tables[1].Rows)
                    {
                        // Rows.Add with an ItemArray fills columns by position. The browse
                        // result's second table must keep the same column order as Tables[1].
                        DataSource.DataSet.Tables[1].Rows.Add(additionalData.ItemArray);
                    }
                }
                else
                {
                    // When the project has no custom field setup, the stored UDF values are also
                    // cleared. A value picked under the old project does not survive a project
                    // change.
                    row["UDF1"] = DBNull.Value;
                    // All four value slots are cleared, not only the two shown on this form.
                    row["UDF2"] = DBNull.Value;
                    row["UDF3"] = DBNull.Value;
                    row["UDF4"] = DBNull.Value;
                    row["UDF1Caption"] = DBNull.Value;
                    row["UDF2Caption"] = DBNull.Value;
                    row["UDF3Caption"] = DBNull.Value;
                    row["UDF4Caption"] = DBNull.Value;
                    row["UDF1SortOrder"] = DBNull.Value;
                    row["UDF2SortOrder"] = DBNull.Value;
                    row["UDF3SortOrder"] = DBNull.Value;
                    row["UDF4SortOrder"] = DBNull.Value;
                    row["UDF1List"] = DBNull.Value;
                    row["UDF2List"] = DBNull.Value;
                    row["UDF3List"] = DBNull.Value;
                    row["UDF4List"] = DBNull.Value;
                }
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown. Others are shown, and InitializeUDFLists goes
                // on with whatever the row now holds.
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Adds this form's handlers before the base wires its own.
        /// </summary>
        protected override void WireEvents()
        {
            // The project change handler clears the assignee and reloads the lists.
            this.listProject.ValueChanged += new EventHandler(this.listProject_ValueChanged);
            // The due-time handler switches the reminder check on or off.
            this.calendarDueTime.ValueChanged += new EventHandler(this.calendarDueTime_ValueChanged);
            base.WireEvents();
        }

        protected override void UnwireEvents()
        {
            // Delegates built from the same target and method compare equal, so these removals
            // undo the subscriptions made in WireEvents.
            this.listProject.ValueChanged -= new EventHandler(this.listProject_ValueChanged);
            this.calendarDueTime.ValueChanged -= new EventHandler(this.calendarDueTime_ValueChanged);
            base.UnwireEvents();
        }

        /// <summary>
        /// Project changes are handled here, and any non-critical failure is shown instead of
        /// thrown.
        /// </summary>
        private void listProject_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The assignee is cleared on every project change, because the assignment dialog
                // is scoped to the project. A non-empty project is also saved as this form type's
                // default, and PreInitialize reads it back for the next new issue.
                listAssignment.Value = DBNull.Value;
                // Clearing the project never overwrites the stored default.
                if (this.listProject.Value != DBNull.Value)
                {
                    ProjectMate.Data.Settings.SetDefaultProject(this.GetType(), this.listProject.Value);
                }
                // Also runs when the project is cleared, passing DBNull to the browse and hiding
                // the lists if no setup comes back.
                this.InitializeUDFLists(this.listProject.Value);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Lets the user pick a project through a dialog instead of typing it.
        /// </summary>
        private void buttonProject_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (ProjectSelectorDialog dialog = new ProjectSelectorDialog("issue"))
                {
                    // Set before the dialog is shown.
                    dialog.SupportRequestManagement = true;
                    // Cancel or close leaves the current project unchanged.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        DocumentRecord record = dialog.SelectedItem;
                        // The selected record's ID becomes the project value.
                        this.listProject.Value = record.ID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown here. Unlike the other handlers, none is rethrown.
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the employee picker for the current project.
        /// </summary>
        private void buttonAssignment_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (AssignedEmployeeSelectorDialog dialog =  new AssignedEmployeeSelectorDialog())
                {
                    // The button is enabled only while a project is set (see OnUpdateUI), so the
                    // cast normally sees an int.
                    dialog.ProjectId = (int)this.listProject.Value;
                    // Cancel leaves the current assignee unchanged.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        DocumentRecord record = dialog.SelectedItem;
                        // The selected employee record's ID is written into the assignment
                        // reference.
                        listAssignment.Value = record.ID;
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

        /// <summary>
        /// Only the timer command gets extra handling here. The base receives every command
        /// afterwards, including that one.
        /// </summary>
        protected override void OnCommandExecuted(CommandEventArgs e)
        {
            if (e.Command.CommandID == Commands.CreateTimerAndStartID)
            {
                // The extension is looked up by its assembly-qualified type name, so renaming that
                // type or its assembly breaks this call.
                IApplicationExtension ext = App.ExtensionManager.GetExtension("Garrotro.Adf.UI.SuperTimerManager, Garrotro.Adf.SuperTimer");
                // The extension receives the current issue row as its DocumentRecord parameter.
                // The command is enabled only in the Selected state.
                e.Parameters["DocumentRecord"] = new DocumentRecord(DataSource.DataSet.Tables[0].Rows[0]);
                // The extension receives the same event arguments, with the record added to them.
                ext.OnCommandExecuted(e);
            }
            // Runs for every command, so the base class's own handling is kept.
            base.OnCommandExecuted(e);
		}

        /// <summary>
        /// Changes only the Enabled state. A checked box stays checked until OnAfterValidate clears
        /// it.
        /// </summary>
        private void EnableReminder(bool enable)
        {
            this.checkReminder.Enabled = enable;
        }

        /// <summary>
        /// An unchecked or disabled reminder skips the interval check.
        /// </summary>
        protected override void OnBeforeValidate(System.EventArgs e)
        {
            // A checked, enabled reminder needs an interval. The exception stops validation before
            // the base class runs.
            if (checkReminder.Enabled &&
                checkReminder.Checked &&
                durationReminder.Value == DBNull.Value)
            {
                // The message comes from a resource string.
                throw new System.ApplicationException(ProjectMate.UI.Properties.Resources.RecurrenceIntervalIsRequired);
            }

            // Reached only when the reminder check passes.
            base.OnBeforeValidate(e);
        }

        /// <summary>
        /// Runs after validation has passed. The base handler runs after the reminder state is
        /// adjusted.
        /// </summary>
        protected override void OnAfterValidate(System.EventArgs e)
        {
            // A reminder that cannot be used because there is no due time is unchecked after
            // validation, so it is not stored as checked.
            if (!checkReminder.Enabled)
                checkReminder.Checked = false;
            
            // Called in every case, whether or not the reminder was unchecked.
            base.OnAfterValidate(e);
        }

		/// <summary>
		/// Recomputes the enabled states from the current data on each UI update, after the base
		/// has made its own updates.
		/// </summary>
		protected override void OnUpdateUI()
		{
			base.OnUpdateUI();

            // A project is needed before an assignee can be picked or typed.
            bool enable = this.listProject.Value != DBNull.Value;
            this.buttonAssignment.Enabled = enable;
            // Without a project the assignment becomes read-only and the picker button is
            // disabled.
            this.listAssignment.ReadOnly = !enable;
            // isNew and isSelected are both false when there is no data source.
            bool isNew = ((this.DataSource != null) && (this.DataSource.State == DataState.Insert));
            bool isSelected = ((this.DataSource != null) && (this.DataSource.State == DataState.Selected));

            // The commands belong to the parent frame, not to this control.
            CommandManager commandManager = this.ParentFrame.CommandManager;
            // Unsaved new issues cannot be printed.
            commandManager.EnableCommand(Commands.PrintID, !isNew);
            // The immediate print and the preview follow the same rule as the print command.
            commandManager.EnableCommand(Commands.PrintImmediateID, !isNew);
            commandManager.EnableCommand(Commands.PrintPreviewID, !isNew);
            // The timer can start only for a record in the Selected state, which matches the row
            // that OnCommandExecuted passes on.
            commandManager.EnableCommand(Commands.CreateTimerAndStartID, isSelected);

			// Runs on every UI update, so an assignee can never stay set while no project is
			// chosen.
			if (!enable)
            {
				// Clears the assignee whenever the project is empty.
				listAssignment.Value = DBNull.Value;
            }

			// The interval is editable only while the reminder check is both enabled and checked.
			this.durationReminder.Enabled = checkReminder.Enabled && checkReminder.Checked;

            // Attachments on the comments become read-only in the ReadOnly state and are allowed
            // in every other state.
            if (this.DataSource.State == DataState.ReadOnly)
                textComments.AllowAttachments = AllowAttachmentsState.Readonly;
            else
                textComments.AllowAttachments = AllowAttachmentsState.Yes;
        }

        /// <summary>
        /// Cancels the save when either work value is invalid.
        /// </summary>
        protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
        {
            // Both checks always run, so the user sees every invalid work value before the save is
            // cancelled.
            if (!manHourControl.IsValid())
            {
                // Each invalid value gets its own message.
                App.ShowMessage(ProjectMate.UI.Properties.Resources.IncorrectPlannedWork);
                e.Cancel = true;
            }
            if (!actualManHourControl.IsValid())
            {
                App.ShowMessage(ProjectMate.UI.Properties.Resources.IncorrectActualWork);
                // e.Cancel is never reset to false, so one failure is enough to cancel.
                e.Cancel = true;
            }
            // The base runs even after a cancel and sees e.Cancel already set.
            base.OnSaving(e);
        }
        #endregion

        private void listCategories_TextChanged(object sender, EventArgs e)
        {
           
        }
    }
}
