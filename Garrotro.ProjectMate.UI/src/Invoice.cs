/*
 * An invoice document form on top of FinanceBase. It manages the supplier bank account, the date
 * whose rate is used for payment, an optional recurrence pattern, and summary labels for payments
 * and advances. Loading runs in two steps. PreInitialize reads the stored recurrence row into the
 * pattern field and clears the account filter. PostInitialize then builds the account filter,
 * takes the document currency from the account, reads the display-currency setting and redraws the
 * grid and labels through OnDocumentCurrencyChange. Changing the supplier, contract or account
 * rebuilds the account list and the rate link's currency filter, with the handlers detached
 * through UnwireEvents and WireEvents while this happens. showInvoicePaymentCurrency and
 * currencyCodeForLabels are shared by every label routine: they choose between the plain and the
 * PC amount columns and the currency code printed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Janus.Windows.GridEX;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Adds the supplier account drop-down, the rate-date combo, the advance check box and the
	/// total and status labels to the base form's controls, all placed by gridLayoutManager1.
	/// </summary>
	public class Invoice : FinanceBase
	{
		private Garrotro.Adf.UI.DropDownList dropSupplierAcc;
		private System.Windows.Forms.Label labelAccount;
		protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAdvance;
		private System.Windows.Forms.Label labelAdvancedInvoice;
		private System.Windows.Forms.Label labelTotal;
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
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboCurrencyDate;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Shared by LoadRecurrence, the recurrence dialog and SaveRecurrence. It is filled once
		/// before base initialization and written back only to the first RecurrencePattern row.
		/// </summary>
		private RecurrencePattern pattern=new RecurrencePattern();
		/// <summary>
		/// False means the labels read the plain amount columns and the account's currency. True
		/// means they read the PC columns and the contract currency. It is set from the settings in
		/// PostInitialize and by the two display commands.
		/// </summary>
		private bool showInvoicePaymentCurrency;
		/// <summary>
		/// The currency code put into every summary label format and passed to the lines grid. It
		/// is set before each call to OnDocumentCurrencyChange.
		/// </summary>
		private object currencyCodeForLabels;

		public Invoice()
		{
			InitializeComponent();
			documentName=Garrotro.ProjectMate.UI.Properties.Resources.Invoice;
			// The horizontal DPI is read from a Graphics for the screen (null window handle),
			// which is disposed right after the read.
			float DPI;
			using(Graphics graphics=Graphics.FromHwnd(IntPtr.Zero))
			{
				DPI = graphics.DpiX;
			}

			// At 120 DPI the comments box gets a bottom margin of 3 instead of the designer's 2.
			if(DPI == 120)
				gridLayoutManager1.SetMargin(textComments,new Thickness(0,2,0,3));
		}

 
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Paired with WireEvents. Each handler that changes bound controls calls this first so its
		/// own changes do not fire these three handlers.
		/// </summary>
		protected override void UnwireEvents()
		{
			dropSupplierAcc.ValueChanged -= new EventHandler(dropSupplierAcc_ValueChanged);
			comboCurrencyDate.SelectedIndexChanged -=new EventHandler(comboCurrencyDate_SelectedIndexChanged);
			documentSupplier.ValueChanged -=new EventHandler(documentSupplier_ValueChanged);
			base.UnwireEvents();
		}

		/// <summary>
		/// C# events keep every subscription, so calling this twice without UnwireEvents in between
		/// would run each handler twice per change.
		/// </summary>
		protected override void WireEvents()
		{
			dropSupplierAcc.ValueChanged += new EventHandler(dropSupplierAcc_ValueChanged);
			comboCurrencyDate.SelectedIndexChanged +=new EventHandler(comboCurrencyDate_SelectedIndexChanged);
			documentSupplier.ValueChanged +=new EventHandler(documentSupplier_ValueChanged);
			base.WireEvents();
		}

		protected override bool CanEdit()
		{
			bool retVal = base.CanEdit();
			// Archived documents are read-only even when the base allows editing.
			if(retVal)
				retVal = (DataSource.State != DataState.Archive);
			return retVal;
		}

		/// <summary>
		/// The check marks follow showInvoicePaymentCurrency: ShowPaymentCurrency and
		/// ShowPaymentCurrencyChoices are checked when it is false, and ShowPaymentProjectCurrency
		/// when it is true. A command missing from the frame is skipped. The edit lock from CanEdit
		/// is then applied to the account drop-down and the rate-date combo.
		/// </summary>
		protected override void OnUpdateUI()
		{
			base.OnUpdateUI ();
			Command paymentCurrencyChoice=ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrency"];
			Command paymentProjectChoice=ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentProjectCurrency"];
			Command paymentDefaultChoice=ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrencyChoices"];
			if(paymentCurrencyChoice!=null)
				paymentCurrencyChoice.Checked=!showInvoicePaymentCurrency;
			if(paymentProjectChoice!=null)
				paymentProjectChoice.Checked=showInvoicePaymentCurrency;
			if(paymentDefaultChoice!=null)
				paymentDefaultChoice.Checked=!showInvoicePaymentCurrency;
			// Recurrence shows as checked whenever at least one pattern row exists.
			// DoRecurrenceCommand adds or clears that row.
			ParentFrame.CommandManager.CheckCommand("UD.Recurrence",DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count!=0);
			bool canEdit=this.CanEdit();
			dropSupplierAcc.ReadOnly=!canEdit;
			comboCurrencyDate.Enabled=canEdit;
		}

		/// <summary>
		/// The date whose rate converts the invoice into the payment currency (PaymentCurrencyPoint).
		/// </summary>
		public enum RatePoint
		{
			/// <summary>
			/// Matches combo index 0. PaymentCurrencyPoint also selects index 0 for DBNull or any
			/// value other than 1.
			/// </summary>
			PaymentDate = 0,
			InvoiceDate = 1
		}

		/// <summary>
		/// The invoice is dated after today.
		/// </summary>
		private bool IsDateFuture
		{
			// Only the date parts are compared, so any time on today's date does not count as
			// future.
			get { return calendarDate.Value.Date > DateTime.Today; }
		}

		protected override bool NumberIsMandatory
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Each command name is tested in turn. The base handler runs in finally, so it also sees
		/// commands marked handled here and commands whose handling threw a non-critical exception.
		/// </summary>
		protected override void OnCommandExecuted(CommandEventArgs e)
		{
			try
			{
				// Approving a document dated in the future needs confirmation. Answering No marks
				// the command handled before the base handler runs in finally.
				if(e.Command.Name=="Pjm5.ApproveInvoice" && IsDateFuture)
				{
					DialogResult result=App.Question(Garrotro.ProjectMate.UI.Properties.Resources.FutureDateInvoiceString,MessageBoxButtons.YesNo);
					if(result==DialogResult.No)
						e.Handled=true;
				}
				if(e.Command.Name=="Pjm5.ShowPaymentCurrency")
				{
					// False shows amounts in the supplier account's currency, and true shows them
					// in the contract currency. The choice is kept in the application settings.
					showInvoicePaymentCurrency=false;
					App.Settings["Pjm5ShowInvoicePaymentCurrency"]=showInvoicePaymentCurrency;
					// The code is read from the selected account's data item. Any failure here is
					// caught below and shown to the user.
					currencyCodeForLabels=((IValueMap)dropSupplierAcc.DataItem)["CurrencyCode"];
					OnDocumentCurrencyChange();
					e.Handled=true;
				}
				if(e.Command.Name=="Pjm5.ShowPaymentProjectCurrency")
				{
					showInvoicePaymentCurrency=true;
					App.Settings["Pjm5ShowInvoicePaymentCurrency"]=showInvoicePaymentCurrency;
					currencyCodeForLabels=linkCurrencyRate.ContractCurrency;
					OnDocumentCurrencyChange();
					e.Handled=true;
				}
				if(e.Command.Name=="UD.Recurrence")
				{
					DoRecurrenceCommand();
					e.Handled=true;
				}
			}
			catch(Exception exc)
			{
				if(Common.IsCriticalException(exc)) throw;
				App.ShowError(exc);
			}
			finally
			{
				base.OnCommandExecuted (e);
			}
		}

		protected override void PreInitialize ()
		{
			// The pattern is read before base initialization. The account filter is cleared so the
			// bound value can be found before PostInitialize narrows it.
			LoadRecurrence();
			dropSupplierAcc.RowFilter=string.Empty;
			base.PreInitialize ();
		}

		/// <summary>
		/// Returns row-filter text for the rate link. For example, an account whose CurrencyCode is
		/// EUR gives [Code]='EUR'. The code value is placed between the quotes as it stands.
		/// </summary>
		private string CurrencyListFilter
		{
			get
			{
				// The rate link lists only the selected account's currency. With no account or no
				// currency on it, the contract currency is used.
				if(dropSupplierAcc.Value!=DBNull.Value)
				{
					IDataItem item=dropSupplierAcc.DataItem;
					if(item["CurrencyCode"]!=DBNull.Value)
						return string.Format("[Code]='{0}'",item["CurrencyCode"]);
				}
				return string.Format("[Code]='{0}'",GetContractCurrency());
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Invoice ) );
			this.dropSupplierAcc = new Garrotro.Adf.UI.DropDownList();
			this.labelAccount = new System.Windows.Forms.Label();
			this.checkAdvance = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.labelTotal = new System.Windows.Forms.Label();
			this.labelAdvancedInvoice = new System.Windows.Forms.Label();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager( this.components );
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
			this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
			this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
			this.comboCurrencyDate = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridLines
			// 
			this.gridLayoutManager1.SetColumnKey( this.gridLines, "columnDefinition1" );
			this.gridLayoutManager1.SetColumnSpan( this.gridLines, 7 );
			resources.ApplyResources( this.gridLines, "gridLines" );
			this.gridLayoutManager1.SetRowKey( this.gridLines, "rowDefinition6" );
			this.gridLayoutManager1.SetStretch( this.gridLines, Garrotro.Adf.UI.Stretch.Fill );
			// 
			// linkCurrencyRate
			// 
			this.gridLayoutManager1.SetAlignment( this.linkCurrencyRate, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.linkCurrencyRate, "columnDefinition1" );
			this.gridLayoutManager1.SetColumnSpan( this.linkCurrencyRate, 7 );
			resources.ApplyResources( this.linkCurrencyRate, "linkCurrencyRate" );
			this.gridLayoutManager1.SetRowKey( this.linkCurrencyRate, "rowDefinition5" );
			this.gridLayoutManager1.SetStretch( this.linkCurrencyRate, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// buttonCustomer
			// 
			this.gridLayoutManager1.SetAlignment( this.buttonCustomer, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.buttonCustomer, "columnDefinition5" );
			resources.ApplyResources( this.buttonCustomer, "buttonCustomer" );
			this.gridLayoutManager1.SetRowKey( this.buttonCustomer, "rowDefinition1" );
			this.gridLayoutManager1.SetStretch( this.buttonCustomer, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// buttonSupplier
			// 
			this.gridLayoutManager1.SetAlignment( this.buttonSupplier, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.buttonSupplier, "columnDefinition1" );
			resources.ApplyResources( this.buttonSupplier, "buttonSupplier" );
			this.gridLayoutManager1.SetRowKey( this.buttonSupplier, "rowDefinition1" );
			this.gridLayoutManager1.SetStretch( this.buttonSupplier, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// labelContract
			// 
			this.gridLayoutManager1.SetAlignment( this.labelContract, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.labelContract, "columnDefinition5" );
			resources.ApplyResources( this.labelContract, "labelContract" );
			this.gridLayoutManager1.SetRowKey( this.labelContract, "rowDefinition2" );
			// 
			// dropContract
			// 
			this.gridLayoutManager1.SetColumnKey( this.dropContract, "columnDefinition6" );
			this.gridLayoutManager1.SetColumnSpan( this.dropContract, 2 );
			resources.ApplyResources( this.dropContract, "dropContract" );
			this.gridLayoutManager1.SetRowKey( this.dropContract, "rowDefinition2" );
			this.gridLayoutManager1.SetStretch( this.dropContract, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// documentCustomer
			// 
			this.gridLayoutManager1.SetColumnKey( this.documentCustomer, "columnDefinition6" );
			this.gridLayoutManager1.SetColumnSpan( this.documentCustomer, 2 );
			resources.ApplyResources( this.documentCustomer, "documentCustomer" );
			this.gridLayoutManager1.SetRowKey( this.documentCustomer, "rowDefinition1" );
			this.gridLayoutManager1.SetStretch( this.documentCustomer, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// documentSupplier
			// 
			this.gridLayoutManager1.SetAlignment( this.documentSupplier, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.documentSupplier, "columnDefinition2" );
			this.gridLayoutManager1.SetColumnSpan( this.documentSupplier, 2 );
			resources.ApplyResources( this.documentSupplier, "documentSupplier" );
			this.gridLayoutManager1.SetRowKey( this.documentSupplier, "rowDefinition1" );
			this.gridLayoutManager1.SetStretch( this.documentSupplier, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// pictureButton2
			// 
			this.gridLayoutManager1.SetColumnKey( this.pictureButton2, "columnDefinition1" );
			this.gridLayoutManager1.SetColumnSpan( this.pictureButton2, 2 );
			resources.ApplyResources( this.pictureButton2, "pictureButton2" );
			this.gridLayoutManager1.SetRowKey( this.pictureButton2, "rowDefinition7" );
			this.gridLayoutManager1.SetStretch( this.pictureButton2, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// labelDate
			// 
			this.gridLayoutManager1.SetRowKey( this.labelDate, "rowDefinition2" );
			resources.ApplyResources( this.labelDate, "labelDate" );
			// 
			// calendarDate
			// 
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ( (System.Drawing.Font)( resources.GetObject( "calendarDate.DropDownCalendar.Font" ) ) );
			this.calendarDate.DropDownCalendar.HeaderFont = ( (System.Drawing.Font)( resources.GetObject( "calendarDate.DropDownCalendar.HeaderFont" ) ) );
			this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Silver;
			this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources( this.calendarDate, "calendarDate" );
			this.gridLayoutManager1.SetRowKey( this.calendarDate, "rowDefinition2" );
			// 
			// labelNumber
			// 
			this.gridLayoutManager1.SetAlignment( this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.labelNumber, "columnDefinition1" );
			resources.ApplyResources( this.labelNumber, "labelNumber" );
			this.gridLayoutManager1.SetRowKey( this.labelNumber, "rowDefinition2" );
			// 
			// textNumber
			// 
			this.gridLayoutManager1.SetAlignment( this.textNumber, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.textNumber, "columnDefinition2" );
			resources.ApplyResources( this.textNumber, "textNumber" );
			this.gridLayoutManager1.SetRowKey( this.textNumber, "rowDefinition2" );
			// 
			// labelName
			// 
			this.gridLayoutManager1.SetAlignment( this.labelName, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.labelName, "columnDefinition5" );
			resources.ApplyResources( this.labelName, "labelName" );
			this.gridLayoutManager1.SetRowKey( this.labelName, "rowDefinition7" );
			// 
			// textComments
			// 
			this.gridLayoutManager1.SetColumnKey( this.textComments, "columnDefinition1" );
			this.gridLayoutManager1.SetColumnSpan( this.textComments, 7 );
			resources.ApplyResources( this.textComments, "textComments" );
			this.gridLayoutManager1.SetMargin( this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2) );
			this.gridLayoutManager1.SetRowKey( this.textComments, "rowDefinition8" );
			this.gridLayoutManager1.SetStretch( this.textComments, Garrotro.Adf.UI.Stretch.Fill );
			// 
			// textFileAs
			// 
			this.gridLayoutManager1.SetAlignment( this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.textFileAs, "columnDefinition6" );
			this.gridLayoutManager1.SetColumnSpan( this.textFileAs, 2 );
			resources.ApplyResources( this.textFileAs, "textFileAs" );
			this.gridLayoutManager1.SetRowKey( this.textFileAs, "rowDefinition7" );
			this.gridLayoutManager1.SetStretch( this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// listContacts
			// 
			this.gridLayoutManager1.SetColumnKey( this.listContacts, "columnDefinition2" );
			this.gridLayoutManager1.SetColumnSpan( this.listContacts, 2 );
			resources.ApplyResources( this.listContacts, "listContacts" );
			this.gridLayoutManager1.SetMargin( this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4) );
			this.gridLayoutManager1.SetRowKey( this.listContacts, "rowDefinition9" );
			this.gridLayoutManager1.SetStretch( this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// listCategories
			// 
			this.gridLayoutManager1.SetColumnKey( this.listCategories, "columnDefinition6" );
			this.gridLayoutManager1.SetColumnSpan( this.listCategories, 2 );
			resources.ApplyResources( this.listCategories, "listCategories" );
			this.gridLayoutManager1.SetMargin( this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4) );
			this.gridLayoutManager1.SetRowKey( this.listCategories, "rowDefinition9" );
			this.gridLayoutManager1.SetStretch( this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// buttonCategories
			// 
			this.gridLayoutManager1.SetAlignment( this.buttonCategories, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.buttonCategories, "columnDefinition5" );
			resources.ApplyResources( this.buttonCategories, "buttonCategories" );
			this.gridLayoutManager1.SetMargin( this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4) );
			this.gridLayoutManager1.SetRowKey( this.buttonCategories, "rowDefinition9" );
			this.gridLayoutManager1.SetStretch( this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// buttonContacts
			// 
			this.gridLayoutManager1.SetAlignment( this.buttonContacts, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.buttonContacts, "columnDefinition1" );
			resources.ApplyResources( this.buttonContacts, "buttonContacts" );
			this.gridLayoutManager1.SetMargin( this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4) );
			this.gridLayoutManager1.SetRowKey( this.buttonContacts, "rowDefinition9" );
			this.gridLayoutManager1.SetStretch( this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// dropSupplierAcc
			// 
			this.gridLayoutManager1.SetAlignment( this.dropSupplierAcc, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.dropSupplierAcc, "columnDefinition2" );
			this.gridLayoutManager1.SetColumnSpan( this.dropSupplierAcc, 2 );
			this.dropSupplierAcc.DisplayMember = "Name";
			resources.ApplyResources( this.dropSupplierAcc, "dropSupplierAcc" );
			this.dropSupplierAcc.ItemSource = "BankAccount";
			this.dropSupplierAcc.ShowOpenButton = false;
			this.dropSupplierAcc.Name = "dropSupplierAcc";
			this.gridLayoutManager1.SetRowKey( this.dropSupplierAcc, "rowDefinition3" );
			this.dropSupplierAcc.SelectedIndex = -1;
			this.gridLayoutManager1.SetStretch( this.dropSupplierAcc, Garrotro.Adf.UI.Stretch.Horizontal );
			this.dropSupplierAcc.ValueMember = "ID";
			// 
			// labelAccount
			// 
			this.gridLayoutManager1.SetAlignment( this.labelAccount, System.Drawing.ContentAlignment.MiddleLeft );
			resources.ApplyResources( this.labelAccount, "labelAccount" );
			this.gridLayoutManager1.SetColumnKey( this.labelAccount, "columnDefinition1" );
			this.labelAccount.Name = "labelAccount";
			this.gridLayoutManager1.SetRowKey( this.labelAccount, "rowDefinition3" );
			// 
			// checkAdvance
			// 
			this.gridLayoutManager1.SetAlignment( this.checkAdvance, System.Drawing.ContentAlignment.MiddleLeft );
			resources.ApplyResources( this.checkAdvance, "checkAdvance" );
			this.checkAdvance.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey( this.checkAdvance, "columnDefinition1" );
			this.gridLayoutManager1.SetMargin( this.checkAdvance, new Garrotro.Adf.UI.Thickness(4, 2, 2, 2) );
			this.checkAdvance.Name = "checkAdvance";
			this.gridLayoutManager1.SetRowKey( this.checkAdvance, "rowDefinition4" );
			// 
			// labelTotal
			// 
			resources.ApplyResources( this.labelTotal, "labelTotal" );
			this.labelTotal.Name = "labelTotal";
			this.gridLayoutManager1.SetRowKey( this.labelTotal, "rowDefinition7" );
			this.gridLayoutManager1.SetStretch( this.labelTotal, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// labelAdvancedInvoice
			// 
			this.gridLayoutManager1.SetAlignment( this.labelAdvancedInvoice, System.Drawing.ContentAlignment.MiddleLeft );
			resources.ApplyResources( this.labelAdvancedInvoice, "labelAdvancedInvoice" );
			this.gridLayoutManager1.SetColumnKey( this.labelAdvancedInvoice, "columnDefinition2" );
			this.gridLayoutManager1.SetColumnSpan( this.labelAdvancedInvoice, 6 );
			this.gridLayoutManager1.SetMargin( this.labelAdvancedInvoice, new Garrotro.Adf.UI.Thickness(2, 2, 2, 6) );
			this.labelAdvancedInvoice.Name = "labelAdvancedInvoice";
			this.gridLayoutManager1.SetRowKey( this.labelAdvancedInvoice, "rowDefinition4" );
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange( new Garrotro.Adf.UI.ColumnDefinition[] {
																										   this.columnDefinition1,
																										   this.columnDefinition2,
																										   this.columnDefinition3,
																										   this.columnDefinition4,
																										   this.columnDefinition5,
																										   this.columnDefinition6,
																										   this.columnDefinition7} );
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange( new Garrotro.Adf.UI.RowDefinition[] {
																								   this.rowDefinition1,
																								   this.rowDefinition2,
																								   this.rowDefinition3,
																								   this.rowDefinition4,
																								   this.rowDefinition5,
																								   this.rowDefinition6,
																								   this.rowDefinition7,
																								   this.rowDefinition8,
																								   this.rowDefinition9} );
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
			this.rowDefinition6.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
			this.rowDefinition6.Key = "rowDefinition6";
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
			// comboCurrencyDate
			// 
			this.gridLayoutManager1.SetAlignment( this.comboCurrencyDate, System.Drawing.ContentAlignment.MiddleLeft );
			this.gridLayoutManager1.SetColumnKey( this.comboCurrencyDate, "columnDefinition6" );
			this.gridLayoutManager1.SetColumnSpan( this.comboCurrencyDate, 2 );
			this.comboCurrencyDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboCurrencyDate.DropDownWidth = 203;
			this.comboCurrencyDate.Items.AddRange( new object[] {
																	resources.GetString( "comboCurrencyDate.Items" ),
																	resources.GetString( "comboCurrencyDate.Items1" )} );
			resources.ApplyResources( this.comboCurrencyDate, "comboCurrencyDate" );
			this.comboCurrencyDate.MaxDropDownItems = 20;
			this.comboCurrencyDate.Name = "comboCurrencyDate";
			this.gridLayoutManager1.SetRowKey( this.comboCurrencyDate, "rowDefinition3" );
			this.comboCurrencyDate.SelectedText = null;
			this.gridLayoutManager1.SetStretch( this.comboCurrencyDate, Garrotro.Adf.UI.Stretch.Horizontal );
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment( this.label1, System.Drawing.ContentAlignment.MiddleLeft );
			resources.ApplyResources( this.label1, "label1" );
			this.gridLayoutManager1.SetColumnKey( this.label1, "columnDefinition5" );
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey( this.label1, "rowDefinition3" );
			// 
			// Invoice
			// 
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.comboCurrencyDate );
			this.Controls.Add( this.labelTotal );
			this.Controls.Add( this.checkAdvance );
			this.Controls.Add( this.labelAccount );
			this.Controls.Add( this.dropSupplierAcc );
			this.Controls.Add( this.labelAdvancedInvoice );
			this.Name = "Invoice";
			resources.ApplyResources( this, "$this" );
			this.Load += new System.EventHandler( this.Invoice_Load );
			this.Controls.SetChildIndex( this.labelAdvancedInvoice, 0 );
			this.Controls.SetChildIndex( this.gridLines, 0 );
			this.Controls.SetChildIndex( this.pictureButton2, 0 );
			this.Controls.SetChildIndex( this.buttonCustomer, 0 );
			this.Controls.SetChildIndex( this.buttonSupplier, 0 );
			this.Controls.SetChildIndex( this.documentCustomer, 0 );
			this.Controls.SetChildIndex( this.documentSupplier, 0 );
			this.Controls.SetChildIndex( this.dropContract, 0 );
			this.Controls.SetChildIndex( this.labelContract, 0 );
			this.Controls.SetChildIndex( this.linkCurrencyRate, 0 );
			this.Controls.SetChildIndex( this.labelDate, 0 );
			this.Controls.SetChildIndex( this.calendarDate, 0 );
			this.Controls.SetChildIndex( this.textFileAs, 0 );
			this.Controls.SetChildIndex( this.labelName, 0 );
			this.Controls.SetChildIndex( this.textComments, 0 );
			this.Controls.SetChildIndex( this.buttonCategories, 0 );
			this.Controls.SetChildIndex( this.buttonContacts, 0 );
			this.Controls.SetChildIndex( this.listCategories, 0 );
			this.Controls.SetChildIndex( this.listContacts, 0 );
			this.Controls.SetChildIndex( this.labelNumber, 0 );
			this.Controls.SetChildIndex( this.textNumber, 0 );
			this.Controls.SetChildIndex( this.dropSupplierAcc, 0 );
			this.Controls.SetChildIndex( this.labelAccount, 0 );
			this.Controls.SetChildIndex( this.checkAdvance, 0 );
			this.Controls.SetChildIndex( this.labelTotal, 0 );
			this.Controls.SetChildIndex( this.comboCurrencyDate, 0 );
			this.Controls.SetChildIndex( this.label1, 0 );
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		
		#endregion

		/// <summary>
		/// Runs the modal recurrence editor on the shared pattern object. OK writes the pattern to
		/// the table, Abort clears the table, and any other result leaves the table unchanged.
		/// </summary>
		private void DoRecurrenceCommand()
		{
			using(RecurrenceDialog dlg=new RecurrenceDialog())
			{
				// SaveRecurrence reads the pattern field, so OK takes effect only through changes
				// made to this same object.
				dlg.RecurrencePattern=pattern;
				// Delete is enabled exactly when a stored row exists, so Abort can come back only
				// when there is something to remove.
				if(DataSource.DataSet.Tables["RecurrencePattern"].Rows.Count>0)
					dlg.EnableDelete=true;
				else
					dlg.EnableDelete=false;
				dlg.Text=Garrotro.ProjectMate.UI.Properties.Resources.Recurrence;
				DialogResult result=dlg.ShowDialog(this);
				if(result==DialogResult.OK)
				{
					SaveRecurrence();
				}
				// Abort is the delete result, which removes the pattern. Delete is offered only
				// when a saved row exists.
				if(result==DialogResult.Abort)
				{
					// Clear removes every row, but the pattern field keeps its values, so
					// reopening the dialog starts from the last pattern.
					DataSource.DataSet.Tables["RecurrencePattern"].Clear();
					Dirty=true;
				}
			}
		}

		/// <summary>
		/// With no row, the pattern keeps the values of a new RecurrencePattern. Apart from EndDate
		/// and Occurrences, every column read here must be non-null: unboxing DBNull as int or
		/// DateTime throws InvalidCastException.
		/// </summary>
		private void LoadRecurrence()
		{
			DataTable table=DataSource.DataSet.Tables["RecurrencePattern"];
			if(table.Rows.Count==0)
				return;
			
			DataRow patternRow=table.Rows[0];
			// Only the first pattern row is used. A null EndDate means the pattern has no end
			// date, and a null Occurrences is read as 0.
			pattern.RecurrenceType=(RecurrenceType)(int)patternRow["RecurrenceType"];
			pattern.PatternStartDate=(DateTime)patternRow["StartDate"];
			if(patternRow["EndDate"]==DBNull.Value)
			{
				pattern.NoEndData=true;
				if(patternRow["Occurrences"]==DBNull.Value)
					pattern.Occurrences=0;
				else
					pattern.Occurrences=(int)patternRow["Occurrences"];
			}
			else
			{
				pattern.NoEndData=false;
				pattern.PatternEndDate=(DateTime)patternRow["EndDate"];
				pattern.Occurrences=0;
			}
			pattern.Interval=(int)patternRow["Interval"];
			pattern.DayOfWeekMask=(DayOfWeekMask)(int)patternRow["DayOfWeekMask"];
			pattern.Instance=(int)patternRow["Instance"];
			pattern.MonthOfYear=(Month)(int)patternRow["MonthOfYear"];
			pattern.DayOfMonth=(int)patternRow["DayOfMonth"];
		}

		/// <summary>
		/// Writes the shared pattern into the first row, creating that row if the table is empty.
		/// Dirty is set so the document counts as modified.
		/// </summary>
		private void SaveRecurrence()
		{
			DataTable table=DataSource.DataSet.Tables["RecurrencePattern"];
			DataRow patternRow;
			bool isNew=false;
			if(table.Rows.Count==0)
			{
				patternRow=table.NewRow();
				isNew=true;
			}
			else
				patternRow=table.Rows[0];

			patternRow["RecurrenceType"]=pattern.RecurrenceType;
			patternRow["StartDate"]=pattern.PatternStartDate;
			// This mirrors LoadRecurrence: 0 occurrences is stored as null, and an end date clears
			// Occurrences, so a reload gives the same pattern.
			if(pattern.NoEndData)
			{
				patternRow["EndDate"]=DBNull.Value;
				if(pattern.Occurrences>0)
					patternRow["Occurrences"]=pattern.Occurrences;
				else
					patternRow["Occurrences"]=DBNull.Value;
			}
			else
			{
				patternRow["EndDate"]=pattern.PatternEndDate;
				patternRow["Occurrences"]=DBNull.Value;
			}
			patternRow["Interval"]=pattern.Interval;
			patternRow["DayOfWeekMask"]=pattern.DayOfWeekMask;
			patternRow["Instance"]=pattern.Instance;
			patternRow["MonthOfYear"]=pattern.MonthOfYear;
			patternRow["DayOfMonth"]=pattern.DayOfMonth;

			// A new row is added only after all its fields are filled.
			if(isNew)
				DataSource.DataSet.Tables["RecurrencePattern"].Rows.Add(patternRow);

			Dirty=true;
		}
		/// <summary>
		/// The getter returns the boxed combo index, which is -1 when nothing is selected. The
		/// setter accepts DBNull or an int. Any other type fails the cast. For example, 1 selects
		/// index 1, while 0, 5 and DBNull all select index 0. Changing the index while events are
		/// wired also sets Dirty through comboCurrencyDate_SelectedIndexChanged.
		/// </summary>
		public object PaymentCurrencyPoint
		{
			get
			{
				return comboCurrencyDate.SelectedIndex;
			}
			set
			{
				// DBNull or any value other than 1 selects index 0.
				if(value!=DBNull.Value && (int)value==1)
					comboCurrencyDate.SelectedIndex=1;
				else	
					comboCurrencyDate.SelectedIndex=0;
			}
		}
		/// <summary>
		/// Вызывается в случае изменения отображаемой валюты в шапке
		/// </summary>
		protected override void OnDocumentCurrencyChange()
		{
			// All three refreshes read showInvoicePaymentCurrency and currencyCodeForLabels, so
			// callers set those fields before calling. The grid is switched first, and then the
			// total line and the advance label are redrawn.
			base.OnDocumentCurrencyChange ();
			gridLines.SetGridCurrency(showInvoicePaymentCurrency,linkCurrencyRate.ContractCurrency,currencyCodeForLabels);
			InitializeTotalLine();
			InitializeAdvanceLabel();
		}

		/// <summary>
		/// Выполняется после загрузки документа с сервера
		/// </summary>
		protected override void PostInitialize()
		{
			// The account and its currency are settled before the base initialization and before
			// the totals are computed from them.
			InitializeAccount();
			// The filter is set before base.PostInitialize runs, so the rate link already lists
			// only the account's or the contract's currency.
			linkCurrencyRate.CurrencyFilter=this.CurrencyListFilter;
			base.PostInitialize ();
			// This also runs on Load. Here it uses attachments loaded with the document.
			DisableFromStatement();
			InitializeTotalLine();
			object setting=App.Settings["Pjm5ShowInvoicePaymentCurrency"];
			// A missing setting means the supplier account's currency is used.
			showInvoicePaymentCurrency=setting!=null && (bool) setting;
			// The label currency is chosen in this order: the contract currency in PC mode, then
			// the selected account's currency, then the document's own CurrencyCode.
			if(showInvoicePaymentCurrency)
				currencyCodeForLabels=linkCurrencyRate.ContractCurrency;
			else if(dropSupplierAcc.DataItem!=null)
				currencyCodeForLabels=((IValueMap)dropSupplierAcc.DataItem)["CurrencyCode"];
			else
				currencyCodeForLabels=DataSource["CurrencyCode"];
			OnDocumentCurrencyChange();
		}

		/// <summary>
		/// Looks for a document attachment whose class code equals that of Pjm5.Statement and stops
		/// at the first match. It can only disable the check box and never enables it.
		/// </summary>
		private void DisableFromStatement()
		{
			// An invoice attached to a statement document cannot be switched to advance unless it
			// already is one.
			if(textComments.textAttachments.Items.Count > 0)
			{
				bool needDisable=false;
				short code = App.DocumentManager.GetClass("Pjm5.Statement");
				for(int i=0;i<textComments.textAttachments.Items.Count;i++)
				{
					Attachment attach = (Attachment)textComments.textAttachments.Items[i];
					if(attach.AttachmentType == AttachmentType.Document)
					{
						short classType = attach.DocumentRecord.Class;
						if(classType == code)
						{
							needDisable = true;
							break;
						}
					}
				}
				// Advance must hold a non-null bool, or the cast throws.
				if(needDisable && !(bool)DataSource["Advance"])
					checkAdvance.Enabled=false;
			}
		}
		/// <summary>
		/// Used for advance invoices only. For example, a total of 1000 with statement payments of
		/// 400 shows StatementNotClosed with 600 and the label currency. Payments of exactly 1000
		/// show StatementClosed. A zero total always gives the not-closed text with the difference.
		/// </summary>
		private void InitializeLinkedInvoice()
		{
			string text=string.Empty;
			// New documents have no payments yet, so the label is left empty.
			if(DataSource.State!=DataState.New)
			{
				decimal statementTotal;
				decimal statementVat;
				decimal statementPayment;
				decimal statementVatPayment;
				// Totals must be non-null, but missing payment amounts count as 0.
				if(showInvoicePaymentCurrency)
				{
					statementTotal=(decimal)DataSource["TotalWithVATPC"];
					statementVat=(decimal)DataSource["VATPC"];
					statementPayment=DataSource["StatementPaymentValuePC"]==DBNull.Value ? 0 : (decimal)DataSource["StatementPaymentValuePC"];
					statementVatPayment=DataSource["StatementPaymentVATPC"]==DBNull.Value?0:(decimal)DataSource["StatementPaymentVATPC"];
				}
				else
				{
					statementTotal=(decimal)DataSource["TotalWithVAT"];
					statementVat=(decimal)DataSource["VAT"];
					statementPayment=DataSource["StatementPaymentValue"]==DBNull.Value ? 0 : (decimal)DataSource["StatementPaymentValue"];
					statementVatPayment=DataSource["StatementPaymentVAT"]==DBNull.Value?0:(decimal)DataSource["StatementPaymentVAT"];			
				}
					
				// The statement counts as closed only when the payment exactly equals a nonzero
				// total. Otherwise the unpaid difference is shown.
				if (statementPayment==statementTotal && statementTotal!=0)
				{
					text=Garrotro.ProjectMate.UI.Properties.Resources.StatementClosed;
				}
				else
				{
					text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.StatementNotClosed,(statementTotal-statementPayment),currencyCodeForLabels);
				}
			}
			labelAdvancedInvoice.Text=text;
		}

		/// <summary>
		/// value and vat come from InitializeAdvanceLabel in the current display currency. For
		/// example, value 500, vat 100 and an advance payment of 300 format
		/// AdvanceInvoiceTotalStatement with 500, 300 and the code. Value -100 with vat 50 sums to
		/// -50 and clears the label.
		/// </summary>
		private void InitializeAdvanceInvoice(decimal value, decimal vat)
		{
			decimal advanceValue;
			decimal advanceVat;
			if(showInvoicePaymentCurrency)
			{
				advanceValue=DataSource["AdvancePaymentValuePC"]==DBNull.Value ? 0 : (decimal)DataSource["AdvancePaymentValuePC"];
				advanceVat=DataSource["AdvancePaymentVATPC"]==DBNull.Value ? 0 : (decimal)DataSource["AdvancePaymentVATPC"];
			}
			else
			{
				advanceValue=DataSource["AdvancePaymentValue"]==DBNull.Value ? 0 : (decimal)DataSource["AdvancePaymentValue"];
				advanceVat=DataSource["AdvancePaymentVAT"]==DBNull.Value ? 0 : (decimal)DataSource["AdvancePaymentVAT"];
			}

			// No label is shown for a zero or negative total.
			if(vat+value<=0)
			{
				labelAdvancedInvoice.Text=string.Empty;
				return;
			}
			labelAdvancedInvoice.Text=string.Format(Garrotro.ProjectMate.UI.Properties.Resources.AdvanceInvoiceTotalStatement,value,advanceValue,currencyCodeForLabels);
		}

		/// <summary>
		/// The amount still due is total minus advanceValue. Worked cases with no advance: total
		/// 1200, VAT 200 and payment 0 give PaymentTotal (1200, 200). Payment 1200 gives
		/// PaymentAllTotal. Payment 1500 gives PaymentBigTotal (1500, 300).
		/// </summary>
		private void InitializeTotalLine()
		{
			decimal advanceValue,advanceVat,paymentValue,paymentVat,total,tmpVat;
			string text="";
			if(showInvoicePaymentCurrency)
			{
				advanceValue=DataSource["AdvanceValuePC"]==DBNull.Value ? 0 : (decimal)DataSource["AdvanceValuePC"];
				advanceVat=DataSource["AdvanceVATPC"]==DBNull.Value?0:(decimal)DataSource["AdvanceVATPC"];
				paymentValue=DataSource["PaymentValuePC"]==DBNull.Value ? 0 : (decimal)DataSource["PaymentValuePC"];
				paymentVat=DataSource["PaymentVATPC"]==DBNull.Value?0:(decimal)DataSource["PaymentVATPC"];
				total=(decimal)DataSource["TotalWithVATPC"];
				tmpVat=(decimal)DataSource["VATPC"];
			}
			else
			{
				advanceValue=DataSource["AdvanceValue"]==DBNull.Value ? 0 : (decimal)DataSource["AdvanceValue"];
				advanceVat=DataSource["AdvanceVAT"]==DBNull.Value?0:(decimal)DataSource["AdvanceVAT"];
				paymentValue=DataSource["PaymentValue"]==DBNull.Value ? 0 : (decimal)DataSource["PaymentValue"];
				paymentVat=DataSource["PaymentVAT"]==DBNull.Value?0:(decimal)DataSource["PaymentVAT"];
				total=(decimal)DataSource["TotalWithVAT"];
				tmpVat=(decimal)DataSource["VAT"];
			}


			// The session parameter must be a boxed decimal. The formula below treats it as a
			// fraction such as 0.2.
			decimal vat_rate=(decimal)App.Session.GetParameterValue("CommonBusiness","VATRate");

			// The checks below run in sequence and a later match overwrites the text. The two
			// zero-payment cases at the end always win over the earlier branches.
			if(paymentValue == total-advanceValue)
			{
				// When nothing is due and nothing is paid, this text equals the zero-payment
				// result below. It stays only if the payment is nonzero, or if zero payment
				// combines with a nonzero VAT.
				if(total-advanceValue==0)
					text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentNotTotal,total-advanceValue,currencyCodeForLabels);
				else
					text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentAllTotal,currencyCodeForLabels);
			}
			// Overpayment. The label shows the payment and the excess over what is due.
			if(paymentValue>total-advanceValue)
				text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentBigTotal,paymentValue,paymentValue-(total-advanceValue),currencyCodeForLabels);
			// Share of VAT inside a VAT-inclusive remainder: remaining × rate / (1 + rate). With
			// 1200 left and a rate of 0.2 this is 1200 × 0.2 / 1.2 = 200. If the rounded share
			// exceeds the document's VAT it becomes 0, and the message without VAT is shown
			// instead.
			decimal tmpSum=(total-advanceValue-paymentValue)*vat_rate/(1+vat_rate);
			decimal tmpSumDoc=Math.Round(tmpSum,2)>tmpVat?0:Math.Round(tmpSum,2);

			if(paymentValue<total-advanceValue && total-advanceValue!=0 && paymentValue!=0)
				if(tmpSumDoc!=0)
					text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentPathTotal,paymentValue,total-advanceValue-paymentValue,tmpSumDoc,currencyCodeForLabels);
				else
					text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentPathTotalWithoutVAT,paymentValue,total-advanceValue-paymentValue,currencyCodeForLabels);
			// With nothing paid, the message depends only on whether the document carries VAT,
			// whatever the remaining amount is.
			if(paymentValue==0 && tmpVat!=0)
				text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentTotal,total-advanceValue,tmpVat,currencyCodeForLabels);
			if(paymentValue==0 && tmpVat==0)
				text=String.Format(Garrotro.ProjectMate.UI.Properties.Resources.PaymentNotTotal,total-advanceValue,currencyCodeForLabels);

			labelTotal.Text=text;
		}

		/// <summary>
		/// ProjectInfo comes from the base class. The project's PaymentCurrencyPoint is used
		/// directly as the combo index. A value outside the two items makes SelectedIndex throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void InitPaymentClause()
		{
			// Only a new document with a project takes that project's payment point as the combo
			// index.
			if(DataSource.State==DataState.New && dropContract.Value!=DBNull.Value)
			{
				DataRow project=ProjectInfo;
				if( project != null )
				{
					int clause = (int)project[ "PaymentCurrencyPoint" ];
					comboCurrencyDate.SelectedIndex = clause;
				}
			}
		}

		/// <summary>
		/// Rebuilds the account list for the current supplier, picks a default account on new
		/// documents and then takes the document currency from the account. For example, supplier
		/// 15, existing lines in USD and saved account 7 give [CompanyID]=15 AND [State]=1 AND
		/// [CurrencyCode] = 'USD' OR [ID]=7.
		/// </summary>
		private void InitializeAccount()
		{
			if(documentSupplier.Value==DBNull.Value)
			{
				// With no supplier, only an account with ID 0 could match, so the list is
				// effectively emptied.
				dropSupplierAcc.RowFilter="[ID]=0";
				return;
			}
			// Only accounts of the chosen supplier with State 1 are listed.
			string filter=string.Format("[CompanyID]={0} AND [State]=1",documentSupplier.Value);
			// Once there are lines, a linked invoice or advances, only accounts in the document's
			// currency are offered, so the currency cannot change under them.
			if(DataSource.DataSet.Tables["Line"].Rows.Count>0 || 
				DataSource["InvoiceID"]!=DBNull.Value ||
				(DataSource["AdvanceCount"]!=DBNull.Value && (int)DataSource["AdvanceCount"]>0))
			{
				// The document's current CurrencyCode is placed between the quotes as it stands.
				filter+=string.Format(" AND [CurrencyCode] = '{0}'",DataSource["CurrencyCode"]);
			}
			
			// AND binds tighter than OR, so the saved account stays in the list even when it fails
			// the supplier, state or currency conditions.
			if(DataSource["SupplierBankAccountID"]!=DBNull.Value)
				filter+=string.Format(" OR [ID]={0}",DataSource["SupplierBankAccountID"]);
			
			// Setting the filter may change which account is selected. Callers detach the account
			// handler while this runs.
			dropSupplierAcc.RowFilter=filter;
			// Defaults are chosen only for new documents. The project's account comes first, and
			// the server default is queried only if the project gave none and the list is not
			// empty.
			if(DataSource.State==DataState.New)
			{
				if(dropContract.Value!=DBNull.Value)
				{
					// The project's BankAccountID may be DBNull. The account then stays empty and
					// the server default below is tried.
					IDataItem item=App.DocumentManager.Documents["Pjm5.Project"].GetByID(dropContract.Value);
					dropSupplierAcc.Value=item["BankAccountID"];
				}
				
				if(dropSupplierAcc.Value == DBNull.Value && dropSupplierAcc.Items.Count>0)
				{
					// Dispose in finally releases the connection even if Open or the query throws.
					// Close runs only on the success path.
					Garrotro.Adf.Data.AdfConnection conn=App.Session.CreateConnection();
					try
					{
						conn.Open();
						using(AdfCommand command = new AdfCommand("select dbo.fnPjm6GetDefaultBankAccount(@CompanyID)",conn))
						{
							command.CommandType = CommandType.Text;
							command.Parameters.AddWithValue("@CompanyID",documentSupplier.Value);
							object tmp=command.ExecuteScalar();
							if(tmp!=DBNull.Value)
							{
								int id = Convert.ToInt32(tmp);
								// Compares each item's GetHashCode with the returned ID. The loop
								// does not stop at a match, so the last matching item wins.
								for(int i=0;i<dropSupplierAcc.Items.Count;i++)
								{
									if(dropSupplierAcc.Items[i].GetHashCode()==id)
										dropSupplierAcc.Value=((Garrotro.Adf.NamedObject)dropSupplierAcc.Items[i]).Value;
								}
							}
						}
						conn.Close();
					}
					finally
					{
						if(conn!=null)
							conn.Dispose();
					}
				}
			}
			// The document currency follows the selected account. With no account it is left as it
			// was.
			if(dropSupplierAcc.DataItem!=null)
				CurrencyCode=((IValueMap)dropSupplierAcc.DataItem)["CurrencyCode"];
			// The early return for a missing supplier skips both the currency update and this
			// refresh.
			OnDocumentCurrencyChange();
		}

		protected override void OnContractChange()
		{
			base.OnContractChange ();
			// The payment point is set before the account is rebuilt for the new contract, and the
			// currency filter is refreshed after it.
			InitPaymentClause();
			InitializeAccount();
			linkCurrencyRate.CurrencyFilter=this.CurrencyListFilter;
		}

		#region Обработчики событий

		/// <summary>
		/// Выполняется при изменении значения точки отсчета срока оплаты
		/// </summary>
		private void comboCurrencyDate_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the payment point marks the document modified.
			Dirty=true;
		}

		/// <summary>
		/// Выполняется при смене счета
		/// </summary>
		private void dropSupplierAcc_ValueChanged(object sender, EventArgs e)
		{
			// Events are detached while the currency is updated so this handler is not re-entered
			// by the changes it makes. They are reattached in finally even on error.
			UnwireEvents();
			try
			{
				// Clearing the account leaves CurrencyCode unchanged. The filter then falls back
				// to the contract currency through CurrencyListFilter.
				if(dropSupplierAcc.Value!=DBNull.Value)
					CurrencyCode=((IValueMap)dropSupplierAcc.DataItem)["CurrencyCode"];
				linkCurrencyRate.CurrencyFilter=this.CurrencyListFilter;
				OnDocumentCurrencyChange();
			}
			catch(Exception exc)
			{
				// Critical exceptions propagate. Others are shown to the user and the form stays
				// open.
				if(Common.IsCriticalException(exc)) throw;
				App.ShowError(exc);
			}
			finally
			{
				WireEvents();
			}
		}

		private void documentSupplier_ValueChanged(object sender, EventArgs e)
		{
			// The account list is rebuilt with events detached, so ValueChanged on the account
			// drop-down does not fire during the rebuild.
			UnwireEvents();
			try
			{
				// InitializeAccount already updates the currency and redraws the labels, so only
				// the rate filter is refreshed here.
				InitializeAccount();
				linkCurrencyRate.CurrencyFilter=this.CurrencyListFilter;
			}
			catch(Exception exc)
			{
				if(Common.IsCriticalException(exc)) throw;
				App.ShowError(exc);
			}
			finally
			{
				WireEvents();
			}

		}

		#endregion

		/// <summary>
		/// Runs the statement check when the form loads, so the advance box reflects attachments
		/// present at that point.
		/// </summary>
		private void Invoice_Load(object sender, EventArgs e)
		{
			DisableFromStatement();
		}
		/// <summary>
		/// The Advance flag picks the label. An advance invoice shows its statement status, and a
		/// regular invoice shows the advances applied to it.
		/// </summary>
		private void InitializeAdvanceLabel()
		{
			decimal avansInvoice=DataSource["AdvanceValue"]==DBNull.Value ? 0 : (decimal)DataSource["AdvanceValue"];
			decimal avansInvoiceVat=DataSource["AdvanceVAT"]==DBNull.Value ? 0 : (decimal)DataSource["AdvanceVAT"];
			// The advance flag can be changed only on an editable document that has no linked
			// invoice, no statement advance rows and no advance amounts. The amounts are tested in
			// the account currency.
			checkAdvance.Enabled=CanEdit() && DataSource["InvoiceID"]==DBNull.Value && DataSource.DataSet.Tables["StatementAdvanceInvoice"].Rows.Count==0 && avansInvoiceVat+avansInvoice==0;
			// Advance must hold a non-null bool, or the cast throws.
			if((bool)DataSource["Advance"])
			{
				InitializeLinkedInvoice();
			}
			else
			{
				// When the contract currency is shown, the PC amounts are used only for the label.
				if(showInvoicePaymentCurrency)
				{
					avansInvoice=DataSource["AdvanceValuePC"]==DBNull.Value ? 0 : (decimal)DataSource["AdvanceValuePC"];
					avansInvoiceVat=DataSource["AdvanceVATPC"]==DBNull.Value ? 0 : (decimal)DataSource["AdvanceVATPC"];
				}
				InitializeAdvanceInvoice(avansInvoice,avansInvoiceVat);
			}
		}
		/// <summary>
		/// Runs before an invoice moves to Approved. Only advance invoices are checked: if
		/// statement payments exceed the total, the user must confirm. No is the default, and
		/// answering No sets Result to false. Missing amounts count as 0.
		/// </summary>
		[ProcessFiredHandler(typeof(Invoice))]
		public static ProcessData PreTransitionToApproved(int id)
		{
			// ProcessData starts with true. Result changes only when the question is asked.
			ProcessData processData=new ProcessData(true);
			IDataItem item= App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(id);
			if((bool)item["Advance"])
			{
				decimal total=item["TotalWithVAT"]==DBNull.Value ? 0 : (decimal)item["TotalWithVAT"];
				decimal statementPayment=item["StatementPaymentValue"]==DBNull.Value ? 0 : (decimal)item["StatementPaymentValue"];
				// The plain columns are compared whatever the display setting is. For example, a
				// total of 1000 with statement payments of 1200 asks for confirmation, while
				// payments of exactly 1000 pass without asking.
				if(statementPayment>total)
				{
					DialogResult result=App.Question(Garrotro.ProjectMate.UI.Properties.Resources.InvoiceTotalIsLessThanSumOfStatemetsQuestion,MessageBoxButtons.YesNo,MessageBoxDefaultButton.Button2);
					processData.Result= result==DialogResult.Yes;
				}
			}
			return processData;
		}
	}
}
