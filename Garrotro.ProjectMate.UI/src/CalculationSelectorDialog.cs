/*
 * Lets the user filter the line records of one project by period, employee, category, task,
 * service, contact and flag, then returns the chosen rows to the caller. The caller sets the
 * dialog's properties first, above all ProjectID, DocumentClass, ParentDocumentClass, the period
 * and the currency. OnLoad copies these into the filter controls, restores the stored approval
 * preference and calls RefreshList, which lays out the grid columns and fills the grid from a
 * stored procedure. Find runs the same query again and rebuilds a warning label from a second
 * procedure, whose result sets count records left out and list subprojects with a different VAT or
 * currency. OK copies the ticked rows, or only the current row when no tick column shows, into the
 * list that Selected exposes, and Cancel empties that list.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.UI.RichText;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Booking.Data;
using Janus.Windows.GridEX;
using ConditionOperator = Janus.Windows.GridEX.ConditionOperator;
using Garrotro.ProjectMate.Notification;
namespace Garrotro.ProjectMate.UI
{
	public class CalculationSelectorDialog : ModalDialog, IExternalEditor
	{
		protected ButtonEx buttonProperties;
		protected ButtonEx buttonFind;
		protected System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		protected GridEx gridEX1;
		protected ButtonEx buttonCancel;
		protected ButtonEx buttonOK;
		private Label label2;
		private Label label3;
		private CalendarCombo calendarStart;
		private CalendarCombo calendarEnd;
		private Label label5;
		private TextBoxEx textBox1;
		private Label label6;
		private CheckBoxEx checkBox1;
		private TextBoxEx textCategory;
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private ColumnDefinition columnDefinition3;
		private ColumnDefinition columnDefinition4;
		private ColumnDefinition columnDefinition5;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition2;
		private GridLayoutManager gridLayoutManager2;
		private ColumnDefinition columnDefinition6;
		private ColumnDefinition columnDefinition7;
		private ColumnDefinition columnDefinition8;
		private ColumnDefinition columnDefinition9;
		private ColumnDefinition columnDefinition10;
		private ColumnDefinition columnDefinition11;
		private RowDefinition rowDefinition8;
		private RowDefinition rowDefinition9;
		private RowDefinition rowEmployee;
		protected DocumentReference documentProject;
		private RowDefinition rowDefinition7;
		private CheckBoxEx checkSentToApprove;
		private CheckBoxEx checkUseVariousCurrency;
		private ColumnDefinition columnDefinition13;
		private ColumnDefinition columnDefinition14;
		private CheckBoxEx checkSubprojects;
		private RowDefinition rowDefinitionNotApproved;
		protected DocumentReference documentService;
		private RowDefinition rowDefinitionTaskAndService;
		protected DocumentReference documentTask;
		private ButtonEx buttonService;
		private ButtonEx buttonTask;
		private ButtonEx buttonProject;
		private ComboBoxEx comboFlag;
		private CheckBoxEx checkFlag;
		private RowDefinition rowDefinition10;
		protected DocumentReferenceFiltered listDocument;
		protected ButtonMenuLastDocumentNew buttonDocument;
		/// <summary>
		/// Set from the session in OnLoad. When true, the document-type menu is shown and the task
		/// and service pickers are hidden.
		/// </summary>
		protected bool _advancedForm;
		/// <summary>
		/// Settings key under which both buttonDocument handlers store the chosen document type.
		/// </summary>
		protected string buttonDocumentTypeValueSetting = string.Empty;
		private RowDefinition rowContact;
		private ButtonEx buttonContacts;
		protected DocumentReference documentContact;
		private RowDefinition rowDefinition5;
		private RowDefinition rowDefinition6;
		private ButtonEx buttonEmployee;
		protected DocumentReference documentEmployee;
		private Separator separatorDataSection;
		private Separator separatorProjectFilterSection;
		private RowDefinition rowSeparator;
		private RowDefinition rowSeparatorProjectFilter;
    	private System.ComponentModel.IContainer components;

		/// <summary>
		/// className and tableName are parallel arrays, so an index must mean the same document
		/// kind in both.
		/// </summary>
		protected readonly string[] className = new string[] {"Pjm5.Task", "Pjm5.TaskRequest", "Pjm5.Issue", "Pjm5.ServiceRequest", "Pjm5.ServiceAssignment"};
		protected readonly string[] tableName = new string[] {"Task", "TaskRequest", "Issue", "ServiceRequest", "ServiceAssignment"};
		private RowDefinition rowDefinition3;
    	private LabelInfo notIncludedLabel;
    	private PictureBox pictureBox1;
		
		/// <summary>
		/// PeriodStart and PeriodEnd are copied into the calendars only in OnLoad. Later queries
		/// read the calendars, so changing these fields after load has no effect.
		/// </summary>
		public DateTime PeriodStart = DateTime.Today;
		public DateTime PeriodEnd = DateTime.Today;
		public object CurrencyCode = DBNull.Value;
		/// <summary>
		/// DBNull means no preset project. OnLoad then leaves the project field editable and the
		/// pickers are not limited to one project.
		/// </summary>
		private object projectID = DBNull.Value;
		private object documentID = DBNull.Value;
		/// <summary>
		/// Set only by RefreshTableForCalculation. Once true, every SetDocumentLayout applies the
		/// calculation layout again.
		/// </summary>
		private bool isCalculation = false;
		private decimal? _VATRate = null;
    	[System.ComponentModel.DefaultValue(false)]
    	[System.ComponentModel.Browsable(false)]
    	private bool approvedOnly = false;
		
		/// <summary>
		/// Columns named here but absent from the grid are skipped when totals are computed.
		/// </summary>
		private readonly System.Collections.Generic.IEnumerable<string> calculatedColumns = new string[]{"Amount", "Sum", "SumWithVAT", "SumWithoutVAT", "TotalSumProjectCurrency", "SumWithoutVAT", "TotalWithVAT", "Total"};
		/// <summary>
		/// Zero leaves the contact picker open to all companies. Any other value limits it to that
		/// company.
		/// </summary>
		public int CustomerCompanyID = 0;

		/// <summary>
		/// isCalculation applies the calculation layout right away, before any data is loaded.
		/// OnLoad applies it again after RefreshList, because loading resets the column visibility.
		/// </summary>
		public CalculationSelectorDialog(bool isCalculation, bool isServiceRequest = false)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            notIncludedLabel.Visible = false;
            pictureBox1.Visible = false;
			
			// Registers this dialog, which implements IExternalEditor through ShowEditor, as the
			// editor of the document menu.
			buttonDocument.Editor = this;
			this.buttonDocument.ValueChanged += new EventHandler(buttonDocument_ValueChanged);
            this.buttonDocument.ClassChanged += new EventHandler(buttonDocument_ClassChanged);
            // The handlers are attached after InitializeComponent, because the controls exist only
            // from then on.
            this.buttonDocument.RecordSelected += new System.EventHandler<ButtonMenuLastDocumentNew.RecordSelectedEventArgs>(this.buttonDocument_RecordSelected);

			if (isCalculation)
				RefreshTableForCalculation();
			// Service requests only get a different caption for the approval checkbox.
			if(isServiceRequest)
			{
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationSelectorDialog));
				checkSentToApprove.Text = Properties.Resources.checkSentToApproveAlt;
			}
		}
		
		/// <summary>
		/// Calculation mode hides entry-oriented filters and columns and fixes the column widths.
		/// SetDocumentLayout calls it again so these settings survive each reload.
		/// </summary>
		private void RefreshTableForCalculation()
		{
			isCalculation = true;
			label5.Visible = false;
			textBox1.Visible = false;
			checkUseVariousCurrency.Visible = false;
			checkSentToApprove.Visible = false;
			buttonDocument.Visible = false;
			listDocument.Visible = false;
			buttonTask.Visible = false;
			documentTask.Visible = false;
			buttonService.Visible = false;
			documentService.Visible = false;
			buttonEmployee.Visible = false;
			documentEmployee.Visible = false;
			label6.Visible = false;
			textCategory.Visible = false;
			buttonContacts.Visible = false;
			documentContact.Visible = false;
			checkFlag.Visible = false;
			comboFlag.Visible = false;

			// Calculation lines have no employee, subject, amount, price or sum, so those columns
			// are hidden. Type, number and the totals in both currencies are shown in their place.
			this.gridEX1.RootTable.Columns["Employee"].Visible = false;
			this.gridEX1.RootTable.Columns["FileAs"].Visible = false;
			this.gridEX1.RootTable.Columns["Amount"].Visible = false;
			this.gridEX1.RootTable.Columns["Price"].Visible = false;
			this.gridEX1.RootTable.Columns["Sum"].Visible = false;
			this.gridEX1.RootTable.Columns["CalculationType"].Visible = true;
			this.gridEX1.RootTable.Columns["Number"].Visible = true;
			this.gridEX1.RootTable.Columns["Total"].Visible = true;
			this.gridEX1.RootTable.Columns["TotalWithVAT"].Visible = true;
			this.gridEX1.RootTable.Columns["TotalSumProjectCurrency"].Visible = true;
			// The widths are in pixels and are reset on every call, so any width the user changed
			// is lost after a reload.
			this.gridEX1.RootTable.Columns["Selected"].Width = 31;
			this.gridEX1.RootTable.Columns["ProjectCode"].Width = 96;
			this.gridEX1.RootTable.Columns["CalculationType"].Width = 60;
			this.gridEX1.RootTable.Columns["Number"].Width = 71;
			this.gridEX1.RootTable.Columns["Date"].Width = 65;
			this.gridEX1.RootTable.Columns["Total"].Width = 66;
			this.gridEX1.RootTable.Columns["TotalWithVAT"].Width = 101;
			this.gridEX1.RootTable.Columns["TotalSumProjectCurrency"].Width = 101;
			this.gridEX1.RootTable.Columns["CurrencyCode"].Width = 57;
		}

        /// <summary>
        /// A change of document type clears the picked document because it belongs to the old type.
        /// The new type is stored under buttonDocumentTypeValueSetting.
        /// </summary>
        private void buttonDocument_ValueChanged(object sender, EventArgs e)
        {
            if (this.listDocument.Value != DBNull.Value)
                this.listDocument.Value = DBNull.Value;
            App.Settings[buttonDocumentTypeValueSetting] = buttonDocument.Value;
            // buttonDocument.Value is read as a 1-based index into tableName and className. This
            // handler needs the menu to report a value from 1 to 5 here.
            this.SetProperties(buttonDocument.Value);
        }
        
        /// <summary>
        /// Does the same as buttonDocument_ValueChanged, but keys on a class name. It stores the
        /// class name instead of an index and copies the menu's own class and table to
        /// listDocument.
        /// </summary>
        private void buttonDocument_ClassChanged(object sender, EventArgs e)
        {
            if (this.listDocument.Value != DBNull.Value)
                this.listDocument.Value = DBNull.Value;
            App.Settings[buttonDocumentTypeValueSetting] = buttonDocument.ClassName;
            this.SetButtonMenuProperties();
        }

        /// <summary>
        /// A record is put into the list only when it belongs to the dialog's project. An empty
        /// project field matches no record.
        /// </summary>
        private void buttonDocument_RecordSelected(object sender, ButtonMenuLastDocumentNew.RecordSelectedEventArgs e)
        {
            if (e.Record != null)
            {
                // A project field that does not hold an int, such as DBNull, gives null here.
                int? selectedProjectID = this.documentProject.Value as int?;
                // Nullable == is true when both sides are null, so HasValue is what stops the
                // null-to-null case. For example, a record from project 42 is taken when the field
                // holds 42, and a record with no project is never taken.
                if (e.ProjectID == selectedProjectID && e.ProjectID.HasValue)
                    this.listDocument.SelectedItem = e.Record;
                // The menu's project is updated whether or not the record was accepted, so its
                // next list follows the current project field.
                this.buttonDocument.SelectedProjectID = selectedProjectID;
            }
        }

        /// <summary>
        /// value is 1-based: 3 selects tableName[2] and className[2]. A value outside 1 to 5 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void SetProperties(int value)
        {
            listDocument.AutoCompleteList = tableName[value - 1];
            listDocument.DocumentClass = className[value - 1];
        }

        private void SetButtonMenuProperties()
        {
            listDocument.AutoCompleteList = buttonDocument.ClassTable;
            listDocument.DocumentClass = buttonDocument.ClassName;
        }

		/// <summary>
		/// Opens the document picker with the list's current class and table, limited to the
		/// dialog's project when one is preset.
		/// </summary>
		public void ShowEditor(IWin32Window owner)
		{
			try
			{
                using (TimeExpenseDocumentSelectorDialogProject dialog = new TimeExpenseDocumentSelectorDialogProject())
                {
                    dialog.Class = this.listDocument.DocumentClass;
                    dialog.TableName = this.listDocument.AutoCompleteList;
                    // The test reads the ProjectID property, but the value comes from the field.
                    // OnLoad copies ProjectID into documentProject and makes it read-only when one
                    // is set, so the two agree.
                    if (this.ProjectID != DBNull.Value)
                        dialog.ProjectID = (int)this.documentProject.Value;

                    // The picker is disposed by the using block whether the user confirms or
                    // cancels. Only OK changes listDocument.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this.listDocument.SelectedItem = dialog.SelectedItem;
                    }
                }
            }
			catch(Exception ex)
			{
				// Errors are shown to the user and not rethrown, so the caller of ShowEditor never
				// sees them.
				App.ShowError(ex);
			}
		}
		
		/// <summary>
		/// Only components is disposed here. The controls are released by the base class as
		/// children of the form.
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
		/// Everything data-bound is skipped when App is not created, as at design time.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (App.IsCreated)
			{
				_advancedForm = App.Session.AdvancedTimeExpenseform.Value;
				//Project
				documentProject.Value = this.ProjectID;
				// A preset project cannot be changed here, and the document menu is limited to it.
				if (this.ProjectID != DBNull.Value)
				{
					documentProject.ReadOnly = true;
					// For a boxed int, GetHashCode returns the int itself, so project 42 gives 42.
					// This turns the object into the int the menu needs.
					buttonDocument.SelectedProjectID = this.ProjectID.GetHashCode();
				}
				
				//check
				{
					// Without a DocumentClass, the class-specific pickers keep their designer
					// state. RefreshList still casts DocumentClass, so callers are expected to set
					// it.
					if (this.DocumentClass != null)
					{
						// DocumentClass must be a NamedObject whose Value is a boxed short,
						// because the next lines and RefreshList cast it that way.
						NamedObject nobj = (NamedObject)this.DocumentClass;
                        textBox1.Text = nobj.Text;
						buttonDocument.ItemClass = App.DocumentManager.GetClassName((short)nobj.Value);
                        if (buttonDocument.ItemClass.Equals("Pjm5.Expense"))
						{
							// The various-currency option is offered only when the dialog currency
							// matches the project currency. It starts ticked only if the stored
							// preference is also on.
							bool boolVariousCurrency = CurrencyCode.ToString() == this.ProjectCurrencyCode;
							checkUseVariousCurrency.Visible = boolVariousCurrency;
							checkUseVariousCurrency.Checked = boolVariousCurrency && App.Settings.UseVariousCurrencyInCalculationOfExpense;
						}
                        // The subproject checkbox starts from the stored preference each time, and
                        // OnOK writes it back.
                        checkSubprojects.Checked = App.Settings.IncludingRecordsOfSubprojectsInCalculation;
                        // Phone calls use the expense entry of the document menu.
                        if (buttonDocument.ItemClass.Equals("Pjm5.PhoneCall"))
                            buttonDocument.ItemClass = "Pjm5.Expense";

                        // Any item class other than ServiceRequest makes the document menu start
                        // on task requests.
                        if (!buttonDocument.ItemClass.Equals("Pjm5.ServiceRequest"))
                            buttonDocument.ClassName = "Pjm5.TaskRequest";
						//Decimal service
						short serviceClass = App.DocumentManager.GetClass("Pjm5.TimeEntry");
						// The service picker is shown only when the document class is TimeEntry.
						buttonService.Visible = nobj.Value.Equals(serviceClass);
						documentService.Visible = nobj.Value.Equals(serviceClass);
						//Decimal task 
                        short taskClass = App.DocumentManager.GetClass("Pjm5.ServiceRequest");
						// The task picker is hidden for service requests and whenever tasks are
						// disabled in the session.
						buttonTask.Visible = !nobj.Value.Equals(taskClass) && App.Session.EnabledTasks.Value;
						documentTask.Visible = !nobj.Value.Equals(taskClass) && App.Session.EnabledTasks.Value;
						// When the service picker shows without the task picker, it moves into the
						// task's column and widens to six columns so the row is not left with a
						// gap.
						if (buttonService.Visible && !documentTask.Visible)
						{
							buttonService.Size = buttonTask.Size;
							gridLayoutManager2.SetColumnKey(buttonService, gridLayoutManager2.GetColumnKey(buttonTask));
							
							documentService.Size = documentTask.Size;
							gridLayoutManager2.SetColumnKey(documentService, gridLayoutManager2.GetColumnKey(documentTask));
							gridLayoutManager2.SetColumnSpan(documentService, 6);
						}
						if (!_advancedForm)
						{
							if (buttonService.Visible)
								gridLayoutManager2.SetColumnSpan(documentTask, 3);
							else if (buttonTask.Visible)
								gridLayoutManager2.SetColumnSpan(documentTask, 6);
						}
						else
						{
							// The advanced form hides the task and service pickers; the document
							// menu below covers that filter instead.
							buttonService.Visible = documentService.Visible = buttonTask.Visible = documentTask.Visible = !_advancedForm;
						}
						//Document type
						listDocument.Visible = buttonDocument.Visible = !nobj.Value.Equals(taskClass) && _advancedForm;
					}
				}
				//dates
				calendarStart.Value = this.PeriodStart;
				// Both calendars are filled before RefreshList runs, because the query reads the
				// calendar values and not PeriodStart or PeriodEnd.
				calendarEnd.Value = this.PeriodEnd;
				//startDate
				short parentClass = (short) this.ParentDocumentClass;
				// The period can be edited only when the parent document is an invoice or a
				// statement.
				if (parentClass != App.DocumentManager.GetClass("Pjm5.Invoice") &&
					parentClass != App.DocumentManager.GetClass("Pjm5.Statement"))
				{
					calendarStart.ReadOnly = true;
					calendarEnd.ReadOnly = true;
				}
				// The stored approval preference must be loaded before RefreshList, because the
				// query reads that checkbox.
				this.LoadLayout();
				// RefreshList reads the project, class, period and approval controls set above, so
				// it must stay after all of them.
				this.RefreshList();
				// for calculation additional rule
				if (isCalculation)
				{
					RefreshTableForCalculation();
				}

			}
			// This part runs even at design time, so the preview checkbox always matches the
			// grid's preview setting.
			checkBox1.Checked = this.gridEX1.RootTable.PreviewRow;
            // Cleared before the warnings are built, because DifferentSubprojects only appends to
            // the label text.
            this.notIncludedLabel.Text = "";
            // Warnings are built only for time entries, expenses and phone calls.
            if (buttonDocument.ItemClass.Equals("Pjm5.TimeEntry"))
            {
                NotIncludedTimeEntries();
                DifferentSubprojects();
            }
            else if (buttonDocument.ItemClass.Equals("Pjm5.Expense") || buttonDocument.ItemClass.Equals("Pjm5.PhoneCall"))
            {
                NotIncludedExpenses();
                DifferentSubprojects();
            }
			base.OnLoad(e);
		}

		/// <summary>
		/// The layout is saved on every close, including Cancel.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Saving happens before the base handler runs, so the preference is stored even if a
			// handler attached to Closing cancels the close.
			this.SaveLayout();
			base.OnClosing(e);
		}
        
		/// <summary>
		/// gridLayoutManager1 places the tab control above the row of OK, Cancel and Properties
		/// buttons, and gridLayoutManager2 places every filter control on the tab page. Each
		/// control is tied to a column and row by key strings, which must match the Key of a
		/// definition. The star-sized column and row take up any extra space when the form is
		/// resized.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationSelectorDialog));
			Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.Common.Layouts.JanusLayoutReference gridEX1_DesignTimeLayout_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.ImageList.ImageStream");
			this.buttonProperties = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonFind = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.notIncludedLabel = new Garrotro.Adf.UI.LabelInfo();
			this.separatorDataSection = new Garrotro.Adf.UI.Separator();
			this.separatorProjectFilterSection = new Garrotro.Adf.UI.Separator();
			this.buttonEmployee = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.documentEmployee = new Garrotro.Adf.UI.DocumentReference();
			this.checkBox1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.documentContact = new Garrotro.Adf.UI.DocumentReference();
			this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
			this.buttonContacts = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonProject = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.listDocument = new Garrotro.Adf.UI.DocumentReferenceFiltered();
			this.checkFlag = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.buttonDocument = new ButtonMenuLastDocumentNew();
			this.comboFlag = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.buttonTask = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonService = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.documentService = new Garrotro.Adf.UI.DocumentReference();
			this.documentTask = new Garrotro.Adf.UI.DocumentReference();
			this.checkSentToApprove = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkUseVariousCurrency = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.checkSubprojects = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.documentProject = new Garrotro.Adf.UI.DocumentReference();
			this.textCategory = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label6 = new System.Windows.Forms.Label();
			this.textBox1 = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label5 = new System.Windows.Forms.Label();
			this.calendarEnd = new Garrotro.Adf.UI.CalendarCombo();
			this.calendarStart = new Garrotro.Adf.UI.CalendarCombo();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition14 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.gridLayoutManager2 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition13 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowSeparatorProjectFilter = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionNotApproved = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinitionTaskAndService = new Garrotro.Adf.UI.RowDefinition();
			this.rowEmployee = new Garrotro.Adf.UI.RowDefinition();
			this.rowContact = new Garrotro.Adf.UI.RowDefinition();
			this.rowSeparator = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			
			this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorDataSection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorProjectFilterSection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager2)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonProperties
			// 
			resources.ApplyResources(this.buttonProperties, "buttonProperties");
			this.gridLayoutManager1.SetColumnKey(this.buttonProperties, "columnDefinition1");
			this.buttonProperties.Name = "buttonProperties";
			this.gridLayoutManager1.SetRowKey(this.buttonProperties, "rowDefinition2");
			this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
			// 
			// buttonFind
			// 
			this.gridLayoutManager2.SetAlignment(this.buttonFind, System.Drawing.ContentAlignment.MiddleRight);
			this.gridLayoutManager2.SetColumnKey(this.buttonFind, "columnDefinition11");
			resources.ApplyResources(this.buttonFind, "buttonFind");
			this.buttonFind.Name = "buttonFind";
			this.gridLayoutManager2.SetRowKey(this.buttonFind, "rowDefinition5");
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// tabControl1
			// 
			this.gridLayoutManager1.SetColumnKey(this.tabControl1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.tabControl1, 6);
			this.tabControl1.Controls.Add(this.tabPage1);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.gridLayoutManager1.SetRowKey(this.tabControl1, "rowDefinition1");
			this.tabControl1.SelectedIndex = 0;
			this.gridLayoutManager1.SetStretch(this.tabControl1, Garrotro.Adf.UI.Stretch.Fill);
			this.tabControl1.TabStop = false;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.pictureBox1);
			this.tabPage1.Controls.Add(this.notIncludedLabel);
			this.tabPage1.Controls.Add(this.separatorDataSection);
			this.tabPage1.Controls.Add(this.separatorProjectFilterSection);
			this.tabPage1.Controls.Add(this.buttonEmployee);
			this.tabPage1.Controls.Add(this.documentEmployee);
			this.tabPage1.Controls.Add(this.checkBox1);
			this.tabPage1.Controls.Add(this.documentContact);
			this.tabPage1.Controls.Add(this.gridEX1);
			this.tabPage1.Controls.Add(this.buttonContacts);
			this.tabPage1.Controls.Add(this.buttonProject);
			this.tabPage1.Controls.Add(this.buttonFind);
			this.tabPage1.Controls.Add(this.listDocument);
			this.tabPage1.Controls.Add(this.checkFlag);
			this.tabPage1.Controls.Add(this.buttonDocument);
			this.tabPage1.Controls.Add(this.comboFlag);
			this.tabPage1.Controls.Add(this.buttonTask);
			this.tabPage1.Controls.Add(this.buttonService);
			this.tabPage1.Controls.Add(this.documentService);
			this.tabPage1.Controls.Add(this.documentTask);
			this.tabPage1.Controls.Add(this.checkSentToApprove);
			this.tabPage1.Controls.Add(this.checkUseVariousCurrency);
			this.tabPage1.Controls.Add(this.checkSubprojects);
			this.tabPage1.Controls.Add(this.documentProject);
			this.tabPage1.Controls.Add(this.textCategory);
			this.tabPage1.Controls.Add(this.label6);
			this.tabPage1.Controls.Add(this.textBox1);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Controls.Add(this.calendarEnd);
			this.tabPage1.Controls.Add(this.calendarStart);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.label2);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.Enter += new System.EventHandler(this.tabPage1_Enter);
			this.tabPage1.Leave += new System.EventHandler(this.tabPage1_Leave);
			// 
			// pictureBox1
			// 
			this.gridLayoutManager2.SetAlignment(this.pictureBox1, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager2.SetColumnKey(this.pictureBox1, "columnDefinition6");
            this.pictureBox1.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.info_y;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.gridLayoutManager2.SetRowKey(this.pictureBox1, "rowDefinition3");
			this.pictureBox1.TabStop = false;
			// 
			// notIncludedLabel
			// 
			this.gridLayoutManager2.SetAlignment(this.notIncludedLabel, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.notIncludedLabel, "notIncludedLabel");
			this.notIncludedLabel.BackColor = System.Drawing.Color.Transparent;
			this.notIncludedLabel.Name = "notIncludedLabel";
			this.gridLayoutManager2.SetRowKey(this.notIncludedLabel, "rowDefinition3");
			this.notIncludedLabel.ShowInfo = false;
			this.notIncludedLabel.TipBackgroundColor = System.Drawing.SystemColors.Info;
			this.notIncludedLabel.TipContentText = null;
			this.notIncludedLabel.TipHeaderText = null;
			this.notIncludedLabel.Text = "";
			// 
			// separatorDataSection
			// 
			this.gridLayoutManager2.SetAlignment(this.separatorDataSection, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager2.SetColumnKey(this.separatorDataSection, "columnDefinition6");
			this.gridLayoutManager2.SetColumnSpan(this.separatorDataSection, 7);
			resources.ApplyResources(this.separatorDataSection, "separatorDataSection");
			this.separatorDataSection.Name = "separatorDataSection";
			this.gridLayoutManager2.SetRowKey(this.separatorDataSection, "rowSeparator");
			this.gridLayoutManager2.SetStretch(this.separatorDataSection, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// separatorProjectFilterSection
			// 
			this.gridLayoutManager2.SetAlignment(this.separatorProjectFilterSection, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager2.SetColumnKey(this.separatorProjectFilterSection, "columnDefinition6");
			this.gridLayoutManager2.SetColumnSpan(this.separatorProjectFilterSection, 7);
			resources.ApplyResources(this.separatorProjectFilterSection, "separatorProjectFilterSection");
			this.separatorProjectFilterSection.Name = "separatorProjectFilterSection";
			this.gridLayoutManager2.SetRowKey(this.separatorProjectFilterSection, "rowSeparatorProjectFilter");
			this.gridLayoutManager2.SetStretch(this.separatorProjectFilterSection, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// buttonEmployee
			// 
			this.gridLayoutManager2.SetColumnKey(this.buttonEmployee, "columnDefinition6");
			resources.ApplyResources(this.buttonEmployee, "buttonEmployee");
			this.gridLayoutManager2.SetMargin(this.buttonEmployee, new Garrotro.Adf.UI.Thickness(2, 1, 2, 3));
			this.buttonEmployee.Name = "buttonEmployee";
			this.gridLayoutManager2.SetRowKey(this.buttonEmployee, "rowEmployee");
			this.buttonEmployee.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
			this.buttonEmployee.Click += new System.EventHandler(this.buttonEmployee_Click);
			// 
			// documentEmployee
			// 
			this.documentEmployee.AutoCompleteList = "Employee";
			resources.ApplyResources(this.documentEmployee, "documentEmployee");
			this.documentEmployee.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.None;
			this.gridLayoutManager2.SetColumnKey(this.documentEmployee, "columnDefinition7");
			this.gridLayoutManager2.SetColumnSpan(this.documentEmployee, 3);
			this.documentEmployee.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.documentEmployee.DocumentClass = "Adf.Employee";
			this.gridLayoutManager2.SetMargin(this.documentEmployee, new Garrotro.Adf.UI.Thickness(2, 1, 2, 3));
			this.documentEmployee.Name = "documentEmployee";
			this.documentEmployee.RowFilter = "[Own]=1 OR [UserID] IS NOT NULL";
			this.gridLayoutManager2.SetRowKey(this.documentEmployee, "rowEmployee");
			this.gridLayoutManager2.SetStretch(this.documentEmployee, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// checkBox1
			// 
			this.gridLayoutManager2.SetAlignment(this.checkBox1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey(this.checkBox1, "columnDefinition6");
			this.checkBox1.Name = "checkBox1";
			this.gridLayoutManager2.SetRowKey(this.checkBox1, "rowDefinition5");
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// documentContact
			// 
			this.documentContact.AutoCompleteList = "Employee";
			resources.ApplyResources(this.documentContact, "documentContact");
			this.documentContact.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.None;
			this.gridLayoutManager2.SetColumnKey(this.documentContact, "columnDefinition7");
			this.gridLayoutManager2.SetColumnSpan(this.documentContact, 3);
			this.documentContact.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.documentContact.DocumentClass = "Adf.Employee";
			this.gridLayoutManager2.SetMargin(this.documentContact, new Garrotro.Adf.UI.Thickness(2, 1, 2, 3));
			this.documentContact.Name = "documentContact";
			this.gridLayoutManager2.SetRowKey(this.documentContact, "rowContact");
			this.gridLayoutManager2.SetStretch(this.documentContact, Garrotro.Adf.UI.Stretch.Horizontal);
			this.documentContact.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.documentContact_KeyPress);
			// 
			// gridEX1
			// 
			this.gridEX1.AcceptsEscape = false;
			this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			resources.ApplyResources(this.gridEX1, "gridEX1");
			this.gridEX1.ColumnAutoResize = true;
			this.gridLayoutManager2.SetColumnKey(this.gridEX1, "columnDefinition6");
			this.gridLayoutManager2.SetColumnSpan(this.gridEX1, 7);
			gridEX1_DesignTimeLayout_Reference_0.Instance = ((object)(resources.GetObject("gridEX1_DesignTimeLayout_Reference_0.Instance")));
			gridEX1_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
            gridEX1_DesignTimeLayout_Reference_0});
			resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
			this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
			this.gridEX1.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.None;
			this.gridEX1.FocusStyle = Janus.Windows.GridEX.FocusStyle.None;
			this.gridEX1.GroupByBoxVisible = false;
			this.gridEX1.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
			this.gridEX1.Name = "gridEX1";
			this.gridEX1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.DarkGray;
			this.gridLayoutManager2.SetRowKey(this.gridEX1, "rowDefinition6");
			this.gridLayoutManager2.SetStretch(this.gridEX1, Garrotro.Adf.UI.Stretch.Fill);
			this.gridEX1.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gridEX1.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
			this.gridEX1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.gridEX1.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(this.gridEX1_RowCheckStateChanged);
			this.gridEX1.RowCountChanged += new System.EventHandler(this.gridEX1_RowCountChanged);
			this.gridEX1.SortKeysChanged += new System.EventHandler(this.gridEX1_SortKeysChanged);
			this.gridEX1.DoubleClick += new System.EventHandler(this.gridEX1_DoubleClick);
			this.gridEX1.GotFocus += new System.EventHandler(this.gridEX1_GotFocus);
			// 
			// buttonContacts
			// 
			this.gridLayoutManager2.SetColumnKey(this.buttonContacts, "columnDefinition6");
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			this.gridLayoutManager2.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 1, 2, 3));
			this.buttonContacts.Name = "buttonContacts";
			this.gridLayoutManager2.SetRowKey(this.buttonContacts, "rowContact");
			this.buttonContacts.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
			this.buttonContacts.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
			this.buttonContacts.Click += new System.EventHandler(this.buttonContacts_Click);
			// 
			// buttonProject
			// 
			this.gridLayoutManager2.SetColumnKey(this.buttonProject, "columnDefinition6");
			resources.ApplyResources(this.buttonProject, "buttonProject");
			this.buttonProject.Name = "buttonProject";
			this.gridLayoutManager2.SetRowKey(this.buttonProject, "rowDefinition8");
			this.buttonProject.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
			this.buttonProject.Click += new System.EventHandler(this.buttonProject_Click);
			// 
			// listDocument
			// 
			this.listDocument.AdditionalFilter = null;
			this.listDocument.AdditionalFilterLite = null;
			this.listDocument.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.None;
			this.gridLayoutManager2.SetColumnKey(this.listDocument, "columnDefinition7");
			this.gridLayoutManager2.SetColumnSpan(this.listDocument, 6);
			this.listDocument.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.listDocument, "listDocument");
			this.gridLayoutManager2.SetMargin(this.listDocument, new Garrotro.Adf.UI.Thickness(2, 6, 2, 1));
			this.listDocument.Name = "listDocument";
			this.listDocument.OnlyAdditionalFilters = false;
			this.gridLayoutManager2.SetRowKey(this.listDocument, "rowDefinition10");
			this.gridLayoutManager2.SetStretch(this.listDocument, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// checkFlag
			// 
			this.gridLayoutManager2.SetAlignment(this.checkFlag, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkFlag, "checkFlag");
			this.checkFlag.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey(this.checkFlag, "columnDefinition10");
			this.checkFlag.Name = "checkFlag";
			this.gridLayoutManager2.SetRowKey(this.checkFlag, "rowContact");
			this.checkFlag.CheckedChanged += new System.EventHandler(this.checkFlag_CheckedChanged);
			// 
			// buttonDocument
			// 
			this.gridLayoutManager2.SetAlignment(this.buttonDocument, System.Drawing.ContentAlignment.BottomLeft);
			this.buttonDocument.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.None;
			this.gridLayoutManager2.SetColumnKey(this.buttonDocument, "columnDefinition6");
			this.buttonDocument.DocumentClass = null;
			resources.ApplyResources(this.buttonDocument, "buttonDocument");
			this.gridLayoutManager2.SetMargin(this.buttonDocument, new Garrotro.Adf.UI.Thickness(2, 4, 2, 4));
			this.buttonDocument.Name = "buttonDocument";
			this.gridLayoutManager2.SetRowKey(this.buttonDocument, "rowDefinition10");
			this.buttonDocument.SelectedEntity = null;
            this.buttonDocument.SelectedProjectID = null;
			this.buttonDocument.SelectedRecord = null;
			this.buttonDocument.Value = -1;
			// 
			// comboFlag
			// 
			this.gridLayoutManager2.SetColumnKey(this.comboFlag, "columnDefinition11");
			this.comboFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFlag.DropDownWidth = 175;
			resources.ApplyResources(this.comboFlag, "comboFlag");
			this.comboFlag.Items.AddRange(new object[] {
            resources.GetString("comboFlag.Items"),
            resources.GetString("comboFlag.Items1"),
            resources.GetString("comboFlag.Items2"),
            resources.GetString("comboFlag.Items3"),
            resources.GetString("comboFlag.Items4"),
            resources.GetString("comboFlag.Items5"),
            resources.GetString("comboFlag.Items6")});
			this.comboFlag.MaxDropDownItems = 20;
			this.comboFlag.Name = "comboFlag";
			this.gridLayoutManager2.SetRowKey(this.comboFlag, "rowContact");
			this.comboFlag.SelectedText = null;
			this.gridLayoutManager2.SetStretch(this.comboFlag, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonTask
			// 
			this.gridLayoutManager2.SetColumnKey(this.buttonTask, "columnDefinition6");
			resources.ApplyResources(this.buttonTask, "buttonTask");
			this.buttonTask.Name = "buttonTask";
			this.gridLayoutManager2.SetRowKey(this.buttonTask, "rowDefinitionTaskAndService");
			this.buttonTask.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
			this.buttonTask.Click += new System.EventHandler(this.buttonTask_Click);
			// 
			// buttonService
			// 
			this.gridLayoutManager2.SetColumnKey(this.buttonService, "columnDefinition10");
			resources.ApplyResources(this.buttonService, "buttonService");
			this.buttonService.Name = "buttonService";
			this.gridLayoutManager2.SetRowKey(this.buttonService, "rowDefinitionTaskAndService");
			this.buttonService.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
			this.buttonService.Click += new System.EventHandler(this.buttonService_Click);
			// 
			// documentService
			// 
			this.documentService.AutoCompleteList = "Project";
			resources.ApplyResources(this.documentService, "documentService");
			this.documentService.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.None;
			this.gridLayoutManager2.SetColumnKey(this.documentService, "columnDefinition11");
			this.documentService.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.documentService.DocumentClass = "Pjm5.ServiceAssignment";
			this.documentService.Name = "documentService";
			this.gridLayoutManager2.SetRowKey(this.documentService, "rowDefinitionTaskAndService");
			this.gridLayoutManager2.SetStretch(this.documentService, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// documentTask
			// 
			this.documentTask.AutoCompleteList = "Project";
			resources.ApplyResources(this.documentTask, "documentTask");
			this.documentTask.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.None;
			this.gridLayoutManager2.SetColumnKey(this.documentTask, "columnDefinition7");
			this.gridLayoutManager2.SetColumnSpan(this.documentTask, 3);
			this.documentTask.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.documentTask.DocumentClass = "Pjm5.Task";
			this.documentTask.Name = "documentTask";
			this.gridLayoutManager2.SetRowKey(this.documentTask, "rowDefinitionTaskAndService");
			this.gridLayoutManager2.SetStretch(this.documentTask, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// checkSentToApprove
			// 
			this.gridLayoutManager2.SetAlignment(this.checkSentToApprove, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkSentToApprove, "checkSentToApprove");
			this.checkSentToApprove.BackColor = System.Drawing.Color.Transparent;
			this.checkSentToApprove.Checked = true;
			this.checkSentToApprove.CheckState = System.Windows.Forms.CheckState.Checked;
			this.gridLayoutManager2.SetColumnKey(this.checkSentToApprove, "columnDefinition7");
			this.gridLayoutManager2.SetColumnSpan(this.checkSentToApprove, 3);
			this.checkSentToApprove.Name = "checkSentToApprove";
			this.gridLayoutManager2.SetRowKey(this.checkSentToApprove, "rowDefinitionNotApproved");
			// 
			// checkUseVariousCurrency
			// 
			this.gridLayoutManager2.SetAlignment(this.checkUseVariousCurrency, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkUseVariousCurrency, "checkUseVariousCurrency");
			this.checkUseVariousCurrency.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey(this.checkUseVariousCurrency, "columnDefinition10");
			this.gridLayoutManager2.SetColumnSpan(this.checkUseVariousCurrency, 3);
			this.checkUseVariousCurrency.Name = "checkUseVariousCurrency";
			this.gridLayoutManager2.SetRowKey(this.checkUseVariousCurrency, "rowDefinition9");
			// 
			// checkSubprojects
			// 
			this.gridLayoutManager2.SetAlignment(this.checkSubprojects, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkSubprojects, "checkSubprojects");
			this.checkSubprojects.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager2.SetColumnKey(this.checkSubprojects, "columnDefinition7");
			this.gridLayoutManager2.SetColumnSpan(this.checkSubprojects, 3);
			this.checkSubprojects.Name = "checkSubprojects";
			this.gridLayoutManager2.SetRowKey(this.checkSubprojects, "rowDefinition9");
			// 
			// documentProject
			// 
			this.documentProject.AutoCompleteList = "Project";
			resources.ApplyResources(this.documentProject, "documentProject");
			this.documentProject.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.None;
			this.gridLayoutManager2.SetColumnKey(this.documentProject, "columnDefinition7");
			this.gridLayoutManager2.SetColumnSpan(this.documentProject, 6);
			this.documentProject.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.documentProject.DocumentClass = "Pjm5.Project";
			this.documentProject.Name = "documentProject";
			this.gridLayoutManager2.SetRowKey(this.documentProject, "rowDefinition8");
			this.gridLayoutManager2.SetStretch(this.documentProject, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// textCategory
			// 
			this.gridLayoutManager2.SetColumnKey(this.textCategory, "columnDefinition11");
			resources.ApplyResources(this.textCategory, "textCategory");
			this.textCategory.Name = "textCategory";
			this.gridLayoutManager2.SetRowKey(this.textCategory, "rowEmployee");
			this.gridLayoutManager2.SetStretch(this.textCategory, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label6
			// 
			this.gridLayoutManager2.SetAlignment(this.label6, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label6, "label6");
			this.gridLayoutManager2.SetColumnKey(this.label6, "columnDefinition10");
			this.label6.Name = "label6";
			this.gridLayoutManager2.SetRowKey(this.label6, "rowEmployee");
			// 
			// textBox1
			// 
			this.gridLayoutManager2.SetColumnKey(this.textBox1, "columnDefinition11");
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.gridLayoutManager2.SetRowKey(this.textBox1, "rowDefinition7");
			this.gridLayoutManager2.SetStretch(this.textBox1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label5
			// 
			this.gridLayoutManager2.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label5, "label5");
			this.gridLayoutManager2.SetColumnKey(this.label5, "columnDefinition10");
			this.label5.Name = "label5";
			this.gridLayoutManager2.SetRowKey(this.label5, "rowDefinition7");
			// 
			// calendarEnd
			// 
			this.gridLayoutManager2.SetColumnKey(this.calendarEnd, "columnDefinition9");
            this.calendarEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarEnd.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.Font")));
			this.calendarEnd.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.HeaderFont")));
			this.calendarEnd.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.DarkGray;
			this.calendarEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarEnd, "calendarEnd");
			this.calendarEnd.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarEnd.Name = "calendarEnd";
			this.calendarEnd.Nullable = true;
			this.gridLayoutManager2.SetRowKey(this.calendarEnd, "rowDefinition7");
			this.calendarEnd.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
			// 
			// calendarStart
			// 
			this.gridLayoutManager2.SetColumnKey(this.calendarStart, "columnDefinition7");
            this.calendarStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.Font")));
            this.calendarStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.HeaderFont")));
			this.calendarStart.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.DarkGray;
			this.calendarStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarStart, "calendarStart");
			this.calendarStart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarStart.Name = "calendarStart";
			this.calendarStart.Nullable = true;
			this.gridLayoutManager2.SetRowKey(this.calendarStart, "rowDefinition7");
			this.calendarStart.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.gridLayoutManager2.SetColumnKey(this.label3, "columnDefinition8");
			this.label3.Name = "label3";
			this.gridLayoutManager2.SetRowKey(this.label3, "rowDefinition7");
			// 
			// label2
			// 
			this.gridLayoutManager2.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager2.SetColumnKey(this.label2, "columnDefinition6");
			this.label2.Name = "label2";
			this.gridLayoutManager2.SetRowKey(this.label2, "rowDefinition7");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition5");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.gridLayoutManager1.SetRowKey(this.buttonCancel, "rowDefinition2");
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.gridLayoutManager1.SetColumnKey(this.buttonOK, "columnDefinition4");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.gridLayoutManager1.SetRowKey(this.buttonOK, "rowDefinition2");
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition14,
            this.columnDefinition5});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.Margin = new Garrotro.Adf.UI.Thickness(4);
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2});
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
			this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(86, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition14
			// 
			this.columnDefinition14.Key = "columnDefinition14";
			this.columnDefinition14.Width = new Garrotro.Adf.UI.GridLength(4, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition5
			// 
			this.columnDefinition5.Key = "columnDefinition5";
			this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(86, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// rowDefinition2
			// 
			this.rowDefinition2.Key = "rowDefinition2";
			// 
			// gridLayoutManager2
			// 
			this.gridLayoutManager2.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition6,
            this.columnDefinition7,
            this.columnDefinition8,
            this.columnDefinition9,
            this.columnDefinition13,
            this.columnDefinition10,
            this.columnDefinition11});
			this.gridLayoutManager2.ContainerControl = this.tabPage1;
			this.gridLayoutManager2.Margin = new Garrotro.Adf.UI.Thickness(4);
			this.gridLayoutManager2.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition7,
            this.rowSeparatorProjectFilter,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinitionNotApproved,
            this.rowDefinition10,
            this.rowDefinitionTaskAndService,
            this.rowEmployee,
            this.rowContact,
            this.rowSeparator,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition3});
			// 
			// columnDefinition6
			// 
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(120, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition7
			// 
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(112, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition8
			// 
			this.columnDefinition8.Key = "columnDefinition8";
			this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(28, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition9
			// 
			this.columnDefinition9.Key = "columnDefinition9";
			this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(112, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition13
			// 
			this.columnDefinition13.Key = "columnDefinition13";
			this.columnDefinition13.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition10
			// 
			this.columnDefinition10.Key = "columnDefinition10";
			this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(86, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition11
			// 
			this.columnDefinition11.Key = "columnDefinition11";
			this.columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// rowDefinition7
			// 
			this.rowDefinition7.Key = "rowDefinition7";
			// 
			// rowSeparatorProjectFilter
			// 
			this.rowSeparatorProjectFilter.Key = "rowSeparatorProjectFilter";
			// 
			// rowDefinition8
			// 
			this.rowDefinition8.Key = "rowDefinition8";
			// 
			// rowDefinition9
			// 
			this.rowDefinition9.Key = "rowDefinition9";
			// 
			// rowDefinitionNotApproved
			// 
			this.rowDefinitionNotApproved.Key = "rowDefinitionNotApproved";
			// 
			// rowDefinition10
			// 
			this.rowDefinition10.Key = "rowDefinition10";
			// 
			// rowDefinitionTaskAndService
			// 
			this.rowDefinitionTaskAndService.Key = "rowDefinitionTaskAndService";
			// 
			// rowEmployee
			// 
			this.rowEmployee.Key = "rowEmployee";
			// 
			// rowContact
			// 
			this.rowContact.Key = "rowContact";
			// 
			// rowSeparator
			// 
			this.rowSeparator.Key = "rowSeparator";
			// 
			// rowDefinition5
			// 
			this.rowDefinition5.Key = "rowDefinition5";
			// 
			// rowDefinition6
			// 
			this.rowDefinition6.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition6.Key = "rowDefinition6";
			// 
			// rowDefinition3
			// 
			this.rowDefinition3.Key = "rowDefinition3";
			// 
			// CalculationSelectorDialog
			// 
			this.AcceptButton = this.buttonFind;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonProperties);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "CalculationSelectorDialog";
			
			this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorDataSection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorProjectFilterSection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager2)).EndInit();
			this.ResumeLayout(false);

		}
		
		public bool ApprovedOnly
		{
			get
			{
				return this.approvedOnly;
			}
			set
			{
				this.approvedOnly = value;
				// Hiding the checkbox is what makes SaveLayout skip it, so approved-only mode
				// never changes the stored preference.
				this.checkSentToApprove.Visible = !ApprovedOnly;
				if(this.approvedOnly)
					this.checkSentToApprove.Checked = false;
			}
		}
		
		/// <summary>
		/// Saving only while the checkbox is visible keeps approved-only mode from overwriting the
		/// user's stored choice.
		/// </summary>
		private bool SaveLayout()
		{
			try
			{
				if (this.checkSentToApprove.Visible)
				{
					// Stored under the same key that LoadLayout reads.
					App.Settings["AppendToDocumentSentToApproveEntries"] = this.checkSentToApprove.Checked;
				}
				return true;
			}
			catch
			{
				// Every exception is swallowed here. OnClosing ignores the result, so a failed
				// save never blocks the dialog from closing.
				return false;
			}
		}
		
		/// <summary>
		/// Returns false on a non-critical failure, such as a stored value that is not a bool;
		/// critical exceptions are rethrown.
		/// </summary>
		private bool LoadLayout()
		{
			try
			{
				if(this.approvedOnly)
				{
					this.checkSentToApprove.Checked = false;
					return true;
				}
				else
				{
					object sent = App.Settings["AppendToDocumentSentToApproveEntries"];
					// Null means the preference was never stored, and the checkbox keeps its
					// designer default of checked.
					if (sent != null)
						this.checkSentToApprove.Checked = (bool) sent;
					return true;
				}
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				else
					return false;
			}
		}

		/// <summary>
		/// Compared with CurrencyCode in OnLoad to decide whether the various-currency option is
		/// offered for expenses.
		/// </summary>
		public string ProjectCurrencyCode { get; set; }
		
		public bool ProjectApplyVAT { get; set; }
		
		public bool ProjectRatesWithVAT { get; set; }
		
		private object parentDocumentClass = null;
		public object ParentDocumentClass
		{
			get
			{
				return this.parentDocumentClass;
			}
			set
			{
				this.parentDocumentClass = value;
			}
		}
		
		private object documentClass = null;
		public object DocumentClass
		{
			get
			{
				return this.documentClass;
			}
			set
			{
				this.documentClass = value;
			}
		}
		
		/// <summary>
		/// Either DBNull or a boxed int, because the pickers cast the project field's value to int
		/// when this is set.
		/// </summary>
		public object ProjectID
		{
			get
			{
				return this.projectID;
			}
			set
			{
				this.projectID = value;
			}
		}
		
		public object DocumentID
		{
			get
			{
				return this.documentID;
			}
			set
			{
				this.documentID = value;
			}
		}
		
		/// <summary>
		/// Null means no rate is known; zero hides the net-sum column for expenses.
		/// </summary>
		public decimal? VATRate
		{
			get { return _VATRate; }
			set { _VATRate = value; }
		}
		

		/// <summary>
		/// Outside the filter tab Enter confirms the dialog; inside it Enter runs the search.
		/// </summary>
		private void tabPage1_Leave(object sender, System.EventArgs e)
		{
			AcceptButton = buttonOK;
		}

		private void tabPage1_Enter(object sender, System.EventArgs e)
		{
			AcceptButton = buttonFind;
		}
		
		private short ContactClass = 0;
		/// <summary>
		/// Written only by RefreshList.
		/// </summary>
		private bool inVariousCurrency = false;
		
		public bool GetStateUseVariousCurrency()
		{
			return inVariousCurrency;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from OnOK, including the validation exceptions it throws, ends in
				// the catch below.
				OnOK();
			}
			catch(Exception x)
			{
				App.ShowError(x);
				// buttonOK carries DialogResult.OK, so resetting to None is what keeps the modal
				// dialog open after a failed validation.
				DialogResult = DialogResult.None;
			}			
		}
		
		/// <summary>
		/// Rebuilds the selection from scratch on every attempt. With the tick column visible it
		/// takes every ticked record row; otherwise it takes only the current row. Any exception
		/// leaves the dialog open through buttonOK_Click.
		/// </summary>
		internal virtual void OnOK()
		{
			this.selected.Clear();
			
			if (this.gridEX1.RootTable.Columns["Selected"].Visible)
			{
				GridEXRow[] rows = this.gridEX1.GetRows();
				foreach(GridEXRow r in rows)
				{
					// The Selected cell must hold a bool. A DBNull there throws on the cast, and
					// buttonOK_Click shows the error.
					if (r != null && r.RowType == RowType.Record && (bool) r.Cells["Selected"].Value)
					{
						// One ticked row whose project-currency total is DBNull rejects the whole
						// selection, and no settings are saved.
						if(r.Cells["TotalSumProjectCurrency"].Value != null && r.Cells["TotalSumProjectCurrency"].Value is DBNull)
							throw new Exception(Properties.Resources.CannotAddExpenseLineWithoutCurrencyRate);
						// DataRow holds a DataRowView from the view that GetDataView built, and
						// that is what callers of Selected receive.
						this.selected.Add(r.DataRow);
					}
						
				}
			}
			else
			{
				// GetRow returns the current row. It may be a group or total row, which is
				// skipped.
				GridEXRow r = this.gridEX1.GetRow();
				if (r != null && r.RowType == RowType.Record)
				{
					this.selected.Add(r.DataRow);
				}
			}
			// Throwing here also keeps the settings below unchanged when nothing was selected.
			if (this.selected.Count == 0)
				throw new Exception(Properties.Resources.EntryListIsEmpty);

			// The various-currency preference is written only when the checkbox was offered and
			// its value differs from the stored one.
			if (checkUseVariousCurrency.Visible &&
				App.Settings.UseVariousCurrencyInCalculationOfExpense != checkUseVariousCurrency.Checked)
			{
				App.Settings.UseVariousCurrencyInCalculationOfExpense = checkUseVariousCurrency.Checked;
			}
			// The subproject preference is written on every successful OK, even when it has not
			// changed.
			App.Settings.IncludingRecordsOfSubprojectsInCalculation = this.checkSubprojects.Checked;
		}
		
		/// <summary>
		/// Holds DataRowView objects. The list is returned by reference, cleared on Cancel and
		/// refilled by each OK.
		/// </summary>
		private System.Collections.ArrayList selected = new ArrayList();
		
		/// <summary>
		/// Returns the same list object each time. A reference kept by the caller sees later Clear
		/// and refill calls.
		/// </summary>
		public System.Collections.ArrayList Selected
		{
			get
			{
				return this.selected;
			}
		}
		
		/// <summary>
		/// buttonCancel carries DialogResult.Cancel, so the dialog closes even if OnCancel throws
		/// and the error is shown.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				OnCancel();
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}
		
		internal virtual void OnCancel()
		{
			this.selected.Clear();
		}

		private void buttonFind_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.RefreshList();
				// Focus moves to the grid, and the grid's GotFocus handler recomputes the total
				// row.
				this.gridEX1.Focus();
				// The text is cleared before the warnings are rebuilt because DifferentSubprojects
				// only appends to it.
				this.notIncludedLabel.Text = "";
				if (buttonDocument.ItemClass.Equals("Pjm5.TimeEntry"))
				{
					NotIncludedTimeEntries();
					DifferentSubprojects();
				}
				else if (buttonDocument.ItemClass.Equals("Pjm5.Expense") || buttonDocument.ItemClass.Equals("Pjm5.PhoneCall"))
				{
					NotIncludedExpenses();
					DifferentSubprojects();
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
		/// isTime is reused for three separate tests. After the line that checks the Expense class
		/// it is true only for expense entries, because a class cannot equal both Expense and
		/// TimeEntry.
		/// </summary>
		private void SetDocumentLayout()
		{
			// isTime is set three times for three separate rules, so each block below reads only
			// the value set just before it.
			bool isTime = false;

			{
				// ParentDocumentClass must hold a boxed short. Null or a boxed int makes this
				// unboxing cast throw.
				short parentClass = (short) this.ParentDocumentClass;
				short cCurrrencyClass = App.DocumentManager.GetClass("Pjm5.Calculation");
				isTime = parentClass == cCurrrencyClass;
				// The currency column is hidden only when the parent is a calculation and various
				// currencies are not in use.
				gridEX1.RootTable.Columns["CurrencyCode"].Visible = isTime && checkUseVariousCurrency.Checked || !isTime;
				
				isTime = ((short)((NamedObject)DocumentClass).Value) == App.DocumentManager.GetClass("Pjm5.Expense");
				// The project-currency total is shown only for expenses.
				gridEX1.RootTable.Columns["TotalSumProjectCurrency"].Visible = isTime;
				
				// Shown on every layout. RefreshList therefore always leaves the tick column
				// visible, and OnOK reads the ticks rather than the current row.
				this.gridEX1.RootTable.Columns["Selected"].Visible = true;
			}
			// Traced cases: an expense stays true, so Sum is hidden and both VAT sums show. A time
			// entry was already false at the previous line, so only Sum shows.
			isTime = isTime && !(((short)((NamedObject)DocumentClass).Value) == App.DocumentManager.GetClass("Pjm5.TimeEntry"));
			gridEX1.RootTable.Columns["Sum"].Visible = !isTime;
			gridEX1.RootTable.Columns["SumWithVAT"].Visible = isTime;
			gridEX1.RootTable.Columns["SumWithoutVAT"].Visible = isTime;

			// Only an explicit zero rate hides the net column; a null rate keeps it.
			if(isTime)
			{
				if(VATRate == 0 && VATRate != null)
					gridEX1.RootTable.Columns["SumWithoutVAT"].Visible = false;
			}
			
			// Service requests have no price, amount or subject, so those columns are hidden.
			isTime = !(((short)((NamedObject)DocumentClass).Value) == App.DocumentManager.GetClass("Pjm5.ServiceRequest"));
			this.gridEX1.RootTable.Columns["Price"].Visible = isTime;
			this.gridEX1.RootTable.Columns["Amount"].Visible = isTime;
			this.gridEX1.RootTable.Columns["FileAs"].Visible = isTime;
			// Time entries label the subject column with a topic caption, and every other class
			// uses the subject caption.
			if(((short)((NamedObject)DocumentClass).Value) == App.DocumentManager.GetClass("Pjm5.TimeEntry"))
			{
				this.gridEX1.RootTable.Columns["FileAs"].Caption = Properties.Resources.Thema;
			}
			else
			{
				this.gridEX1.RootTable.Columns["FileAs"].Caption = Properties.Resources.Subject;
			}
			// Refresh applies the visibility and caption changes before the new data source is
			// set.
			this.gridEX1.Refresh();
			// Calculation mode runs last because its column rules must override the visibility set
			// above.
			if (isCalculation)
			{
				RefreshTableForCalculation();
			}
		}
		
		/// <summary>
		/// SetDocumentLayout runs before the query so the column set matches the class being
		/// loaded.
		/// </summary>
		private void RefreshList()
		{
			this.SetDocumentLayout();
			// The command is looked up by name, and every parameter set below must exist on it.
			using (AdfCommand cmd = App.DataManager.GetCommand("pjm5DocumentLinesSelect"))
			{
				cmd.Parameters["@ProjectID"].Value = this.documentProject.Value;
				// An unboxing or cast failure here, when DocumentClass is not a NamedObject, is
				// raised to the caller. Find shows it as an error.
				cmd.Parameters["@DocumentClass"].Value = ((NamedObject)this.DocumentClass).Value;
				// .Date drops the time part, so both ends of the period are whole days.
				cmd.Parameters["@PeriodStart"].Value = this.calendarStart.Value.Date;
				cmd.Parameters["@PeriodEnd"].Value = this.calendarEnd.Value.Date;
				
				// The employee, task, service and contact filters pass the reference controls'
				// values exactly as they are.
				cmd.Parameters["@Employee"].Value = this.documentEmployee.Value;
				// Index 1 makes a contains pattern: "abc" becomes "%abc%".
				cmd.Parameters["@Category"].Value = this.BuildFilterExpression(1, this.textCategory.Text);
				cmd.Parameters["@CurrencyCode"].Value = this.CurrencyCode;
				cmd.Parameters["@Class"].Value = this.ParentDocumentClass;
				cmd.Parameters["@SentToApprove"].Value = this.checkSentToApprove.Checked;
				cmd.Parameters["@Task"].Value = this.documentTask.Value;
				cmd.Parameters["@Service"].Value = this.documentService.Value;
				cmd.Parameters["@Contact"].Value = this.documentContact.Value;
				cmd.Parameters["@ContactClass"].Value = this.ContactClass;
				// The combo index is sent as the flag only when the flag filter is ticked;
				// otherwise DBNull goes to @Flag.
				cmd.Parameters["@Flag"].Value = this.checkFlag.Checked ? (object)this.comboFlag.SelectedIndex : DBNull.Value;
				// The assignment inside this line also stores the checkbox state in
				// inVariousCurrency, so GetStateUseVariousCurrency reports the state used by the
				// last search, not the checkbox as it is now.
				cmd.Parameters["@UseVariousCurrency"].Value = inVariousCurrency = this.checkUseVariousCurrency.Checked;
                cmd.Parameters["@IncludingRecordsOfSubprojects"].Value = this.checkSubprojects.Checked;
				// The parent class goes out twice, as @Class and as @ParentDocumentClass.
				cmd.Parameters["@ParentDocumentClass"].Value = this.parentDocumentClass;
				// A document picked in the advanced document menu overrides the task or service
				// set just above. Tasks and service assignments reuse @Task and @Service, and any
				// other class goes to @JobID and @JobClass.
				if (this.listDocument.SelectedItem != null)
				{
					if(this.listDocument.SelectedItem.Class == App.DocumentManager.GetClass("Pjm5.Task"))
						cmd.Parameters["@Task"].Value = this.listDocument.SelectedItem.ID;
					else if(this.listDocument.SelectedItem.Class == App.DocumentManager.GetClass("Pjm5.ServiceAssignment"))
						cmd.Parameters["@Service"].Value = this.listDocument.SelectedItem.ID;
					else
					{
						cmd.Parameters["@JobID"].Value = this.listDocument.SelectedItem.ID;
						cmd.Parameters["@JobClass"].Value = this.listDocument.SelectedItem.Class;
					}
				}
				// The connection is disposed when the block ends. The filled table stays alive
				// through the DataView that the grid holds.
				cmd.Parameters["@DocumentID"].Value = this.DocumentID;
				using (AdfConnection cn = App.Session.CreateConnection())
				{
					cmd.Connection = cn;
					using (AdfDataAdapter da = new AdfDataAdapter(cmd))
					{
						DataSet ds = new DataSet();
						da.Fill(ds);
						// Only the first result set is used. Replacing DataSource drops all ticks,
						// which is why RefreshRows records them first.
						this.gridEX1.DataSource = this.GetDataView(ds.Tables[0]);
					}
				}
			}
		}
		
		/// <summary>
		/// No row filter is applied; the rows are sorted by Date and only current rows are shown.
		/// </summary>
		private DataView GetDataView(DataTable table)
		{
			string filter = string.Empty;
			return new DataView(
				table,
				filter,
				"Date",
				DataViewRowState.CurrentRows
				);
		}
		
		/// <summary>
		/// Index 0 gives a starts-with pattern ("abc%"), 1 a contains pattern ("%abc%") and 2 an
		/// ends-with pattern ("%abc"). Empty text returns DBNull so the filter is not applied. A
		/// null text throws on Length, and any other index throws ArgumentException.
		/// </summary>
		private object BuildFilterExpression(int index, string text)
		{
			// Empty text returns before the switch, so an empty category never reaches the index
			// check.
			if(text.Length==0) return DBNull.Value;
			switch(index)
			{
				case 0:
					return string.Format("{0}%", text);
				case 1:
					return string.Format("%{0}%", text);
				case 2:
					return string.Format("%{0}", text);
				default:
					throw new ArgumentException("index out of range", "index");
			}
		}
		
		/// <summary>
		/// Properties is enabled only when the current row is a record, not a group or total row.
		/// </summary>
		protected override void OnUpdateUI(EventArgs e)
		{
			// The base handler runs first, and the button state is then set from the grid's
			// current row.
			base.OnUpdateUI (e);
			GridEXRow row = this.gridEX1.GetRow();
			this.buttonProperties.Enabled = (row != null && row.RowType == RowType.Record);
		}

		private void buttonProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				GridEXRow row = this.gridEX1.GetRow();
				// OnUpdateUI disables this button unless the current row is a record, so row and
				// DataRow are expected to be present here.
				this.OpenItem((DataRowView) row.DataRow);
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}
		
		/// <summary>
		/// After opening the document, the list is reloaded with the ticked rows kept.
		/// </summary>
		private void OpenItem(DataRowView dataRow)
		{
			object documentID = dataRow["ID"];
			// The Class column must hold a short, or this unboxing cast throws and the handler
			// shows the error.
			short documentClass = (short) dataRow["Class"];
			Guid classGuid = App.DocumentManager.GetClassGuid(documentClass);
			// The class number is mapped to its GUID, which selects the document collection that
			// loads the item by ID.
			IDataItem dataItem = App.DocumentManager.Documents[classGuid].GetByID(documentID);
			App.WindowManager.Open(dataItem, null);
			// The list is reloaded right after Open returns, keeping the ticked rows.
			this.RefreshRows();
		}
		
		/// <summary>
		/// Remembers the IDs of ticked rows, reloads the list, then ticks again every row whose ID
		/// is still present. Rows that no longer match the filters lose their tick. The ID column
		/// must hold int values.
		/// </summary>
		private void RefreshRows()
		{
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			foreach(GridEXRow row in this.gridEX1.GetRows())
			{
				if(row.IsChecked)
				{
					// The ID column must hold an int, or this unboxing cast throws.
					list.Add((int)(row.DataRow as DataRowView).Row["ID"]);
				}
			}
			
			// RefreshList replaces the data source, which removes every tick. That is why the IDs
			// were gathered first.
			this.RefreshList();
			this.gridEX1.Focus();
			
			if(list.Count > 0)
			{
				foreach(GridEXRow row in this.gridEX1.GetRows())
				{
					foreach(int id in list)
					{
						// Example: ticks on IDs 5 and 9 before the reload, and only ID 9 comes
						// back, so only that row is ticked again. Each row is compared with every
						// remembered ID.
						if((int)(row.DataRow as DataRowView).Row["ID"] == id)
						{
							row.IsChecked = true;
						}
					}
				}
			}
		}
		
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The preview row is a grid display option only; it does not change the query or
				// the selection.
				this.gridEX1.RootTable.PreviewRow = this.checkBox1.Checked;
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		private void gridEX1_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Double-click confirms only when there is no tick column. An exception from OnOK
				// leaves the dialog open.
				if (this.gridEX1.RootTable.Columns["Selected"].Visible == false)
				{
					this.OnOK();
					// OnOK must succeed before the result is set. If it throws, the catch below
					// leaves the dialog open.
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		private void buttonService_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (ServiceSelectorDialog dialog = new ServiceSelectorDialog())
				{
					// As in ShowEditor, the preset ProjectID is checked but the field's value is
					// sent, and the two match once OnLoad has run.
					if (this.ProjectID != DBNull.Value)
						dialog.ProjectId = (int) this.documentProject.Value;
					if (dialog.ShowDialog (this) == DialogResult.OK)
					{
						// Only the service ID is stored. It reaches the query as @Service at the
						// next search.
						documentService.Value = dialog.SelectedItem.ID;
					}
				}
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		private void buttonTask_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (TaskSelectorDialog dialog = new TaskSelectorDialog())
				{
					if (this.ProjectID != DBNull.Value)
						dialog.ProjectId = (int) this.documentProject.Value;
					dialog.State = null;
					if (dialog.ShowDialog (this) == DialogResult.OK)
					{
						// The task ID is sent as @Task at the next search, unless a document
						// picked in the document menu replaces it.
						documentTask.Value = dialog.SelectedItem.ID;
					}
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}
		#region ProjectData
		/// <summary>
		/// Returns the project's currency, VAT flag and rates-with-VAT flag. buttonProject_Click
		/// reads them by column position from the first row.
		/// </summary>
		private DataSet GetData(object ProjectID)
		{  
			DataSet ds = new DataSet();
			using(AdfCommand cmd = App.DataManager.GetCommand("pjm7ProjectGetInfoForServiceSelectorDialog"))
			{
				cmd.Parameters["@ID"].Value = ProjectID;
				using (AdfConnection cn = App.Session.CreateConnection())
				{
					cmd.Connection = cn;
					using(AdfDataAdapter da = new AdfDataAdapter(cmd))
					{
						da.Fill(ds);
					}
				}  
			}
			return ds;
		}

		/// <summary>
		/// Passes the currency, VAT and rates-with-VAT values of the preset project (columns 0, 1
		/// and 2 of the first row) to the project picker. bool.Parse needs the text True or False.
		/// </summary>
		private void buttonProject_Click(object sender, System.EventArgs e)
		{
			// The preset projectID is queried, not the value now in the project field.
			DataSet _filter = GetData(this.projectID);
			try
			{
				using (ProjectSelectorDialog dialog = new ProjectSelectorDialog("pjm7ProjectBrowseSelectorDialogForCalculation", true))
				{
					dialog.OnlyForProjectMember = false;
					dialog.ContractOnly = 0;
					// A missing row throws IndexOutOfRangeException, and the catch below shows it
					// as an error.
					dialog.CurrencyCode = _filter.Tables[0].Rows[0][0].ToString();
					dialog.ApplyVAT = bool.Parse(_filter.Tables[0].Rows[0][1].ToString());
					dialog.RatesWithVAT = bool.Parse(_filter.Tables[0].Rows[0][2].ToString());
					if (dialog.ShowDialog (this) == DialogResult.OK)
					{
						// The picked project replaces the filter for the next search. RefreshList
						// reads documentProject.Value, not projectID.
						documentProject.Value = dialog.SelectedItem.ID;
					}
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}
		#endregion
		
		/// <summary>
		/// Totals only the rows whose first root-table column equals true, which are the ticked
		/// rows. A column listed in calculatedColumns but missing from the grid is skipped. A null
		/// total shows as 0, and 1234.5 shows as "1,234.50".
		/// </summary>
		private void CalculateTotalRow()
		{
			System.Collections.Generic.IEnumerable<string> calculatedColumnsList;
			{
				calculatedColumnsList = this.calculatedColumns;
			}
			if (this.gridEX1.RowCount > 0)
			{
				GridEXFilterCondition totalRowFilter = new GridEXFilterCondition();
				// Column 0 is taken to be the tick column, so the filter counts only rows ticked
				// true.
				totalRowFilter.Column = this.gridEX1.RootTable.Columns[0];
				totalRowFilter.ConditionOperator = ConditionOperator.Equal;
				totalRowFilter.Value1 = true;
				GridEXFormatStyle fontBoldStyle = new GridEXFormatStyle();
				fontBoldStyle.FontBold = TriState.True;
				GridEXRow totalRow = this.gridEX1.GetTotalRow();

				if (totalRow != null)
				{
					foreach (string column in calculatedColumnsList)
					{
						GridEXColumn gridEXColumn = this.gridEX1.RootTable.Columns[column];
						if (gridEXColumn != null)
						{
							decimal sum;
							// GetTotal is called twice with the same filter, and the second result
							// must be a decimal for the cast to work.
							if (this.gridEX1.GetTotal(gridEXColumn, AggregateFunction.Sum, totalRowFilter) == null)
								sum = 0;
							else
								sum = (decimal)this.gridEX1.GetTotal(gridEXColumn, AggregateFunction.Sum, totalRowFilter);
							// The cell text replaces the grid's own aggregate. The number format
							// follows the current culture, so separators can differ from 1,234.50.
							totalRow.Cells[column].Text = sum.ToString("#,##0.00");
							totalRow.Cells[column].FormatStyle = fontBoldStyle;
						}
					}
				}
			}
		}

		private void gridEX1_RowCheckStateChanged(object sender, Janus.Windows.GridEX.RowCheckStateChangeEventArgs e)
		{
			// Totals cover ticked rows only, so every change of a tick recomputes them.
			this.CalculateTotalRow();
		}

		private void gridEX1_RowCountChanged(object sender, EventArgs e)
		{
			// The total row is shown only when there are rows to total.
			if (this.gridEX1.RowCount > 0)
			{
				// The total row is switched on before CalculateTotalRow runs, because GetTotalRow
				// returns a row to fill only while it is shown.
				this.gridEX1.TotalRow = InheritableBoolean.True;
				this.CalculateTotalRow();
			}
			else
				this.gridEX1.TotalRow = InheritableBoolean.False;
		}

		private void gridEX1_SortKeysChanged(object sender, EventArgs e)
		{
			// Sorting rebuilds the rows, so the bold custom totals are written again.
			this.CalculateTotalRow();
		}

		private void gridEX1_GotFocus(object sender, EventArgs e)
		{
			// Focus also recomputes, which covers the reload started by buttonFind_Click.
			this.CalculateTotalRow();
		}

		private void checkFlag_CheckedChanged(object sender, EventArgs e)
		{
			// Enabled only while ticked. RefreshList ignores the combo when the box is unticked.
			this.comboFlag.Enabled = this.checkFlag.Checked;
		}

		private void buttonContacts_Click(object sender, EventArgs e)
		{
			try
			{
				using (ContactSelectorDialog dialog = new ContactSelectorDialog())
				{
					// The contact picker is limited to a company only when CustomerCompanyID is
					// non-zero.
					if (this.CustomerCompanyID != 0)
					{
						dialog.CompanyID = (int) this.CustomerCompanyID;
					}
					dialog.RadioPrivate = true;
					if (dialog.ShowDialog (this) == DialogResult.OK)
					{
						// The contact lookup switches between employees and companies to match the
						// pick. Any other class keeps the previous lookup but still takes the ID.
						if (dialog.Selected.Class == App.DocumentManager.GetClass("Adf.Employee"))
						{
							this.documentContact.DocumentClass = "Adf.Employee";
							this.documentContact.AutoCompleteList = "Employee";
						}
						else if (dialog.Selected.Class == App.DocumentManager.GetClass("Adf.Company"))
						{
							this.documentContact.DocumentClass = "Adf.Company";
							this.documentContact.AutoCompleteList = "Company";
						}
						this.documentContact.Value = dialog.Selected.ID;
						// The class goes with the ID so the query can tell an employee ID from a
						// company ID.
						this.ContactClass = dialog.Selected.Class;
					}
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonEmployee_Click(object sender, EventArgs e)
		{
			try
			{
				using (ContactSelectorDialog dialog = new ContactSelectorDialog())
				{
					// The picker is limited to the user's own employees, and the pick fills only
					// the employee filter.
					dialog.EmployeeOnly = true;
                    dialog.OnlyOwn = true;
                    dialog.EmployeeCalculation = true;
					if (dialog.ShowDialog (this) == DialogResult.OK)
					{
						// The employee ID is sent as @Employee at the next search.
						this.documentEmployee.Value = dialog.Selected.ID;
					}
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Typing into an empty contact field resets the lookup to employees, since an earlier pick
		/// may have switched it to companies.
		/// </summary>
		public void documentContact_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.documentContact.Value == DBNull.Value)
			{
				this.documentContact.DocumentClass = "Adf.Employee";
				this.documentContact.AutoCompleteList = "Employee";
			}
		}

		private object documentClass1 = null;
		public object DocumentClass1
		{
			get
			{
				return this.documentClass1;
			}
			set
			{
				this.documentClass1 = value;
			}
		}
		
		/// <summary>
		/// Uses the same project, class, period and subproject filters as the list, so the warnings
		/// describe the same search. The first result set feeds the flag counts and the second and
		/// third feed DifferentSubprojects.
		/// </summary>
		private DataSet GetNotIncludedRecords()
		{
			// Every call runs a new query, so OnLoad and Find each fetch this data twice: once for
			// the flag counts and once for the subprojects.
			DataSet ds = new DataSet();
			using (AdfCommand cmd = App.DataManager.GetCommand("pjm7CalculationLinesNotIncludedRecords"))
			{
				cmd.Parameters["@ProjectID"].Value = this.documentProject.Value;
				cmd.Parameters["@DocumentClass"].Value = ((NamedObject)this.DocumentClass).Value;
				cmd.Parameters["@PeriodStart"].Value = this.calendarStart.Value.Date;
                cmd.Parameters["@PeriodEnd"].Value = this.calendarEnd.Value.Date;
                cmd.Parameters["@IncludingRecordsOfSubprojects"].Value = this.checkSubprojects.Checked;
                // Each call opens its own connection and disposes it before returning the filled
                // DataSet.
                using (AdfConnection cn = App.Session.CreateConnection())
				{
					cmd.Connection = cn;
					using (AdfDataAdapter da = new AdfDataAdapter(cmd))
					{
						da.Fill(ds);
					}
				}
			}
			return ds;
		}
		
		private void NotIncludedTimeEntries()
		{
			DataSet ds = this.GetNotIncludedRecords();
			int countRow = 0;
			// DataAdapter.Fill names result sets Table, Table1, Table2 and so on. A missing name
			// means the procedure returned fewer sets.
			if (ds.Tables.Contains("Table"))
				countRow = ds.Tables[0].Rows.Count;
			if (countRow != 0)
			{
				int Draft = 0;  // черновик
				int NotBillable = 0; // не оплачиваемое
				int Meeting = 0; // Встреча
				decimal DraftTime = 0;
				decimal NotBillableTime = 0;
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					// Flag 1 adds to the draft count and time, flag 2 to the not-billable count
					// and time, and flag 3 to meetings. Any other flag value is ignored.
					if ((int) dr["Flag"] == 1)
					{
						// Count must be an int and Time a decimal, or these unboxing casts throw.
						// Example: rows (flag 1, count 3, time 2.5) and (flag 2, count 1, time
						// 0.75) give 3 drafts, 2.5 hours, 1 not billable and 0.75 hours, which
						// selects the draft-and-not-billable message.
						Draft += (int) dr["Count"];
						DraftTime += (decimal) dr["Time"];
					}
					else if ((int) dr["Flag"] == 2)
					{
						NotBillable += (int) dr["Count"];
						NotBillableTime += (decimal) dr["Time"];
					}
					else if ((int) dr["Flag"] == 3)
					{
						Meeting += (int) dr["Count"];
					}
				}
				this.notIncludedLabel.Visible = true;
				this.pictureBox1.Visible = true;
				// Each combination of non-zero counts has its own resource text. If all three are
				// zero, the label is made visible but its text is left as the caller set it.
				if (Draft != 0 && NotBillable != 0 && Meeting != 0)
				{
					// Each resource text takes its format arguments in the order passed, so
					// changing a resource string means keeping these positions.
					notIncludedLabel.Text = string.Format(Properties.Resources.NotIncludedTimeEntries, Draft, DraftTime, NotBillable, NotBillableTime, Meeting);
				}
				else if (Draft != 0 && NotBillable == 0 && Meeting == 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.DraftTimeEntries, Draft, DraftTime);
				}
				else if (Draft == 0 && NotBillable != 0 && Meeting == 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.NotBillableTimeEntries, NotBillable, NotBillableTime);
				}
				else if (Draft == 0 && NotBillable == 0 && Meeting != 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.MeetingRequests, Meeting);
				}
				else if (Draft != 0 && NotBillable != 0 && Meeting == 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.DraftAndNotBillableTimeEntries, Draft, DraftTime, NotBillable, NotBillableTime);
				}
				else if (Draft != 0 && NotBillable == 0 && Meeting != 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.DraftTimeEntriesAndMeetingRequests, Draft, DraftTime, Meeting);
				}
				else if (Draft == 0 && NotBillable != 0 && Meeting != 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.NotBillableTimeEntriesAndMeetingRequests, NotBillable, NotBillableTime, Meeting);
				}
			}
			else
			{
				// With no rows the warning area is hidden. DifferentSubprojects can still show it
				// again.
				this.notIncludedLabel.Visible = false;
				this.pictureBox1.Visible = false;
			}
		}
		
		private void NotIncludedExpenses()
		{
			// Works like NotIncludedTimeEntries but keeps counts only, with no time and no
			// meetings. Rows with flag 3 or any other value are ignored.
			DataSet ds = this.GetNotIncludedRecords();
			int countRow = 0;
			if (ds.Tables.Contains("Table"))
				countRow = ds.Tables[0].Rows.Count;
			if (countRow != 0)
			{
				int Draft = 0;  // черновик
				int NotBillable = 0; // не оплачиваемое
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					if ((int) dr["Flag"] == 1)
					{
						Draft += (int) dr["Count"];
					}
					else if ((int) dr["Flag"] == 2)
					{
						NotBillable += (int) dr["Count"];
					}
				}
				// If only ignored flags came back, both counts are zero and the label is shown
				// with its text unchanged.
				this.notIncludedLabel.Visible = true;
				this.pictureBox1.Visible = true;
				if (Draft != 0 && NotBillable != 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.NotIncludedExpenses, Draft, NotBillable);
				}
				else if (Draft != 0 && NotBillable == 0)
				{
					// Example: 2 draft rows and no non-billable rows give the draft-only message
					// with 2.
					notIncludedLabel.Text = string.Format(Properties.Resources.DraftExpenses, Draft);
				}
				else if (Draft == 0 && NotBillable != 0)
				{
					notIncludedLabel.Text = string.Format(Properties.Resources.NotBillableExpenses, NotBillable);
				}
			}
			else
			{
				this.notIncludedLabel.Visible = false;
				this.pictureBox1.Visible = false;
			}
		}
		
		/// <summary>
		/// Reads the second and third result sets (Table1, Table2) and lists their project codes as
		/// "P1, P2". It appends to the label text and never hides the label, so it must run after
		/// NotIncludedTimeEntries or NotIncludedExpenses. Those may hide the label or set its first
		/// line.
		/// </summary>
		private void DifferentSubprojects()
		{
			DataSet ds = this.GetNotIncludedRecords();
			// If both counts are zero, nothing is changed, so the label visibility set by the
			// earlier call stays.
			int countRowDifferentVAT = 0;
			int countRowDifferentCurrency = 0;
            if (ds.Tables.Contains("Table1"))
				countRowDifferentVAT = ds.Tables[1].Rows.Count;
            if (ds.Tables.Contains("Table2"))
                countRowDifferentCurrency = ds.Tables[2].Rows.Count;
			if (countRowDifferentVAT != 0)
			{
				this.notIncludedLabel.Visible = true;
				this.pictureBox1.Visible = true;
				string str ="";
				for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
				{
					// Example: project codes P1 and P2 give "P1, P2". A single code gives just
					// that code.
					if (i > 0)
						str += ", " + ds.Tables[1].Rows[i]["ProjectCode"].ToString();
					else
						str += ds.Tables[1].Rows[i]["ProjectCode"].ToString();
				}
				// When no earlier warning exists the message starts the label. Otherwise it goes
				// on a new line, so both messages show.
				if (notIncludedLabel.Text == "")
				{
					notIncludedLabel.Text += string.Format(Properties.Resources.DifferentVAT, str);
				}
				else
				{
					notIncludedLabel.Text += "\n" + string.Format(Properties.Resources.DifferentVAT, str);
				}
			}
			// Runs after the VAT block, so when both lists exist the currency message always comes
			// after the VAT message, on its own line.
			if (countRowDifferentCurrency != 0)
			{
				this.notIncludedLabel.Visible = true;
				this.pictureBox1.Visible = true;
				string str = "";
                for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
				{
                    if (i > 0)
                        str += ", " + ds.Tables[2].Rows[i]["ProjectCode"].ToString();
                    else
                        str += ds.Tables[2].Rows[i]["ProjectCode"].ToString();
				}
				// The VAT message above, if any, makes the text non-empty, so this message is put
				// on a new line after it.
				if (notIncludedLabel.Text == "")
				{
					notIncludedLabel.Text += string.Format(Properties.Resources.DifferentCurrency, str);
				}
				else
				{
					notIncludedLabel.Text += "\n" + string.Format(Properties.Resources.DifferentCurrency, str);
				}
			}
		}
	}
}
