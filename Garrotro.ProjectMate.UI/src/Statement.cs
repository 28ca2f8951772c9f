/*
 * Edits one statement: its line grid, period start and end dates, summary labels for advance
 * invoices and totals, and an optional recurrence pattern kept in the data set's
 * "RecurrencePattern" table. An application setting picks statement-currency or project-currency
 * amounts. PostInitialize reads it, the two currency commands write it, and every path sets
 * currencyCodeForLabels before calling OnCurrencyChange, which resets the grid currency and
 * rebuilds both labels from the current record. Recurrence is read into the pattern field before
 * base initialization, edited through a dialog, and written back to the table's first row. Static
 * helpers, run around approval, let the user pick advance invoices and append them to the
 * statement one at a time, with a requery between appends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Statement form. When showStatementPaymentCurrency is true, amounts come from the PC columns
	/// and are labelled with the contract currency. When it is false, they come from the plain
	/// columns and use the statement currency code.
	/// </summary>
	public class Statement : Garrotro.ProjectMate.UI.FinanceBase
	{
		/// <summary>
		/// The currency code passed to both label format strings. It must be reassigned whenever
		/// the flag or the contract changes, before OnCurrencyChange runs, or the labels keep the
		/// old code.
		/// </summary>
		private object currencyCodeForLabels;
		/// <summary>
		/// Stays false until PostInitialize reads the saved setting. After that only the two
		/// currency commands change it.
		/// </summary>
		private bool showStatementPaymentCurrency;
		/// <summary>
		/// Working recurrence values. LoadRecurrence fills it from row 0, and SaveRecurrence writes
		/// it back only after the dialog returns OK. Deleting the row leaves these values in place.
		/// </summary>
		private Garrotro.Adf.Data.RecurrencePattern pattern = new Garrotro.Adf.Data.RecurrencePattern();
		public Statement()
		{
			InitializeComponent();

			// Graphics.FromHwnd with a zero handle measures the desktop, so this is the screen's
			// horizontal DPI, not the form's.
			float scale;
			using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
				scale = graphics.DpiX;

			// At 120 DPI the comments box gets one more pixel of bottom margin than the designer
			// sets.
			if (scale == 120)
				gridLayoutManager1.SetMargin(textComments, new Thickness(0, 2, 0, 3));
		}

		protected override void Dispose( bool disposing )
		{
			// The designer container owns gridLayoutManager1, so disposing it releases the layout
			// manager as well.
			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		protected override void OnUpdateUI()
		{
			// Base state is refreshed first, and then this form's own checked states are set on
			// top of it.
			base.OnUpdateUI();

			// Checked state for menu and popups
			Command statementCurrencyCommand = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrency"];
			Command projectCurrencyCommand = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentProjectCurrency"];
			Command paymentCurrencyChoicesCommand = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrencyChoices"];
			// The other two commands are used after only statementCurrencyCommand is checked for
			// null, so all three commands must be registered together.
			if (statementCurrencyCommand != null)
				statementCurrencyCommand.Checked = !this.showStatementPaymentCurrency;
			// Exactly one of the two currency commands ends up checked. The choices command
			// follows the statement-currency one.
			if (statementCurrencyCommand != null)
				projectCurrencyCommand.Checked = this.showStatementPaymentCurrency;

			if (statementCurrencyCommand != null)
				paymentCurrencyChoicesCommand.Checked = !this.showStatementPaymentCurrency;

			// Recurrence shows as checked whenever a pattern row exists.
			ParentFrame.CommandManager.CheckCommand("UD.Recurrence", this.DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count == 0 ? false : true);

			// The period dates follow the form's edit permission.
			this.calendarStart.ReadOnly = this.calendarEnd.ReadOnly = !this.CanEdit();
		}

		#region Properties
		/// <summary>
		/// Lets a statement pass the base form's checks without a number.
		/// </summary>
		protected override bool NumberIsMandatory
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region OnXXX Methods
		/// <summary>
		/// If no contract is selected, the rate link keeps its previous currency code, but the
		/// labels are still rebuilt.
		/// </summary>
		protected override void OnContractChange()
		{
			// Set the currency for the statement based on the contract

			if( dropContract.DataItem != null )
				this.linkCurrencyRate.CurrencyCode = dropContract.DataItem["StatementCurrencyCode"];

			// The base handler runs only after the contract's statement currency is on the rate
			// link.
			base.OnContractChange();

			// The label code is read after the base call, so it reflects the rate link as the base
			// left it.
			if (this.showStatementPaymentCurrency)
				this.currencyCodeForLabels = linkCurrencyRate.ContractCurrency;
			else
				this.currencyCodeForLabels = linkCurrencyRate.CurrencyCode;

			OnCurrencyChange();

		}
		/// <summary>
		/// The grid currency is set first, then both summary labels are rebuilt with
		/// currencyCodeForLabels.
		/// </summary>
		protected void OnCurrencyChange()
		{
			this.gridLines.SetGridCurrency(this.showStatementPaymentCurrency, this.linkCurrencyRate.ContractCurrency, this.linkCurrencyRate.CurrencyCode);
			// Both label builders read the current record directly, so running them again after
			// the data changes refreshes the text.
			InitializeAdvanceInvoice();
			InitializeTotalLine();
		}
		/// <summary>
		/// The three name tests are separate ifs. A given command name can match at most one of
		/// them.
		/// </summary>
		protected override void OnCommandExecuted(CommandEventArgs e)
		{
			try
			{
				if (e.Command.Name == "Pjm5.ShowPaymentCurrency")
				{
					// "ShowPaymentCurrency" selects the statement currency (flag false), and
					// "ShowPaymentProjectCurrency" selects project currency (flag true). The
					// choice is saved for later forms.
					this.showStatementPaymentCurrency = false;
					// Stored as a bool, which PostInitialize casts back when the next form opens.
					App.Settings["Pjm5ShowStatementPaymentCurrency"] = this.showStatementPaymentCurrency;
					this.currencyCodeForLabels = this.linkCurrencyRate.CurrencyCode;
					this.OnCurrencyChange();
					e.Handled = true;
				}

				if (e.Command.Name == "Pjm5.ShowPaymentProjectCurrency")
				{
					this.showStatementPaymentCurrency = true;
					App.Settings["Pjm5ShowStatementPaymentCurrency"] = this.showStatementPaymentCurrency;
					this.currencyCodeForLabels = this.linkCurrencyRate.ContractCurrency;
					this.OnCurrencyChange();
					e.Handled = true;
				}

				if (e.Command.Name == "UD.Recurrence")
				{
					DoRecurrenceCommand();
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				// Critical exceptions propagate. Any other exception is shown to the user and the
				// command ends.
				if (Common.IsCriticalException(ex))
					throw;
				// After the error is shown, the finally block still passes the event to the base
				// handler.
				App.ShowError(ex);
			}
			finally
			{
				// The base handler runs in every case, whether or not a command here handled the
				// event or threw.
				base.OnCommandExecuted(e);
			}
		}


		protected override void PostInitialize()
		{
			base.PostInitialize();
			// Only a new statement with a chosen contract takes the contract's statement currency
			// and refreshes rates. Otherwise the rate link keeps what initialization set.
			if (this.DataSource.State == DataState.Insert && dropContract.DataItem != null)
			{
				this.linkCurrencyRate.CurrencyCode = dropContract.DataItem["StatementCurrencyCode"];
				UpdateRates();
			}

			// Statement currency or project currency
			object value = App.Settings["Pjm5ShowStatementPaymentCurrency"];
			// A missing setting means statement currency.
			this.showStatementPaymentCurrency = value != null && (bool)value;

			// Chosen after the rate update above, so a new statement's labels use the currency
			// just copied from the contract.
			if (this.showStatementPaymentCurrency)
				this.currencyCodeForLabels = this.linkCurrencyRate.ContractCurrency;
			else
				this.currencyCodeForLabels = this.linkCurrencyRate.CurrencyCode;

			// Builds the grid currency and both labels for the first time. This is why it runs
			// only after the setting has been read.
			OnCurrencyChange();
		}

		protected override void OnBeforeValidate(EventArgs e)
		{
			// This check also applies when values are set without the change handlers.
			if (this.calendarStart.Value > this.calendarEnd.Value)
				throw new Exception(Resources.MessageEndTimeHasToBeMoreThanStartTime);
			// Equal start and end dates pass. Base validation runs only when the period is in
			// order.
			base.OnBeforeValidate(e);
		}

		protected override void PreInitialize()
		{
			// The pattern is filled from the stored row before the base initialization runs.
			this.LoadRecurrence();
			// The base initialization runs after the recurrence values have been loaded.
			base.PreInitialize();
		}
		#endregion

		#region Component Designer generated code
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.CalendarCombo calendarStart;
		private Garrotro.Adf.UI.CalendarCombo calendarEnd;
		private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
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
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelAdvancedInvoice;
		/// <summary>
		/// Holds labelAdvancedInvoice, which is hidden whenever there is no positive advance.
		/// </summary>
		private Garrotro.Adf.UI.RowDefinition rowAdvanceInvoice;
		private System.Windows.Forms.Label labelTotal;

		/// <summary>
		/// The layout is a seven-column grid. Rows stack in AddRange order, not by their name
		/// suffix: rowDefinition5 (the period) comes before rowAdvanceInvoice and rowDefinition3.
		/// Columns 3 and 7 are star-sized and take the extra width, with column 3 kept at 214 px or
		/// more. The line grid's row is star-sized but capped at 240 px, and the comments row is
		/// star-sized.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Statement));
			this.calendarStart = new CalendarCombo();
			this.calendarEnd = new CalendarCombo();
			this.label1 = new System.Windows.Forms.Label();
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
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowAdvanceInvoice = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.labelAdvancedInvoice = new System.Windows.Forms.Label();
			this.labelTotal = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridLines
			// 
			this.gridLayoutManager1.SetColumnKey(this.gridLines, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.gridLines, 7);
			resources.ApplyResources(this.gridLines, "gridLines");
			this.gridLayoutManager1.SetRowKey(this.gridLines, "rowDefinition6");
			this.gridLayoutManager1.SetStretch(this.gridLines, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// linkCurrencyRate
			// 
			this.gridLayoutManager1.SetAlignment(this.linkCurrencyRate, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.linkCurrencyRate, "linkCurrencyRate");
			this.gridLayoutManager1.SetColumnKey(this.linkCurrencyRate, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.linkCurrencyRate, 7);
			this.gridLayoutManager1.SetRowKey(this.linkCurrencyRate, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.linkCurrencyRate, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonCustomer
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonCustomer, "columnDefinition5");
			resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
			this.gridLayoutManager1.SetRowKey(this.buttonCustomer, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.buttonCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonSupplier
			// 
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
			this.gridLayoutManager1.SetColumnKey(this.dropContract, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.dropContract, 2);
			resources.ApplyResources(this.dropContract, "dropContract");
			this.gridLayoutManager1.SetRowKey(this.dropContract, "rowDefinition2");
			this.gridLayoutManager1.SetStretch(this.dropContract, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// documentCustomer
			// 
			this.gridLayoutManager1.SetColumnKey(this.documentCustomer, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.documentCustomer, 2);
			resources.ApplyResources(this.documentCustomer, "documentCustomer");
			this.gridLayoutManager1.SetRowKey(this.documentCustomer, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.documentCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// documentSupplier
			// 
			this.gridLayoutManager1.SetAlignment(this.documentSupplier, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.documentSupplier, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.documentSupplier, 2);
			resources.ApplyResources(this.documentSupplier, "documentSupplier");
			this.gridLayoutManager1.SetRowKey(this.documentSupplier, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.documentSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// pictureButton2
			// 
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
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
			this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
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
			resources.ApplyResources(this.textNumber, "textNumber");
			this.gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition2");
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
			this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textComments, 7);
			resources.ApplyResources(this.textComments, "textComments");
			this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Fill);
			// 
			// textFileAs
			// 
			this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 2);
			resources.ApplyResources(this.textFileAs, "textFileAs");
			this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition7");
			this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listContacts
			// 
			this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
			resources.ApplyResources(this.listContacts, "listContacts");
			this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listCategories
			// 
			this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.listCategories, 2);
			resources.ApplyResources(this.listCategories, "listCategories");
			this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonCategories
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// buttonContacts
			// 
			this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// calendarStart
			// 
			this.gridLayoutManager1.SetAlignment(this.calendarStart, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.calendarStart, "columnDefinition2");
			this.calendarStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.Font")));
			this.calendarStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.HeaderFont")));
			this.calendarStart.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
			this.calendarStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarStart, "calendarStart");
			this.calendarStart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarStart.Name = "calendarStart";
			this.calendarStart.Nullable = true;
			this.gridLayoutManager1.SetRowKey(this.calendarStart, "rowDefinition5");
			this.calendarStart.Value = new System.DateTime(2005, 1, 21, 0, 0, 0, 0);
			this.calendarStart.ValueChanged += new System.EventHandler(this.calendarStart_ValueChanged);
			// 
			// calendarEnd
			// 
			this.calendarEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarEnd.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.Font")));
			this.calendarEnd.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.HeaderFont")));
			this.calendarEnd.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
			this.calendarEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarEnd, "calendarEnd");
			this.calendarEnd.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarEnd.Name = "calendarEnd";
			this.calendarEnd.Nullable = true;
			this.gridLayoutManager1.SetRowKey(this.calendarEnd, "rowDefinition5");
			this.calendarEnd.Value = new System.DateTime(2005, 1, 21, 0, 0, 0, 0);
			this.calendarEnd.ValueChanged += new System.EventHandler(this.calendarEnd_ValueChanged);
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition5");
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
            this.rowDefinition5,
            this.rowAdvanceInvoice,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition6,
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
			// columnDefinition3
			// 
			this.columnDefinition3.Key = "columnDefinition3";
			this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(214, Garrotro.Adf.UI.GridUnitType.Pixel);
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
			// rowDefinition5
			// 
			this.rowDefinition5.Key = "rowDefinition5";
			// 
			// rowAdvanceInvoice
			// 
			this.rowAdvanceInvoice.Key = "rowAdvanceInvoice";
			// 
			// rowDefinition3
			// 
			this.rowDefinition3.Key = "rowDefinition3";
			// 
			// rowDefinition4
			// 
			this.rowDefinition4.Key = "rowDefinition4";
			// 
			// rowDefinition6
			// 
			this.rowDefinition6.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition6.Key = "rowDefinition6";
			this.rowDefinition6.MaxHeight = new Garrotro.Adf.UI.GridLength(240, Garrotro.Adf.UI.GridUnitType.Pixel);
			// 
			// rowDefinition7
			// 
			this.rowDefinition7.Key = "rowDefinition7";
			// 
			// rowDefinition8
			// 
			this.rowDefinition8.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition8.Key = "rowDefinition8";
			// 
			// rowDefinition9
			// 
			this.rowDefinition9.Key = "rowDefinition9";
			// 
			// labelAdvancedInvoice
			// 
			this.gridLayoutManager1.SetAlignment(this.labelAdvancedInvoice, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelAdvancedInvoice, "labelAdvancedInvoice");
			this.gridLayoutManager1.SetColumnKey(this.labelAdvancedInvoice, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.labelAdvancedInvoice, 7);
			this.labelAdvancedInvoice.Name = "labelAdvancedInvoice";
			this.gridLayoutManager1.SetRowKey(this.labelAdvancedInvoice, "rowAdvanceInvoice");
			this.labelAdvancedInvoice.TabStop = true;
			// 
			// labelTotal
			// 
			resources.ApplyResources(this.labelTotal, "labelTotal");
			this.labelTotal.Name = "labelTotal";
			this.gridLayoutManager1.SetRowKey(this.labelTotal, "rowDefinition7");
			this.gridLayoutManager1.SetStretch(this.labelTotal, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// Statement
			// 
			this.Controls.Add(this.labelTotal);
			this.Controls.Add(this.labelAdvancedInvoice);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.calendarStart);
			this.Controls.Add(this.calendarEnd);
			this.Name = "Statement";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.gridLines, 0);
			this.Controls.SetChildIndex(this.pictureButton2, 0);
			this.Controls.SetChildIndex(this.buttonCustomer, 0);
			this.Controls.SetChildIndex(this.buttonSupplier, 0);
			this.Controls.SetChildIndex(this.documentCustomer, 0);
			this.Controls.SetChildIndex(this.documentSupplier, 0);
			this.Controls.SetChildIndex(this.dropContract, 0);
			this.Controls.SetChildIndex(this.labelContract, 0);
			this.Controls.SetChildIndex(this.linkCurrencyRate, 0);
			this.Controls.SetChildIndex(this.calendarEnd, 0);
			this.Controls.SetChildIndex(this.calendarStart, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.labelDate, 0);
			this.Controls.SetChildIndex(this.calendarDate, 0);
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.labelNumber, 0);
			this.Controls.SetChildIndex(this.textNumber, 0);
			this.Controls.SetChildIndex(this.labelAdvancedInvoice, 0);
			this.Controls.SetChildIndex(this.labelTotal, 0);
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Setting calendarEnd here raises calendarEnd_ValueChanged from inside this handler.
		/// </summary>
		private void calendarStart_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Moving start past end drags end along. The end handler then sees equal values
				// and changes nothing.
				if (this.calendarStart.Value > this.calendarEnd.Value)
					this.calendarEnd.Value = this.calendarStart.Value;
			}
			catch (Exception exp)
			{
				// Other exceptions are reported to the user so the calendar's change event does
				// not fail.
				if (Common.IsCriticalException(exp))
					throw;
				App.ShowError(exp);
			}
		}

		/// <summary>
		/// Mirror of the start handler: when start and end cross, only the date the user did not
		/// move is adjusted.
		/// </summary>
		private void calendarEnd_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Moving end before start pulls start back to keep start ≤ end.
				if (this.calendarStart.Value > this.calendarEnd.Value)
					this.calendarStart.Value = this.calendarEnd.Value;

			}
			catch (Exception exp)
			{
				if (Common.IsCriticalException(exp))
					throw;
				App.ShowError(exp);
			}
		}
		#endregion

		#region Advance invoice
		/// <summary>
		/// A DBNull column counts as 0. Example: AdvanceValue 100 and AdvanceVAT 25 give a total of
		/// 125, so the label shows 100 and the payment value. AdvanceValue -50 with no VAT hides
		/// the label.
		/// </summary>
		private void InitializeAdvanceInvoice()
		{
			decimal statementInvoiceExcVAT,
				statementInvoiceVAT,
				paymentValue,
				paymentVAT;
			// The PC columns are used when project currency is selected, and the plain columns
			// otherwise. currencyCodeForLabels must already match this choice.
			if (this.showStatementPaymentCurrency)
			{
				statementInvoiceExcVAT = DataSource["AdvanceValuePC"] == DBNull.Value ? 0 : (decimal)DataSource["AdvanceValuePC"];
				statementInvoiceVAT = DataSource["AdvanceVATPC"] == DBNull.Value ? 0 : (decimal)DataSource["AdvanceVATPC"];

				paymentValue = DataSource["PaymentValuePC"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentValuePC"];
				paymentVAT = DataSource["PaymentVATPC"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentVATPC"];
			}
			else
			{
				statementInvoiceExcVAT = DataSource["AdvanceValue"] == DBNull.Value ? 0 : (decimal)DataSource["AdvanceValue"];
				statementInvoiceVAT = DataSource["AdvanceVAT"] == DBNull.Value ? 0 : (decimal)DataSource["AdvanceVAT"];

				paymentValue = DataSource["PaymentValue"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentValue"];
				paymentVAT = DataSource["PaymentVAT"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentVAT"];
			}

			// Sums the advance amount and its VAT only to decide whether the label is visible.
			decimal statementInvoiceTotal = statementInvoiceVAT + statementInvoiceExcVAT;

			// The advance label is shown only when the advance amount plus its VAT is positive.
			if (statementInvoiceTotal <= 0)
			{
				labelAdvancedInvoice.Text = string.Empty;
				labelAdvancedInvoice.Visible = false;
				return;
			}

			// The text shows the excluding-VAT advance amount and the payment value. The VAT parts
			// only decide visibility.
			labelAdvancedInvoice.Text = string.Format(Resources.AdvanceInvoiceTotalStatement,
				statementInvoiceExcVAT, paymentValue, this.currencyCodeForLabels);
			labelAdvancedInvoice.Visible = true;
		}

		/// <summary>
		/// Example: TotalWithVAT 1250, VAT 250, PaymentValue 500 and PaymentVAT 100 show a total of
		/// 750.00 and VAT of 150.00. A PaymentValue of 1500 is first capped at 1250, which gives
		/// 0.00.
		/// </summary>
		private void InitializeTotalLine()
		{
			decimal totalIncVat,
				vatValue,
				paymentValue,
				paymentVat;


			if (this.showStatementPaymentCurrency)
			{
				totalIncVat = DataSource["TotalWithVATPC"] == DBNull.Value ? 0 : (decimal)DataSource["TotalWithVATPC"];
				vatValue = DataSource["VATPC"] == DBNull.Value ? 0 : (decimal)DataSource["VATPC"];

				// Take into account advance invoices in total; items are
				// either debt reduction, and then paymentvatpc/paymentvalue is negative,
				// or advanced payment, and then totalincvat/vatvalue is negative
				paymentValue = DataSource["PaymentValuePC"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentValuePC"];
				paymentVat = DataSource["PaymentVATPC"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentVATPC"];
			}
			else
			{
				totalIncVat = DataSource["TotalWithVAT"] == DBNull.Value ? 0 : (decimal)DataSource["TotalWithVAT"];
				vatValue = DataSource["VAT"] == DBNull.Value ? 0 : (decimal)DataSource["VAT"];

				// Take into account advance invoices in total; items are
				// either debt reduction, and then paymentvatpc/paymentvalue is negative,
				// or advanced payment, and then totalincvat/vatvalue is negative
				paymentValue = DataSource["PaymentValue"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentValue"];
				paymentVat = DataSource["PaymentVAT"] == DBNull.Value ? 0 : (decimal)DataSource["PaymentVAT"];
			}

			// paymentValue can never be larger than TotalWithVAT, since the picked invoices, appended from statement, must be smallest
			if (paymentValue > totalIncVat)
				paymentValue = totalIncVat;
			// VAT is capped the same way as the value. A negative payment passes the cap unchanged
			// and so raises the shown total.
			if (paymentVat > vatValue)
				paymentVat = vatValue;

			// decimal.Round with two places rounds half to even, so 10.125 becomes 10.12 and
			// 10.135 becomes 10.14.
			decimal totalValue = decimal.Round(totalIncVat - paymentValue, 2);

			// The VAT is the lines' VAT less the VAT of the advances taken.
			if (vatValue != 0)
			{
				// The line's VAT is zero exactly when the statement total is shown with the other
				// format string, without a VAT figure.
				labelTotal.Text = string.Format(Resources.StatementTotal,
					totalValue,
					decimal.Round(vatValue - paymentVat, 2),
					this.currencyCodeForLabels);
			}
			else
			{
				labelTotal.Text = string.Format(Resources.StatementWithoutVAT,
					totalValue,
					this.currencyCodeForLabels);
			}
		}


		#endregion

		#region Recurrence
		/// <summary>
		/// SaveRecurrence reads this.pattern, the same object handed to the dialog. Any other
		/// dialog result, such as Cancel, changes nothing.
		/// </summary>
		private void DoRecurrenceCommand()
		{
			using (Garrotro.Adf.UI.Dialogs.RecurrenceDialog dialog = new Garrotro.Adf.UI.Dialogs.RecurrenceDialog())
			{
				dialog.RecurrencePattern = this.pattern;
				// Delete is offered only when a pattern is already stored.
				if (this.DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count > 0)
					dialog.EnableDelete = true;
				else
					dialog.EnableDelete = false;
				dialog.Text = Resources.Recurrence;
				// Passing this form as owner makes the dialog modal to it.
				DialogResult dialogResult = dialog.ShowDialog(this);
				if (dialogResult == DialogResult.OK)
					this.SaveRecurrence();
				// Abort from the dialog means delete. The stored pattern is removed and the form
				// is marked dirty.
				if (dialogResult == DialogResult.Abort)
				{
					this.DataSource.DataSet.Tables["RecurrencePattern"].Clear();
					this.Dirty = true;
				}
			}
		}

		/// <summary>
		/// Only row 0 is read. With no row, pattern keeps the values it was built with. The casts
		/// expect int and DateTime values in these columns.
		/// </summary>
		private void LoadRecurrence()
		{
			DataTable recurrence = this.DataSource.DataSet.Tables["RecurrencePattern"];
			if (recurrence.Rows.Count == 0)
				return;
			DataRow row = recurrence.Rows[0];
			// Only EndDate and Occurrences may be null. The other columns are cast directly.
			pattern.RecurrenceType = (RecurrenceType)(int)row["RecurrenceType"];
			pattern.PatternStartDate = (DateTime)row["StartDate"];
			// A null EndDate means an open-ended pattern. A null Occurrences count becomes 0.
			if (row["EndDate"] == DBNull.Value)
			{
				// When there is no end date, Occurrences is the only limit, and 0 means no limit.
				pattern.NoEndData = true;
				if (row["Occurrences"] == DBNull.Value)
					pattern.Occurrences = 0;
				else
					pattern.Occurrences = (int)row["Occurrences"];
			}
			else
			{
				pattern.NoEndData = false;
				pattern.PatternEndDate = (DateTime)row["EndDate"];
				// When an end date is set, any stored count is ignored.
				pattern.Occurrences = 0;
			}
			pattern.Interval = (int)row["Interval"];
			pattern.DayOfWeekMask = (DayOfWeekMask)(int)row["DayOfWeekMask"];
			pattern.Instance = (int)row["Instance"];
			pattern.MonthOfYear = (Month)(int)row["MonthOfYear"];
			pattern.DayOfMonth = (int)row["DayOfMonth"];
		}

		/// <summary>
		/// Reuses row 0 if it exists, or else builds a new row. Either way the form is marked dirty
		/// so the change is saved with the statement.
		/// </summary>
		private void SaveRecurrence()
		{
			DataTable recurrence = this.DataSource.DataSet.Tables["RecurrencePattern"];
			DataRow row;
			// Remembers that the row is new, because a row from NewRow is not yet in the table.
			bool add = false;
			if (recurrence.Rows.Count == 0)
			{
				row = recurrence.NewRow();
				add = true;
			}
			else
				row = recurrence.Rows[0];

			row["RecurrenceType"] = pattern.RecurrenceType;
			row["StartDate"] = pattern.PatternStartDate;
			// This mirrors LoadRecurrence. An occurrence count of 0 is stored as null, and a
			// pattern with an end date stores no count.
			if (pattern.NoEndData)
			{
				row["EndDate"] = DBNull.Value;
				if (pattern.Occurrences > 0)
					row["Occurrences"] = pattern.Occurrences;
				else
					row["Occurrences"] = DBNull.Value;
			}
			else
			{
				row["EndDate"] = pattern.PatternEndDate;
				row["Occurrences"] = DBNull.Value;
			}
			row["Interval"] = pattern.Interval;
			row["DayOfWeekMask"] = pattern.DayOfWeekMask;
			row["Instance"] = pattern.Instance;
			row["MonthOfYear"] = pattern.MonthOfYear;
			row["DayOfMonth"] = pattern.DayOfMonth;
			// A new row is added only after all its columns are set.
			if (add)
				this.DataSource.DataSet.Tables["RecurrencePattern"].Rows.Add(row);
			this.Dirty = true;
		}
		#endregion

		/// <summary>
		/// Returns false only when the user chooses to offset advances and then cancels the
		/// selection. Every other path returns true: already fully offset, no candidates, the user
		/// answering No, or the selection being applied.
		/// </summary>
		public static ProcessData PreTransitionToApproved(int id)
		{
			IDataItem item = App.DocumentManager.Documents["Pjm5.Statement"].GetByID(id);
			// A statement that is already fully offset goes to approved without asking.
			if ((decimal)item["TotalWithVAT"] == (decimal)item["PaymentValue"])
				return new ProcessData(true);
			MultiSelectorDialog dialog = new MultiSelectorDialog("StatementInvoiceAdvance");
			dialog.SetDbParameter("@ID", id);
			// The first table of the "StatementInvoiceAdvance" command's result, run for this
			// statement's @ID, fills the dialog. RowCount then shows whether there is anything to
			// offer.
			dialog.GridEX.DataSource = dialog.ExecuteCommand().Tables[0];
			if (dialog.RowCount > 0)
			{
				Garrotro.Adf.UI.MessageBoxParameters param = new Garrotro.Adf.UI.MessageBoxParameters();
				param.Text = Resources.FoundInvoiceAdvance;
				param.Caption = Resources.CaptionFoundInvoiceAdvance;
				param.Buttons = MessageBoxButtons.YesNo;
				param.Icon = MessageBoxIcon.Asterisk;
				if (DialogResult.Yes == Garrotro.Adf.UI.MessageBox.Show(param, null))
				{
					// Cancelling the selection blocks the transition. Answering No to the prompt
					// still lets it go through.
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						// Invoices are appended in SelectedList order, so earlier ones get their
						// whole open amount and the last one may get only the remainder.
						foreach (DocumentRecord selected in dialog.SelectedList)
						{
							// Stop once the statement is fully offset. Requery after each append
							// keeps these totals current for the next invoice.
							if ((decimal)item["TotalWithVAT"] == (decimal)item["PaymentValue"])
								break;
							StatementAppendInvoiceAdvance(item, selected.ID);
							// Requery reloads TotalWithVAT and PaymentValue after the stored
							// command, so the next check and the next append's remainder both see
							// the new totals.
							item.Requery();
						}
					}
					else
						return new ProcessData(false);
				}
			}
			return new ProcessData(true);
		}
		/// <summary>
		/// Returns false only when there are no candidate advance invoices. It returns true even if
		/// the dialog is cancelled.
		/// </summary>
		public static bool CheckAdvanceInvoice(int id)
		{
			// Unlike PreTransitionToApproved, this asks no question first and has no early exit
			// for a fully offset statement. The loop's first check covers that case.
			IDataItem item = App.DocumentManager.Documents["Pjm5.Statement"].GetByID(id);
			MultiSelectorDialog dialog = new MultiSelectorDialog("StatementInvoiceAdvance");
			dialog.SetDbParameter("@ID", id);
			dialog.GridEX.DataSource = dialog.ExecuteCommand().Tables[0];
			if (dialog.RowCount > 0)
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					foreach (DocumentRecord selected in dialog.SelectedList)
					{
						if ((decimal)item["TotalWithVAT"] == (decimal)item["PaymentValue"])
							break;
						StatementAppendInvoiceAdvance(item, selected.ID);
						item.Requery();
					}
				}
			}
			else
				return false;
			return true;

		}

		/// <summary>
		/// Offsets one invoice against the statement in both statement and project currency. The
		/// invoice's open amount is its total less what statements already took from it, and it is
		/// capped at what the statement still has open.
		/// </summary>
		private static void StatementAppendInvoiceAdvance(IDataItem statement, int invoiceID)
		{
			IDataItem invoice = App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(invoiceID);

			decimal invoiceTotalWithVAT = (decimal)invoice["TotalWithVAT"];
			decimal invoiceVAT = (decimal)invoice["VAT"];

			decimal invoiceTotalWithVATPC = (decimal)invoice["TotalWithVATPC"];
			decimal invoiceVATPC = (decimal)invoice["VATPC"];


			decimal invoicePaymentValue = (decimal)invoice["StatementPaymentValue"];
			decimal invoicePaymentValueVAT = (decimal)invoice["StatementPaymentVAT"];

			decimal invoicePaymentValuePC = (decimal)invoice["StatementPaymentValuePC"];
			decimal invoicePaymentValueVATPC = (decimal)invoice["StatementPaymentVATPC"];

			// CONSTRAINT: The amount inserted cannot be larger than what is
			//				 left in the statement.

			// Calculate statement currency versions
			decimal amountStatementCurrency =
				invoiceTotalWithVAT - invoicePaymentValue;
			// The invoice's open VAT, worked out the same way as its open value.
			decimal amountStatementCurrencyVAT =
				invoiceVAT - invoicePaymentValueVAT;

			decimal statementPaymentValue;
			decimal statementPaymentVAT;

			// This is what is still open on the statement: total with VAT minus what advance
			// invoices already cover.
			decimal statementTotalWithVAT = (decimal)statement["TotalWithVAT"] - (decimal)statement["PaymentValue"];

			// Offset the invoice's whole open amount if the statement can take it; otherwise
			// offset only what is left of the statement. Example: statement 1000 with 700 already
			// paid leaves 300, so an invoice with 500 open offsets 300.
			if (statementTotalWithVAT >= amountStatementCurrency)
			{
				// Insert the whole amount
				statementPaymentValue = amountStatementCurrency;
				statementPaymentVAT = amountStatementCurrencyVAT;
			}
			else
			{
				// Insert the remainder
				statementPaymentValue = statementTotalWithVAT;
				// In the remainder case the VAT is the statement's remaining VAT, not a share of
				// the invoice VAT.
				statementPaymentVAT = (decimal)statement["VAT"] - (decimal)statement["PaymentVAT"];
			}

			// Calculate project currency versions
			amountStatementCurrency =
				invoiceTotalWithVATPC - invoicePaymentValuePC;

			// The statement-currency variables are reused here for the project-currency amounts.
			amountStatementCurrencyVAT =
				invoiceVATPC - invoicePaymentValueVATPC;

			decimal statementPaymentValuePC;
			decimal statementPaymentVATPC;

			// The same whole-or-remainder rule is applied separately in project currency, so the
			// two currencies can take different branches.
			statementTotalWithVAT = (decimal)statement["TotalWithVATPC"] - (decimal)statement["PaymentValuePC"];

			if (statementTotalWithVAT >= amountStatementCurrency)
			{
				// Insert the whole amount
				statementPaymentValuePC = amountStatementCurrency;
				statementPaymentVATPC = amountStatementCurrencyVAT;
			}
			else
			{
				// Insert the remainder
				statementPaymentValuePC = statementTotalWithVAT;
				// Example: statement VATPC 200 with PaymentVATPC 140 already taken gives 60 as the
				// VAT for the remainder.
				statementPaymentVATPC = (decimal)statement["VATPC"] - (decimal)statement["PaymentVATPC"];
			}

			// Each append runs on its own connection and commits on its own. Appends made earlier
			// in a selection loop stay if a later one throws.
			using (AdfCommand c = App.DataManager.GetCommand("pjm5StatementAdvanceAppend"))
			{
				// The statement's ID comes from the data item, not from the id passed to the
				// calling methods.
				c.Parameters["@ID"].Value = statement["ID"];
				c.Parameters["@AdvanceInvoiceID"].Value = invoiceID;
				c.Parameters["@StatementPaymentValue"].Value = statementPaymentValue;
				c.Parameters["@StatementPaymentVAT"].Value = statementPaymentVAT;
				c.Parameters["@StatementPaymentValuePC"].Value = statementPaymentValuePC;
				c.Parameters["@StatementPaymentVATPC"].Value = statementPaymentVATPC;
				using (AdfConnection c2 = App.Session.CreateConnection())
				{
					// The connection is attached just before execution. The using block closes it
					// even if ExecuteNonQuery throws.
					c2.Open();
					c.Connection = c2;
					c.ExecuteNonQuery();
					c2.Close();
				}
			}
		}
		/// <summary>
		/// preTransitionResult is not read, and approval is let through every time.
		/// </summary>
		public static ProcessData PostTransitionToApproved(int id, ProcessData preTransitionResult)
		{
			// Nothing happens after approval.
			return new ProcessData(true);
		}
	}
}
