/*
 * Edits one service request: header fields placed by a grid layout manager, a Janus grid of
 * request lines, a due-date reminder, a recurrence pattern and optional man-hour and budget
 * figures. Control flows from the constructor to OnLoad, which restores the user's saved grid
 * layout, then to PreInitialize and PostInitialize, which filter lists, bind the "Line" table, set
 * edit rights and toggle visibility. Line edits typed into the grid are written at once through a
 * stored update command, while append and edit open ServiceRequestLineForm only after the document
 * is saved, and deletion runs a stored delete command followed by a frame refresh. The pattern
 * field is shared by LoadRecurrence, the recurrence dialog and SaveRecurrence, and Dispose writes
 * the grid layout back to disk.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.UI.BasicControl;
using Janus.Windows.Common;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.GridEX;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;  

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Customer, supplier, contract, date, number, comments and category controls come from the
    /// base document; InitializeComponent only positions them in this form's grid and adds the
    /// request-specific controls.
    /// </summary>
    public class ServiceRequest : ContractedBaseDocument
    {
		/// <summary>
		/// Localized display name for this document type, read from the project's resource strings.
		/// </summary>
		protected string documentName = Garrotro.ProjectMate.UI.Properties.Resources.ServiceRequest;
        /// <summary>
        /// Filled in PreInitialize from the session flag; PostInitialize uses it to show or hide
        /// the create-time-entry and create-expense commands.
        /// </summary>
        protected bool _advancedForm;

		#region Убрали ненужное
		/// <summary>
		/// Shows the DataSet's "Line" table; BrowseLines binds it and InitGrid decides which of its
		/// columns can be edited.
		/// </summary>
		Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
        private Label label5;
        /// <summary>
        /// Lists the "Priority" source, showing Name and storing ID, without sorting.
        /// </summary>
        private Garrotro.Adf.UI.DropDownList dropPriority;
        private Label label1;
        /// <summary>
        /// Shown only while finance is enabled for the request; see FinanceEnable.
        /// </summary>
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkVATIsIncluded;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBillable;
        /// <summary>
        /// Opens an employee selector whose choice is written into documentEmployee.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonEmployee;
        private Separator separator1;
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Its designer RowFilter limits choices to active employees who are own staff or have a
		/// user ID; OnContractChange clears it when the employee has no active assignment on the
		/// new project.
		/// </summary>
		protected Garrotro.Adf.UI.DocumentReference documentEmployee;
        /// <summary>
        /// Places every control by column and row key; it holds nine columns and fifteen rows, in
        /// the order they are added near the end of InitializeComponent.
        /// </summary>
        GridLayoutManager gridLayoutManager1;
        ColumnDefinition columnDefinition1;
        ColumnDefinition columnDefinition2;
        ColumnDefinition columnDefinition3;
        ColumnDefinition columnDefinition4;
        ColumnDefinition columnDefinition5;
        ColumnDefinition columnDefinition6;
        ColumnDefinition columnDefinition7;
        RowDefinition rowDefinition1;
        RowDefinition rowDefinition2;
        RowDefinition rowDefinition3;
        RowDefinition rowDefinition4;
        RowDefinition rowDefinition5;
        /// <summary>
        /// Star-sized row with a 96-pixel minimum; the grid spans it and rowGrid2, so both rows
        /// share any extra height.
        /// </summary>
        RowDefinition rowGrid;
        RowDefinition rowDefinition7;
        RowDefinition rowDefinition8;
        RowDefinition rowDefinition9;
        /// <summary>
        /// A null value, set through its null button, disables the reminder; the designer gives it
        /// a default time of 12:00 and 15-minute steps.
        /// </summary>
        protected Garrotro.Adf.UI.Calendar calendarDueDate;
        /// <summary>
        /// Read-only and filled only by SetCurrencyCode; PreInitialize limits its list to rows with
        /// State 1.
        /// </summary>
        private DropDownList dropDownCurrency;
        private Label labelCurrency;
        RowDefinition rowDefinition10;
        private ColumnDefinition columnDefinition8;
        private RowDefinition rowServiceType;
        /// <summary>
        /// OnUpdateUI enables it only while checkReminder is both enabled and checked.
        /// </summary>
        private DurationControl durationReminder;
        private CheckBoxEx checkReminder;
        /// <summary>
        /// Its RowFilter comes from ServiceTypeFilter, so inactive types stay hidden unless already
        /// selected.
        /// </summary>
        private DropDownList comboServiceType;
        private Label label2;
        private ColumnDefinition columnDefinition9;
        private RowDefinition rowDefinitionSeparator;
        private RowDefinition rowDefinitionDescription;
        private Label label3;
        /// <summary>
        /// Registered with the spell checker in the constructor.
        /// </summary>
        protected CommentsTextBox textDescription;
        private Separator separatorAdvance;
        private RowDefinition rowGrid2;
        private RowDefinition rowManHour;
        /// <summary>
        /// Read-only after PostInitialize; its value is the numerator of the man-hour percentage.
        /// </summary>
        private DurationControl actualManHourControl;
        private Label ActMHLabel;
        /// <summary>
        /// Planned man-hours; the denominator of the percentage shown in PercentMH.
        /// </summary>
        private DurationControl manHourControl;
        private Label manHourLabel;
		/// <summary>
		/// Display-only total, visible only when the advanced form parameter and finance are both
		/// on.
		/// </summary>
		private Adf.UI.NumericEditEx actualBudgetControl;
		private Label ActBudLabel;
		private Label labelBudCurrency;
        /// <summary>
        /// Read-only text box that PostInitialize fills from actualManHourControl.
        /// </summary>
        TextBoxEx MHLabel;
        /// <summary>
        /// Read-only percentage text written by ShowBudgetAndManHour.
        /// </summary>
        TextBoxEx PercentMH;
        #endregion

        /// <summary>
        /// Forms the layout file name; with culture tag en-US the file is
        /// &lt;UserAppDataPath&gt;\en-US\{ServiceRequestEditorGridLayout60}.grid-layout.xml.
        /// </summary>
        readonly string gridLayoutSetting = "ServiceRequestEditorGridLayout60"; /*NO TRANSLATION*/

        /// <summary>
        /// Holds the request's recurrence in memory; LoadRecurrence fills it from the table, the
        /// dialog receives it, and SaveRecurrence writes its contents back after OK.
        /// </summary>
        Garrotro.Adf.Data.RecurrencePattern pattern = new Garrotro.Adf.Data.RecurrencePattern();
        /// <summary>
		/// Constructor
		/// </summary>
		public ServiceRequest()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();

            // The comments box gets one more pixel of bottom margin only at exactly 120 DPI; other
            // DPI values keep the designer margin.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                // A Graphics made for window handle zero reports the screen's DPI; 120 is the 125
                // percent scaling setting.
                float dpiX = g.DpiX;
                if (dpiX == 120f)
                    gridLayoutManager1.SetMargin(textComments, new Thickness(0, 2, 0, 3));
            }

            // Attached after InitializeComponent so the designer-created calendar exists; keeps
            // the reminder checkbox in step with the due date as the user edits it.
            calendarDueDate.ValueChanged += new EventHandler(calendarDueDate_ValueChanged);
            // Repeats the designer setting so the actual budget stays display-only.
            actualBudgetControl.ReadOnly = true;
            // Adds the description box to the base document's spell-checking targets alongside its
            // own fields.
            SpellCheckerTargets.Add(textDescription);
		}

        private void calendarDueDate_ValueChanged(object sender, EventArgs e)
        {
            // DBNull is the value after the null button clears the date, which disables the
            // reminder checkbox.
            EnableReminder(calendarDueDate.Value != DBNull.Value);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // The grid layout is saved on every Dispose call, including finalizer-driven ones,
            // before components are released.
            SaveLayout();

			// Owned components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Base disposal comes last, after the layout is saved and this form's components are
			// released.
			base.Dispose( disposing );
		}

        #region Load and Save layout
        /// <summary>
        /// Restores the grid layout only if a saved file exists; otherwise the designer layout
        /// stays in place.
        /// </summary>
        private void LoadLayout()
        {
          

            string path = App.UserAppDataPath;
            // The culture's IETF tag, such as en-US, names a sub-folder of the user data path.
            path = Path.Combine(path, App.CurrentUICulture.IetfLanguageTag);
            // The layout file is kept per user and per UI language, so each culture keeps its own
            // column arrangement.
            string name = path + "\\" + "{" + gridLayoutSetting + "}.grid-layout.xml"; 
 

            // A missing file is the normal first-run case and is not an error.
            if (File.Exists(name))
            {
                // Only the reader's BaseStream is passed on and the reader itself never reads, so
                // the chosen encoding has no effect on how the layout is parsed.
                StreamReader file = new StreamReader(name, Encoding.Default);
                try
                {
                    gridEX1.LoadLayoutFile(file.BaseStream);
                }
                finally
                {
                    // Closing the reader also closes its stream; doing it in finally releases the
                    // file even if parsing throws.
                    file.Close();
                }
            }

        }

        /// <summary>
        /// Builds exactly the same path as LoadLayout, so a saved layout is found on the next load.
        /// </summary>
        private void SaveLayout()
        {
            string path = App.UserAppDataPath;
            path = Path.Combine(path, App.CurrentUICulture.IetfLanguageTag);

            // Uses the same name format as LoadLayout; the two must change together or saved
            // layouts will no longer be found.
            string name = path + "\\" + "{" + gridLayoutSetting + "}.grid-layout.xml"; 

            // FileMode.Create overwrites any earlier layout file; the culture folder must already
            // exist.
            FileStream file = new FileStream(name, FileMode.Create);
            try
            {
                // Writes the grid's current layout, including any column changes the user made in
                // this session.
                gridEX1.SaveLayoutFile(file);
            }
            finally
            {
                file.Close();
            }

        }
        /// <summary>
        /// Switches the grid back to its design-time layout; the next Dispose saves that layout
        /// over the user's file.
        /// </summary>
        private void ResetCurrentView(object sender, EventArgs e)
        {
            GridEXLayout layout = gridEX1.DesignTimeLayout;
            // The design-time layout is added to the grid's Layouts collection before it can be
            // made current.
            gridEX1.Layouts.Add(layout);
            gridEX1.CurrentLayout = layout;
            // Refresh redraws the grid with the restored columns.
            gridEX1.Refresh();
        }
        #endregion
        #region OnLoad
        protected override void OnLoad(EventArgs e)
        {
            // The saved layout is applied before base loading so the grid opens with the user's
            // columns.
            LoadLayout();
            // Base loading runs after the layout is applied.
            base.OnLoad(e);
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			#region Убрали ненужное
			this.components = new System.ComponentModel.Container();
			Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceRequest));
			this.dropPriority = new Garrotro.Adf.UI.DropDownList();
			this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
			this.label5 = new System.Windows.Forms.Label();
			this.buttonEmployee = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.label1 = new System.Windows.Forms.Label();
			this.checkVATIsIncluded = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkBillable = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			this.documentEmployee = new Garrotro.Adf.UI.DocumentReference();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowServiceType = new Garrotro.Adf.UI.RowDefinition();
			this.rowManHour = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionSeparator = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionDescription = new Garrotro.Adf.UI.RowDefinition();
			this.rowGrid = new Garrotro.Adf.UI.RowDefinition();
			this.rowGrid2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.calendarDueDate = new Garrotro.Adf.UI.Calendar();
			this.dropDownCurrency = new Garrotro.Adf.UI.DropDownList();
			this.labelCurrency = new System.Windows.Forms.Label();
			this.durationReminder = new Garrotro.Adf.UI.DurationControl();
			this.checkReminder = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.comboServiceType = new Garrotro.Adf.UI.DropDownList();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textDescription = new Garrotro.Adf.UI.CommentsTextBox();
			this.separatorAdvance = new Garrotro.Adf.UI.Separator();
			this.actualManHourControl = new Garrotro.Adf.UI.DurationControl();
			this.ActMHLabel = new System.Windows.Forms.Label();
			this.manHourControl = new Garrotro.Adf.UI.DurationControl();
			this.manHourLabel = new System.Windows.Forms.Label();
			this.actualBudgetControl = new Garrotro.Adf.UI.NumericEditEx();
			this.ActBudLabel = new System.Windows.Forms.Label();
			this.labelBudCurrency = new System.Windows.Forms.Label();
			this.MHLabel = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.PercentMH = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCustomer
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCustomer, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonCustomer, "columnDefinition5");
			resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
			this.gridLayoutManager1.SetRowKey(this.buttonCustomer, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.buttonCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonSupplier
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonSupplier, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonSupplier, "columnDefinition1");
			resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
			this.gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.buttonSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelContract
			// 
			this.gridLayoutManager1.SetAlignment(this.labelContract, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.labelContract, "columnDefinition5");
			resources.ApplyResources(this.labelContract, "labelContract");
			this.gridLayoutManager1.SetRowKey(this.labelContract, "rowDefinition2");
			// 
			// dropContract
			// 
			this.gridLayoutManager1.SetAlignment(this.dropContract, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.dropContract, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.dropContract, 3);
			resources.ApplyResources(this.dropContract, "dropContract");
			this.gridLayoutManager1.SetRowKey(this.dropContract, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.dropContract, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// documentCustomer
			// 
			this.gridLayoutManager1.SetAlignment(this.documentCustomer, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.documentCustomer, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.documentCustomer, 3);
			resources.ApplyResources(this.documentCustomer, "documentCustomer");
			this.gridLayoutManager1.SetRowKey(this.documentCustomer, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.documentCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// documentSupplier
			// 
			this.gridLayoutManager1.SetAlignment(this.documentSupplier, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.documentSupplier, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.documentSupplier, 3);
			resources.ApplyResources(this.documentSupplier, "documentSupplier");
			this.gridLayoutManager1.SetRowKey(this.documentSupplier, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.documentSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// pictureButton2
			// 
			this.gridLayoutManager1.SetAlignment(this.pictureButton2, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.pictureButton2, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.pictureButton2, 2);
			resources.ApplyResources(this.pictureButton2, "pictureButton2");
			this.gridLayoutManager1.SetRowKey(this.pictureButton2, "rowDefinition7");
			this.gridLayoutManager1.SetStretch(this.pictureButton2, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelDate
			// 
			this.gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition2");
			resources.ApplyResources(this.labelDate, "labelDate");
			// 
			// calendarDate
			// 
			// 
			// 
			// 
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
			// 
			// 
			// 
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
			this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.DarkSilver;
			this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarDate, "calendarDate");
			this.gridLayoutManager1.SetRowKey(this.calendarDate, "rowDefinition2");
			// 
			// labelNumber
			// 
			this.gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.labelNumber, "columnDefinition1");
			resources.ApplyResources(this.labelNumber, "labelNumber");
			this.gridLayoutManager1.SetRowKey(this.labelNumber, "rowDefinition2");
			// 
			// textNumber
			// 
			this.gridLayoutManager1.SetAlignment(this.textNumber, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textNumber, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.textNumber, 2);
			resources.ApplyResources(this.textNumber, "textNumber");
			this.gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition2");
			this.textNumber.Load += new System.EventHandler(this.textNumber_Load);
			// 
			// labelName
			// 
			this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition5");
			resources.ApplyResources(this.labelName, "labelName");
			this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition7");
			// 
			// textComments
			// 
			this.gridLayoutManager1.SetAlignment(this.textComments, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textComments, 9);
			resources.ApplyResources(this.textComments, "textComments");
			this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
			// 
			// textFileAs
			// 
			this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 3);
			resources.ApplyResources(this.textFileAs, "textFileAs");
			this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition7");
			this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listContacts
			// 
			this.gridLayoutManager1.SetAlignment(this.listContacts, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.listContacts, 3);
			resources.ApplyResources(this.listContacts, "listContacts");
			this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listCategories
			// 
			this.gridLayoutManager1.SetAlignment(this.listCategories, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.listCategories, 3);
			resources.ApplyResources(this.listCategories, "listCategories");
			this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonCategories
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCategories, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonContacts
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonContacts, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// dropPriority
			// 
			this.gridLayoutManager1.SetAlignment(this.dropPriority, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.dropPriority, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.dropPriority, 2);
			this.dropPriority.DisplayMember = "Name";
			resources.ApplyResources(this.dropPriority, "dropPriority");
			this.dropPriority.ItemSource = "Priority";
			this.dropPriority.Name = "dropPriority";
			this.gridLayoutManager1.SetRowKey(this.dropPriority, "rowDefinition3");
			this.dropPriority.ShowOpenButton = false;
			this.dropPriority.Sorted = false;
			this.dropPriority.ValueMember = "ID";
			// 
			// gridEX1
			// 
			this.gridEX1.AcceptsEscape = false;
			this.gridLayoutManager1.SetAlignment(this.gridEX1, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridEX1.ColumnAutoResize = true;
			this.gridLayoutManager1.SetColumnKey(this.gridEX1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.gridEX1, 9);
			this.gridEX1.ContextMenu = this.contextMenu1;
			resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
			this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
			resources.ApplyResources(this.gridEX1, "gridEX1");
			this.gridEX1.GroupByBoxVisible = false;
			this.gridEX1.Name = "gridEX1";
			this.gridEX1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.DarkSilver;
			this.gridLayoutManager1.SetRowKey(this.gridEX1, "rowGrid");
			this.gridLayoutManager1.SetRowSpan(this.gridEX1, 2);
			this.gridLayoutManager1.SetStretch(this.gridEX1, Garrotro.Adf.UI.Stretch.Both);
			this.gridEX1.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gridEX1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.gridEX1.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX1_CellUpdated);
			this.gridEX1.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.gridEX1_UpdatingCell);
			this.gridEX1.DoubleClick += new System.EventHandler(this.gridEX1_DoubleClick);
			// 
			// label5
			// 
			this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label5, "label5");
			this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition1");
			this.label5.Name = "label5";
			this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition4");
			// 
			// buttonEmployee
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonEmployee, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonEmployee, "columnDefinition1");
			resources.ApplyResources(this.buttonEmployee, "buttonEmployee");
			this.buttonEmployee.Name = "buttonEmployee";
			this.gridLayoutManager1.SetRowKey(this.buttonEmployee, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.buttonEmployee, Garrotro.Adf.UI.Stretch.Horizontal);
			this.buttonEmployee.Click += new System.EventHandler(this.buttonEmployee_Click);
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition5");
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition3");
			// 
			// checkVATIsIncluded
			// 
			this.gridLayoutManager1.SetAlignment(this.checkVATIsIncluded, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkVATIsIncluded, "checkVATIsIncluded");
			this.checkVATIsIncluded.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkVATIsIncluded, "columnDefinition8");
			this.checkVATIsIncluded.Name = "checkVATIsIncluded";
			this.gridLayoutManager1.SetRowKey(this.checkVATIsIncluded, "rowDefinition4");
			// 
			// checkBillable
			// 
			this.gridLayoutManager1.SetAlignment(this.checkBillable, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkBillable, "checkBillable");
			this.checkBillable.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkBillable, "columnDefinition8");
			this.checkBillable.Name = "checkBillable";
			this.gridLayoutManager1.SetRowKey(this.checkBillable, "rowDefinition3");
			// 
			// separator1
			// 
			this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator1, 9);
			resources.ApplyResources(this.separator1, "separator1");
			this.separator1.Name = "separator1";
			this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition10");
			this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// documentEmployee
			// 
			this.gridLayoutManager1.SetAlignment(this.documentEmployee, System.Drawing.ContentAlignment.MiddleLeft);
			this.documentEmployee.AutoCompleteList = "Employee";
			resources.ApplyResources(this.documentEmployee, "documentEmployee");
			this.documentEmployee.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.StandardGrey;
			this.gridLayoutManager1.SetColumnKey(this.documentEmployee, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.documentEmployee, 3);
			this.documentEmployee.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.documentEmployee.DocumentClass = "Adf.Employee";
			this.documentEmployee.Name = "documentEmployee";
			this.documentEmployee.RowFilter = "[State]=1 AND ([Own]=1 OR [UserID] IS NOT NULL)";
			this.gridLayoutManager1.SetRowKey(this.documentEmployee, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.documentEmployee, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition9,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition7,
            this.columnDefinition8});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowServiceType,
            this.rowManHour,
            this.rowDefinition10,
            this.rowDefinition5,
            this.rowDefinitionSeparator,
            this.rowDefinitionDescription,
            this.rowGrid,
            this.rowGrid2,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition9});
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
			// columnDefinition9
			// 
			this.columnDefinition9.Key = "columnDefinition9";
			this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(84, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(130, Garrotro.Adf.UI.GridUnitType.Pixel);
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
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition7
			// 
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(12, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition8
			// 
			this.columnDefinition8.Key = "columnDefinition8";
			this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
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
			// rowServiceType
			// 
			this.rowServiceType.Key = "rowServiceType";
			// 
			// rowManHour
			// 
			this.rowManHour.Key = "rowManHour";
			// 
			// rowDefinition10
			// 
			this.rowDefinition10.Key = "rowDefinition10";
			// 
			// rowDefinition5
			// 
			this.rowDefinition5.Key = "rowDefinition5";
			// 
			// rowDefinitionSeparator
			// 
			this.rowDefinitionSeparator.Key = "rowDefinitionSeparator";
			// 
			// rowDefinitionDescription
			// 
			this.rowDefinitionDescription.Key = "rowDefinitionDescription";
			// 
			// rowGrid
			// 
			this.rowGrid.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowGrid.Key = "rowGrid";
			this.rowGrid.MinHeight = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// rowGrid2
			// 
			this.rowGrid2.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowGrid2.Key = "rowGrid2";
			// 
			// rowDefinition7
			// 
			this.rowDefinition7.Key = "rowDefinition7";
			// 
			// rowDefinition8
			// 
			this.rowDefinition8.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition8.Key = "rowDefinition8";
			this.rowDefinition8.MinHeight = new Garrotro.Adf.UI.GridLength(64, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// rowDefinition9
			// 
			this.rowDefinition9.Key = "rowDefinition9";
			// 
			// calendarDueDate
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarDueDate, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.calendarDueDate, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.calendarDueDate, 3);
			this.calendarDueDate.DefaultTime = System.TimeSpan.Parse("12:00:00");
			resources.ApplyResources(this.calendarDueDate, "calendarDueDate");
			this.calendarDueDate.Interval = 15;
			this.calendarDueDate.Name = "calendarDueDate";
			this.gridLayoutManager1.SetRowKey(this.calendarDueDate, "rowDefinition4");
			this.calendarDueDate.ShowNullButton = true;
			// 
			// dropDownCurrency
			// 
			this.gridLayoutManager1.SetAlignment(this.dropDownCurrency, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.dropDownCurrency, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.dropDownCurrency, 2);
			this.dropDownCurrency.DisplayMember = "Code";
			resources.ApplyResources(this.dropDownCurrency, "dropDownCurrency");
			this.dropDownCurrency.ItemSource = "Currency";
			this.dropDownCurrency.Name = "dropDownCurrency";
			this.dropDownCurrency.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.dropDownCurrency, "rowDefinition4");
			this.dropDownCurrency.ShowOpenButton = false;
			this.dropDownCurrency.Sort = "Code ASC";
			this.dropDownCurrency.ValueMember = "Code";
			// 
			// labelCurrency
			// 
			this.gridLayoutManager1.SetAlignment(this.labelCurrency, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelCurrency, "labelCurrency");
			this.gridLayoutManager1.SetColumnKey(this.labelCurrency, "columnDefinition5");
			this.labelCurrency.Name = "labelCurrency";
			this.gridLayoutManager1.SetRowKey(this.labelCurrency, "rowDefinition4");
			// 
			// durationReminder
			// 
			this.gridLayoutManager1.SetAlignment(this.durationReminder, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.durationReminder, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.durationReminder, 2);
			resources.ApplyResources(this.durationReminder, "durationReminder");
			this.durationReminder.Name = "durationReminder";
			this.gridLayoutManager1.SetRowKey(this.durationReminder, "rowDefinition5");
			this.durationReminder.ValueListType = Garrotro.Adf.UI.ValueListType.Period;
			// 
			// checkReminder
			// 
			this.gridLayoutManager1.SetAlignment(this.checkReminder, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkReminder, "checkReminder");
			this.checkReminder.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkReminder, "columnDefinition1");
			this.checkReminder.Name = "checkReminder";
			this.gridLayoutManager1.SetRowKey(this.checkReminder, "rowDefinition5");
			// 
			// comboServiceType
			// 
			this.gridLayoutManager1.SetAlignment(this.comboServiceType, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboServiceType, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.comboServiceType, 3);
			this.comboServiceType.DisplayMember = "Name";
			resources.ApplyResources(this.comboServiceType, "comboServiceType");
			this.comboServiceType.ItemSource = "ServiceType";
			this.comboServiceType.Name = "comboServiceType";
			this.gridLayoutManager1.SetRowKey(this.comboServiceType, "rowServiceType");
			this.comboServiceType.ShowOpenButton = false;
			this.comboServiceType.Sort = "Name ASC";
			this.gridLayoutManager1.SetStretch(this.comboServiceType, Garrotro.Adf.UI.Stretch.Horizontal);
			this.comboServiceType.ValueMember = "ID";
			// 
			// label2
			// 
			this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
			this.label2.Name = "label2";
			this.gridLayoutManager1.SetRowKey(this.label2, "rowServiceType");
			// 
			// label3
			// 
			this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.TopLeft);
			resources.ApplyResources(this.label3, "label3");
			this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
			this.label3.Name = "label3";
			this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinitionDescription");
			// 
			// textDescription
			// 
			this.gridLayoutManager1.SetAlignment(this.textDescription, System.Drawing.ContentAlignment.MiddleLeft);
			this.textDescription.AllowDrop = true;
			this.gridLayoutManager1.SetColumnKey(this.textDescription, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.textDescription, 8);
			this.textDescription.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.textDescription, "textDescription");
			this.textDescription.Name = "textDescription";
			this.gridLayoutManager1.SetRowKey(this.textDescription, "rowDefinitionDescription");
			this.gridLayoutManager1.SetStretch(this.textDescription, Garrotro.Adf.UI.Stretch.Both);
			// 
			// separatorAdvance
			// 
			this.gridLayoutManager1.SetAlignment(this.separatorAdvance, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separatorAdvance, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separatorAdvance, 9);
			resources.ApplyResources(this.separatorAdvance, "separatorAdvance");
			this.separatorAdvance.Name = "separatorAdvance";
			this.gridLayoutManager1.SetRowKey(this.separatorAdvance, "rowDefinitionSeparator");
			this.gridLayoutManager1.SetStretch(this.separatorAdvance, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// actualManHourControl
			// 
			this.gridLayoutManager1.SetAlignment(this.actualManHourControl, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.actualManHourControl, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.actualManHourControl, 3);
			resources.ApplyResources(this.actualManHourControl, "actualManHourControl");
			this.actualManHourControl.Name = "actualManHourControl";
			this.gridLayoutManager1.SetRowKey(this.actualManHourControl, "rowGrid2");
			// 
			// ActMHLabel
			// 
			this.gridLayoutManager1.SetAlignment(this.ActMHLabel, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.ActMHLabel, "ActMHLabel");
			this.gridLayoutManager1.SetColumnKey(this.ActMHLabel, "columnDefinition5");
			this.ActMHLabel.Name = "ActMHLabel";
			this.gridLayoutManager1.SetRowKey(this.ActMHLabel, "rowManHour");
			// 
			// manHourControl
			// 
			this.gridLayoutManager1.SetAlignment(this.manHourControl, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.manHourControl, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.manHourControl, 3);
			resources.ApplyResources(this.manHourControl, "manHourControl");
			this.manHourControl.Name = "manHourControl";
			this.gridLayoutManager1.SetRowKey(this.manHourControl, "rowManHour");
			// 
			// manHourLabel
			// 
			this.gridLayoutManager1.SetAlignment(this.manHourLabel, System.Drawing.ContentAlignment.TopLeft);
			resources.ApplyResources(this.manHourLabel, "manHourLabel");
			this.gridLayoutManager1.SetColumnKey(this.manHourLabel, "columnDefinition1");
			this.manHourLabel.Name = "manHourLabel";
			this.gridLayoutManager1.SetRowKey(this.manHourLabel, "rowManHour");
			// 
			// actualBudgetControl
			// 
			this.gridLayoutManager1.SetAlignment(this.actualBudgetControl, System.Drawing.ContentAlignment.MiddleLeft);
			this.actualBudgetControl.AllowNegative = true;
			this.gridLayoutManager1.SetColumnKey(this.actualBudgetControl, "columnDefinition6");
			this.actualBudgetControl.IsNull = true;
			resources.ApplyResources(this.actualBudgetControl, "actualBudgetControl");
			this.actualBudgetControl.Name = "actualBudgetControl";
			this.actualBudgetControl.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Null;
			this.actualBudgetControl.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.actualBudgetControl, "rowServiceType");
			this.gridLayoutManager1.SetStretch(this.actualBudgetControl, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// ActBudLabel
			// 
			this.gridLayoutManager1.SetAlignment(this.ActBudLabel, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.ActBudLabel, "ActBudLabel");
			this.gridLayoutManager1.SetColumnKey(this.ActBudLabel, "columnDefinition5");
			this.ActBudLabel.Name = "ActBudLabel";
			this.gridLayoutManager1.SetRowKey(this.ActBudLabel, "rowServiceType");
			// 
			// labelBudCurrency
			// 
			this.gridLayoutManager1.SetAlignment(this.labelBudCurrency, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelBudCurrency, "labelBudCurrency");
			this.gridLayoutManager1.SetColumnKey(this.labelBudCurrency, "columnDefinition8");
			this.labelBudCurrency.Name = "labelBudCurrency";
			this.gridLayoutManager1.SetRowKey(this.labelBudCurrency, "rowServiceType");
			// 
			// MHLabel
			// 
			this.gridLayoutManager1.SetAlignment(this.MHLabel, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.MHLabel, "columnDefinition6");
			resources.ApplyResources(this.MHLabel, "MHLabel");
			this.MHLabel.MinimumSize = new System.Drawing.Size(0, 21);
			this.MHLabel.Name = "MHLabel";
			this.MHLabel.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.MHLabel, "rowManHour");
			// 
			// PercentMH
			// 
			this.gridLayoutManager1.SetAlignment(this.PercentMH, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.PercentMH, "columnDefinition8");
			resources.ApplyResources(this.PercentMH, "PercentMH");
			this.PercentMH.MaxLength = 32;
			this.PercentMH.MinimumSize = new System.Drawing.Size(0, 21);
			this.PercentMH.Name = "PercentMH";
			this.PercentMH.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.PercentMH, "rowManHour");
			// 
			// ServiceRequest
			// 
			this.Controls.Add(this.PercentMH);
			this.Controls.Add(this.MHLabel);
			this.Controls.Add(this.labelBudCurrency);
			this.Controls.Add(this.actualBudgetControl);
			this.Controls.Add(this.ActBudLabel);
			this.Controls.Add(this.actualManHourControl);
			this.Controls.Add(this.ActMHLabel);
			this.Controls.Add(this.manHourControl);
			this.Controls.Add(this.manHourLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textDescription);
			this.Controls.Add(this.separatorAdvance);
			this.Controls.Add(this.comboServiceType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.durationReminder);
			this.Controls.Add(this.checkReminder);
			this.Controls.Add(this.labelCurrency);
			this.Controls.Add(this.dropDownCurrency);
			this.Controls.Add(this.calendarDueDate);
			this.Controls.Add(this.documentEmployee);
			this.Controls.Add(this.checkVATIsIncluded);
			this.Controls.Add(this.buttonEmployee);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.gridEX1);
			this.Controls.Add(this.dropPriority);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBillable);
			this.Controls.Add(this.separator1);
			this.Name = "ServiceRequest";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.buttonCustomer, 0);
			this.Controls.SetChildIndex(this.buttonSupplier, 0);
			this.Controls.SetChildIndex(this.pictureButton2, 0);
			this.Controls.SetChildIndex(this.dropContract, 0);
			this.Controls.SetChildIndex(this.labelContract, 0);
			this.Controls.SetChildIndex(this.documentCustomer, 0);
			this.Controls.SetChildIndex(this.documentSupplier, 0);
			this.Controls.SetChildIndex(this.separator1, 0);
			this.Controls.SetChildIndex(this.checkBillable, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.labelDate, 0);
			this.Controls.SetChildIndex(this.calendarDate, 0);
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.labelNumber, 0);
			this.Controls.SetChildIndex(this.textNumber, 0);
			this.Controls.SetChildIndex(this.dropPriority, 0);
			this.Controls.SetChildIndex(this.gridEX1, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.buttonEmployee, 0);
			this.Controls.SetChildIndex(this.checkVATIsIncluded, 0);
			this.Controls.SetChildIndex(this.documentEmployee, 0);
			this.Controls.SetChildIndex(this.calendarDueDate, 0);
			this.Controls.SetChildIndex(this.dropDownCurrency, 0);
			this.Controls.SetChildIndex(this.labelCurrency, 0);
			this.Controls.SetChildIndex(this.checkReminder, 0);
			this.Controls.SetChildIndex(this.durationReminder, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.comboServiceType, 0);
			this.Controls.SetChildIndex(this.separatorAdvance, 0);
			this.Controls.SetChildIndex(this.textDescription, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.manHourLabel, 0);
			this.Controls.SetChildIndex(this.manHourControl, 0);
			this.Controls.SetChildIndex(this.ActMHLabel, 0);
			this.Controls.SetChildIndex(this.actualManHourControl, 0);
			this.Controls.SetChildIndex(this.ActBudLabel, 0);
			this.Controls.SetChildIndex(this.actualBudgetControl, 0);
			this.Controls.SetChildIndex(this.labelBudCurrency, 0);
			this.Controls.SetChildIndex(this.MHLabel, 0);
			this.Controls.SetChildIndex(this.PercentMH, 0);
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
		#endregion
		#region OnInitial
		/// <summary>
		/// Overrides the base rule so this document does not require a number.
		/// </summary>
		protected override bool NumberIsMandatory
		{
			get { return false; }
		}
		protected override  void OnContractChange()
		{
			base.OnContractChange ();
			// The employee is kept only if an active assignment links them to the newly chosen
			// project; otherwise the employee is cleared. Either way the currency is re-derived.
			if ((this.documentEmployee.Value != DBNull.Value)  && ( this.dropContract.Value != DBNull.Value ) )
			{
				// The values are inserted without quotes; project 12 and employee 7 give
				// "[State]=1 AND [ProjectID]=12 AND [EmployeeID]=7".
				string filter = string.Format("[State]=1 AND [ProjectID]={0} " + "AND [EmployeeID]={1}", 
					this.dropContract.Value, this.documentEmployee.Value);
				// Queries the cached "Assignment" combo source with no sort; any matching row
				// means an active assignment exists.
				System.Data.DataView view = App.ComboDataSources["Assignment"].GetDataView(filter, string.Empty);
				if (view.Count>0	)
				{
					this.SetCurrencyCode () ;
					// Returning here keeps the employee; only the currency is refreshed.
					return ;
				}
			}

			this.documentEmployee.Clear ();
			// Runs after the employee is cleared so the currency follows the new project, or the
			// document's own currency when no project is selected.
			this.SetCurrencyCode () ;
		}
		/// <summary>
		/// Rebinds the grid to the current DataSet's "Line" table, which must exist.
		/// </summary>
		private void BrowseLines ()
		{
			DataSet set =  this.DataSource.DataSet; 
			// Clearing the source first forces a full rebind even when the same table object is
			// assigned again.
			this.gridEX1.DataSource = null;
			this.gridEX1.DataSource = set.Tables["Line"];
			gridEX1.Refresh();
		}
		/// <summary>
		/// Sets the read-only currency from the selected project, otherwise from the request
		/// itself.
		/// </summary>
		private void SetCurrencyCode() 
		{
			// The project's currency wins over the document's stored currency; the document value
			// is only the fallback when no project row is selected.
			if (this.dropContract.DataItem !=null)
				this.dropDownCurrency.Value = this.dropContract.DataItem ["CurrencyCode"] ;
			else
				this.dropDownCurrency.Value = this.DataSource["CurrencyCode"] ;		
		}
		/// <summary>
		/// The base document uses this as the project list filter.
		/// </summary>
		protected override string ContractListFilter
		{
			get
			{
				// An existing request must still show its own project even if that project is no
				// longer in the open state, otherwise the drop-down could not display the current
				// value.
				if (this.DataSource.Contains("ProjectID") && this.DataSource["ProjectID"] != DBNull.Value)
				{
					// Example: a request stored with ProjectID 5 gets "[State]=2 OR [ID]=5", so
					// project 5 stays listed whatever its state.
					return string.Format("[State]=2 OR [ID]={0}", this.DataSource["ProjectID"]);
				}
				// A request without a project, including a new one, sees only projects with State
				// 2.
				return "[State]=2";
			}
		}
		/// <summary>
		/// Builds the service-type list filter; unlike ContractListFilter it does not check
		/// Contains, so the ServiceTypeID column must be present.
		/// </summary>
		private string ServiceTypeFilter()
		{	
			if (this.DataSource["ServiceTypeID"] == DBNull.Value)
			{
				// Example: with ServiceTypeID 3 the other branch returns "[State]=1 OR [ID]=3";
				// with no type only State 1 rows are listed.
				return "[State]=1";
			}
			else
			{
				// Same rule as for projects: inactive service types are hidden except the one
				// already chosen for this request.
				return string.Format("[State]=1 OR [ID]={0}",this.DataSource["ServiceTypeID"]);
			}
		}

		/// <summary>
		/// Order matters here: dates and recurrence are read from the data source, the grid is
		/// bound before InitGrid sets its column edit types, and the finance formatting needs the
		/// bound columns.
		/// </summary>
		protected override void PreInitialize()
		{
            // Read before anything else because PostInitialize uses it for command visibility.
            _advancedForm = App.Session.AdvancedTimeExpenseform.Value;
			// Применяем фильтры
			this.comboServiceType.RowFilter = this.ServiceTypeFilter();		
			// Hack!!! Делаем этот хак чтоб значения Date и StartDate всегда в этот день для новой заявки.
			InitializeDates();
            // Must run before the recurrence dialog can be opened, since the dialog edits the
            // pattern field that this fills.
            LoadRecurrence();
            //  Заполняем грид
            BrowseLines ();
            // Делаем грид редактируемым
            InitGrid();
            // Only currencies with State 1 are listed; the selected value comes from
            // SetCurrencyCode, which InitGrid has just called.
            dropDownCurrency.RowFilter = "[State] = 1";

            // A missing FinanceEnable flag is treated as false rather than failing on the cast.
            bool financeEnabled = DataSource["FinanceEnable"] != DBNull.Value ? (bool)DataSource["FinanceEnable"] : false;
            FinanceEnable(financeEnabled);

            // Base initialization runs last, after every control here has its filter and binding.
            base.PreInitialize();
		}
		protected override void PostInitialize()
		{
            // Base initialization first; the settings below are applied over whatever it sets.
            base.PostInitialize();
            // Actual man-hours are display-only on this form.
            actualManHourControl.ReadOnly = true;

            // Applied again after base initialization, which can change control visibility set in
            // PreInitialize.
            bool financeEnabled = DataSource["FinanceEnable"] != DBNull.Value ? (bool)DataSource["FinanceEnable"] : false;
            FinanceEnable(financeEnabled);
            // Default reminder settings apply only to a new request; a saved request keeps its
            // stored values.
            if (DataSource.State == DataState.New)
                InitReminderSetting();
            // Computes the percentage and shows or hides the budget and man-hour rows.
            ShowBudgetAndManHour();
            // Copies the actual man-hour control's text form into the read-only box.
            MHLabel.Text = actualManHourControl.ToString();
            // The reminder can only be switched on when a due date exists; the same rule is kept
            // live by calendarDueDate_ValueChanged.
            EnableReminder(calendarDueDate.Value != DBNull.Value);
			// Расширяем возможности
			CommandManager cmdManager = this.ParentFrame.CommandManager;
			// The null checks below cover a frame whose command manager does not contain these
			// commands.
			Command createTimeEntryCommand = cmdManager.Commands["Pjm5.CreateTimeEntry"];
			Command createExpenseCommand = cmdManager.Commands["Pjm5.CreateExpense"];
			if (createTimeEntryCommand != null)
                createTimeEntryCommand.Visible = _advancedForm;
			if (createExpenseCommand != null)
                createExpenseCommand.Visible = _advancedForm;
			
		}

	    /// <summary>
	    /// Toggles visibility of the budget and man-hour rows and fills the percentage; the Pjm5
	    /// AdvancedTimeExpensesForm parameter gates all of them, and finance also gates the budget
	    /// row.
	    /// </summary>
	    private void ShowBudgetAndManHour()
	    {
            // The parameter defaults to false when unset; the cast expects a boolean value.
            var advancedTimeExpensesForm = (bool)App.Session.GetParameterValue("Pjm5", "AdvancedTimeExpensesForm", false);

            var financeEnabled = DataSource["FinanceEnable"] != DBNull.Value ? (bool) DataSource["FinanceEnable"] : false;

            // Alignment and text both test the same zero condition, so a planned value of zero
            // never reaches the division below.
            PercentMH.TextAlignment = Convert.ToDecimal(manHourControl.Value) == 0 ? Janus.Windows.GridEX.TextAlignment.Center : Janus.Windows.GridEX.TextAlignment.Far;
            // Percent of planned man-hours already spent, e.g. actual 30 over planned 40 gives
            // 0.75, formatted "P" as "75.00 %" in the current culture; when the plan is zero the
            // ratio is not computed and the box shows the not-available text centered instead of a
            // right-aligned number.
            string strPercentMH = Convert.ToDecimal(manHourControl.Value) == 0 ? Properties.Resources.NA : ((Convert.ToDecimal(actualManHourControl.Value) / Convert.ToDecimal(manHourControl.Value)).ToString("P"));
            PercentMH.Text = strPercentMH;
            if (advancedTimeExpensesForm)
            {
                if (financeEnabled)
                {
                    // The budget currency label shows the request's own CurrencyCode, not the
                    // selected project's.
                    labelBudCurrency.Text = DataSource["CurrencyCode"].ToString();
                    actualBudgetControl.Visible = true; ;
                    ActBudLabel.Visible = true;
                    labelBudCurrency.Visible = true;
                }
                else
                {
                    actualBudgetControl.Visible = false;
                    ActBudLabel.Visible = false;
                    labelBudCurrency.Visible = false;
                }
                // With the advanced form on, the man-hour row shows regardless of the finance
                // flag.
                MHLabel.Visible = true;
                manHourControl.Visible = true;
                ActMHLabel.Visible = true;
                manHourLabel.Visible = true;
                PercentMH.Visible = true;
            }
            else
            {
                // With the advanced form off, every budget and man-hour control is hidden.
                actualBudgetControl.Visible = false;
                ActBudLabel.Visible = false;
                labelBudCurrency.Visible = false;
                MHLabel.Visible = false;
                manHourControl.Visible = false;
                ActMHLabel.Visible = false;
                manHourLabel.Visible = false;
                PercentMH.Visible = false;
            }
	    }

		/// <summary>
		/// Loads the default reminder state and interval for this document class and subtype from
		/// the reminder settings service.
		/// </summary>
		private void InitReminderSetting()
		{
			try
			{
                Garrotro.ProjectMate.Notification.Reminder.ReminderSettingService reminderSettings = new Garrotro.ProjectMate.Notification.Reminder.ReminderSettingService();
				
				// With a class value of 40 the filter reads "[Class]=40 AND [Subtype]='SD'".
				reminderSettings.RowFilter = string.Format("[Class]={0} AND [Subtype]='{1}'", 
					App.DocumentManager.GetClass("Pjm5.ServiceRequest"), "SD"/*NO TRANSLATION*/);

				// An InitialState of zero leaves the reminder unchecked; any other value checks
				// it.
				checkReminder.Checked = reminderSettings["InitialState"] == 0 ? false : true;
				durationReminder.Value = reminderSettings["InitialInterval"];
			}
			catch (Exception ex)
			{
				// Non-critical failures are reported and the form keeps the designer defaults;
				// critical ones propagate.
				if ( Common.IsCriticalException(ex) ) throw;
				App.ShowError(ex);
			}
		}

		#endregion
		#region OnDataSourceChanged

        /// <summary>
        /// True when the DataSet's "Line" table has at least one row; the table must exist.
        /// </summary>
        private bool IsLinesExists()
        {
            DataSet set = DataSource.DataSet;
            if (set.Tables["Line"].Rows.Count > 0)
                return true;
            else 
                return false;

        }
        protected override void OnDataSourceChanged(EventArgs e)
		{
            // Pending grid edits are pushed to the data source before the line count is checked,
            // so the lock state below matches what is about to be saved.
            gridEX1.UpdateData();
            // Once the request has any lines, the customer, supplier and project are frozen; lines
            // are tied to them, so changing the party or project afterwards is blocked until every
            // line is removed.
            if (IsLinesExists() == true)
            {
                this.buttonSupplier.Enabled = false;
                this.documentSupplier.ReadOnly = true;
                this.buttonCustomer.Enabled = false;
                this.documentCustomer.ReadOnly = true;
                this.dropContract.ReadOnly = true;
            }
            else
            {
                this.buttonSupplier.Enabled = true;
                this.documentSupplier.ReadOnly = false;
                this.buttonCustomer.Enabled = true;
                this.documentCustomer.ReadOnly = false;
                this.dropContract.ReadOnly = false;
            }
            // The base handler runs after the lock state is set.
            base.OnDataSourceChanged(e);
		}
		/// <summary>
		/// The formats and total row are set in every case; only the VAT and billable checkboxes
		/// follow the flag.
		/// </summary>
		private void FinanceEnable(bool enable)
		{
            // The negative section of each format prints asterisks, so a negative price or sum is
            // shown masked rather than as a number.
            gridEX1.RootTable.Columns["Sum"].FormatString = "#,##0.00;'*****'";
            // Example: 1234.5 shows as 1,234.50 with the current culture's separators, and zero
            // uses the first section, showing 0.00.
            gridEX1.RootTable.Columns["Price"].FormatString = "#,##0.00;'*****'";
            gridEX1.RootTable.Columns["Sum"].TotalFormatString = "#,##0.00;'*****'";
            checkVATIsIncluded.Visible = enable;
            checkBillable.Visible = enable;
            // Turns on the grid's total row, where Sum is shown with its TotalFormatString.
            gridEX1.RootTable.TotalRow = InheritableBoolean.True;				
		}
		private void InitGrid()
		{
            // Currency is set first, so it is in place before any line editing begins.
            SetCurrencyCode();
            // Line fields are editable only in the posting, approved and active states; in any
            // other state the grid is read-only.
            if (DataSource.State == DataState.Posting || DataSource.State == DataState.Approved || DataSource.State == DataState.Active)				
            {
                // TextBox edit lets these four columns be typed into; each change is written
                // through gridEX1_UpdatingCell and UpdateLine.
                gridEX1.RootTable.Columns["Description"].EditType = EditType.TextBox ;
                gridEX1.RootTable.Columns["RequestAmount"].EditType = EditType.TextBox ;
                gridEX1.RootTable.Columns["FactAmount"].EditType = EditType.TextBox ;
                gridEX1.RootTable.Columns["Price"].EditType = EditType.TextBox ;
            }
            else
            {
                gridEX1.RootTable.Columns["Description"].EditType = EditType.NoEdit ;
                gridEX1.RootTable.Columns["RequestAmount"].EditType = EditType.NoEdit ;
                gridEX1.RootTable.Columns["FactAmount"].EditType = EditType.NoEdit ;
                gridEX1.RootTable.Columns["Price"].EditType = EditType.NoEdit ;

            }
		}
        /// <summary>
        /// Only a new request gets today's date; an existing one keeps its stored dates. StartDate
        /// is set only when the data source has that column.
        /// </summary>
        private void InitializeDates()
        {
            if ( this.DataSource.State == DataState.New )
			{   
                // Only Date and StartDate are touched; other date fields keep their defaults.
                this.DataSource["Date"] = DateTime.Today;
                if (this.DataSource.Contains("StartDate"))
                    this.DataSource["StartDate"] = DateTime.Today;
            }
        }
		#endregion
		#region Grid
		/// <summary>
		/// The base document's row commands are routed to this form's line helpers.
		/// </summary>
		protected override bool AppendRow()
		{
			return AppendRequestRow () ;
		}
		protected override bool EditRow()
		{
			return ChangeRow () ;
		}
		protected override void OpenRow()
		{
			OpenItem() ;
		}
		protected override bool DeleteRow()
		{
			// A successful delete refreshes the frame so the removed line disappears from the
			// grid.
			if(DeleteRequestRow () ) 
			{
				this.ParentFrame.DoRefresh();
				return true;
			}
			else 
				return false;
		}
		/// <summary>
		/// Opens the service assignment that the selected line points to.
		/// </summary>
		private void OpenItem()
		{
			try
			{
				GridEXRow row = this.gridEX1.GetRow();
				// Only a data record can open an assignment; group, total and filter rows are
				// ignored.
				if (row != null && row.RowType == RowType.Record)
				{		
					DataRowView data = (DataRowView)row.DataRow;
					// The class GUID is looked up by name so the documents collection can be
					// indexed.
					Guid classId = Garrotro.Adf.App.DocumentManager.GetClassGuid("Pjm5.ServiceAssignment");
					// The key is a one-element array holding the line's ServiceAssignmentID.
					IDataItem doc = Garrotro.Adf.App.DocumentManager.Documents[classId].GetByID(new object[]{data["ServiceAssignmentID"]});
					// The assignment opens in a separate window in this document's context.
					App.WindowManager.Open(doc,this.Context);
				}
			}
			catch (Exception exception)
			{
				// Non-critical errors are shown and the editor stays open.
				if ( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;
				Garrotro.Adf.App.ShowError(exception) ;
			}
			
		}
		private	bool AppendRequestRow()
		{
			// The document must be saved before a line form is opened, since the line refers to
			// the request; if the user declines, nothing is appended.
			if ( ! this.ReadyToOperation 
				( Garrotro.ProjectMate.UI.Properties.Resources.ConfirmSaveBeforeAppend,Garrotro.ProjectMate.UI.Properties.Resources.AlwaysSaveBeforeAppend,
				"Append")) return false;
			// A null row tells the line form to create a new line for this request.
			using(ServiceRequestLineForm form = new ServiceRequestLineForm(null,DataSource ))
			{
				if (form.ShowDialog ( )== DialogResult.OK)
				{
					// Refresh runs only on OK, so a cancelled dialog leaves the grid as it was.
					this.ParentFrame.DoRefresh();
					return true;
				}		
				
			}
			// False covers both a declined save and a cancelled line form.
			return false;
		}
		private	bool ChangeRow()
		{
			//Если возвращает false то не прошло условие на сохранение
			if (!this.ReadyToOperation(Garrotro.ProjectMate.UI.Properties.Resources.ConfirmSaveBeforeEdit,Garrotro.ProjectMate.UI.Properties.Resources.AlwaysSaveBeforeEdit,
				"Edit"))  return false;
			
			// Only a real record row can be edited; otherwise the method returns false.
			GridEXRow row = this.gridEX1.GetRow();
			if (row != null && row.RowType == RowType.Record)
			{		
				DataRowView data = (DataRowView)row.DataRow;
							
				// The selected row view is passed so the form edits that line.
				using (ServiceRequestLineForm form = new ServiceRequestLineForm(data,DataSource))
				{
					if (form.ShowDialog ( )== DialogResult.OK)
                    {
                        this.ParentFrame.DoRefresh();
                        return true;
                    }
										
				}
			}
			return false;
		}
		/// <summary>
		/// Asks before deleting a line unless the user chose to skip the question for this
		/// presentation.
		/// </summary>
		private bool ConfirmDelete(object name)
		{
			// The "don't ask again" choice is stored per presentation, so each view keeps its own
			// delete confirmation setting.
			string key = this.ParentFrame.ActivePresentation.Guid.ToString() + "DeleteRowShowOptionalMessage";
			// A missing setting counts as true, so the question is shown the first time.
			object deleteRowConfirmationObj = App.Settings[key];
			bool deleteRowConfirmation = true;
			if ( deleteRowConfirmationObj != null )
			{
				deleteRowConfirmation = (bool) deleteRowConfirmationObj;
			}
			if ( deleteRowConfirmation ) 
			{
				// The line's FileAs value is inserted into the localized question.
				string deleteQuestion = string.Format(Properties.Resources.ConfirmDocumentLineDelete, name);
				MessageBoxParameters pars = new MessageBoxParameters();
				pars.Text = deleteQuestion;
				pars.Caption = Properties.Resources.EditDocument;
				pars.OptionText = Properties.Resources.AlwaysDeleteWithoutConfirmation;
				pars.Checked = false;
				pars.Icon = MessageBoxIcon.Question;
				pars.Buttons = MessageBoxButtons.YesNo;
				if ( App.ShowMessage(pars) == DialogResult.Yes )
				{
					// The stored flag is the inverse of the checkbox: checking "always delete
					// without confirmation" saves false, which skips the question next time.
					App.Settings[key] = ! pars.Checked;
				}
				else
				{
					// Answering No keeps the stored setting unchanged and cancels the delete.
					return false;
				}
			}
			return true;
		}
        /// <summary>
        /// Deletes the selected line by ID through a stored command on its own connection, outside
        /// the DataSet; the grid shows the change only after DeleteRow refreshes.
        /// </summary>
        private bool DeleteRequestRow()
        {
            try
            {
                GridEXRow row = this.gridEX1.GetRow();
                if (row != null && row.RowType == RowType.Record)
                {
                    // The display name and ID are read before saving, because saving may rebind
                    // the grid and change the current row.
                    object fileAs = row.Cells["FileAs"].Value;
                    object ID = row.Cells["ID"].Value;

                    if (!this.ReadyToOperation(Garrotro.ProjectMate.UI.Properties.Resources.ConfirmSaveBeforeDelete, Garrotro.ProjectMate.UI.Properties.Resources.AlwaysSaveBeforeDelete,
                        "Remove")) return false;
                    if (!ConfirmDelete(fileAs))
                    {
                        return false;
                    }
                    using (AdfCommand cmd = App.DataManager.GetCommand("pjm5ServiceRequestLineDelete"))
                    {
                        // Only the line ID is sent; the command takes no other parameters here.
                        cmd.Parameters["@ID"].Value = ID;
                        using (AdfConnection conn = App.Session.CreateConnection())
                        {
                            conn.Open();
                            cmd.Connection = conn;
                            cmd.ExecuteNonQuery();
                            // Close is called explicitly; the using block also disposes the
                            // connection if ExecuteNonQuery throws.
                            conn.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Garrotro.Adf.Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
                // Returning false keeps DeleteRow from refreshing after a failed delete.
                return false;
            }

            // Also returns true when no record row was selected; in that case DeleteRow still
            // refreshes even though nothing was deleted.
            return true;
        }
		#endregion
		#region Utils
		/// <summary>
		/// кнопка сотрудник.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonEmployee_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The dialog is disposed when the block ends, whatever the result.
				using(JournalEmployeeSelectorDialog dlg=new JournalEmployeeSelectorDialog())
				{                           
					// With a project selected, the selector lists only employees for that project.
					if ( this.dropContract.Value != DBNull.Value )
						dlg.ProjectId = (int)this.dropContract.Value ;

					if(dlg.ShowDialog(this)==DialogResult.OK)
					{
						// Only OK writes the chosen employee ID; cancel leaves the field
						// unchanged.
						this.documentEmployee.Value=dlg.SelectedItem.ID;
					}
				}
			}
			catch(Exception exp)
			{
				App.ShowError(exp);
			}
		}

		/// <summary>
		/// Double-click on the filter row appends, and on a record row edits; anywhere else it does
		/// nothing.
		/// </summary>
		private void gridEX1_DoubleClick(object sender, System.EventArgs e)
		{
			
			try
			{
				if (gridEX1.HitTest() == GridArea.FilterRow)
				{
					// Double-click follows the same enabled state as the context menu, so it can
					// never append or edit where the menu would not allow it.
					if (contextMenu1.MenuItems[0].Enabled)
					{
						// Item 0 is the append item whose enabled state OnUpdateUI sets.
						AppendRow();
					}
					return;
				}
				GridEXRow gridRow = gridEX1.GetRow();
				if ( gridRow != null && gridRow.RowType == RowType.Record )
				{
					// Item 1 is the edit item, enabled only with edit rights and a selected
					// record.
					if ( contextMenu1.MenuItems[1].Enabled )
					{
						ChangeRow();
					}

					return;
				}
			}
			catch (Exception exception)
			{
				if ( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;
				Garrotro.Adf.App.ShowError(exception) ;
			}
		}

		/// <summary>
		/// Runs after a cell's value has been committed; the database write has already happened in
		/// gridEX1_UpdatingCell.
		/// </summary>
		private void gridEX1_CellUpdated(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			try
			{
				//Пересчитываем
				this.ParentFrame.DoRefresh ();
			}
			catch (Exception exception)
			{
				// Errors are shown rather than rethrown so a failed refresh does not tear down the
				// editor, but critical ones still propagate.
				if ( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;
				Garrotro.Adf.App.ShowError(exception) ;
			}
		}

		private void gridEX1_UpdatingCell(object sender, Janus.Windows.GridEX.UpdatingCellEventArgs e)
		{
			try
			{
				GridEXRow row = gridEX1.GetRow();
				// The row is written to the database while the cell is still being edited; only
				// the edited column takes the new value, every other parameter is read back from
				// the current cells, so all four editable columns are always sent together.
				UpdateLine (row,e.Column.Key,e.Value );							
			}
			catch (Exception exception)
			{
				// Cancelling keeps the old value in the cell when the line could not be written,
				// so the grid does not show an edit that was never stored.
				e.Cancel = true;
				if ( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;
				Garrotro.Adf.App.ShowError(exception) ;
			}
		}

		/// <summary>
		/// Writes one line with all its editable fields; key names the column being changed and val
		/// is its new value.
		/// </summary>
		private  void UpdateLine(GridEXRow row,string key,object val)
		{
            using (Garrotro.Adf.Data.AdfCommand cmd = Garrotro.Adf.App.DataManager.GetCommand("pjm5ServiceRequestLineUpdate"))
            {
                cmd.Parameters["@ID"].Value = row.Cells["ID"].Value;
                cmd.Parameters["@ServiceRequestID"].Value = row.Cells["ServiceRequestID"].Value;
                cmd.Parameters["@ServiceAssignmentID"].Value = row.Cells["ServiceAssignmentID"].Value;
                // Example: editing Price to 15 on a line with RequestAmount 2 and FactAmount 1
                // sends Price 15, RequestAmount 2, FactAmount 1 and the current Description.
                if (key == "Price")
                    cmd.Parameters["@Price"].Value = val;
                else
                    cmd.Parameters["@Price"].Value = row.Cells["Price"].Value;
                if (key == "RequestAmount")
                    cmd.Parameters["@RequestAmount"].Value = val;
                else
                    cmd.Parameters["@RequestAmount"].Value = row.Cells["RequestAmount"].Value;
                if (key == "FactAmount")
                    cmd.Parameters["@FactAmount"].Value = val;
                else
                    cmd.Parameters["@FactAmount"].Value = row.Cells["FactAmount"].Value;
                // Keys are compared with the exact column names; any other key sends all four
                // current cell values unchanged.
                if (key == "Description")
                    cmd.Parameters["@Description"].Value = val;
                else
                    cmd.Parameters["@Description"].Value = row.Cells["Description"].Value;

                using (Garrotro.Adf.Data.AdfConnection conn = Garrotro.Adf.App.Session.CreateConnection())
                {
                    conn.Open();
                    try
                    {
                        cmd.Connection = conn;
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        // The connection is closed in finally so a failed update does not hold it
                        // open.
                        conn.Close();
                    }
                }
            }
		}


		/// <summary>
		/// Shows the recurrence dialog for the pattern field and applies the result: OK saves the
		/// pattern into the DataSet, Abort deletes it, any other result changes nothing.
		/// </summary>
		private	void DoRecurrenceCommand()
		{
			using (RecurrenceDialog dialog = new RecurrenceDialog())
			{

				dialog.RecurrencePattern = pattern;
				// Delete is offered only when a stored pattern exists; Abort from the dialog means
				// delete.
				if (DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count > 0) 
					dialog.EnableDelete = true;
				else  
					dialog.EnableDelete = false;

				dialog.Text = Properties.Resources.Recurrence;
				DialogResult result = dialog.ShowDialog(this);
				
				// OK copies the pattern into the table row through SaveRecurrence, which also
				// marks the document dirty.
				if ( result == DialogResult.OK)
					SaveRecurrence();

				if (result == DialogResult.Abort) 
				{
					// Clearing the table removes the pattern, and marking the document dirty makes
					// the removal part of the next save.
					DataSource.DataSet.Tables["RecurrencePattern"].Clear();
					Dirty = true;
				}
			}

		}
		/// <summary>
		/// Copies the first row of the "RecurrencePattern" table into the pattern field; an empty
		/// table leaves the pattern as constructed.
		/// </summary>
		private void LoadRecurrence()
		{
			// Рекуренции!
			DataTable patternTable = this.DataSource.DataSet.Tables["RecurrencePattern"];
			if (patternTable.Rows.Count==0) 
				return;
			// Only the first row is read; a request holds at most one pattern as SaveRecurrence
			// writes it.
			DataRow patternRow = patternTable.Rows[0];
			
			// These casts expect non-null values; only EndDate and Occurrences are checked for
			// DBNull.
			pattern.RecurrenceType      = (RecurrenceType)patternRow["RecurrenceType"];
			pattern.PatternStartDate    = (DateTime)patternRow["StartDate"];

			// A missing end date means the pattern is either open-ended or limited by a count; a
			// null count is loaded as 0.
			if ( patternRow["EndDate"] == System.DBNull.Value )
			{
				pattern.NoEndData = true;
			
				if ( patternRow["Occurrences"] == System.DBNull.Value )
				{
					pattern.Occurrences = 0;
				}
				else
				{
					pattern.Occurrences = (int)patternRow["Occurrences"];
				}
			}
			else
			{
				pattern.NoEndData = false;
				pattern.PatternEndDate = (DateTime)patternRow["EndDate"];
				// With an end date, the occurrence count is reset to 0.
				pattern.Occurrences = 0;
			}
			// The remaining fields are copied the same way whichever end form is used.
			pattern.Interval            = (int)patternRow["Interval"];
			pattern.DayOfWeekMask       = (DayOfWeekMask)patternRow["DayOfWeekMask"];
			pattern.Instance            = (int)patternRow["Instance"];
			pattern.MonthOfYear         = (Month)patternRow["MonthOfYear"];
			pattern.DayOfMonth          = (int)patternRow["DayOfMonth"];
		}
		/// <summary>
		/// Writes the pattern field into the first "RecurrencePattern" row, creating it when the
		/// table is empty.
		/// </summary>
		private void SaveRecurrence()
		{
			// Рекуренции!
			DataTable patternTable = this.DataSource.DataSet.Tables["RecurrencePattern"];
			DataRow patternRow;
			bool needNewRow = false;
			if ( patternTable.Rows.Count == 0 ) 
			{	// тут создаем новую строку
				// NewRow creates a detached row that follows the table's schema.
				patternRow = patternTable.NewRow();
				needNewRow =true;
			}
			else
				patternRow = patternTable.Rows[0];
			
			// Заполняем эту строку
			patternRow["RecurrenceType"] = this.pattern.RecurrenceType;	
			patternRow["StartDate"]      = this.pattern.PatternStartDate;
			if ( this.pattern.NoEndData == true )
			{
				patternRow["EndDate"] = DBNull.Value;
			
				// Zero occurrences is stored as null, mirroring LoadRecurrence, so a load and save
				// round trip keeps the same row.
				if ( this.pattern.Occurrences > 0 )
				{
					patternRow["Occurrences"] = this.pattern.Occurrences;
				}
				else
				{
					patternRow["Occurrences"] = DBNull.Value;
				}
			}
			else
			{
				// End date and occurrence count are exclusive; when an end date is set the count
				// is always stored as null.
				patternRow["EndDate"] = this.pattern.PatternEndDate;
				patternRow["Occurrences"] = DBNull.Value;
			}
			// The enum values are stored as-is in the row's columns.
			patternRow["Interval"]       = this.pattern.Interval;
			patternRow["DayOfWeekMask"]  = this.pattern.DayOfWeekMask;
			patternRow["Instance"]       = this.pattern.Instance;
			patternRow["MonthOfYear"]    = this.pattern.MonthOfYear;
			patternRow["DayOfMonth"]     = this.pattern.DayOfMonth;

			

			// A new row is added only after every column is filled, so the table never holds a
			// half-filled pattern row.
			if(needNewRow)
			{
				this.DataSource.DataSet.Tables["RecurrencePattern"].Rows.Add(patternRow);
			}
				
			// Marks the document changed so the pattern is written on the next save.
			this.Dirty = true;
		}
        #endregion
        #region OnCommandExecuted
        /// <summary>
		/// Вызывается из OnCommandExecuted при исполнении команды
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCommandExecuted(CommandEventArgs e)
		{
			// Если это команда начать отсчет
			if ( e.Command.CommandID == Commands.CreateTimerAndStartID )
			{
				// The timer command is handed to the extension found by that type name, with the
				// request record attached.
				IApplicationExtension extension = App.ExtensionManager.GetExtension("Garrotro.Adf.UI.SuperTimerManager, Garrotro.Adf.SuperTimer");
				// The timer receives the request's header row, the first row of the first table.
				e.Parameters["DocumentRecord"] = new DocumentRecord(DataSource.DataSet.Tables[0].Rows[0]);
				extension.OnCommandExecuted(e);
			}
			else if (e.Command.Name == "UD.Recurrence")
			{
				// Handled marks the recurrence command as processed before the base handler runs.
				DoRecurrenceCommand();
				e.Handled = true;
			}
			// The base handler runs for every command, including the two above.
			base.OnCommandExecuted(e);
		}
        #endregion
        #region UpdateUI
    
        /// <summary>
        /// Refreshes the enabled and checked state of menu items and commands from the document
        /// state, the user's rights and the selected grid row.
        /// </summary>
        protected override void OnUpdateUI()
		{
			
			// Обновить состояния команд
			base.OnUpdateUI();

			// A null data source counts as new, so both flags are false.
			bool notNew = this.DataSource != null && this.DataSource.State  != DataState.New;
			bool approved = this.DataSource != null && this.DataSource.State ==	DataState.Approved;
			// Edit rights come from the document manager for this data source.
			bool canEdit =  DocumentManager.CanEdit(this.DataSource);
			GridEXRow row = this.gridEX1.GetRow() ;
			bool isLineRow = row != null && row.RowType == RowType.Record;
			// Append stays available on a new, unsaved request even without edit rights; it asks
			// for a save first.
			this.contextMenu1.MenuItems[0].Enabled = canEdit || !notNew ;
			this.contextMenu1.MenuItems[1].Enabled = canEdit && isLineRow ;;
			// Item 3 needs only a selected record, without edit rights; item 5 needs both.
			this.contextMenu1.MenuItems[3].Enabled = isLineRow ; 
			this.contextMenu1.MenuItems[5].Enabled = canEdit && isLineRow ; 
			
			CommandManager cmdManager = ParentFrame.CommandManager;
			// Printing is allowed only after the request has been saved.
			cmdManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.PrintID,notNew);
			cmdManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.PrintImmediateID,notNew);
			cmdManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.PrintPreviewID,notNew);
			// The timer can be started only for an approved request.
			cmdManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.CreateTimerAndStartID,approved);
			// The recurrence command shows as checked whenever a pattern row exists.
			cmdManager.CheckCommand("UD.Recurrence",
				!(this.DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count == 0));
			// The interval is editable only while the reminder is both allowed, because a due date
			// exists, and checked.
			this.durationReminder.Enabled = this.checkReminder.Enabled && this.checkReminder.Checked;
		   
			// Показ списка полей
			Command fieldChooserCommand = this.ParentFrame.CommandManager.Commands["FieldChooser"];
			// The field chooser command is always enabled; its checked state drives the chooser
			// window through FieldChooserVisible.
			fieldChooserCommand.Enabled = true;
			this.FieldChooserVisible = fieldChooserCommand.Checked;
		}
		#endregion

		#region Reminder
		/// <summary>
		/// The checkbox is the only control changed here; durationReminder follows it in
		/// OnUpdateUI.
		/// </summary>
		private void EnableReminder(bool enable)
		{
			this.checkReminder.Enabled = enable;
		}

		protected override void OnAfterValidate(EventArgs e)
		{
			// Base validation runs before the reminder is cleared.
			base.OnAfterValidate (e);
			// If there is no due date the reminder is forced off before saving, so a reminder is
			// never kept without a date.
			if (!this.checkReminder.Enabled)
			this.checkReminder.Checked = false;
		}

		#endregion

		#region IDataDocument Members

		/// <summary>
		/// Offers one action, the start-timer command created by name.
		/// </summary>
		protected override ICollection GetActions()
		{
			return new Garrotro.Adf.CommandBars.Command[]{ Command.CreateInstance("CreateTimerAndStart")};
		}

		#endregion

		#region Field Chooser //duplicated in ServiceAssignment

		/// <summary>
		/// Read from resources once, when the type is initialized; the chooser window is found by
		/// comparing its caption with this text.
		/// </summary>
		private static readonly string FieldChooserTitle = Properties.Resources.FieldChooserTitle;

		/// <summary>
		/// Finds the chooser among the parent frame's owned forms by caption; null when it is not
		/// open.
		/// </summary>
		private Form FieldChooserForm
		{
			get
			{
				Form result = null;

				Form[] formsOwned = this.ParentFrame.OwnedForms;

				if(formsOwned != null && formsOwned.Length > 0)
				{
					foreach(Form form in this.ParentFrame.OwnedForms)
					{
						if(form.Text == ServiceRequest.FieldChooserTitle)
						{
							result = form;
							break;
						}
					}
				}

				return result;
			}
		}

		public bool FieldChooserVisible
		{
			get
			{
				Form fieldChooserForm = this.FieldChooserForm;

				// Hidden or closed both count as not visible.
				return fieldChooserForm != null && fieldChooserForm.Visible;
			}
			set
			{
				// Acts only on a real change, so setting the same value from OnUpdateUI does not
				// reopen or move the chooser.
				if(this.FieldChooserVisible != value)
				{
					if(value)
					{
						// Opens the chooser with the shared title so FieldChooserForm can find it
						// afterwards.
						this.gridEX1.ShowFieldChooser(this.ParentForm, ServiceRequest.FieldChooserTitle);

						// A location stored in the session, if any, is applied after the chooser
						// is shown.
						object fieldChooserLocation = App.Session.State["Adf:TimeSheet:FieldChooserLocation"];
						if(fieldChooserLocation != null)
						{
							this.FieldChooserForm.Location = (Point)fieldChooserLocation;
						}

						// Each show attaches a new Closing handler, which removes itself when it
						// runs.
						this.FieldChooserForm.Closing += new CancelEventHandler(this.FieldChooserForm_Closing);
					}
					else
					{
						// The location is remembered for the session so the chooser reopens where
						// it was.
						App.Session.State["Adf:TimeSheet:FieldChooserLocation"] = this.FieldChooserForm.Location;
						// Hiding goes through the grid after the location is stored.
						this.gridEX1.HideFieldChooser();
					}
				}
			}
		}

		/// <summary>
		/// Runs when the user closes the chooser; it unchecks the command so OnUpdateUI does not
		/// reopen the window.
		/// </summary>
		private void FieldChooserForm_Closing(object sender, CancelEventArgs e)
		{
			try
			{
				this.ParentFrame.CommandManager.Commands["FieldChooser"].Checked = false;

				Form fieldChooserForm = (Form)sender;
				// The handler removes itself because a new Closing handler is attached each time
				// the chooser is shown.
				fieldChooserForm.Closing -= new CancelEventHandler(this.FieldChooserForm_Closing);

				// Stores the chooser's last position in the session.
				App.Session.State["Adf:Grid:FieldChooserLocation"] = fieldChooserForm.Location;
			}
			catch (Exception ex)
			{
				if ( Common.IsCriticalException(ex) ) throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Following the WinForms ShouldSerialize convention, returning false keeps the designer
		/// from writing FieldChooserVisible into InitializeComponent.
		/// </summary>
		private bool ShouldSerializeFieldChooserVisible()
		{
			return false;
		}

		#endregion

		/// <summary>
		/// Attached to textNumber.Load by InitializeComponent; the body is empty, so the event adds
		/// no behavior.
		/// </summary>
		private void textNumber_Load(object sender, EventArgs e)
		{

		}
	}
}
