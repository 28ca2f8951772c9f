/*
 * Edits a payment document: its header (payment type, party, bank account or payer, currency,
 * amount and VAT) sits in the form's own controls, and its lines appear in a read-only grid bound
 * to the PaymentLine table. Lines are added, changed and removed only through the PaymentDetailNew
 * dialog and stored database commands, and a frame refresh then reloads the grid. Value-changed
 * handlers on the amount, VAT, account, currency and payment type keep the VAT, the net value and
 * the unassigned-total label in step. Handlers that write to other editors unwire all events while
 * they recalculate. PreInitialize binds the grid before the base step, and PostInitialize finishes
 * after it by applying the payment type, the stored currency, the totals and the preview toggle.
 * OnAfterValidate rejects negative amounts and writes the currency and rate back to the row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Janus.Windows.CalendarCombo;
using Janus.Windows.GridEX;
namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Payment document form. It uses the inherited CurrencyCode, linkCurrencyRate, party controls
	/// and contextMenu1 alongside the controls declared below.
	/// </summary>
	public class Payment : ContractedCurrencyDocument
	{
		/// <summary>
		/// Settings key for the preview-rows toggle. ShowPreview reads it when a payment opens, and
		/// OnCommandExecuted writes it each time the command is used.
		/// </summary>
		private const string PreviewButtonSetting	= "Payment.Pjm5.PreviewRows";
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Payment amount including VAT. CalculateVAT takes the VAT out of it, and the net value
		/// and the unassigned total are derived from it.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericValue;
		/// <summary>
		/// Lists PaymentType items by Name with ID as the value. The value 2 swaps the bank account
		/// fields for the payer fields in SetPaymentType.
		/// </summary>
		private Garrotro.Adf.UI.DropDownList dropPaymentType;
		/// <summary>
		/// Read-only grid with a totals row over PaymentLine. Lines change only through the dialog
		/// and the stored commands, never by editing cells in place.
		/// </summary>
		private Garrotro.Adf.UI.BasicControl.GridEx gridLines;
		private Garrotro.Adf.UI.Separator separator2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// VAT part of numericValue. CalculateVAT fills it when _useVAT is set, and the user can
		/// still type over it.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericVAT;
		/// <summary>
		/// Read-only net amount, always recomputed as numericValue minus numericVAT.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericWOVATValue;
		private System.ComponentModel.IContainer components;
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
		private Garrotro.Adf.UI.RowDefinition rowDefinition10;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Currency picker whose value is the Code column, sorted by code. It is kept in step with
		/// CurrencyCode in both directions.
		/// </summary>
		private Garrotro.Adf.UI.DropDownList dropDownCurrency;
		private Garrotro.Adf.UI.RowDefinition rowDefinition11;
		private Garrotro.Adf.UI.RowDefinition rowDefinition12;
		private System.Windows.Forms.Label label6;
		protected System.Windows.Forms.Label labelAccount;
		/// <summary>
		/// Free-text payer, visible only for payment type 2 in place of the bank account.
		/// </summary>
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textPayer;
		private System.Windows.Forms.Label labelPayer;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textReason;
		/// <summary>
		/// Bank accounts of the chosen supplier, with ID as the value. InitializeAccount sets its
		/// row filter, and InitializeCurrencyCode copies its value into PayeeBankAccountID.
		/// </summary>
		private Garrotro.Adf.UI.DropDownList dropSupplierAcc;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition8;
		/// <summary>
		/// Shows either the assigned and unassigned amounts or the fully assigned text, as chosen
		/// in CalculateNotAssignedTotal.
		/// </summary>
		private System.Windows.Forms.Label labelTotal;

	    /// <summary>
	    /// Starts false and is set only in InitializeAccount, from the company's ApplyVAT flag,
	    /// when an account is preselected. While it is false, CalculateVAT leaves the VAT
	    /// untouched.
	    /// </summary>
	    private bool _useVAT;
	    /// <summary>
	    /// Backing store for FileAs. The getter overwrites it on every read.
	    /// </summary>
	    private object _fileAs;
	    /// <summary>
	    /// VAT rate as a fraction of the net amount, for example 0.2. It is fixed for the life of
	    /// the form.
	    /// </summary>
	    private readonly decimal _vatRate;

		public Payment()
		{
			// Creates the designer controls, including gridLayoutManager1 and textComments, which
			// the DPI adjustment below changes.
			InitializeComponent();

		    // A Graphics for the screen is created only to read the horizontal DPI, and the using
		    // block disposes it at once.
		    float dpiX;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
            }
            // At 120 DPI (125% scaling), the bottom margin of textComments goes from the
            // designer's 2 to 3. Every other DPI keeps the designer layout.
            if (dpiX == 120)
            {
                this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 3));    
            }

		    CanShowNumberButton = false;
		    // The inherited customer and supplier choice dialogs are captioned as payer and
		    // recipient.
		    DialogCustomerCaption = Properties.Resources.ChoosePayer;
		    DialogSupplierCaption = Properties.Resources.ChooseRecipient;

            // The VAT rate is read once per form, and it defaults to 0 when the parameter is
            // missing.
            _vatRate = (decimal)App.Session.GetParameterValue("CommonBusiness", "VATRate", 0m);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal. The base call runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridLines_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Payment));
            this.dropPaymentType = new Garrotro.Adf.UI.DropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.numericValue = new Garrotro.Adf.UI.NumericEditEx();
            this.label2 = new System.Windows.Forms.Label();
            this.gridLines = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.labelAccount = new System.Windows.Forms.Label();
            this.dropSupplierAcc = new Garrotro.Adf.UI.DropDownList();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numericVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.numericWOVATValue = new Garrotro.Adf.UI.NumericEditEx();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.label3 = new System.Windows.Forms.Label();
            this.dropDownCurrency = new Garrotro.Adf.UI.DropDownList();
            this.label6 = new System.Windows.Forms.Label();
            this.textReason = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textPayer = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.labelPayer = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // linkCurrencyRate
            // 
            this.gridLayoutManager1.SetAlignment(this.linkCurrencyRate, System.Drawing.ContentAlignment.TopLeft);
            this.gridLayoutManager1.SetColumnKey(this.linkCurrencyRate, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.linkCurrencyRate, 7);
            resources.ApplyResources(this.linkCurrencyRate, "linkCurrencyRate");
            this.gridLayoutManager1.SetRowKey(this.linkCurrencyRate, "rowDefinition5");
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
            this.gridLayoutManager1.SetRowKey(this.labelContract, "rowDefinition3");
            // 
            // dropContract
            // 
            this.gridLayoutManager1.SetColumnKey(this.dropContract, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.dropContract, 3);
            resources.ApplyResources(this.dropContract, "dropContract");
            this.gridLayoutManager1.SetRowKey(this.dropContract, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.dropContract, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // documentCustomer
            // 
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
            this.gridLayoutManager1.SetRowKey(this.pictureButton2, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.pictureButton2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition2");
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
            this.textNumber.ShowButton = false;
            // 
            // labelName
            // 
            this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition5");
            resources.ApplyResources(this.labelName, "labelName");
            this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition8");
            // 
            // textComments
            // 
            this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textComments, 8);
            resources.ApplyResources(this.textComments, "textComments");
            this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
            this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition10");
            this.gridLayoutManager1.SetRowSpan(this.textComments, 2);
            this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
            // 
            // textFileAs
            // 
            this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 3);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listContacts
            // 
            this.gridLayoutManager1.SetAlignment(this.listContacts, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
            resources.ApplyResources(this.listContacts, "listContacts");
            this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.listCategories, 3);
            resources.ApplyResources(this.listCategories, "listCategories");
            this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // dropPaymentType
            // 
            this.gridLayoutManager1.SetColumnKey(this.dropPaymentType, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.dropPaymentType, 3);
            this.dropPaymentType.DisplayMember = "Name";
            resources.ApplyResources(this.dropPaymentType, "dropPaymentType");
            this.dropPaymentType.ItemSource = "PaymentType";
            this.dropPaymentType.Name = "dropPaymentType";
            this.gridLayoutManager1.SetRowKey(this.dropPaymentType, "rowDefinition2");
            this.dropPaymentType.SelectedIndex = -1;
            this.dropPaymentType.ShowOpenButton = false;
            this.gridLayoutManager1.SetStretch(this.dropPaymentType, Garrotro.Adf.UI.Stretch.Horizontal);
            this.dropPaymentType.ValueMember = "ID";
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition5");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition2");
            // 
            // numericValue
            // 
            this.gridLayoutManager1.SetAlignment(this.numericValue, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericValue.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericValue, "columnDefinition2");
            this.numericValue.IsNull = false;
            resources.ApplyResources(this.numericValue, "numericValue");
            this.numericValue.Name = "numericValue";
            this.numericValue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.SetDisplayStringForNull;
            this.gridLayoutManager1.SetRowKey(this.numericValue, "rowDefinition4");
            this.numericValue.SimulationPercent = false;
            // 
            // label2
            // 
            this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition4");
            // 
            // gridLines
            // 
            this.gridLines.AcceptsEscape = false;
            this.gridLines.AllowColumnDrag = false;
            this.gridLines.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridLines.ColumnAutoResize = true;
            this.gridLayoutManager1.SetColumnKey(this.gridLines, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.gridLines, 8);
            this.gridLines.ContextMenu = this.contextMenu1;
            resources.ApplyResources(gridLines_DesignTimeLayout, "gridLines_DesignTimeLayout");
            this.gridLines.DesignTimeLayout = gridLines_DesignTimeLayout;
            this.gridLines.GroupByBoxVisible = false;
            resources.ApplyResources(this.gridLines, "gridLines");
            this.gridLines.Name = "gridLines";
            this.gridLines.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.gridLayoutManager1.SetRowKey(this.gridLines, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.gridLines, Garrotro.Adf.UI.Stretch.Both);
            this.gridLines.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gridLines.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLines.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridLines.DoubleClick += new System.EventHandler(this.GridLinesDoubleClick);
            // 
            // separator2
            // 
            this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 8);
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelAccount
            // 
            this.gridLayoutManager1.SetAlignment(this.labelAccount, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelAccount, "labelAccount");
            this.gridLayoutManager1.SetColumnKey(this.labelAccount, "columnDefinition1");
            this.labelAccount.Name = "labelAccount";
            this.gridLayoutManager1.SetRowKey(this.labelAccount, "rowDefinition3");
            // 
            // dropSupplierAcc
            // 
            this.gridLayoutManager1.SetAlignment(this.dropSupplierAcc, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.dropSupplierAcc, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.dropSupplierAcc, 2);
            this.dropSupplierAcc.DisplayMember = "Name";
            resources.ApplyResources(this.dropSupplierAcc, "dropSupplierAcc");
            this.dropSupplierAcc.ItemSource = "BankAccount";
            this.dropSupplierAcc.Name = "dropSupplierAcc";
            this.gridLayoutManager1.SetRowKey(this.dropSupplierAcc, "rowDefinition3");
            this.dropSupplierAcc.SelectedIndex = -1;
            this.dropSupplierAcc.ShowOpenButton = false;
            this.gridLayoutManager1.SetStretch(this.dropSupplierAcc, Garrotro.Adf.UI.Stretch.Horizontal);
            this.dropSupplierAcc.ValueMember = "ID";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition4");
            // 
            // label5
            // 
            this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label5, "label5");
            this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition5");
            this.label5.Name = "label5";
            this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition4");
            // 
            // numericVAT
            // 
            this.gridLayoutManager1.SetAlignment(this.numericVAT, System.Drawing.ContentAlignment.MiddleRight);
            this.numericVAT.AllowNegative = true;
            this.numericVAT.IsNull = false;
            resources.ApplyResources(this.numericVAT, "numericVAT");
            this.numericVAT.Name = "numericVAT";
            this.numericVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.SetDisplayStringForNull;
            this.gridLayoutManager1.SetRowKey(this.numericVAT, "rowDefinition4");
            this.numericVAT.SimulationPercent = false;
            // 
            // numericWOVATValue
            // 
            this.gridLayoutManager1.SetAlignment(this.numericWOVATValue, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericWOVATValue.AllowNegative = true;
            this.gridLayoutManager1.SetColumnKey(this.numericWOVATValue, "columnDefinition6");
            this.numericWOVATValue.IsNull = false;
            resources.ApplyResources(this.numericWOVATValue, "numericWOVATValue");
            this.numericWOVATValue.Name = "numericWOVATValue";
            this.numericWOVATValue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.SetDisplayStringForNull;
            this.numericWOVATValue.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericWOVATValue, "rowDefinition4");
            this.numericWOVATValue.SimulationPercent = false;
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
            this.columnDefinition7,
            this.columnDefinition8});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition12,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition10,
            this.rowDefinition9,
            this.rowDefinition11});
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
            this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(264, Garrotro.Adf.UI.GridUnitType.Pixel);
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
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
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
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
            // rowDefinition12
            // 
            this.rowDefinition12.Key = "rowDefinition12";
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
            this.rowDefinition7.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition7.Key = "rowDefinition7";
            this.rowDefinition7.MinHeight = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // rowDefinition9
            // 
            this.rowDefinition9.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition9.Key = "rowDefinition9";
            // 
            // rowDefinition11
            // 
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // label3
            // 
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleRight);
            resources.ApplyResources(this.label3, "label3");
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition7");
            this.label3.Name = "label3";
            this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition4");
            // 
            // dropDownCurrency
            // 
            this.gridLayoutManager1.SetColumnKey(this.dropDownCurrency, "columnDefinition8");
            this.dropDownCurrency.DisplayMember = "Code";
            resources.ApplyResources(this.dropDownCurrency, "dropDownCurrency");
            this.dropDownCurrency.ItemSource = "Currency";
            this.dropDownCurrency.Name = "dropDownCurrency";
            this.gridLayoutManager1.SetRowKey(this.dropDownCurrency, "rowDefinition4");
            this.dropDownCurrency.SelectedIndex = -1;
            this.dropDownCurrency.ShowOpenButton = false;
            this.dropDownCurrency.Sort = "Code ASC";
            this.dropDownCurrency.ValueMember = "Code";
            // 
            // label6
            // 
            this.gridLayoutManager1.SetAlignment(this.label6, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label6, "label6");
            this.gridLayoutManager1.SetColumnKey(this.label6, "columnDefinition1");
            this.label6.Name = "label6";
            this.gridLayoutManager1.SetRowKey(this.label6, "rowDefinition12");
            // 
            // textReason
            // 
            this.gridLayoutManager1.SetColumnKey(this.textReason, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textReason, 7);
            resources.ApplyResources(this.textReason, "textReason");
            this.textReason.Name = "textReason";
            this.gridLayoutManager1.SetRowKey(this.textReason, "rowDefinition12");
            this.gridLayoutManager1.SetStretch(this.textReason, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textPayer
            // 
            this.gridLayoutManager1.SetColumnKey(this.textPayer, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textPayer, 2);
            resources.ApplyResources(this.textPayer, "textPayer");
            this.textPayer.Name = "textPayer";
            this.gridLayoutManager1.SetRowKey(this.textPayer, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.textPayer, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelPayer
            // 
            this.gridLayoutManager1.SetAlignment(this.labelPayer, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelPayer, "labelPayer");
            this.gridLayoutManager1.SetColumnKey(this.labelPayer, "columnDefinition1");
            this.labelPayer.Name = "labelPayer";
            this.gridLayoutManager1.SetRowKey(this.labelPayer, "rowDefinition3");
            // 
            // labelTotal
            // 
            this.gridLayoutManager1.SetAlignment(this.labelTotal, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelTotal, "labelTotal");
            this.gridLayoutManager1.SetColumnKey(this.labelTotal, "columnDefinition3");
            this.gridLayoutManager1.SetMargin(this.labelTotal, new Garrotro.Adf.UI.Thickness(2, 2, 2, 2));
            this.labelTotal.Name = "labelTotal";
            this.gridLayoutManager1.SetRowKey(this.labelTotal, "rowDefinition8");
            this.gridLayoutManager1.SetStretch(this.labelTotal, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // Payment
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.textReason);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dropDownCurrency);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dropPaymentType);
            this.Controls.Add(this.numericWOVATValue);
            this.Controls.Add(this.numericVAT);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.gridLines);
            this.Controls.Add(this.numericValue);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textPayer);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dropSupplierAcc);
            this.Controls.Add(this.labelPayer);
            this.Controls.Add(this.labelAccount);
            this.Name = "Payment";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.labelAccount, 0);
            this.Controls.SetChildIndex(this.labelPayer, 0);
            this.Controls.SetChildIndex(this.dropSupplierAcc, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.textPayer, 0);
            this.Controls.SetChildIndex(this.buttonCustomer, 0);
            this.Controls.SetChildIndex(this.buttonSupplier, 0);
            this.Controls.SetChildIndex(this.documentCustomer, 0);
            this.Controls.SetChildIndex(this.documentSupplier, 0);
            this.Controls.SetChildIndex(this.dropContract, 0);
            this.Controls.SetChildIndex(this.labelContract, 0);
            this.Controls.SetChildIndex(this.pictureButton2, 0);
            this.Controls.SetChildIndex(this.linkCurrencyRate, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.numericValue, 0);
            this.Controls.SetChildIndex(this.gridLines, 0);
            this.Controls.SetChildIndex(this.separator2, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.numericVAT, 0);
            this.Controls.SetChildIndex(this.numericWOVATValue, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.textNumber, 0);
            this.Controls.SetChildIndex(this.dropPaymentType, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.dropDownCurrency, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.textReason, 0);
            this.Controls.SetChildIndex(this.labelTotal, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region Data members and references

        public override object FileAs
		{
			get
			{
			    // Reads the Name column of the Class entry whose Code is 'Adf.Payment'. That name
			    // opens the title.
			    string classGuid = App.ComboDataSources.LookUp("Class",
			                                                            "Name",
			                                                            "[Code]='Adf.Payment'").ToString();

			    // From is argument 3 but is placed before the date, which is argument 2. The
			    // result reads class name, №, the number, From, and then the short date.
			    _fileAs = String.Format("{0} №{1} {3} {2:d}",
                                classGuid,
                                textNumber.Text,
                                calendarDate.Value,
                                Properties.Resources.From);
                // The value is rebuilt on every read, so a value set through the setter is
                // replaced by the next get.
                return _fileAs;
			}
			set
			{
                _fileAs = value;
			}
		}

        private string CurrencyFilter
		{
            get 
            {
                if (DataSource["CurrencyCode"] != DBNull.Value)
                {
                    // Lists active currencies, plus the document's own currency even when it is no
                    // longer active.
                    return String.Format("[State]=1 OR [Code]='{0}'", DataSource["CurrencyCode"]);
                }
                else 
                {
                    return "[State] = 1";
                }
            }
		}
		#endregion

        #region Overrides

        protected override void PreInitialize()
		{
            // The grid is bound to the PaymentLine table before the base initialization runs.
            gridLines.DataSource = DataSource.DataSet.Tables["PaymentLine"];
		    
            base.PreInitialize();
		}

		protected override void PostInitialize()
		{
            // Seeds CurrencyCode from the stored row. For a new payment this is DBNull, which lets
            // InitializeCurrencyCode fall back to the session defaults later.
            CurrencyCode = DataSource["CurrencyCode"];
			
			// The base step runs between seeding the currency and applying the payment type.
			base.PostInitialize();

            // SetPaymentType can change the account and currency, so it runs before the totals,
            // which print CurrencyCode.
            SetPaymentType(dropPaymentType.Value);
            // A stored payment shows the currency it was saved in, whatever its account's.
            if (DataSource["CurrencyCode"] != DBNull.Value)
                dropDownCurrency.Value = CurrencyCode = DataSource["CurrencyCode"];
            CalculateWOVATValue();
            CalculateNotAssignedTotal();

			// The stored preview toggle is applied only when the form sits in a FrameWindowBase
			// that has the Pjm5.PreviewRows command.
			ShowPreview();
		}

		/// <summary>
		/// Subscribes this form's five handlers and then the base's. UnwireEvents mirrors this, and
		/// the recalculating handlers pair the two calls so that no handler is subscribed twice.
		/// </summary>
		protected override void WireEvents()
		{
            dropSupplierAcc.ValueChanged += new EventHandler(DropDownAccountValueChanged);
            dropDownCurrency.ValueChanged += new EventHandler(DropDownCurrencyValueChanged);

            numericValue.ValueChanged += new EventHandler(NumericValueValueChanged);
            numericVAT.ValueChanged += new EventHandler(NumericVATValueChanged);

		    dropPaymentType.ValueChanged += new EventHandler(DropPaymentTypeValueChanged);
		    
            base.WireEvents();
		}

		protected override void UnwireEvents()
		{
            // Removing a newly created delegate detaches the one added in WireEvents, because
            // delegates compare equal by target and method.
            dropSupplierAcc.ValueChanged -= new EventHandler(DropDownAccountValueChanged);
            dropDownCurrency.ValueChanged -= new EventHandler(DropDownCurrencyValueChanged);

            numericValue.ValueChanged -= new EventHandler(NumericValueValueChanged);
            numericVAT.ValueChanged -= new EventHandler(NumericVATValueChanged);

		    dropPaymentType.ValueChanged -= new EventHandler(DropPaymentTypeValueChanged);
		    
            base.UnwireEvents();
		}

		protected override void OnUpdateUI()
		{
			base.OnUpdateUI ();

			// Appending new lines needs the document to be in Editing state.
			bool enabled = DataSource.State == RowState.Editing;

			contextMenu1.MenuItems[(int)PaymentLineCommands.Append].Enabled = enabled;

		    // Only a record row enables the line commands. Group rows, the totals row or no
		    // current row disable Edit, OpenInvoice and Remove.
		    GridEXRow gridRow = gridLines.GetRow();

		    if (gridRow != null && gridRow.RowType == RowType.Record)
		    {
		        contextMenu1.MenuItems[(int)PaymentLineCommands.Edit].Enabled = true;
                // Outside Editing, the Edit item stays enabled and is only relabelled, so a
                // double-click on a record still goes to EditRow.
                contextMenu1.MenuItems[(int)PaymentLineCommands.Edit].Text = enabled
                                                                                ? Properties.Resources.ChangeMenuButton
                                                                                : Properties.Resources.OpenMenuButton;
                contextMenu1.MenuItems[(int)PaymentLineCommands.OpenInvoice].Enabled = true;
                // Removing is also allowed while the document is being added, but appending and
                // changing are allowed only in Editing.
                contextMenu1.MenuItems[(int)PaymentLineCommands.Remove].Enabled = enabled || DataSource.State == RowState.Adding;
		    }
		    else
		    {
		        contextMenu1.MenuItems[(int) PaymentLineCommands.Edit].Enabled = false;
                contextMenu1.MenuItems[(int)PaymentLineCommands.OpenInvoice].Enabled = false;
                contextMenu1.MenuItems[(int)PaymentLineCommands.Remove].Enabled = false;
		    }

            // Once the payment has any line, the party and the contract are locked. They unlock
            // again when the last line is removed.
            bool supplierButtonsEnabled = DataSource.DataSet.Tables["PaymentLine"].Rows.Count == 0;
            // The party buttons are disabled and the party and contract fields become read-only
            // together, all from the same row count.
            buttonCustomer.Enabled = buttonSupplier.Enabled = supplierButtonsEnabled;
            documentCustomer.ReadOnly = documentSupplier.ReadOnly = !supplierButtonsEnabled;
            dropContract.ReadOnly = !supplierButtonsEnabled;
		}

        protected override void OnCommandExecuted(CommandEventArgs e)
		{
            // The name must match exactly. Other commands go straight to the base.
            if (e.Command.Name.Equals("Pjm5.PreviewRows"))
			{
				FrameWindowBase frameBase = ParentForm as FrameWindowBase;
				if (frameBase != null)
				{
					Command command = frameBase.CommandManager.Commands["Pjm5.PreviewRows"];
					if (command != null)
					{
                        // The toggle is remembered in settings, so ShowPreview restores it the
                        // next time a payment opens.
                        App.Settings[PreviewButtonSetting] = command.Checked;
						gridLines.RootTable.PreviewRow = command.Checked;
					}
				}
			    
                // Marked handled even without a frame, so the command is not passed on as
                // unhandled.
                e.Handled = true;
			}
		    
            // The base handler is still called for the preview command after it has been marked
            // handled.
            base.OnCommandExecuted (e);
		}

		protected override void OnAfterValidate(EventArgs e)
		{
		    base.OnAfterValidate(e);

            // The editors allow negative input, so the sign is checked here after the base
            // validation.
            if ((decimal)numericValue.Value < 0)
            {
                // The exception carries the resource text, and the VAT check and the write-back
                // below do not run.
                throw new Exception(Properties.Resources.TotalCannotBeLessThanZero);
            }

            if ((decimal)numericVAT.Value < 0)
            {
                throw new Exception(Properties.Resources.VATCannotBeLessThanZero);
            }

            // The currency and rate are written back only after both checks pass. A thrown error
            // leaves the row's values unchanged.
            DataSource["CurrencyCode"] = CurrencyCode;
            // The rate is taken from the inherited currency-rate link at validation time, so it
            // matches the currency written on the line above.
            DataSource["BaseCurrencyRate"] = linkCurrencyRate.BaseCurrencyRate;
		}

        protected override void OpenRow()
        {
            GridEXRow gridRow = gridLines.GetRow();

            if (gridRow != null && gridRow.RowType == RowType.Record)
            {
                DataRowView row = (DataRowView)gridRow.DataRow;
                // A line without an invoice does nothing on open.
                if (row["InvoiceID"] != DBNull.Value)
                {
                    // Looks up the Pjm5.Invoice document class, loads the invoice by the line's
                    // InvoiceID and opens it in this form's Context.
                    Guid classGuid = App.DocumentManager.GetClassGuid("Pjm5.Invoice");
                    IDataItem dataItem = App.DocumentManager.Documents[classGuid].GetByID(row["InvoiceID"]);

                    App.WindowManager.Open(dataItem, Context);
                }
            }
        }

		protected override bool AppendRow()
		{
            // Lines are written straight to the database under the payment ID. ReadyToOperation
            // runs first with the save-before-append texts and can cancel the operation.
            if(!ReadyToOperation(Properties.Resources.ConfirmSaveBeforeAppend, Properties.Resources.AlwaysSaveBeforeAppend, "Append"))
                return false;
            
            // The dialog is prefilled from the payment row, and the using block disposes it on
            // every path.
            using (PaymentDetailNew detailDialog = PaymentDetailNew.CreateFromPayment(DataSource))
			{
			    if (detailDialog.ShowDialog() == DialogResult.OK)
			    {
			        // The dialog supplies both the amounts in the payment currency and the amounts
			        // in the contract currency, with the rate between them. Append stores them in
			        // the database and shows its own errors.
			        Append(detailDialog.InvoiceId,
			               detailDialog.PaymentValueInPaymentCurrency,
			               detailDialog.PaymentVATInPaymentCurrency,
			               detailDialog.ContractToPaymentCurrencyRate,
			               detailDialog.PaymentValueInContractCurrency,
			               detailDialog.PaymentVATInContractCurrency,
			               detailDialog.Description);
			        // Resets the shared Invoice lookup so it is read again after a line has been
			        // stored against an invoice.
			        App.ComboDataSources["Invoice"].Reset();
                    // The refresh reloads the payment, which is how the new line reaches the grid
                    // and the line count that locks the party fields.
                    ParentFrame.DoRefresh();
			        
                    return true;
			    }
			}
			
            // A cancelled dialog returns false without touching the database.
            return false;
		}

		protected override bool EditRow()
		{
            // Unlike DeleteRow, the save prompt runs before the current grid row is read, so the
            // line edited is the one current after any save.
            if(!ReadyToOperation(Properties.Resources.ConfirmSaveBeforeEdit, Properties.Resources.AlwaysSaveBeforeEdit, "Edit"))
                return false;

            GridEXRow gridRow = gridLines.GetRow();

            if (gridRow != null && gridRow.RowType == RowType.Record)
            {
                DataRowView row = (DataRowView) gridRow.DataRow;
                // The dialog is seeded from the selected line and its payment. Its PaymentLineId
                // identifies the line to update.
                using (PaymentDetailNew detailDialog = PaymentDetailNew.CreateFromPaymentLineAndPayment(row, DataSource))
                {
                    if (detailDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Change sends every field again, including the unchanged ones, because
                        // the update command takes the whole line.
                        Change(detailDialog.PaymentLineId,
                               detailDialog.InvoiceId,
                               detailDialog.PaymentValueInPaymentCurrency,
                               detailDialog.PaymentVATInPaymentCurrency,
                               detailDialog.ContractToPaymentCurrencyRate,
                               detailDialog.PaymentValueInContractCurrency,
                               detailDialog.PaymentVATInContractCurrency,
                               detailDialog.Description);
                        ParentFrame.DoRefresh();

                        return true;
                    }
                }
            }

            return false;
        }

		protected override bool DeleteRow()
		{
            GridEXRow gridRow = gridLines.GetRow();
		    if (gridRow != null && gridRow.RowType == RowType.Record)
		    {
                // Cell values are read before ReadyToOperation runs, so the delete uses the row
                // that was current when the command started.
                object number = gridRow.Cells["Number"].Value;
		        object id = gridRow.Cells["ID"].Value;

                if (!ReadyToOperation(Properties.Resources.ConfirmSaveBeforeDelete, Properties.Resources.AlwaysSaveBeforeDelete, "Remove"))
                    return false;
			    
                // The prompt names the line by its Number cell. It may be skipped if the user
                // chose to delete without confirmation.
                if (!ConfirmDelete(number))
			        return false;

			    // The line is deleted in the database directly. Nothing here touches the local
			    // PaymentLine table, so the refresh below is the only step that brings the change
			    // into the grid.
			    using (AdfCommand command = App.DataManager.GetCommand("pjm5PaymentLineDelete"))
			    {
			        // The delete is keyed only by the line ID read before the prompts.
			        command.Parameters["@ID"].Value = id;
			        using (AdfConnection connection = App.Session.CreateConnection())
			        {
			            connection.Open();
			            command.Connection = connection;
			            command.ExecuteNonQuery();
			            connection.Close();
			        }
			    }
			    ParentFrame.DoRefresh();
			    return true;
			}
			return false;
		}

        protected override bool DoSupplierChoice()
		{
            // After a new supplier is chosen, the account list is re-filtered for that supplier
            // and the currency is refreshed.
            if (base.DoSupplierChoice())
			{
			    InitializeAccount ();
				return true;
			}
			return false;
		}

		#endregion

        #region Event handlers
        private void DropDownAccountValueChanged(object sender, EventArgs e)
		{
			try
			{
                // Writes the new account to PayeeBankAccountID and takes its currency. With no
                // account, it falls back to the session defaults only if no currency is set yet.
                InitializeCurrencyCode();
                dropDownCurrency.Value = CurrencyCode;
                CalculateNotAssignedTotal();
			}
			catch (Exception exception)
			{
				// Critical exceptions are rethrown. Any other exception is shown and the form
				// stays open.
				if (Common.IsCriticalException(exception)) throw;
                App.ShowError(exception);
			}
		}

		private void NumericValueValueChanged(object sender, EventArgs e)
		{
			// Events are unwired while VAT and the net value are recalculated. Without this,
			// setting numericVAT would raise NumericVATValueChanged from inside this handler. This
			// also unwires the base class events until the finally block.
			UnwireEvents();

			try
			{
                // VAT is recalculated before the net value, because the net value uses the new
                // VAT. For example, 120 at rate 0.2 with VAT applied gives VAT 20 and net 100.
                CalculateVAT();
				CalculateWOVATValue();
                CalculateNotAssignedTotal();
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
			}
			finally
			{
				// Runs even after an error, so the editors are always listening again.
				WireEvents();
			}
		}

        private void numericVATRate_ValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();

			try
			{
				CalculateWOVATValue();
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// A VAT typed by the user only changes the net value. The amount stays as it is, so 120
		/// with VAT 15 gives a net of 105.
		/// </summary>
		private void NumericVATValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();

			try
			{
				// The unassigned total is not recalculated here, because it depends only on the
				// amount and the lines.
				CalculateWOVATValue();
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

        private void GridLinesDoubleClick(object sender, EventArgs e)
		{
			try
			{
                // A double-click on the new-record row appends a line, but only while the Append
                // menu item is enabled.
                if (gridLines.HitTest() == GridArea.NewRecord)
                {
                    if (contextMenu1.MenuItems[(int)PaymentLineCommands.Append].Enabled)
                    {
                        // The return value of AppendRow is not needed here, since the refresh
                        // inside it updates the grid.
                        AppendRow();
                    }
                    // Returns after the new-record row in all cases, so a disabled Append does not
                    // fall through to editing.
                    return;
                }

                GridEXRow gridRow = gridLines.GetRow();

                if (gridRow != null && gridRow.RowType == RowType.Record)
                {
                    // The menu item states set by OnUpdateUI decide between editing the line and
                    // only opening its invoice.
                    if (contextMenu1.MenuItems[(int) PaymentLineCommands.Edit].Enabled)
                    {
                        // Because OnUpdateUI enables Edit for every record row, this branch runs
                        // both while editing and in read mode.
                        EditRow();
                    }
                    else if (contextMenu1.MenuItems[(int) PaymentLineCommands.OpenInvoice].Enabled)
                    {
                        OpenRow();                        
                    }
                    
                    return;
                }
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
			}
		}

		private void DropDownCurrencyValueChanged(object sender, EventArgs e)
		{
			// The currency picked in the box is the payment's: the link shows it and rates it.
			CurrencyCode = dropDownCurrency.Value;
			// The label text is rebuilt so that it names the new currency.
			CalculateNotAssignedTotal();
		}

		private void DropPaymentTypeValueChanged(object sender, EventArgs e)
		{
		    try
		    {
                // Errors from switching the type, such as a failed company lookup in
                // InitializeAccount, are shown instead of thrown unless they are critical.
                SetPaymentType(dropPaymentType.Value);
		    }
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
			}
		}
		#endregion

        /// <summary>
        /// Inserts one payment line through the pjm5PaymentLineAppend command on its own
        /// connection. It returns true after the command runs, and false after showing any
        /// non-critical error.
        /// </summary>
        private bool Append(object invoiceID,
            object paymentValue,
            object paymentVAT,
            object currencyRate,
            object value,
            object vat,
            object description)
        {
            try
            {
                using (AdfCommand command = App.DataManager.GetCommand("pjm5PaymentLineAppend"))
                {
                    // The payment ID comes from the current data source row, and the line is tied
                    // to it.
                    command.Parameters["@PaymentID"].Value = DataSource["ID"];
                    command.Parameters["@InvoiceID"].Value = invoiceID;
                    command.Parameters["@PaymentValue"].Value = paymentValue;
                    command.Parameters["@PaymentVAT"].Value = paymentVAT;
                    command.Parameters["@CurrencyRate"].Value = currencyRate;
                    command.Parameters["@Value"].Value = value;
                    command.Parameters["@VAT"].Value = vat;
                    command.Parameters["@Description"].Value = description;

                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        // The command is given the connection before it opens, and the using block
                        // closes it even if the command throws.
                        command.Connection = connection;
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                        
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                if (Common.IsCriticalException(exception)) throw;
                App.ShowError(exception);
                return false;
            }
        }

		private bool Change(object id,
            object invoiceID,
            object paymentValue,
            object paymentVAT,
            object currencyRate,
            object value,
            object vat,
            object description)
		{
			try
			{
                using (AdfCommand command = App.DataManager.GetCommand("pjm5PaymentLineUpdate"))
				{
					command.Parameters["@ID"].Value = id;
					// The line is kept under the current payment even when only its amounts
					// change.
					command.Parameters["@PaymentID"].Value = DataSource["ID"];
                    command.Parameters["@InvoiceID"].Value = invoiceID;
                    command.Parameters["@PaymentValue"].Value = paymentValue;
                    command.Parameters["@PaymentVAT"].Value = paymentVAT;
                    command.Parameters["@CurrencyRate"].Value = currencyRate;
                    command.Parameters["@Value"].Value = value;
                    command.Parameters["@VAT"].Value = vat;
                    command.Parameters["@Description"].Value = description;

                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        command.Connection = connection;
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();

                        return true;
                    }
				}
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception)) throw;
				App.ShowError(exception);
				return false;
			}
		}

		private bool ConfirmDelete(object name)
		{
		    // The "don't ask again" choice is stored per presentation Guid. With no stored value,
		    // the user is always asked.
		    string confirmationNotificationSettingKey = ParentFrame.ActivePresentation.Guid + "DeleteRowShowOptionalMessage";
		    object confirmationNotificationSetting = App.Settings[confirmationNotificationSettingKey];

		    bool checkForOptionalMessage = true;
		    if (confirmationNotificationSetting != null)
                checkForOptionalMessage = (bool) confirmationNotificationSetting;

		    if (checkForOptionalMessage)
		    {
                // The line's number is formatted into the prompt. A null number gives an empty
                // slot in the text.
                string messageText = String.Format(Properties.Resources.ConfirmDocumentLineDelete, name);
                MessageBoxParameters parameters = new MessageBoxParameters();
                parameters.Text = messageText;
                parameters.Caption = Properties.Resources.EditDocument;
                parameters.OptionText = Properties.Resources.AlwaysDeleteWithoutConfirmation;
                // The skip option starts unticked each time, so the stored setting becomes true
                // unless the user ticks it.
                parameters.Checked = false;
                parameters.Icon = MessageBoxIcon.Asterisk;
                parameters.Buttons = MessageBoxButtons.YesNo;
                
                if (App.ShowMessage(parameters) == DialogResult.Yes)
		        {
                    // Ticking the option stores false, so later deletes in this presentation skip
                    // the prompt. Answering No stores nothing.
                    App.Settings[confirmationNotificationSettingKey] = !parameters.Checked;
		        }
                else 
		        {
		            return false;
		        }
		    }
		    // Also reached when the prompt was turned off, so the delete goes ahead without
		    // asking.
		    return true;
		}

		private void ShowPreview()
		{
			FrameWindowBase frameBase = ParentForm as FrameWindowBase;
			if (frameBase != null)
			{
				Command command = frameBase.CommandManager.Commands["Pjm5.PreviewRows"];
				if (command != null)
				{
					// With AutoCheck set, clicking the command flips Checked before
					// OnCommandExecuted reads it.
					command.AutoCheck = true;
				    object settingsValue = App.Settings[PreviewButtonSetting];
				    // Only a stored true is applied. A stored false or a missing value leaves the
				    // command's current checked state.
				    if (settingsValue != null && (bool) settingsValue)
				    {
				        command.Checked = (bool)settingsValue;
				    }
					// The grid's preview rows always follow the command's checked state after this
					// call, whether or not a setting was stored.
					gridLines.RootTable.PreviewRow = command.Checked;
				}
			}
		}

        /// <summary>
        /// Sets the account list's filter for the chosen supplier and then the currency. Which
        /// branch runs depends on the supplier, the stored account and the payment type.
        /// </summary>
        private void InitializeAccount()
        {
            // This branch returns before InitializeCurrencyCode, so the row's account and currency
            // stay as they are.
            if (documentSupplier.Value == DBNull.Value)
            {
                // With no supplier chosen, the account list is filtered on ID 0.
                dropSupplierAcc.RowFilter = "[ID]=0";
                return;
            }
            // An account already stored on the payment stays in the list even when its State is no
            // longer 1.
            if (DataSource["PayeeBankAccountID"] != DBNull.Value)
            {
                // For example, supplier 5 with stored account 12 gives "[CompanyID]=5 AND
                // ([State]=1 OR [ID]=12)".
                dropSupplierAcc.RowFilter = String.Format("[CompanyID]={0} AND ([State]=1 OR [ID]={1})", 
                    documentSupplier.Value,
                    DataSource["PayeeBankAccountID"]);
            }
            else if (!dropPaymentType.Value.Equals(2))
            {
                dropSupplierAcc.RowFilter = String.Format("[CompanyID]={0} AND [State]=1", documentSupplier.Value);
                System.Guid classGuid = App.DocumentManager.GetClassGuid("Adf.Company");
                IDataItem di = App.DocumentManager.Documents[classGuid].GetByID(documentSupplier.Value);
                // Preselects the company's own bank account. Once this form's events are wired,
                // this raises DropDownAccountValueChanged before the call below.
                dropSupplierAcc.Value = di["BankAccountID"];
                // The company's ApplyVAT flag decides whether later amount changes compute VAT. It
                // is read only on this branch.
                _useVAT = (bool) di["ApplyVAT"];
            }

            // Reached for a stored account and for a new account. For type 2 with no stored
            // account, only this step runs, and the filter keeps its previous value.
            InitializeCurrencyCode();
        }

        /// <summary>
        /// Copies the selected account into the row and derives the currency from it. It is called
        /// after an account change and at the end of InitializeAccount.
        /// </summary>
        private void InitializeCurrencyCode()
        {
            // An empty selection is written too, which clears any account stored on the row.
            DataSource["PayeeBankAccountID"] = dropSupplierAcc.Value;

            if (dropSupplierAcc.Value != DBNull.Value)
            {
                // An account's currency always replaces the current one, even if the user picked
                // another currency before.
                CurrencyCode = dropSupplierAcc.DataItem["CurrencyCode"];
                dropDownCurrency.Value = CurrencyCode;
            }
            else
            {
                // An existing currency is kept. Only an empty one falls back, first to
                // NationalCurrency and then to BaseCurrency, and it stays empty if both are
                // missing.
                if (CurrencyCode == DBNull.Value) 
                {
                    // The NationalCurrency parameter is tried first, and BaseCurrency is used only
                    // if it is missing.
                    object defaultCurrencyCode = App.Session.GetParameterValue("CommonBusiness", "NationalCurrency");
                    if (defaultCurrencyCode == DBNull.Value) 
                    {
                        defaultCurrencyCode = App.Session.GetParameterValue("CommonBusiness", "BaseCurrency");
                    }
                    if (defaultCurrencyCode != DBNull.Value)
                    {
                        CurrencyCode = defaultCurrencyCode;
                        dropDownCurrency.Value = CurrencyCode;
                    }
                }
            }
        }

        private void CalculateWOVATValue()
        {
            // The net value is updated only when both amounts are present. Otherwise the previous
            // net value stays.
            if (numericValue.Value != DBNull.Value && numericVAT.Value != DBNull.Value)
            {
                // For example, 120 minus 20 VAT gives 100. A VAT larger than the amount gives a
                // negative net value.
                numericWOVATValue.Value = (decimal)numericValue.Value - (decimal)numericVAT.Value;
            }
        }

        private void CalculateVAT()
        {
            // A missing amount or a party without VAT leaves the VAT editor as it is.
            if (numericValue.Value != DBNull.Value && _useVAT)
            {
                // VAT is taken out of a gross amount, so the rate must be a fraction. For example,
                // 120 at rate 0.2 gives 120 * 0.2 / 1.2 = 20. With the parameter missing, the rate
                // is 0 and VAT is 0.
                numericVAT.Value = Round((decimal)numericValue.Value * _vatRate / (_vatRate + 1));
            }
        }

        private void SetPaymentType(object paymentType)
        {
            // Type 2 shows the payer; any other (1, or none yet) the account, as InitializeAccount
            // takes it.
            if (!paymentType.Equals(2))
            {
                // Types other than 2 show the bank account and hide the payer, whatever the
                // account's current value.
                dropSupplierAcc.Visible = true;
                labelAccount.Visible = true;
                
                labelPayer.Visible = false;
                textPayer.Visible = false;
            }
            else if (paymentType.Equals(2))
            {
                // Clearing the account raises DropDownAccountValueChanged, which updates the
                // currency and the unassigned total.
                dropSupplierAcc.Value = DBNull.Value;
                
                labelPayer.Visible = true;
                textPayer.Visible = true;

                dropSupplierAcc.Visible = false;
                labelAccount.Visible = false;
            }

            // Runs for both types, so the filter and the currency follow every type change.
            InitializeAccount();
        }

        /// <summary>
        /// Compares the amount with the sum of the loaded lines' PaymentValue and shows the result
        /// in labelTotal. A missing amount leaves the label's old text.
        /// </summary>
        private void CalculateNotAssignedTotal()
        {
            if (numericValue.Value != DBNull.Value)
            {
                decimal total = 0;
                // All PaymentLine rows are summed, not only the selected one. For example, a value
                // of 1000 with lines of 300 and 200 shows 500 assigned and 500 unassigned.
                foreach (DataRow paymentLine in DataSource.DataSet.Tables["PaymentLine"].Rows)
                    total += (decimal)paymentLine["PaymentValue"];
                // No lines gives a total of 0, so the whole amount shows as unassigned.
                decimal notAssignedTotal = ((decimal) numericValue.Value - total);

                // Zero or a negative remainder, including an over-allocated payment, shows the
                // fully assigned text.
                labelTotal.Text = notAssignedTotal <= 0
                                      ? Properties.Resources.PaymentFullAssigned
                                      : String.Format(Properties.Resources.PaymentAssignedTotal, total, notAssignedTotal,
                                                      CurrencyCode);
            }
        }

	    private decimal Round(decimal number)
	    {
	        // Math.Round with two digits rounds midpoints to even, so 0.125 becomes 0.12 and 0.135
	        // becomes 0.14.
	        return Math.Round(number, 2);
	    }


	    /// <summary>
	    /// These values are used as indexes into contextMenu1.MenuItems. They must follow the
	    /// menu's item order, separator included.
	    /// </summary>
	    private enum PaymentLineCommands
        {
            /// <summary>
            /// Appending is index 0, and OnUpdateUI and GridLinesDoubleClick read its Enabled state
            /// through this value.
            /// </summary>
            Append = 0,
            Edit = 1,
            Open = 2,
            OpenInvoice = 3,
            Separator = 4,
            Remove = 5
        }
	}
}
