/*
 * Edits a contract-style document: date range, supplier and customer, managers, bank account,
 * currencies and invoice terms, all laid out by one grid manager. PreInitialize fills the combo
 * lists, hides the manual sections for a project template and filters bank accounts by supplier
 * before the base class binds the data. PostInitialize then records the loaded manager assistant
 * as a baseline. On Save, OnCommandExecuted compares the assistant with that baseline and may set
 * AddManagerAssistantToParticipants and a flag. The next PostInitialize reads that flag and resets
 * the Assignment cache. The start-before-end date rule is checked in four places: the two
 * ValueChanged handlers warn, OnSaving cancels the save, and OnBeforeValidate throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
	public sealed class ContractControl : ContractBase
	{
		/// <summary>
		/// Container that owns the non-visual components, among them gridLayoutManager1; Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label5;
		private Garrotro.Adf.UI.Separator separator4;
		private System.Windows.Forms.Label label4;
		private DropDownList comboBankAccount;
		private Separator separator1;
		private Label label10;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboStatementCurrency;
		private Label label9;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboInvoiceCurrency;
		private Label label11;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFactureCurrency;
		private Label label1;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboBoxStatementCurrencyPoint;
		private Separator separator3;
		private Label label3;
		private IntegerUpDown numericInvoiceExpirationPeriod;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboInvoiceExpirationPeriodType;
		private Label label7;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioPaymentCurrencyPoint;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioInvoiceCurrencyPoint;
		private Garrotro.Adf.UI.CalendarCombo calendarEndDate;
		/// <summary>
		/// Places every child by row and column keys. Its columns are added in the order 1, 2, 9,
		/// 3, 4, 10, 11, 5, 8, 6, 7, so an index into ColumnDefinitions is not the number in a
		/// definition's name.
		/// </summary>
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private ColumnDefinition columnDefinition3;
		private ColumnDefinition columnDefinition4;
		private ColumnDefinition columnDefinition5;
		private ColumnDefinition columnDefinition6;
		private ColumnDefinition columnDefinition7;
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
		private RowDefinition rowDefinition11;
		private RowDefinition rowDefinition12;
		private RowDefinition rowDefinition13;
		private RowDefinition rowDefinition14;
		private RowDefinition rowDefinition15;
		private RowDefinition rowDefinition17;
		private RowDefinition rowDefinition23;
		private ColumnDefinition columnDefinition9;
		private RowDefinition rowDefinition16;
		private ColumnDefinition columnDefinition8;
		private DocumentReference listManagerAssistant;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonManagerAssistant;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCustomerFinanceManager;
		private DocumentReference listCustomerFinanceManager;
		private DocumentReference listFinanceManager;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFinanceManager;
		private ColumnDefinition columnDefinition10;
		private ColumnDefinition columnDefinition11;
		private RowDefinition rowDefinition18;

		/// <summary>
		/// The tuning must follow InitializeComponent, because the fields are null until then. By
		/// the AddRange order, index 0 is columnDefinition1 and index 7 is columnDefinition5; both
		/// widen from the designer's 96 pixels to 101. The six buttons get 121 pixels, the width of
		/// columnDefinition9.
		/// </summary>
		public ContractControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Tune up GridLayoutManager
			gridLayoutManager1.ColumnDefinitions[0].Width = gridLayoutManager1.ColumnDefinitions[7].Width = new GridLength(101);
			// certain custom buttons must have equal width
			buttonSupplier.Width = buttonFinanceManager.Width = buttonManagerAssistant.Width =
				buttonCustomer.Width = buttonCustomerFinanceManager.Width = buttonResponsiblePerson.Width = 121;

			// Adjust size of commentBox on high DPI
			if (SystemParameters.DpiX == 120)	// 125%
				gridLayoutManager1.SetMargin(this.textComments, new Thickness(0, 2, 0, 3));

			// Overrides the designer's MiddleLeft so these labels sit at the top, 3 pixels down.
			this.gridLayoutManager1.SetAlignment(labelName, System.Drawing.ContentAlignment.TopLeft);
			this.gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.TopLeft);
			this.gridLayoutManager1.SetMargin(labelName, new Thickness(2, 3, 2, 2));
			this.gridLayoutManager1.SetMargin(this.labelNumber, new Thickness(2, 3, 2, 2));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose; a finalizer call goes
			// straight to the base.
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// The steps run in order: fill empty lists, replace a null period with 0, decide template
		/// or not, set section visibility, then set the bank filter. base.PreInitialize comes last,
		/// so binding sees the finished lists and filter.
		/// </summary>
		protected override void PreInitialize()
		{
			// PreInitialize can run on a control that already holds items; filling only empty
			// lists avoids duplicate entries.
			if (this.comboInvoiceExpirationPeriodType.Items.Count == 0)
			{
				this.comboInvoiceExpirationPeriodType.Items.AddRange(new object[] {
                    Properties.Resources.comboInvoiceExpirationPeriodType_Items,
                    Properties.Resources.comboInvoiceExpirationPeriodType_Items1});
			}

			if (this.comboStatementCurrency.Items.Count == 0)
			{
				// The statement, invoice and facture currency combos all get the same two resource
				// strings, so they offer identical choices.
				this.comboStatementCurrency.Items.AddRange(new object[] {
                    Properties.Resources.comboFinanceCurrency_Items,
                    Properties.Resources.comboFinanceCurrency_Items1});
			}
			if (this.comboInvoiceCurrency.Items.Count == 0)
			{
				this.comboInvoiceCurrency.Items.AddRange(new object[] {
                    Properties.Resources.comboFinanceCurrency_Items,
                    Properties.Resources.comboFinanceCurrency_Items1});
			}
			if (this.comboFactureCurrency.Items.Count == 0)
			{
				this.comboFactureCurrency.Items.AddRange(new Object[] {
					Properties.Resources.comboFinanceCurrency_Items,
					Properties.Resources.comboFinanceCurrency_Items1});
			}
			if (this.comboBoxStatementCurrencyPoint.Items.Count == 0)
			{
				this.comboBoxStatementCurrencyPoint.Items.AddRange(new Object[] {
					Properties.Resources.comboBoxStatementCurrencyPoint_Items,
					Properties.Resources.comboBoxStatementCurrencyPoint_Items1});
			}


			// With NullBehavior Interpret, a null period on a loaded record would show blank; it
			// shows 0 instead.
			if (DataSource.State > 0 && DataSource["InvoiceExpirationPeriod"] == DBNull.Value)
			{
				this.numericInvoiceExpirationPeriod.Value = 0;
			}


			// Exact string match on the class name; any other class, including a differently cased
			// name, counts as a non-template.
			bool isTemplate = Adf.App.DocumentManager.GetClassName(DataSource.Guid) == "Pjm5.ProjectTemplate";

			//hide all manual fields for project template                
			EnableInitialBalance(!isTemplate);

			// The statements that follow switch three sections as groups: the bank account row
			// (separator4), the expiration and currency-point rows (separator3) and the currency
			// rows (separator1).
			this.separator4.Visible = !isTemplate;
			this.label4.Visible = !isTemplate;
			this.comboBankAccount.Visible = !isTemplate;

			this.separator3.Visible = !isTemplate;
			this.label3.Visible = !isTemplate;
			this.numericInvoiceExpirationPeriod.Visible = !isTemplate;
			this.comboInvoiceExpirationPeriodType.Visible = !isTemplate;
			this.label7.Visible = !isTemplate;
			this.radioPaymentCurrencyPoint.Visible = !isTemplate;
			this.radioInvoiceCurrencyPoint.Visible = !isTemplate;

			this.separator1.Visible = !isTemplate;
			this.label10.Visible = !isTemplate;
			this.comboStatementCurrency.Visible = !isTemplate;
			this.label9.Visible = !isTemplate;
			this.comboInvoiceCurrency.Visible = !isTemplate;
			this.label11.Visible = !isTemplate;
			// ShowFacture is read only when the record is not a template, so templates always hide
			// the facture fields.
			if (label11.Visible)
			{
				// The setting is unboxed as bool, so a null or non-bool value throws here.
				label11.Visible = (bool)Adf.App.Settings["ShowFacture"];
			}
			this.comboFactureCurrency.Visible = !isTemplate;
			if (comboFactureCurrency.Visible)
			{
				comboFactureCurrency.Visible = (bool)Adf.App.Settings["ShowFacture"];
			}
			this.label1.Visible = !isTemplate;
			this.comboBoxStatementCurrencyPoint.Visible = !isTemplate;

			// With no supplier the filter stays empty and every bank account is listed; supplier
			// 12 gives "[CompanyID]=12 AND [State] = 1".
			string filter = "";
			if (DataSource["SupplierCompanyID"] != DBNull.Value)
			{
				// The company value is inserted through its ToString, so the filter relies on it
				// being numeric.
				filter += String.Format("[CompanyID]={0} AND [State] = 1", DataSource["SupplierCompanyID"]);
			}
			comboBankAccount.RowFilter = filter;
			// The filter is set before the base call so the list is filtered when the data is
			// bound.
			base.PreInitialize();
		}

		/// <summary>
		/// Baseline assistant ID from the last load or save, or -1 when none was selected.
		/// OnCommandExecuted compares against it.
		/// </summary>
		private int currentManagerAssistantID;
		/// <summary>
		/// Set by a project save that asked to add the assistant; the next PostInitialize consumes
		/// it and clears it.
		/// </summary>
		private bool listOfProjectParticipantsWasChanged = false;

		protected override void PostInitialize()
		{
			base.PostInitialize();

			// A save that added a participant leaves the cached Assignment source stale; resetting
			// it lets the next participant check see the new row.
			if (listOfProjectParticipantsWasChanged)
			{
				Adf.App.ComboDataSources["Assignment"].Reset();
				listOfProjectParticipantsWasChanged = false;
			}

			// Taken after base.PostInitialize so the baseline is the assistant as loaded or just
			// saved.
			currentManagerAssistantID = listManagerAssistant.SelectedItem == null ? -1 : listManagerAssistant.SelectedItem.ID;
		}

		/// <summary>
		/// Maps the two radio buttons to the 0 or 1 stored for the currency point.
		/// </summary>
		public object PaymentCurrencyPoint
		{
			get
			{
				// Payment radio gives 0, invoice radio gives 1; the boxed 0 makes the conditional
				// type object.
				return radioPaymentCurrencyPoint.Checked ? (object)0 : 1;
			}
			// Any value that is not DBNull must be a boxed int: a null reference or another boxed
			// numeric type throws on the cast.
			set
			{
				// DBNull and any value other than 1 select the payment radio.
				if (value != DBNull.Value && (int)value == 1)
					radioInvoiceCurrencyPoint.Checked = true;
				else
					radioPaymentCurrencyPoint.Checked = true;

			}

		}

		/// <summary>
		/// Despite the parameter name, only label3's visibility changes.
		/// </summary>
		private void EnableInitialBalance(bool visible)
		{
			label3.Visible = visible;
		}

		protected override void OnBeforeValidate(EventArgs e)
		{
			// An empty end date skips the check; a start later than the end stops validation with
			// an exception.
			if (!this.calendarEndDate.IsNullDate && this.calendarDate.Value > this.calendarEndDate.Value)
			{
				throw new Exception(Properties.Resources.StartHasToBeMoreThanEnd);
			}
			base.OnBeforeValidate(e);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContractControl));
			this.label5 = new System.Windows.Forms.Label();
			this.calendarEndDate = new Garrotro.Adf.UI.CalendarCombo();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition14 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition15 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition16 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition17 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition18 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition23 = new Garrotro.Adf.UI.RowDefinition();
			this.separator4 = new Garrotro.Adf.UI.Separator();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBankAccount = new Garrotro.Adf.UI.DropDownList();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			this.label10 = new System.Windows.Forms.Label();
			this.comboStatementCurrency = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.label9 = new System.Windows.Forms.Label();
			this.comboInvoiceCurrency = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.label11 = new System.Windows.Forms.Label();
			this.comboFactureCurrency = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxStatementCurrencyPoint = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.separator3 = new Garrotro.Adf.UI.Separator();
			this.label3 = new System.Windows.Forms.Label();
			this.numericInvoiceExpirationPeriod = new Garrotro.Adf.UI.IntegerUpDown();
			this.comboInvoiceExpirationPeriodType = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.label7 = new System.Windows.Forms.Label();
			this.radioPaymentCurrencyPoint = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioInvoiceCurrencyPoint = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.buttonManagerAssistant = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.listManagerAssistant = new Garrotro.Adf.UI.DocumentReference();
			this.buttonCustomerFinanceManager = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.listCustomerFinanceManager = new Garrotro.Adf.UI.DocumentReference();
			this.buttonFinanceManager = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.listFinanceManager = new Garrotro.Adf.UI.DocumentReference();
			((System.ComponentModel.ISupportInitialize)(this.separatorSupplier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorCustomer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator3)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonResponsiblePerson
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonResponsiblePerson, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.buttonResponsiblePerson, "buttonResponsiblePerson");
			this.gridLayoutManager1.SetColumnKey(this.buttonResponsiblePerson, "columnDefinition5");
			this.gridLayoutManager1.SetColumnSpan(this.buttonResponsiblePerson, 2);
			this.gridLayoutManager1.SetRowKey(this.buttonResponsiblePerson, "rowDefinition6");
			// 
			// listResponsiblePerson
			// 
			this.gridLayoutManager1.SetAlignment(this.listResponsiblePerson, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.listResponsiblePerson, "listResponsiblePerson");
			this.gridLayoutManager1.SetColumnKey(this.listResponsiblePerson, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.listResponsiblePerson, 7);
			this.gridLayoutManager1.SetRowKey(this.listResponsiblePerson, "rowDefinition6");
			this.gridLayoutManager1.SetStretch(this.listResponsiblePerson, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonSupplier
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonSupplier, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
			this.gridLayoutManager1.SetColumnKey(this.buttonSupplier, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.buttonSupplier, 2);
			this.gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowDefinition4");
			// 
			// buttonCustomer
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCustomer, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
			this.gridLayoutManager1.SetColumnKey(this.buttonCustomer, "columnDefinition5");
			this.gridLayoutManager1.SetColumnSpan(this.buttonCustomer, 2);
			this.gridLayoutManager1.SetRowKey(this.buttonCustomer, "rowDefinition4");
			// 
			// listSupplierID
			// 
			this.gridLayoutManager1.SetAlignment(this.listSupplierID, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.listSupplierID, "columnDefinition9");
			this.gridLayoutManager1.SetColumnSpan(this.listSupplierID, 4);
			resources.ApplyResources(this.listSupplierID, "listSupplierID");
			this.gridLayoutManager1.SetRowKey(this.listSupplierID, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.listSupplierID, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listCustomerID
			// 
			this.gridLayoutManager1.SetAlignment(this.listCustomerID, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.listCustomerID, "listCustomerID");
			this.gridLayoutManager1.SetColumnKey(this.listCustomerID, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.listCustomerID, 7);
			this.gridLayoutManager1.SetRowKey(this.listCustomerID, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.listCustomerID, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// separatorSupplier
			// 
			this.gridLayoutManager1.SetAlignment(this.separatorSupplier, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separatorSupplier, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separatorSupplier, 6);
			resources.ApplyResources(this.separatorSupplier, "separatorSupplier");
			this.gridLayoutManager1.SetMargin(this.separatorSupplier, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.separatorSupplier, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.separatorSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// separatorCustomer
			// 
			this.gridLayoutManager1.SetAlignment(this.separatorCustomer, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separatorCustomer, "columnDefinition5");
			this.gridLayoutManager1.SetColumnSpan(this.separatorCustomer, 11);
			resources.ApplyResources(this.separatorCustomer, "separatorCustomer");
			this.gridLayoutManager1.SetMargin(this.separatorCustomer, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.separatorCustomer, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.separatorCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// labelDate
			// 
			this.gridLayoutManager1.SetAlignment(this.labelDate, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelDate, "labelDate");
			this.gridLayoutManager1.SetColumnKey(this.labelDate, "columnDefinition1");
			this.gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.labelDate, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// calendarDate
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarDate, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.calendarDate, "columnDefinition9");
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
			this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Silver;
			this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarDate, "calendarDate");
			this.gridLayoutManager1.SetRowKey(this.calendarDate, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.calendarDate, Garrotro.Adf.UI.Stretch.Horizontal);
			this.calendarDate.ValueChanged += new System.EventHandler(calendarStart_ValueChanged);
			// 
			// labelNumber
			// 
			this.gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelNumber, "labelNumber");
			this.gridLayoutManager1.SetColumnKey(this.labelNumber, "columnDefinition1");
			this.gridLayoutManager1.SetRowKey(this.labelNumber, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.labelNumber, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// textNumber
			// 
			this.gridLayoutManager1.SetAlignment(this.textNumber, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textNumber, "columnDefinition9");
			resources.ApplyResources(this.textNumber, "textNumber");
			this.gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition1");
			this.textNumber.ShowButton = true;
			this.gridLayoutManager1.SetStretch(this.textNumber, Garrotro.Adf.UI.Stretch.Horizontal);
			this.textNumber.ButtonClick += new System.EventHandler(this.textNumber_ButtonClick);
			// 
			// labelName
			// 
			this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition5");
			resources.ApplyResources(this.labelName, "labelName");
			this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition1");
			// 
			// textComments
			// 
			this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textComments, 11);
			resources.ApplyResources(this.textComments, "textComments");
			this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition18");
			this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// textFileAs
			// 
			this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 5);
			resources.ApplyResources(this.textFileAs, "textFileAs");
			this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listContacts
			// 
			this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.listContacts, 6);
			resources.ApplyResources(this.listContacts, "listContacts");
			this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listCategories
			// 
			this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition8");
			this.gridLayoutManager1.SetColumnSpan(this.listCategories, 3);
			resources.ApplyResources(this.listCategories, "listCategories");
			this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonCategories
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// buttonContacts
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition23");
			this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// label5
			// 
			this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label5, "label5");
			this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition5");
			this.label5.Name = "label5";
			this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition2");
			// 
			// calendarEndDate
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarEndDate, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.calendarEndDate, "columnDefinition6");
			this.calendarEndDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarEndDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarEndDate.DropDownCalendar.Font")));
			this.calendarEndDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEndDate.DropDownCalendar.HeaderFont")));
			this.calendarEndDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Silver;
			this.calendarEndDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarEndDate, "calendarEndDate");
			this.calendarEndDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarEndDate.Name = "calendarEndDate";
			this.calendarEndDate.Nullable = true;
			this.gridLayoutManager1.SetRowKey(this.calendarEndDate, "rowDefinition2");
			this.calendarEndDate.ShowNullButton = true;
			this.calendarEndDate.Value = new System.DateTime(2005, 2, 15, 0, 0, 0, 0);
			this.calendarEndDate.ValueChanged += new System.EventHandler(this.calendarEnd_ValueChanged);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition9,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition10,
            this.columnDefinition11,
            this.columnDefinition5,
            this.columnDefinition8,
            this.columnDefinition6,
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
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition10,
            this.rowDefinition11,
            this.rowDefinition12,
            this.rowDefinition13,
            this.rowDefinition14,
            this.rowDefinition15,
            this.rowDefinition16,
            this.rowDefinition17,
            this.rowDefinition18,
            this.rowDefinition23});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition9
			// 
			this.columnDefinition9.Key = "columnDefinition9";
			this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(121D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(60D, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
			// 
			// columnDefinition4
			// 
			this.columnDefinition4.Key = "columnDefinition4";
			this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition10
			// 
			this.columnDefinition10.Key = "columnDefinition10";
			this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(8D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition11
			// 
			this.columnDefinition11.Key = "columnDefinition11";
			this.columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(12D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition5
			// 
			this.columnDefinition5.Key = "columnDefinition5";
			this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition8
			// 
			this.columnDefinition8.Key = "columnDefinition8";
			this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(24D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition6
			// 
			this.columnDefinition6.Key = "columnDefinition6";
			this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(108D, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// columnDefinition7
			// 
			this.columnDefinition7.Key = "columnDefinition7";
			this.columnDefinition7.MinWidth = new Garrotro.Adf.UI.GridLength(44D, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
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
			// rowDefinition8
			// 
			this.rowDefinition8.Key = "rowDefinition8";
			// 
			// rowDefinition9
			// 
			this.rowDefinition9.Key = "rowDefinition9";
			// 
			// rowDefinition10
			// 
			this.rowDefinition10.Key = "rowDefinition10";
			// 
			// rowDefinition11
			// 
			this.rowDefinition11.Key = "rowDefinition11";
			// 
			// rowDefinition12
			// 
			this.rowDefinition12.Key = "rowDefinition12";
			// 
			// rowDefinition13
			// 
			this.rowDefinition13.Key = "rowDefinition13";
			// 
			// rowDefinition14
			// 
			this.rowDefinition14.Key = "rowDefinition14";
			// 
			// rowDefinition15
			// 
			this.rowDefinition15.Key = "rowDefinition15";
			// 
			// rowDefinition16
			// 
			this.rowDefinition16.Key = "rowDefinition16";
			// 
			// rowDefinition17
			// 
			this.rowDefinition17.Key = "rowDefinition17";
			// 
			// rowDefinition18
			// 
			this.rowDefinition18.Height = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition18.Key = "rowDefinition18";
			// 
			// rowDefinition23
			// 
			this.rowDefinition23.Key = "rowDefinition23";
			// 
			// separator4
			// 
			this.gridLayoutManager1.SetAlignment(this.separator4, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator4, 11);
			resources.ApplyResources(this.separator4, "separator4");
			this.gridLayoutManager1.SetMargin(this.separator4, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.separator4.Name = "separator4";
			this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label4
			// 
			this.gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label4, "label4");
			this.gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.label4, 2);
			this.label4.Name = "label4";
			this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition10");
			this.gridLayoutManager1.SetStretch(this.label4, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// comboBankAccount
			// 
			this.gridLayoutManager1.SetAlignment(this.comboBankAccount, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboBankAccount, "columnDefinition9");
			this.gridLayoutManager1.SetColumnSpan(this.comboBankAccount, 4);
			this.comboBankAccount.DisplayMember = "Name";
			resources.ApplyResources(this.comboBankAccount, "comboBankAccount");
			this.comboBankAccount.ItemSource = "BankAccount";
			this.comboBankAccount.ShowOpenButton = false;
			this.comboBankAccount.Name = "comboBankAccount";
			this.gridLayoutManager1.SetRowKey(this.comboBankAccount, "rowDefinition10");
			this.comboBankAccount.SelectedIndex = -1;
			this.comboBankAccount.Sort = "Name";
			this.gridLayoutManager1.SetStretch(this.comboBankAccount, Garrotro.Adf.UI.Stretch.Horizontal);
			this.comboBankAccount.ValueMember = "ID";
			// 
			// separator1
			// 
			this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator1, 11);
			resources.ApplyResources(this.separator1, "separator1");
			this.separator1.Name = "separator1";
			this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition15");
			this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label10
			// 
			this.gridLayoutManager1.SetAlignment(this.label10, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label10, "label10");
			this.gridLayoutManager1.SetMargin(this.label10, new Garrotro.Adf.UI.Thickness(12, 2, 2, 2));
			this.label10.Name = "label10";
			this.gridLayoutManager1.SetRowKey(this.label10, "rowDefinition16");
			// 
			// comboStatementCurrency
			// 
			this.gridLayoutManager1.SetAlignment(this.comboStatementCurrency, System.Drawing.ContentAlignment.MiddleRight);
			this.gridLayoutManager1.SetColumnSpan(this.comboStatementCurrency, 2);
			this.comboStatementCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboStatementCurrency.DropDownWidth = 104;
			resources.ApplyResources(this.comboStatementCurrency, "comboStatementCurrency");
			this.comboStatementCurrency.MaxDropDownItems = 20;
			this.comboStatementCurrency.Name = "comboStatementCurrency";
			this.gridLayoutManager1.SetRowKey(this.comboStatementCurrency, "rowDefinition16");
			this.comboStatementCurrency.SelectedText = null;
			// 
			// label9
			// 
			this.gridLayoutManager1.SetAlignment(this.label9, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label9, "label9");
			this.gridLayoutManager1.SetColumnKey(this.label9, "columnDefinition1");
			this.label9.Name = "label9";
			this.gridLayoutManager1.SetRowKey(this.label9, "rowDefinition16");
			this.gridLayoutManager1.SetStretch(this.label9, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// comboInvoiceCurrency
			// 
			this.gridLayoutManager1.SetAlignment(this.comboInvoiceCurrency, System.Drawing.ContentAlignment.MiddleRight);
			this.gridLayoutManager1.SetColumnKey(this.comboInvoiceCurrency, "columnDefinition9");
			this.comboInvoiceCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboInvoiceCurrency.DropDownWidth = 104;
			resources.ApplyResources(this.comboInvoiceCurrency, "comboInvoiceCurrency");
			this.comboInvoiceCurrency.MaxDropDownItems = 20;
			this.comboInvoiceCurrency.Name = "comboInvoiceCurrency";
			this.gridLayoutManager1.SetRowKey(this.comboInvoiceCurrency, "rowDefinition16");
			this.comboInvoiceCurrency.SelectedText = null;
			// 
			// label11
			// 
			this.gridLayoutManager1.SetAlignment(this.label11, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			this.gridLayoutManager1.SetRowKey(this.label11, "rowDefinition16");
			// 
			// comboFactureCurrency
			// 
			this.gridLayoutManager1.SetAlignment(this.comboFactureCurrency, System.Drawing.ContentAlignment.MiddleLeft);
			this.comboFactureCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFactureCurrency.DropDownWidth = 104;
			resources.ApplyResources(this.comboFactureCurrency, "comboFactureCurrency");
			this.comboFactureCurrency.MaxDropDownItems = 20;
			this.comboFactureCurrency.Name = "comboFactureCurrency";
			this.gridLayoutManager1.SetRowKey(this.comboFactureCurrency, "rowDefinition16");
			this.comboFactureCurrency.SelectedText = null;
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.label1, 5);
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition11");
			// 
			// comboBoxStatementCurrencyPoint
			// 
			this.gridLayoutManager1.SetAlignment(this.comboBoxStatementCurrencyPoint, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboBoxStatementCurrencyPoint, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this.comboBoxStatementCurrencyPoint, 3);
			this.comboBoxStatementCurrencyPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStatementCurrencyPoint.DropDownWidth = 174;
			resources.ApplyResources(this.comboBoxStatementCurrencyPoint, "comboBoxStatementCurrencyPoint");
			this.comboBoxStatementCurrencyPoint.MaxDropDownItems = 20;
			this.comboBoxStatementCurrencyPoint.Name = "comboBoxStatementCurrencyPoint";
			this.gridLayoutManager1.SetRowKey(this.comboBoxStatementCurrencyPoint, "rowDefinition11");
			this.comboBoxStatementCurrencyPoint.SelectedText = null;
			this.gridLayoutManager1.SetStretch(this.comboBoxStatementCurrencyPoint, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// separator3
			// 
			this.gridLayoutManager1.SetAlignment(this.separator3, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.separator3, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator3, 11);
			resources.ApplyResources(this.separator3, "separator3");
			this.gridLayoutManager1.SetMargin(this.separator3, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.separator3.Name = "separator3";
			this.gridLayoutManager1.SetRowKey(this.separator3, "rowDefinition12");
			this.gridLayoutManager1.SetStretch(this.separator3, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label3
			// 
			this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label3, "label3");
			this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.label3, 2);
			this.label3.Name = "label3";
			this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition13");
			this.gridLayoutManager1.SetStretch(this.label3, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// numericInvoiceExpirationPeriod
			// 
			this.gridLayoutManager1.SetAlignment(this.numericInvoiceExpirationPeriod, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.numericInvoiceExpirationPeriod, "columnDefinition9");
			resources.ApplyResources(this.numericInvoiceExpirationPeriod, "numericInvoiceExpirationPeriod");
			this.numericInvoiceExpirationPeriod.Name = "numericInvoiceExpirationPeriod";
			this.numericInvoiceExpirationPeriod.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Interpret;
			this.gridLayoutManager1.SetRowKey(this.numericInvoiceExpirationPeriod, "rowDefinition13");
			this.gridLayoutManager1.SetStretch(this.numericInvoiceExpirationPeriod, Garrotro.Adf.UI.Stretch.Horizontal);
			this.numericInvoiceExpirationPeriod.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			// 
			// comboInvoiceExpirationPeriodType
			// 
			this.gridLayoutManager1.SetAlignment(this.comboInvoiceExpirationPeriodType, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboInvoiceExpirationPeriodType, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this.comboInvoiceExpirationPeriodType, 3);
			this.comboInvoiceExpirationPeriodType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboInvoiceExpirationPeriodType.DropDownWidth = 174;
			this.comboInvoiceExpirationPeriodType.FormattingEnabled = true;
			resources.ApplyResources(this.comboInvoiceExpirationPeriodType, "comboInvoiceExpirationPeriodType");
			this.comboInvoiceExpirationPeriodType.MaxDropDownItems = 20;
			this.comboInvoiceExpirationPeriodType.Name = "comboInvoiceExpirationPeriodType";
			this.gridLayoutManager1.SetRowKey(this.comboInvoiceExpirationPeriodType, "rowDefinition13");
			this.comboInvoiceExpirationPeriodType.SelectedText = null;
			this.gridLayoutManager1.SetStretch(this.comboInvoiceExpirationPeriodType, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// label7
			// 
			this.gridLayoutManager1.SetAlignment(this.label7, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label7, "label7");
			this.gridLayoutManager1.SetColumnKey(this.label7, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.label7, 2);
			this.label7.Name = "label7";
			this.gridLayoutManager1.SetRowKey(this.label7, "rowDefinition14");
			this.gridLayoutManager1.SetStretch(this.label7, Garrotro.Adf.UI.Stretch.Vertical);
			// 
			// radioPaymentCurrencyPoint
			// 
			this.gridLayoutManager1.SetAlignment(this.radioPaymentCurrencyPoint, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.radioPaymentCurrencyPoint, "radioPaymentCurrencyPoint");
			this.radioPaymentCurrencyPoint.Checked = true;
			this.gridLayoutManager1.SetColumnKey(this.radioPaymentCurrencyPoint, "columnDefinition3");
			this.radioPaymentCurrencyPoint.Name = "radioPaymentCurrencyPoint";
			this.gridLayoutManager1.SetRowKey(this.radioPaymentCurrencyPoint, "rowDefinition14");
			this.radioPaymentCurrencyPoint.TabStop = true;
			this.radioPaymentCurrencyPoint.Click += new System.EventHandler(this.SetDirty);
			// 
			// radioInvoiceCurrencyPoint
			// 
			this.gridLayoutManager1.SetAlignment(this.radioInvoiceCurrencyPoint, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.radioInvoiceCurrencyPoint, "radioInvoiceCurrencyPoint");
			this.gridLayoutManager1.SetColumnKey(this.radioInvoiceCurrencyPoint, "columnDefinition9");
			this.radioInvoiceCurrencyPoint.Name = "radioInvoiceCurrencyPoint";
			this.gridLayoutManager1.SetRowKey(this.radioInvoiceCurrencyPoint, "rowDefinition14");
			this.radioInvoiceCurrencyPoint.TabStop = true;
			this.radioInvoiceCurrencyPoint.Click += new System.EventHandler(this.SetDirty);
			// 
			// buttonManagerAssistant
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonManagerAssistant, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonManagerAssistant, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.buttonManagerAssistant, 2);
			resources.ApplyResources(this.buttonManagerAssistant, "buttonManagerAssistant");
			this.buttonManagerAssistant.Name = "buttonManagerAssistant";
			this.gridLayoutManager1.SetRowKey(this.buttonManagerAssistant, "rowDefinition6");
			this.buttonManagerAssistant.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
			this.buttonManagerAssistant.Click += new System.EventHandler(this.buttonManagerAssistant_Click);
			// 
			// listManagerAssistant
			// 
			this.gridLayoutManager1.SetAlignment(this.listManagerAssistant, System.Drawing.ContentAlignment.MiddleLeft);
			this.listManagerAssistant.AutoCompleteList = "Employee";
			this.listManagerAssistant.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.WindowsXP;
			this.gridLayoutManager1.SetColumnKey(this.listManagerAssistant, "columnDefinition9");
			this.gridLayoutManager1.SetColumnSpan(this.listManagerAssistant, 4);
			this.listManagerAssistant.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.listManagerAssistant.DocumentClass = "Adf.Employee";
			resources.ApplyResources(this.listManagerAssistant, "listManagerAssistant");
			this.listManagerAssistant.Name = "listManagerAssistant";
			this.gridLayoutManager1.SetRowKey(this.listManagerAssistant, "rowDefinition6");
			this.gridLayoutManager1.SetStretch(this.listManagerAssistant, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonCustomerFinanceManager
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCustomerFinanceManager, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonCustomerFinanceManager, "columnDefinition5");
			this.gridLayoutManager1.SetColumnSpan(this.buttonCustomerFinanceManager, 2);
			resources.ApplyResources(this.buttonCustomerFinanceManager, "buttonCustomerFinanceManager");
			this.buttonCustomerFinanceManager.Name = "buttonCustomerFinanceManager";
			this.gridLayoutManager1.SetRowKey(this.buttonCustomerFinanceManager, "rowDefinition5");
			this.buttonCustomerFinanceManager.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
			this.buttonCustomerFinanceManager.Click += new System.EventHandler(this.buttonCustomerFinanceManager_Click);
			// 
			// listCustomerFinanceManager
			// 
			this.gridLayoutManager1.SetAlignment(this.listCustomerFinanceManager, System.Drawing.ContentAlignment.MiddleLeft);
			this.listCustomerFinanceManager.AutoCompleteList = "Employee";
			this.listCustomerFinanceManager.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.WindowsXP;
			this.gridLayoutManager1.SetColumnKey(this.listCustomerFinanceManager, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.listCustomerFinanceManager, 2);
			this.listCustomerFinanceManager.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.listCustomerFinanceManager.DocumentClass = "Adf.Employee";
			resources.ApplyResources(this.listCustomerFinanceManager, "listCustomerFinanceManager");
			this.listCustomerFinanceManager.Name = "listCustomerFinanceManager";
			this.gridLayoutManager1.SetRowKey(this.listCustomerFinanceManager, "rowDefinition5");
			this.gridLayoutManager1.SetStretch(this.listCustomerFinanceManager, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonFinanceManager
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonFinanceManager, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonFinanceManager, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.buttonFinanceManager, 2);
			resources.ApplyResources(this.buttonFinanceManager, "buttonFinanceManager");
			this.buttonFinanceManager.Name = "buttonFinanceManager";
			this.gridLayoutManager1.SetRowKey(this.buttonFinanceManager, "rowDefinition5");
			this.buttonFinanceManager.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
			this.buttonFinanceManager.Click += new System.EventHandler(this.buttonFinanceManager_Click);
			// 
			// listFinanceManager
			// 
			this.gridLayoutManager1.SetAlignment(this.listFinanceManager, System.Drawing.ContentAlignment.MiddleLeft);
			this.listFinanceManager.AutoCompleteList = "Employee";
			this.listFinanceManager.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.WindowsXP;
			this.gridLayoutManager1.SetColumnKey(this.listFinanceManager, "columnDefinition9");
			this.gridLayoutManager1.SetColumnSpan(this.listFinanceManager, 4);
			this.listFinanceManager.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.listFinanceManager.DocumentClass = "Adf.Employee";
			resources.ApplyResources(this.listFinanceManager, "listFinanceManager");
			this.listFinanceManager.Name = "listFinanceManager";
			this.gridLayoutManager1.SetRowKey(this.listFinanceManager, "rowDefinition5");
			this.gridLayoutManager1.SetStretch(this.listFinanceManager, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// ContractControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.listFinanceManager);
			this.Controls.Add(this.buttonFinanceManager);
			this.Controls.Add(this.listCustomerFinanceManager);
			this.Controls.Add(this.buttonCustomerFinanceManager);
			this.Controls.Add(this.listManagerAssistant);
			this.Controls.Add(this.buttonManagerAssistant);
			this.Controls.Add(this.radioInvoiceCurrencyPoint);
			this.Controls.Add(this.radioPaymentCurrencyPoint);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.comboInvoiceExpirationPeriodType);
			this.Controls.Add(this.numericInvoiceExpirationPeriod);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.separator3);
			this.Controls.Add(this.comboBoxStatementCurrencyPoint);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboFactureCurrency);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.comboInvoiceCurrency);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.comboStatementCurrency);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.comboBankAccount);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.separator4);
			this.Controls.Add(this.calendarEndDate);
			this.Controls.Add(this.label5);
			this.Name = "ContractControl";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.separatorSupplier, 0);
			this.Controls.SetChildIndex(this.separatorCustomer, 0);
			this.Controls.SetChildIndex(this.buttonResponsiblePerson, 0);
			this.Controls.SetChildIndex(this.listResponsiblePerson, 0);
			this.Controls.SetChildIndex(this.buttonSupplier, 0);
			this.Controls.SetChildIndex(this.buttonCustomer, 0);
			this.Controls.SetChildIndex(this.listSupplierID, 0);
			this.Controls.SetChildIndex(this.listCustomerID, 0);
			this.Controls.SetChildIndex(this.labelDate, 0);
			this.Controls.SetChildIndex(this.calendarDate, 0);
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this.labelNumber, 0);
			this.Controls.SetChildIndex(this.textNumber, 0);
			this.Controls.SetChildIndex(this.calendarEndDate, 0);
			this.Controls.SetChildIndex(this.separator4, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.comboBankAccount, 0);
			this.Controls.SetChildIndex(this.separator1, 0);
			this.Controls.SetChildIndex(this.label10, 0);
			this.Controls.SetChildIndex(this.comboStatementCurrency, 0);
			this.Controls.SetChildIndex(this.label9, 0);
			this.Controls.SetChildIndex(this.comboInvoiceCurrency, 0);
			this.Controls.SetChildIndex(this.label11, 0);
			this.Controls.SetChildIndex(this.comboFactureCurrency, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.comboBoxStatementCurrencyPoint, 0);
			this.Controls.SetChildIndex(this.separator3, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.numericInvoiceExpirationPeriod, 0);
			this.Controls.SetChildIndex(this.comboInvoiceExpirationPeriodType, 0);
			this.Controls.SetChildIndex(this.label7, 0);
			this.Controls.SetChildIndex(this.radioPaymentCurrencyPoint, 0);
			this.Controls.SetChildIndex(this.radioInvoiceCurrencyPoint, 0);
			this.Controls.SetChildIndex(this.buttonManagerAssistant, 0);
			this.Controls.SetChildIndex(this.listManagerAssistant, 0);
			this.Controls.SetChildIndex(this.buttonCustomerFinanceManager, 0);
			this.Controls.SetChildIndex(this.listCustomerFinanceManager, 0);
			this.Controls.SetChildIndex(this.buttonFinanceManager, 0);
			this.Controls.SetChildIndex(this.listFinanceManager, 0);
			((System.ComponentModel.ISupportInitialize)(this.separatorSupplier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorCustomer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Both date handlers use the same strict comparison, so a warning appears whichever side
		/// is edited. Start and end on the same day pass; a start one day after the end warns.
		/// </summary>
		private void calendarStart_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Warns only; the value stays. A null or DBNull BindableValue means the end date
				// is cleared.
				if (this.calendarEndDate.BindableValue != null && this.calendarEndDate.BindableValue != DBNull.Value
				   && this.calendarDate.Value > this.calendarEndDate.Value)
				{
					App.ShowError(Properties.Resources.ErrorStartGreaterThanEnd);
				}
			}
			catch (Exception ex)
			{
				// Critical exceptions propagate; others are shown and the edit continues.
				if (Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
			}
		}

		private void calendarEnd_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Tests the end date's BindableValue rather than Value, because a cleared end date
				// is reported there as null or DBNull.
				if (this.calendarEndDate.BindableValue != null && this.calendarEndDate.BindableValue != DBNull.Value
				   && this.calendarDate.Value > this.calendarEndDate.Value)
				{
					App.ShowError(Properties.Resources.ErrorStartGreaterThanEnd);
				}
			}
			catch (Exception ex)
			{
				if (Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Passes the supplier as the company and the first ID element as the project. Every
		/// exception, critical ones included, is shown here instead of rethrown.
		/// </summary>
		private void textNumber_ButtonClick(object sender, EventArgs e)
		{
			try
			{
				GenerateNumber(listSupplierID.Value, DataSource.ID[0]);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Generates contract number using selected company and current project id
		/// </summary>
		/// <param name="companyID"></param>
		private void GenerateNumber(object companyID, object projectID = null)
		{
			// Without a supplier company the current number is kept.
			if (companyID == DBNull.Value)
				return;
			// The contract class GUID is looked up by name on each call.
			Guid documentClassGuid = App.DocumentManager.GetClassGuid("Pjm5.Contract");

			// The number depends on company, project, contract class and start date, so changing
			// the start date can change it.
			DocumentNumber documentNumber = DocumentNumber.GetDocumentNumber((int)companyID, (int)projectID, documentClassGuid, ((DateTime)calendarDate.Value), true);
			// The formatted number replaces whatever the user had typed in textNumber.
			textNumber.Text = documentNumber.FormatNumber();
		}

		/// <summary>
		/// Radio clicks are wired here so choosing a currency point marks the record as changed.
		/// </summary>
		private void SetDirty(object sender, EventArgs e)
		{
			this.Dirty = true;
		}

		/// <summary>
		/// Unlike the other two selector buttons, this handler has no try/catch. On Cancel the
		/// current value is left unchanged.
		/// </summary>
		private void buttonCustomerFinanceManager_Click(object sender, EventArgs e)
		{
			using (ContactSelectorDialog dlg = new ContactSelectorDialog())
			{
				// The selector is limited to the customer's company only when a customer is set.
				if (DataSource["CustomerCompanyID"] != DBNull.Value)
					dlg.CompanyID = (int)(DataSource["CustomerCompanyID"]);
				dlg.ContactType = ContactType.Employee;
				dlg.Subset = ContactSubset.Company;

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.listCustomerFinanceManager.Value = dlg.Selected.ID;
				}
			}
		}

		protected override void OnUpdateUI()
		{
			// && binds tighter than ||, so access is granted either with all four rights together
			// or when ProjectPM is true on its own.
			var projectManagerAccessRight = App.Session.User.HasAccess("ManageProject") &&
																				App.Session.User.HasAccess("EditProject") &&
																				App.Session.User.HasAccess("EditAssignment") &&
																				App.Session.User.HasAccess("AssignProjectManager") ||
																				(bool)DataSource["ProjectPM"];

			// Because || short-circuits, ProjectPM is read only when one of the four rights is
			// missing; with all four granted, a DBNull there is never unboxed. Only these two
			// buttons are gated; buttonCustomerFinanceManager is not.
			buttonFinanceManager.Enabled = projectManagerAccessRight;
			buttonManagerAssistant.Enabled = projectManagerAccessRight;
			base.OnUpdateUI();
		}

		/// <summary>
		/// The participant flag is written before base.OnCommandExecuted runs, so the base sees the
		/// updated field.
		/// </summary>
		protected override void OnCommandExecuted(CommandEventArgs e)
		{
			switch (e.Command.Name)
			{
				case "SaveAndClose":
				case "Save":
					// Only project documents carry the assistant-to-participants flag.
					if (DataSource.Document.ClassName == "Pjm5.Project")
						{
							// SelectedItem is null when no assistant is chosen; the flag is then
							// written as false.
							DocumentRecord managerAssistant = listManagerAssistant.SelectedItem;

							bool doAddToParticipants = false;
							// Compared with the value captured in PostInitialize (-1 when empty),
							// so saving again with an unchanged assistant never asks twice.
							if (managerAssistant != null && managerAssistant.ID != currentManagerAssistantID)
							{
								// Check if managerAssistant is already a participant
								string rowFilter = string.Format("[ProjectID]={0} AND [EmployeeID]={1} AND [State]=1",
																		  (int)DataSource["ID"], managerAssistant.ID);

								// For project 42 and employee 7 the filter is "[ProjectID]=42 AND
								// [EmployeeID]=7 AND [State]=1". This view comes from the shared
								// cache that PostInitialize resets after a save that added a
								// participant.
								DataView view = Adf.App.ComboDataSources["Assignment"].GetDataView(rowFilter, string.Empty);
								// A record with ID -1 has no assignment rows yet, so the question
								// is always asked for it; otherwise it is asked only when the
								// assistant has no active assignment. "ChangeManagerAssistant" is
								// the key for the "do not show again" choice.
								if (((int)DataSource["ID"] == -1 || view.Count == 0) &&
									App.Question(String.Format(Properties.Resources.AddToParticipants, managerAssistant.FileAs), Properties.Resources.DoNotShowThisMessage, false, "ChangeManagerAssistant") == DialogResult.Yes)
								{
									doAddToParticipants = true;
								}
							}
							// Written on every project save, so a false here clears a true left
							// from an earlier save.
							DataSource["AddManagerAssistantToParticipants"] = doAddToParticipants;
							// Mirrors the data flag, so the reload after this save knows to
							// refresh the Assignment cache.
							listOfProjectParticipantsWasChanged = doAddToParticipants;
						}
					break;
			}

			base.OnCommandExecuted(e);
		}

		/// <summary>
		/// Opens the selector with the browse key for finance managers. A chosen employee's ID goes
		/// into listFinanceManager; critical exceptions are rethrown and others are shown.
		/// </summary>
		private void buttonFinanceManager_Click(object sender, EventArgs e)
		{
			try
			{
				using (var dlg = new ProjectManagerSelectorDialog("pjm7EmployeeFinanceManagerBrowse"))
				{
					dlg.ContactType = ContactType.Employee;
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						this.listFinanceManager.Value = dlg.Selected.ID;
					}
				}
			}
			catch (Exception ex)
			{
				if (Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Same pattern as the finance manager button. The value set here is what the next Save
		/// compares with currentManagerAssistantID.
		/// </summary>
		private void buttonManagerAssistant_Click(object sender, EventArgs e)
		{
			try
			{
				using (var dlg = new ProjectManagerSelectorDialog("pjm7EmployeeManagerAssistantBrowse"))
				{
					dlg.ContactType = ContactType.Employee;
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						this.listManagerAssistant.Value = dlg.Selected.ID;
					}
				}
			}
			catch (Exception ex)
			{
				if (Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Uses the same comparison as the ValueChanged handlers, but here a reversed range also
		/// sets e.Cancel. Equal dates still pass.
		/// </summary>
		protected override void OnSaving(CancelEventArgs e)
		{
			try
			{
				// The save is cancelled when the dates are out of order.
				if (this.calendarEndDate.BindableValue != null
					 && this.calendarEndDate.BindableValue != DBNull.Value
					 && this.calendarDate.Value > this.calendarEndDate.Value)
				{
					Adf.App.ShowError(Properties.Resources.ErrorStartGreaterThanEnd);
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				// Any failure in the check also cancels the save before it is reported.
				e.Cancel = true;
				if (Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				Adf.App.ShowError(ex);
			}

			// Runs even when cancelled, so the base class sees e.Cancel.
			base.OnSaving(e);
		}
	}
}
