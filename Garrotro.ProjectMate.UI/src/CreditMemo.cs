/*
 * Drives a credit memo form on top of the contracted-currency document base: a gross total, the
 * VAT inside it and a read-only net value, plus a payment type, a payee bank account or free-text
 * payer, and a reason. Typing a total recalculates VAT from the session VAT rate and then the net
 * value, while editing VAT recalculates only the net. The payment type decides whether the account
 * list or the payer box is visible, and the selected account supplies the document currency code.
 * The value handlers detach every handler through UnwireEvents while they write to other editors
 * and re-attach them afterwards. Validation rejects negative amounts and then copies the currency
 * rates into the data source.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Controls such as linkCurrencyRate, textNumber, documentSupplier and textComments are not
	/// declared here, yet this class places them on its own grid and reads them in its overrides.
	/// </summary>
	public class CreditMemo : Garrotro.ProjectMate.UI.ContractedCurrencyDocument
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Gross total. The editor accepts negatives, but OnAfterValidate refuses them.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericValue;
		/// <summary>
		/// Items come from the PaymentType source and the value is the row ID. Value 1 shows the
		/// account list and value 2 shows the payer text box.
		/// </summary>
		private Garrotro.Adf.UI.DropDownList dropPaymentType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// VAT contained in the total. The user can edit it, and it is overwritten whenever the
		/// total changes.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericVAT;
		/// <summary>
		/// Net value, equal to total minus VAT. It is read-only and skipped by Tab, so only
		/// CalculateWOVATValue sets it.
		/// </summary>
		private Garrotro.Adf.UI.NumericEditEx numericWOVATValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Places controls by row and column keys. Rows are added in the order 1 to 6, then 9, 7,
		/// 8, so the name row sits above the comments and list rows.
		/// </summary>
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
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textReason;
		private System.Windows.Forms.Label label6;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textPayer;
		private System.Windows.Forms.Label labelPayer;
		private System.Windows.Forms.Label labelAccount;
		/// <summary>
		/// BankAccount rows narrowed by the RowFilter set in InitializeAccount. Its value is stored
		/// as PayeeBankAccountID.
		/// </summary>
		private Garrotro.Adf.UI.DropDownList dropSupplierAcc;
		/// <summary>
		/// Read once in the constructor and used as a fraction, for example 0.2, by CalculateVAT.
		/// </summary>
		private decimal vatRate;

		public CreditMemo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Horizontal DPI is read from a Graphics on the desktop handle, and that Graphics is
			// disposed right away.
			float dpiX;
			using (Graphics gfx = Graphics.FromHwnd(IntPtr.Zero))
			{
				dpiX = gfx.DpiX;
			}
			// At 120 DPI, the comments box gets a bottom margin of 3 instead of 2.
			if (dpiX == 120f)
			{
				gridLayoutManager1.SetMargin(textComments, new Thickness(0, 2, 0, 3));
			}

			// The customer-side picker is captioned as the recipient and the supplier-side picker
			// as the payer.
			DialogCustomerCaption = Properties.Resources.ChooseRecipient;
			DialogSupplierCaption = Properties.Resources.ChoosePayer;
			// If the parameter is missing, vatRate is 0, so VAT comes out 0 and the net value
			// equals the total.
			vatRate = (decimal)App.Session.GetParameterValue("CommonBusiness", "VATRate", (decimal)0);
			CanShowNumberButton = false;
		}

		/// <summary>
		/// Clean up any resources being used.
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
		/// Removes the same four handlers WireEvents adds, then the base ones. Because the value
		/// handlers call this pair, base handlers are also suspended while they calculate.
		/// </summary>
		protected override void UnwireEvents()
		{
			dropSupplierAcc.ValueChanged -= new EventHandler(dropDownAccount_ValueChanged);
			numericValue.ValueChanged -= new EventHandler(numericValue_ValueChanged);
			numericVAT.ValueChanged -= new EventHandler(numericVAT_ValueChanged);
			dropPaymentType.ValueChanged -= new EventHandler(dropPaymentType_ValueChanged);
			base.UnwireEvents();
		}

		/// <summary>
		/// A new delegate is built each time, and removal still works because delegates to the same
		/// method and target compare equal.
		/// </summary>
		protected override void WireEvents()
		{
			dropSupplierAcc.ValueChanged += new EventHandler(dropDownAccount_ValueChanged);
			numericValue.ValueChanged += new EventHandler(numericValue_ValueChanged);
			numericVAT.ValueChanged += new EventHandler(numericVAT_ValueChanged);
			dropPaymentType.ValueChanged += new EventHandler(dropPaymentType_ValueChanged);
			base.WireEvents();
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreditMemo));
			this.dropPaymentType = new Garrotro.Adf.UI.DropDownList();
			this.label1 = new System.Windows.Forms.Label();
			this.numericValue = new Garrotro.Adf.UI.NumericEditEx();
			this.label2 = new System.Windows.Forms.Label();
			this.labelAccount = new System.Windows.Forms.Label();
			this.dropSupplierAcc = new Garrotro.Adf.UI.DropDownList();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.numericVAT = new Garrotro.Adf.UI.NumericEditEx();
			this.numericWOVATValue = new Garrotro.Adf.UI.NumericEditEx();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager();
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
			this.textReason = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label6 = new System.Windows.Forms.Label();
			this.textPayer = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.labelPayer = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// linkCurrencyRate
			// 
			this.gridLayoutManager1.SetAlignment(this.linkCurrencyRate, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.linkCurrencyRate, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.linkCurrencyRate, 7);
			resources.ApplyResources(this.linkCurrencyRate, "linkCurrencyRate");
			this.gridLayoutManager1.SetRowKey(this.linkCurrencyRate, "rowDefinition6");
			this.gridLayoutManager1.SetStretch(this.linkCurrencyRate, Garrotro.Adf.UI.Stretch.Both);
			// 
			// buttonCustomer
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCustomer, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonCustomer, "columnDefinition5");
			resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
			this.gridLayoutManager1.SetRowKey(this.buttonCustomer, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.buttonCustomer, Garrotro.Adf.UI.Stretch.Both);
			// 
			// buttonSupplier
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonSupplier, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonSupplier, "columnDefinition1");
			resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
			this.gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.buttonSupplier, Garrotro.Adf.UI.Stretch.Both);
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
			this.gridLayoutManager1.SetColumnSpan(this.dropContract, 2);
			resources.ApplyResources(this.dropContract, "dropContract");
			this.gridLayoutManager1.SetRowKey(this.dropContract, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.dropContract, Garrotro.Adf.UI.Stretch.Both);
			// 
			// documentCustomer
			// 
			this.gridLayoutManager1.SetColumnKey(this.documentCustomer, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.documentCustomer, 2);
			resources.ApplyResources(this.documentCustomer, "documentCustomer");
			this.gridLayoutManager1.SetRowKey(this.documentCustomer, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.documentCustomer, Garrotro.Adf.UI.Stretch.Both);
			// 
			// documentSupplier
			// 
			this.gridLayoutManager1.SetAlignment(this.documentSupplier, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.documentSupplier, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.documentSupplier, 2);
			resources.ApplyResources(this.documentSupplier, "documentSupplier");
			this.gridLayoutManager1.SetRowKey(this.documentSupplier, "rowDefinition1");
			this.gridLayoutManager1.SetStretch(this.documentSupplier, Garrotro.Adf.UI.Stretch.Both);
			// 
			// pictureButton2
			// 
			resources.ApplyResources(this.pictureButton2, "pictureButton2");
			// 
			// labelDate
			// 
			resources.ApplyResources(this.labelDate, "labelDate");
			this.gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition2");
			// 
			// calendarDate
			// 
			// 
			// 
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
			this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
			resources.ApplyResources(this.labelName, "labelName");
			this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition9");
			// 
			// textComments
			// 
			this.gridLayoutManager1.SetAlignment(this.textComments, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.textComments, "textComments");
			this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.textComments, 7);
			this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition7");
			this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Proportional);
			// 
			// textFileAs
			// 
			this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 6);
			resources.ApplyResources(this.textFileAs, "textFileAs");
			this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition9");
			this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// listContacts
			// 
			this.gridLayoutManager1.SetAlignment(this.listContacts, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
			resources.ApplyResources(this.listContacts, "listContacts");
			this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Both);
			// 
			// listCategories
			// 
			this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.listCategories, 2);
			resources.ApplyResources(this.listCategories, "listCategories");
			this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Both);
			// 
			// buttonCategories
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonCategories, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Both);
			// 
			// buttonContacts
			// 
			this.gridLayoutManager1.SetAlignment(this.buttonContacts, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
			this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition8");
			this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Both);
			// 
			// dropPaymentType
			// 
			resources.ApplyResources(this.dropPaymentType, "dropPaymentType");
			this.gridLayoutManager1.SetColumnKey(this.dropPaymentType, "columnDefinition6");
			this.gridLayoutManager1.SetColumnSpan(this.dropPaymentType, 2);
			this.dropPaymentType.DisplayMember = "Name";
			this.dropPaymentType.ItemSource = "PaymentType";
			this.dropPaymentType.Name = "dropPaymentType";
			this.gridLayoutManager1.SetRowKey(this.dropPaymentType, "rowDefinition2");
			this.dropPaymentType.ShowOpenButton = false;
			this.gridLayoutManager1.SetStretch(this.dropPaymentType, Garrotro.Adf.UI.Stretch.Both);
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
			this.numericValue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			this.gridLayoutManager1.SetRowKey(this.numericValue, "rowDefinition5");
			// 
			// label2
			// 
			this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
			this.label2.Name = "label2";
			this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition5");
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
			this.dropSupplierAcc.ShowOpenButton = false;
			this.dropSupplierAcc.Name = "dropSupplierAcc";
			this.gridLayoutManager1.SetRowKey(this.dropSupplierAcc, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.dropSupplierAcc, Garrotro.Adf.UI.Stretch.Both);
			this.dropSupplierAcc.ValueMember = "ID";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition5");
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition5");
			// 
			// numericVAT
			// 
			this.numericVAT.AllowNegative = true;
			this.numericVAT.IsNull = false;
			resources.ApplyResources(this.numericVAT, "numericVAT");
			this.numericVAT.Name = "numericVAT";
			this.numericVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			this.gridLayoutManager1.SetRowKey(this.numericVAT, "rowDefinition5");
			// 
			// numericWOVATValue
			// 
			this.numericWOVATValue.AllowNegative = true;
			this.numericWOVATValue.IsNull = false;
			resources.ApplyResources(this.numericWOVATValue, "numericWOVATValue");
			this.numericWOVATValue.Name = "numericWOVATValue";
			this.numericWOVATValue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			this.numericWOVATValue.ReadOnly = true;
			this.gridLayoutManager1.SetRowKey(this.numericWOVATValue, "rowDefinition5");
			this.numericWOVATValue.TabStop = false;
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
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition9,
            this.rowDefinition7,
            this.rowDefinition8});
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
			this.columnDefinition3.MinWidth = new Garrotro.Adf.UI.GridLength(210, Garrotro.Adf.UI.GridUnitType.Pixel);
			this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Proportional);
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
			this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Proportional);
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
			this.rowDefinition7.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Proportional);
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
			// textReason
			// 
			this.gridLayoutManager1.SetAlignment(this.textReason, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textReason, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.textReason, 6);
			resources.ApplyResources(this.textReason, "textReason");
			this.textReason.MinimumSize = new System.Drawing.Size(0, 21);
			this.textReason.Name = "textReason";
			this.gridLayoutManager1.SetRowKey(this.textReason, "rowDefinition4");
			this.gridLayoutManager1.SetStretch(this.textReason, Garrotro.Adf.UI.Stretch.Both);
			// 
			// label6
			// 
			this.gridLayoutManager1.SetAlignment(this.label6, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label6, "label6");
			this.gridLayoutManager1.SetColumnKey(this.label6, "columnDefinition1");
			this.label6.Name = "label6";
			this.gridLayoutManager1.SetRowKey(this.label6, "rowDefinition4");
			// 
			// textPayer
			// 
			this.gridLayoutManager1.SetAlignment(this.textPayer, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.textPayer, "columnDefinition2");
			this.gridLayoutManager1.SetColumnSpan(this.textPayer, 2);
			resources.ApplyResources(this.textPayer, "textPayer");
			this.textPayer.MinimumSize = new System.Drawing.Size(0, 21);
			this.textPayer.Name = "textPayer";
			this.gridLayoutManager1.SetRowKey(this.textPayer, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.textPayer, Garrotro.Adf.UI.Stretch.Both);
			// 
			// labelPayer
			// 
			this.gridLayoutManager1.SetAlignment(this.labelPayer, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.labelPayer, "labelPayer");
			this.gridLayoutManager1.SetColumnKey(this.labelPayer, "columnDefinition1");
			this.labelPayer.Name = "labelPayer";
			this.gridLayoutManager1.SetRowKey(this.labelPayer, "rowDefinition3");
			// 
			// CreditMemo
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.textPayer);
			this.Controls.Add(this.labelPayer);
			this.Controls.Add(this.textReason);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numericWOVATValue);
			this.Controls.Add(this.numericVAT);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.dropSupplierAcc);
			this.Controls.Add(this.labelAccount);
			this.Controls.Add(this.numericValue);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dropPaymentType);
			this.Name = "CreditMemo";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.buttonCustomer, 0);
			this.Controls.SetChildIndex(this.buttonSupplier, 0);
			this.Controls.SetChildIndex(this.documentCustomer, 0);
			this.Controls.SetChildIndex(this.documentSupplier, 0);
			this.Controls.SetChildIndex(this.dropContract, 0);
			this.Controls.SetChildIndex(this.labelContract, 0);
			this.Controls.SetChildIndex(this.pictureButton2, 0);
			this.Controls.SetChildIndex(this.linkCurrencyRate, 0);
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
			this.Controls.SetChildIndex(this.dropPaymentType, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.numericValue, 0);
			this.Controls.SetChildIndex(this.labelAccount, 0);
			this.Controls.SetChildIndex(this.dropSupplierAcc, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.numericVAT, 0);
			this.Controls.SetChildIndex(this.numericWOVATValue, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.textReason, 0);
			this.Controls.SetChildIndex(this.labelPayer, 0);
			this.Controls.SetChildIndex(this.textPayer, 0);
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Base runs first so DataSource is ready before the default is written.
		/// </summary>
		protected override void PreInitialize()
		{
			base.PreInitialize();
			//Выставляем по умолчанию перевод.
			if (DataSource.State == DocumentState.New)
			{
				// A document with State 0 gets payment type 1 as its default.
				DataSource["PaymentTypeID"] = 1;
			}			
		}

		/// <summary>
		/// Base initialization runs first, then the visible fields and the net value are set up
		/// from the loaded values.
		/// </summary>
		protected override void PostInitialize()
		{
			base.PostInitialize();

			// The filter is set before SetPaymentType, because SetPaymentType goes on to
			// InitializeAccount and the currency code.
			linkCurrencyRate.CurrencyFilter = CurrencyListFilter;

			SetPaymentType(dropPaymentType.Value);
			// Fills the read-only net field from the amounts already in the editors.
			CalculateWOVATValue();
		}

		/// <summary>
		/// Adds the document's current code to the active currencies so that code stays selectable.
		/// A code X gives "[State]=1 OR [Code]='X'".
		/// </summary>
		private string CurrencyListFilter
		{
			get
			{
				//Выбираем все активные и валюту документа.			
				if (DataSource["CurrencyCode"] != DBNull.Value)
					return string.Format("[State]=1 OR [Code]='{0}'", DataSource["CurrencyCode"]);
				else
					return "[State] = 1";
			}
		}

		/// <summary>
		/// Each failed check throws the resource message as an Exception.
		/// </summary>
		protected override void OnAfterValidate(EventArgs e)
		{
			// The editors accept negative input, so negative totals and VAT are rejected here on
			// validation.
			if ((decimal)numericValue.Value < 0)
			{
				throw new Exception(Properties.Resources.TotalCannotBeLessThanZero);
			}

			if ((decimal)numericVAT.Value < 0)
			{
				throw new Exception(Properties.Resources.VATCannotBeLessThanZero);
			}

			// The rates are copied only after both amount checks have passed.
			DataSource["CurrencyRate"] = linkCurrencyRate.ContractCurrencyRate;
			DataSource["BaseCurrencyRate"] = linkCurrencyRate.BaseCurrencyRate;
		}

		protected override void OnDocumentCurrencyChange()
		{
			base.OnDocumentCurrencyChange();
			// The account's currency is reapplied after the base handles the change.
			InitCurrency();
		}

		/// <summary>
		/// Инициализируем валюту документа.
		/// </summary>
		private void InitCurrency()
		{		
			// When an account is selected, its CurrencyCode replaces whatever the base set. When
			// none is selected, the new currency stands.
			if (dropSupplierAcc.Value != DBNull.Value)
				CurrencyCode = ((IValueMap)dropSupplierAcc.DataItem)["CurrencyCode"];
		}

		/// <summary>
		/// The currency filter is rebuilt before the accounts, since a contract change can affect
		/// the document currency.
		/// </summary>
		protected override void OnContractChange()
		{
			base.OnContractChange ();
			linkCurrencyRate.CurrencyFilter = CurrencyListFilter;
			InitializeAccount();
		}

		protected override void OnDocumentCompanyChange()
		{
			base.OnDocumentCompanyChange();
			InitializeAccount();
		}

		/// <summary>
		/// Narrows the account list to the payee company, then syncs the stored account and
		/// currency. A stored account wins over the company default.
		/// </summary>
		private void InitializeAccount()
		{
			// With no payee, the list is filtered down to ID 0.
			if(documentSupplier.Value == DBNull.Value)
				  dropSupplierAcc.RowFilter = "[ID]=0";
			else 
			{	
				// An account already stored on the document stays in the list even if its State is
				// no longer 1.
				if (DataSource["PayeeBankAccountID"] != DBNull.Value)
				{
  					// With payee 5 and stored account 12, the filter is "[CompanyID]=5 AND
  					// ([State]=1 OR [ID]=12)".
  					dropSupplierAcc.RowFilter = string.Format("[CompanyID]={0} AND ([State]=1 OR [ID]={1})", documentSupplier.Value,
						DataSource["PayeeBankAccountID"]);
				}
				else
				{
					// For any type but 2, the payee company's default bank account is preselected.
					if (!dropPaymentType.Value.Equals(2))
					{
						dropSupplierAcc.RowFilter = string.Format("[CompanyID]={0} AND [State]=1", documentSupplier.Value);
						Guid classGuid = App.DocumentManager.GetClassGuid("Adf.Company");	
						// The company row is looked up through the document manager by class GUID,
						// and its BankAccountID becomes the selection.
						Garrotro.Adf.Data.IDataItem company = App.DocumentManager.Documents[classGuid].GetByID(documentSupplier.Value);
						dropSupplierAcc.Value = ((IValueMap)company)["BankAccountID"];
					}
				}

				// Runs even when the account handler is detached, so PayeeBankAccountID and the
				// currency still follow the list.
				InitializeCurrencyCode();
			}
		}

		/// <summary>
		/// Called by the account handler and by InitializeAccount.
		/// </summary>
		private void InitializeCurrencyCode()
		{			
			// The selection is written back first, so the stored account and the derived currency
			// always come from the same value.
			DataSource["PayeeBankAccountID"] = dropSupplierAcc.Value;
				
			if (dropSupplierAcc.Value != DBNull.Value)
			{
				// DataItem is the selected BankAccount row, read as an IValueMap.
				CurrencyCode = ((IValueMap)dropSupplierAcc.DataItem)["CurrencyCode"];
			}
			else
			{
				// The currency is filled only when none is set. It comes from NationalCurrency, or
				// from BaseCurrency when that is DBNull. If both are DBNull, it stays empty.
				if (CurrencyCode == DBNull.Value)
				{
					object cur = App.Session.GetParameterValue("CommonBusiness", "NationalCurrency");
					if (cur == DBNull.Value)
						cur = App.Session.GetParameterValue("CommonBusiness", "BaseCurrency");

					if (cur != DBNull.Value)
						CurrencyCode = cur;
				}
			}
		}

		/// <summary>
		/// Critical exceptions are rethrown. Any other error is shown to the user and the form
		/// stays open.
		/// </summary>
		private void dropDownAccount_ValueChanged(object sender, EventArgs e)
		{
			try
			{				
				InitializeCurrencyCode();
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// With a total of 120 and VAT of 20, the net value becomes 100.
		/// </summary>
		private void CalculateWOVATValue()
		{
			// If either amount is DBNull, the net value keeps its previous figure.
			if( !(DBNull.Value.Equals(numericValue.Value)) && !(DBNull.Value.Equals(numericVAT.Value)))
			{
				numericWOVATValue.Value = (decimal)numericValue.Value - (decimal)numericVAT.Value;
			}
		}

		//Рассчитываем НДС.
		private void CalculateVAT()
		{		
			// When the total is DBNull, VAT keeps its current value.
			if( !DBNull.Value.Equals(numericValue.Value))
			{
				// The total is gross, so VAT is extracted from it rather than added on top. With
				// vatRate 0.2 and a total of 120, VAT is 120 * 0.2 / 1.2 = 20 and the net value is
				// 100.
				numericVAT.Value = (decimal)numericValue.Value * vatRate / (1 + vatRate);
			}
		}

		private void numericValue_ValueChanged(object sender, System.EventArgs e)
		{	
			// Setting numericVAT inside CalculateVAT would otherwise re-enter
			// numericVAT_ValueChanged. The handlers are re-attached in finally, so an error during
			// the calculation does not leave the form without them.
			this.UnwireEvents();
			try
			{
				CalculateVAT();
				CalculateWOVATValue();
			}
			catch(Exception ex)
			{
				if(Common.IsCriticalException(ex))
					throw;
				// A cast failure is shown with the ComplexSeparator message, and the original is
				// kept as the inner exception.
				if(ex is System.InvalidCastException)
					App.ShowError(new Exception(Properties.Resources.ComplexSeparator, ex));
				else
					App.ShowError(ex);
			}
			finally
			{
				this.WireEvents();
			}
		}
		/// <summary>
		/// Recomputes only the net value, detaching handlers in the same way as
		/// numericValue_ValueChanged.
		/// </summary>
		private void numericVATRate_ValueChanged(object sender, System.EventArgs e)
		{
			this.UnwireEvents();
			try
			{
				CalculateWOVATValue();
			}
			catch(Exception ex)
			{
				if(Common.IsCriticalException(ex))
					throw;
				if(ex is System.InvalidCastException)
					App.ShowError(new Exception(Properties.Resources.ComplexSeparator, ex));
				else
					App.ShowError(ex);
			}
			finally
			{
				this.WireEvents();
			}
		}
		/// <summary>
		/// The total stays as it is, so a hand-edited VAT lasts until the total is changed again.
		/// </summary>
		private void numericVAT_ValueChanged(object sender, System.EventArgs e)
		{
			this.UnwireEvents();
			try
			{
				CalculateWOVATValue();
			}
			catch(Exception ex)
			{
				if(Common.IsCriticalException(ex))
					throw;
				if(ex is System.InvalidCastException)
					App.ShowError(new Exception(Properties.Resources.ComplexSeparator, ex));
				else
					App.ShowError(ex);
			}
			finally
			{
				this.WireEvents();
			}
		}

		/// <summary>
		/// Critical exceptions are rethrown, and any other failure is displayed.
		/// </summary>
		private void dropPaymentType_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				SetPaymentType(dropPaymentType.Value);
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}


		/// <summary>
		/// Скроем ненужные поля.
		/// </summary>
		private void SetPaymentType(object paymentType)
		{
			// Equals on a boxed value is true only for a boxed int 1 or 2. A long or decimal
			// holding the same number hides neither set of fields.
			if (paymentType.Equals(1))
			{
				// Type 1 shows the bank account pair and hides the free-text payer.
				dropSupplierAcc.Visible = true;
				labelAccount.Visible = true;
				labelPayer.Visible = false;
				textPayer.Visible = false;
			}
			//Выставление ручной платежки.
			else if (paymentType.Equals(2))
			{
				//Очищаем счет организации.
				dropSupplierAcc.Value = DBNull.Value;
				// Type 2 shows the payer text box and hides the account pair.
				labelPayer.Visible = true;
				textPayer.Visible = true;
				dropSupplierAcc.Visible = false;
				labelAccount.Visible = false;
			}			

			// Runs for every type, including values that matched neither branch and changed no
			// visibility.
			InitializeAccount();
		}

		/// <summary>
		/// When ProjectInfo is set, the base value is used. Otherwise the value is built from the
		/// class name, number and date.
		/// </summary>
		public override object FileAs
		{
			get
			{
				if (ProjectInfo != null)
					return base.FileAs;

				// Looks up the display name of the class whose Code is Pjm5.CreditMemo in the
				// Class combo source.
				string className = App.ComboDataSources.LookUp("Class", "Name",
					"[Code]='Pjm5.CreditMemo'").ToString();
				// Argument {3} is the "From" word and goes before the date {2}, giving: class
				// name, number, "From", short date.
				return String.Format("{0} №{1} {3} {2:d}", className, textNumber.Text,
					calendarDate.Value, Properties.Resources.From);
			}
			set
			{
				// The setter passes the value straight to the base.
				base.FileAs = value;
			}
		}



	}
}
