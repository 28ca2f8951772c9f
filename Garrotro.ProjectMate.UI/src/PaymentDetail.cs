/*
 * Runs a modal dialog that edits one payment line, tying part of a payment to an invoice, with the
 * amount and its VAT in the payment's currency and again in a second currency. It is built from an
 * invoice, or from a payment and an optional existing line. OnLoad fills the fields from the
 * invoice, then from the payment line, sets the rate captions and only then wires the change
 * handlers. Each amount handler recomputes the other amounts through the rate and VAT conversions,
 * and the editing flag stops the resulting ValueChanged events from cascading. OnOk validates the
 * fields; callers read the results through the read-only properties after the dialog closes.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;

#endregion

namespace Garrotro.ProjectMate.UI
{
	public class PaymentDetail : Garrotro.Adf.UI.ModalDialog
	{
		protected Garrotro.Adf.UI.DropDownList dropInvoice;
		protected Garrotro.Adf.UI.NumericEditEx numericInvoice;
		protected Garrotro.Adf.UI.NumericEditEx numericValue;
		protected Garrotro.Adf.UI.NumericEditEx numericRate;
		protected System.Windows.Forms.Label labelInvoiceCurrencyCode;
		protected System.Windows.Forms.Label labelDescription;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOk;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		private System.ComponentModel.IContainer components;
		protected Garrotro.Adf.UI.NumericEditEx numericPayment;
		protected Garrotro.Adf.UI.NumericEditEx numericPaymentVAT;
		protected Garrotro.Adf.UI.NumericEditEx numericVAT;
		protected Garrotro.Adf.UI.AutoTextBox textDescription;
		protected System.Windows.Forms.Label labelPaymentCurrencyCode;
		protected System.Windows.Forms.Label labelInvoiceCurrencyCode2;
		protected Garrotro.Adf.UI.DocumentReference textInvoice;
		protected Garrotro.Adf.UI.NumericEditEx numericInvoiceVAT;
		protected System.Windows.Forms.Label labelDocument;
		protected System.Windows.Forms.Label labelDocumentSum;
		protected System.Windows.Forms.Label labelDocumentVAT;
		protected Garrotro.Adf.UI.Separator separatorFirst;
		protected Garrotro.Adf.UI.Separator separatorSecond;
		protected System.Windows.Forms.Label labelPayment1;
		protected System.Windows.Forms.Label labelVAT1;
		protected System.Windows.Forms.Label labelCurrencyCode;
		protected System.Windows.Forms.Label labelPayment2;
		protected System.Windows.Forms.Label labelVAT2;
		/// <summary>
		/// Existing line being edited; null when a new line is being created, in which case ID
		/// returns DBNull.
		/// </summary>
		private System.Data.DataRowView paymentLine;
		/// <summary>
		/// Invoice the line pays: comes from the constructor, from a drop-down selection, or is
		/// loaded by the line's InvoiceID.
		/// </summary>
		protected IDataItem invoice;
		/// <summary>
		/// Parent payment whose PaymentLine table is summed to find how much of it is still
		/// unallocated.
		/// </summary>
		private IDataItem payment;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonContractRate;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonContractCurrency;
		protected System.Windows.Forms.Label labelCurrencyCode2;
		/// <summary>
		/// Re-entrancy guard: while true the amount handlers do nothing, so a handler's own writes
		/// and the load-time filling of fields do not trigger further recalculation.
		/// </summary>
		protected bool editing;
		/// <summary>
		/// Set by the rate and currency buttons and when focus leaves the rate box, so the next
		/// rate change recomputes amounts from numericPayment; numericPaymentChanged clears it.
		/// </summary>
		protected bool changingrate;
		/// <summary>
		/// VAT share as a fraction of the net amount; it is zero for invoices without VAT, which
		/// makes every derived VAT zero.
		/// </summary>
		protected decimal vatrate;


		#region Adjust workforms

		/// <summary>
		/// Resets buttons Top to be in the middle in 120 DPI
		/// (in windows Form window inner size 24 px larger then in 96 DPI)
		/// </summary>
		private void CenterButtons120dpi()
		{
			// Graphics on the zero window handle measures the screen, so the DPI check reflects
			// the display rather than this form.
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
			{
				int dpiX = (int)g.DpiX;
				if (dpiX == 120)
				{
					buttonCancel.Location = new Point(buttonCancel.Location.X, buttonCancel.Location.Y + 1);
					buttonOk.Location = new Point(buttonOk.Location.X, buttonOk.Location.Y + 1);
				}
			}
		}

		/// <summary>
		/// Adds image to buttonContractRate
		/// </summary>
		public void AddZoomImage()
		{
			buttonContractRate.Image = Garrotro.ProjectMate.UI.Properties.Resources.zoom;

		}

		#endregion

		/// <summary>
		/// Empty until OnLoad reads GlobalSettings; CurrencyCodes and the conversion helpers
		/// compare currency codes against it.
		/// </summary>
		protected string nationalCurrency = string.Empty;
		public PaymentDetail()
		{
			InitializeComponent();

			CenterButtons120dpi();

			AddZoomImage();
		}		

		/// <summary>
		/// Used when paying a known invoice: at load the invoice picker is hidden and the fields
		/// are filled from this invoice.
		/// </summary>
		public PaymentDetail(IDataItem invoice) : this()
		{
			this.invoice = invoice;			
		}

		private void DisableControls()
		{
			numericRate.ReadOnly = true;
			buttonContractRate.Enabled = false;
			numericValue.ReadOnly = true;
			numericVAT.ReadOnly = true;
			numericPayment.ReadOnly = true;
			numericPaymentVAT.ReadOnly = true;
			textDescription.ReadOnly = true;
			buttonOk.Enabled = false;
		}

		/// <summary>
		/// paymentLine may be null, which means a new line whose invoice is picked from the
		/// drop-down.
		/// </summary>
		public PaymentDetail(DataRowView paymentLine, IDataItem payment) : this()
		{
			this.paymentLine = paymentLine;
			this.payment = payment;

			// Unless the payment is in Update state the dialog is view-only: amounts and
			// description are read-only and Ok is disabled.
			if (this.payment.State != ActionModes.Update) 
			{
				DisableControls();
			}
		}

		/// <summary>
		/// Unwires event handlers.
		/// </summary>
		private void UnwireEvents()
		{
			// Used while InitializePaymentLine fills several amount fields, so each assignment
			// does not recompute the others.
			numericRate.ValueChanged -= new System.EventHandler(numericRate_ValueChanged);
			numericPayment.ValueChanged -= new System.EventHandler(numericPaymentChanged);
			numericPaymentVAT.ValueChanged -= new System.EventHandler(numericPaymentVATChanged);
			numericValue.ValueChanged -= new System.EventHandler(numericValueChanged);
			numericVAT.ValueChanged -= new System.EventHandler(numericVATChanged);
			
		}
		
		/// <summary>
		/// Wires event handlers.
		/// </summary>
		private void WireEvents()
		{
			numericRate.ValueChanged += new System.EventHandler(numericRate_ValueChanged);
			numericPayment.ValueChanged += new System.EventHandler(numericPaymentChanged);
			numericPaymentVAT.ValueChanged += new System.EventHandler(numericPaymentVATChanged);
			numericValue.ValueChanged += new System.EventHandler(numericValueChanged);
			numericVAT.ValueChanged += new System.EventHandler(numericVATChanged);
		}

		/// <summary>
		/// Initializes dialog controls based on invoice.
		/// </summary>
		/// <remarks>
		/// If an invoice is explicitly specified, it is used to initialize payment detail.
		/// Otherwise, if payment line is specified, it can also be used for initialization.
		/// </remarks>
		private void InitializeInvoiceData()
		{
			// Without an explicit invoice nothing happens here and InitializePaymentLine alone
			// sets the fields.
			if (this.invoice == null) return;
			dropInvoice.Visible = false;
			textInvoice.Visible = true;
			textInvoice.Value = this.invoice["ID"];
			// The drop-down is kept in step with the shown ID because CalculateValues checks
			// dropInvoice.Value before using invoice data.
			dropInvoice.Value = textInvoice.Value;
			textInvoice.Enabled = false;

			Guid classGuid = App.DocumentManager.GetClassGuid("Pjm5.Invoice");
			Guid bankAccountClassGuid = App.DocumentManager.GetClassGuid("Adf.BankAccount");
			IDataItem invoice = null;
			// An XmlDataDocument is used as given; any other item is fetched again by ID from the
			// document manager to get the full invoice record.
			if (this.invoice is XmlDataDocument)
			{
				invoice = this.invoice;
			}
			else
			{
				invoice = App.DocumentManager.Documents[classGuid].GetByID(this.invoice["ID"]);
			}
			SetInvoiceValue(invoice);
			// Proposes paying the invoice's outstanding amount whenever SetInvoiceValue produced
			// one.
			if (numericInvoice.Value != DBNull.Value)
			{
				numericPayment.Value = numericInvoice.Value;
			}
		}

		/// <summary>
		/// Initializes dialog controls based on payment line.
		/// </summary>
		/// <remarks>
		/// This is done only if payment line is specified in constructor call.
		/// </remarks>
		private void InitializePaymentLine()
		{
			// Runs after InitializeInvoiceData, so values stored on an existing line overwrite the
			// invoice-derived defaults.
			if (this.payment == null) return;
			UnwireEvents();
			labelPaymentCurrencyCode.Text = payment["CurrencyCode"].ToString();
			// An existing line restores every stored amount; a new line shows the picker, uses the
			// payment's currency in both invoice captions and takes defaults from
			// InitPaymentValues.
			if ( paymentLine != null )
			{
				dropInvoice.Visible = false;
				textInvoice.Visible = true;
				textInvoice.Value =paymentLine["InvoiceID"];
				numericInvoice.Value = paymentLine["Sum"];
				numericInvoiceVAT.Value = paymentLine["VATSum"];
				labelInvoiceCurrencyCode.Text = paymentLine["CurrencyCode"].ToString();
				numericPayment.Value = paymentLine["PaymentValue"];
				numericPaymentVAT.Value = paymentLine["PaymentVAT"];
				numericRate.Value = paymentLine["CurrencyRate"];
				numericValue.Value = paymentLine["Value"];
				numericVAT.Value = paymentLine["VAT"];
				textDescription.Text = paymentLine["Description"].ToString();
				// An invoice not supplied to the constructor is loaded from the line so its
				// project currency and rate settings are available.
				if ( invoice == null ) invoice = App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(paymentLine["InvoiceID"]);
				labelInvoiceCurrencyCode2.Text = invoice["ProjectCurrencyCode"].ToString();
			} 
			else
			{
				dropInvoice.Visible = true;
				textInvoice.Visible = false;
				labelInvoiceCurrencyCode2.Text = this.labelInvoiceCurrencyCode.Text = labelPaymentCurrencyCode.Text;
				InitPaymentValues();
			}
			// Fetch rate only when it's not fetched yet from the existing payment line or invoice.
			if ( numericRate.Value == DBNull.Value)
				GetCurrencyRate(false, RateOperation.DateRate);
			WireEvents();
		}

		/// <summary>
		/// Initializes payment values.
		/// </summary>
		private void InitPaymentValues()
		{
			// Default amount is the payment's unallocated rest: Value 1000 with lines of 300 and
			// 200 leaves 500; VAT 200 with line VATs 60 and 40 leaves 100.
			decimal Value = (decimal)payment["Value"];
			decimal VAT = (payment["VAT"] == DBNull.Value) ? 0 : (decimal)payment["VAT"];
			foreach (DataRow row in payment.DataSet.Tables["PaymentLine"].Rows)
			{
				Value -= (decimal)row["PaymentValue"];
				VAT -= (decimal)row["PaymentVAT"];
			}
			// VAT alone is clamped to zero, but a negative remaining amount zeroes both, so no
			// default exceeds what is left.
			if (VAT < 0) VAT = 0;

			if (Value < 0) 
			{
				Value = 0;
				VAT = 0;
			}

			// Both currency fields start equal because no rate has been applied yet.
			numericPayment.Value = numericValue.Value = Value;
			numericPaymentVAT.Value = numericVAT.Value = VAT;

			// Lists only invoices of the payment's supplier, its customer (or none when the
			// payment has none), State 2 and the payment's currency.
			if (payment["CustomerCompanyID"] != DBNull.Value)
			{
				dropInvoice.RowFilter = string.Format("[SupplierCompanyID]={0} AND [CustomerCompanyID]={1} AND [State]=2 AND [CurrencyCode]='{2}'", 
					payment["SupplierCompanyID"], payment["CustomerCompanyID"], payment["CurrencyCode"]);
			}
			else
			{
				dropInvoice.RowFilter = string.Format("[SupplierCompanyID]={0} AND [CustomerCompanyID] IS NULL AND [State]=2 AND [CurrencyCode]='{1}'", 
					payment["SupplierCompanyID"], payment["CurrencyCode"]);
			}
			// Two passes align the totals: with item strings of lengths 2 and 4, "A1" is padded
			// with underscores to 7 characters and followed by the formatted total and currency
			// code.
			int maxStringlength = 0;

			//First pass - get the maximum length of name field
			for (int i = 0; i < dropInvoice.Items.Count; i++)
				maxStringlength = maxStringlength > dropInvoice.Items[i].ToString().Length ? maxStringlength : dropInvoice.Items[i].ToString().Length;

			//Second pass - load each value name+space(alignment)+value+space+currency
			for (int i = 0; i < dropInvoice.Items.Count; i++) 
			{
				NamedObject obj = (NamedObject)dropInvoice.Items[i];
				Guid classGuid = App.DocumentManager.GetClassGuid("Pjm5.Invoice");
				// Each listed invoice is loaded by ID to read its TotalWithVat for the caption;
				// the item keeps its original value so selection still yields the invoice ID.
				IDataItem invoice = App.DocumentManager.Documents[classGuid].GetByID(obj.Value);
				string priceCurrancy = string.Format("{0:#,##0.00}", invoice["TotalWithVat"]); 
				string name = obj.Text;
				NamedObject newObj = new NamedObject(obj.Value ,name.PadRight(maxStringlength + 3,'_') + priceCurrancy + " " +  invoice["CurrencyCode"]);
				dropInvoice.Items[i] = newObj;
			}
		}
		#region Properties

		/// <summary>
		/// Gets the ID of payment/invoice pair.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object ID
		{
			get { return paymentLine == null ? DBNull.Value : paymentLine["ID"]; }
		}

		/// <summary>
		/// Gets invoice ID.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object InvoiceID
		{
			// Filled either from the constructor's invoice, the existing line, or the drop-down
			// selection.
			get { return textInvoice.Value; }
		}

		/// <summary>
		/// Gets payment value.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object PaymentValue
		{
			get { return numericPayment.Value; }
		}

		/// <summary>
		/// Gets payment VAT value.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object PaymentVAT
		{
			get { return numericPaymentVAT.Value; }
		}

		/// <summary>
		/// Gets payment currency rate.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object CurrencyRate
		{
			get { return numericRate.Value; }
		}

		/// <summary>
		/// Gets payment sum in national currency.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object Value
		{
			get { return numericValue.Value; }
		}

		/// <summary>
		/// Gets payment sum vat in national currency.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object VAT
		{
			get { return numericVAT.Value; }
		}

		/// <summary>
		/// Gets payment line description.
		/// </summary>
		/// <remarks>
		/// This property should be accessed after dialog is closed with Ok.
		/// </remarks>
		public object Description
		{
			// Empty text is returned as DBNull so the stored description becomes a database null
			// rather than an empty string.
			get { return !string.IsNullOrEmpty(textDescription.Text) ? (object)textDescription.Text : DBNull.Value; }
		}
		
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		protected override void OnLoad(EventArgs e)
		{
			// When App is not created no data is loaded and no handlers are wired; only the base
			// load runs.
			if (App.IsCreated)
			{
				vatrate = GlobalSettings.VATRate;
				// Held true across both initializers and the caption setup so the amounts they
				// write do not recalculate one another.
				editing = true;

				nationalCurrency = GlobalSettings.NationalCurrency;
				InitializeInvoiceData();
				InitializePaymentLine();
				SetCurrencyCaptions();
				editing = false;
				
				// Leaving the rate box marks a rate change and reruns the rate handler, so amounts
				// are reconverted from numericPayment with the edited rate.
				numericRate.Leave += new EventHandler((sender, ev) => { changingrate = true; numericRate_ValueChanged(sender, ev); });				

				WireEvents();
			}
            // Base class implementation must be called.
            base.OnLoad (e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentDetail));
			this.labelDocumentSum = new System.Windows.Forms.Label();
			this.dropInvoice = new Garrotro.Adf.UI.DropDownList();
			this.labelDocument = new System.Windows.Forms.Label();
			this.numericInvoice = new Garrotro.Adf.UI.NumericEditEx();
			this.numericValue = new Garrotro.Adf.UI.NumericEditEx();
			this.labelPayment2 = new System.Windows.Forms.Label();
			this.labelCurrencyCode = new System.Windows.Forms.Label();
			this.numericRate = new Garrotro.Adf.UI.NumericEditEx();
			this.buttonOk = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.separatorSecond = new Garrotro.Adf.UI.Separator();
			this.separatorFirst = new Garrotro.Adf.UI.Separator();
			this.numericPayment = new Garrotro.Adf.UI.NumericEditEx();
			this.labelPayment1 = new System.Windows.Forms.Label();
			this.numericPaymentVAT = new Garrotro.Adf.UI.NumericEditEx();
			this.labelVAT1 = new System.Windows.Forms.Label();
			this.numericVAT = new Garrotro.Adf.UI.NumericEditEx();
			this.labelVAT2 = new System.Windows.Forms.Label();
			this.labelInvoiceCurrencyCode = new System.Windows.Forms.Label();
			this.labelPaymentCurrencyCode = new System.Windows.Forms.Label();
			this.textDescription = new Garrotro.Adf.UI.AutoTextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelInvoiceCurrencyCode2 = new System.Windows.Forms.Label();
			this.textInvoice = new Garrotro.Adf.UI.DocumentReference();
			this.numericInvoiceVAT = new Garrotro.Adf.UI.NumericEditEx();
			this.labelDocumentVAT = new System.Windows.Forms.Label();
			this.buttonContractRate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonContractCurrency = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.labelCurrencyCode2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.separatorSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).BeginInit();
			this.SuspendLayout();
			// 
			// labelDocumentSum
			// 
			resources.ApplyResources(this.labelDocumentSum, "labelDocumentSum");
			this.labelDocumentSum.BackColor = System.Drawing.Color.Transparent;
			this.labelDocumentSum.Name = "labelDocumentSum";
			// 
			// dropInvoice
			// 
			this.dropInvoice.DisplayMember = "Name";
			resources.ApplyResources(this.dropInvoice, "dropInvoice");
			this.dropInvoice.ItemSource = "Invoice";
			this.dropInvoice.Name = "dropInvoice";
			this.dropInvoice.SelectedIndex = -1;
			this.dropInvoice.ValueMember = "ID";
			this.dropInvoice.ValueChanged += new System.EventHandler(this.dropInvoice_ValueChanged);
			// 
			// labelDocument
			// 
			resources.ApplyResources(this.labelDocument, "labelDocument");
			this.labelDocument.BackColor = System.Drawing.Color.Transparent;
			this.labelDocument.Name = "labelDocument";
			// 
			// numericInvoice
			// 
			this.numericInvoice.FormatString = "#,##0.00";
			this.numericInvoice.IsNull = false;
			resources.ApplyResources(this.numericInvoice, "numericInvoice");
			this.numericInvoice.Name = "numericInvoice";
			this.numericInvoice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NoDefaultValue;
			this.numericInvoice.ReadOnly = true;
			// 
			// numericValue
			// 
			this.numericValue.FormatString = "#,##0.00";
			this.numericValue.IsNull = false;
			resources.ApplyResources(this.numericValue, "numericValue");
			this.numericValue.Name = "numericValue";
			this.numericValue.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NoDefaultValue;
			// 
			// labelPayment2
			// 
			resources.ApplyResources(this.labelPayment2, "labelPayment2");
			this.labelPayment2.BackColor = System.Drawing.Color.Transparent;
			this.labelPayment2.Name = "labelPayment2";
			// 
			// labelCurrencyCode
			// 
			resources.ApplyResources(this.labelCurrencyCode, "labelCurrencyCode");
			this.labelCurrencyCode.BackColor = System.Drawing.Color.Transparent;
			this.labelCurrencyCode.Name = "labelCurrencyCode";
			// 
			// numericRate
			// 
			this.numericRate.FormatString = "0.00##";
			this.numericRate.IsNull = true;
			resources.ApplyResources(this.numericRate, "numericRate");
			this.numericRate.Name = "numericRate";
			this.numericRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NoDefaultValue;
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// separatorSecond
			// 
			resources.ApplyResources(this.separatorSecond, "separatorSecond");
			this.separatorSecond.Name = "separatorSecond";
			// 
			// separatorFirst
			// 
			resources.ApplyResources(this.separatorFirst, "separatorFirst");
			this.separatorFirst.Name = "separatorFirst";
			// 
			// numericPayment
			// 
			this.numericPayment.FormatString = "#,##0.00";
			this.numericPayment.IsNull = false;
			resources.ApplyResources(this.numericPayment, "numericPayment");
			this.numericPayment.Name = "numericPayment";
			this.numericPayment.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NoDefaultValue;
			this.numericPayment.ValueChanged += new System.EventHandler(this.numericRate_ValueChanged);
			// 
			// labelPayment1
			// 
			resources.ApplyResources(this.labelPayment1, "labelPayment1");
			this.labelPayment1.BackColor = System.Drawing.Color.Transparent;
			this.labelPayment1.Name = "labelPayment1";
			// 
			// numericPaymentVAT
			// 
			this.numericPaymentVAT.FormatString = "#,##0.00";
			this.numericPaymentVAT.IsNull = false;
			resources.ApplyResources(this.numericPaymentVAT, "numericPaymentVAT");
			this.numericPaymentVAT.Name = "numericPaymentVAT";
			this.numericPaymentVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NoDefaultValue;
			this.numericPaymentVAT.ValueChanged += new System.EventHandler(this.numericRate_ValueChanged);
			// 
			// labelVAT1
			// 
			resources.ApplyResources(this.labelVAT1, "labelVAT1");
			this.labelVAT1.BackColor = System.Drawing.Color.Transparent;
			this.labelVAT1.Name = "labelVAT1";
			// 
			// numericVAT
			// 
			this.numericVAT.FormatString = "#,##0.00";
			this.numericVAT.IsNull = false;
			resources.ApplyResources(this.numericVAT, "numericVAT");
			this.numericVAT.Name = "numericVAT";
			this.numericVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NoDefaultValue;
			// 
			// labelVAT2
			// 
			resources.ApplyResources(this.labelVAT2, "labelVAT2");
			this.labelVAT2.BackColor = System.Drawing.Color.Transparent;
			this.labelVAT2.Name = "labelVAT2";
			// 
			// labelInvoiceCurrencyCode
			// 
			resources.ApplyResources(this.labelInvoiceCurrencyCode, "labelInvoiceCurrencyCode");
			this.labelInvoiceCurrencyCode.BackColor = System.Drawing.Color.Transparent;
			this.labelInvoiceCurrencyCode.Name = "labelInvoiceCurrencyCode";
			// 
			// labelPaymentCurrencyCode
			// 
			resources.ApplyResources(this.labelPaymentCurrencyCode, "labelPaymentCurrencyCode");
			this.labelPaymentCurrencyCode.BackColor = System.Drawing.Color.Transparent;
			this.labelPaymentCurrencyCode.Name = "labelPaymentCurrencyCode";
			// 
			// textDescription
			// 
			resources.ApplyResources(this.textDescription, "textDescription");
			this.textDescription.Multiline = true;
			this.textDescription.Name = "textDescription";
			this.textDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.BackColor = System.Drawing.Color.Transparent;
			this.labelDescription.Name = "labelDescription";
			// 
			// labelInvoiceCurrencyCode2
			// 
			resources.ApplyResources(this.labelInvoiceCurrencyCode2, "labelInvoiceCurrencyCode2");
			this.labelInvoiceCurrencyCode2.BackColor = System.Drawing.Color.Transparent;
			this.labelInvoiceCurrencyCode2.Name = "labelInvoiceCurrencyCode2";
			// 
			// textInvoice
			// 
			this.textInvoice.AutoCompleteList = "Invoice";
			this.textInvoice.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Windows;
			this.textInvoice.DefaultForeColor = System.Drawing.SystemColors.WindowText;
			this.textInvoice.DocumentClass = "Pjm5.Invoice";
			resources.ApplyResources(this.textInvoice, "textInvoice");
			this.textInvoice.Name = "textInvoice";
			// 
			// numericInvoiceVAT
			// 
			this.numericInvoiceVAT.FormatString = "#,##0.00";
			this.numericInvoiceVAT.IsNull = false;
			resources.ApplyResources(this.numericInvoiceVAT, "numericInvoiceVAT");
			this.numericInvoiceVAT.Name = "numericInvoiceVAT";
			this.numericInvoiceVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NoDefaultValue;
			this.numericInvoiceVAT.ReadOnly = true;
			// 
			// labelDocumentVAT
			// 
			resources.ApplyResources(this.labelDocumentVAT, "labelDocumentVAT");
			this.labelDocumentVAT.BackColor = System.Drawing.Color.Transparent;
			this.labelDocumentVAT.Name = "labelDocumentVAT";
			// 
			// buttonContractRate
			// 
			resources.ApplyResources(this.buttonContractRate, "buttonContractRate");
			this.buttonContractRate.Name = "buttonContractRate";
			this.buttonContractRate.Click += new System.EventHandler(this.buttonContractRate_Click);
			// 
			// buttonContractCurrency
			// 
			this.buttonContractCurrency.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Flat;
			resources.ApplyResources(this.buttonContractCurrency, "buttonContractCurrency");
			this.buttonContractCurrency.Name = "buttonContractCurrency";
			this.buttonContractCurrency.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.buttonContractCurrency.Click += new System.EventHandler(this.buttonContractCurrency_Click);
			// 
			// labelCurrencyCode2
			// 
			resources.ApplyResources(this.labelCurrencyCode2, "labelCurrencyCode2");
			this.labelCurrencyCode2.BackColor = System.Drawing.Color.Transparent;
			this.labelCurrencyCode2.Name = "labelCurrencyCode2";
			// 
			// PaymentDetail
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.labelCurrencyCode2);
			this.Controls.Add(this.buttonContractCurrency);
			this.Controls.Add(this.buttonContractRate);
			this.Controls.Add(this.numericInvoiceVAT);
			this.Controls.Add(this.textDescription);
			this.Controls.Add(this.numericVAT);
			this.Controls.Add(this.numericPaymentVAT);
			this.Controls.Add(this.numericPayment);
			this.Controls.Add(this.numericInvoice);
			this.Controls.Add(this.numericValue);
			this.Controls.Add(this.numericRate);
			this.Controls.Add(this.labelDocumentVAT);
			this.Controls.Add(this.labelInvoiceCurrencyCode2);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelPaymentCurrencyCode);
			this.Controls.Add(this.labelInvoiceCurrencyCode);
			this.Controls.Add(this.labelVAT2);
			this.Controls.Add(this.labelVAT1);
			this.Controls.Add(this.labelPayment1);
			this.Controls.Add(this.separatorFirst);
			this.Controls.Add(this.separatorSecond);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelDocumentSum);
			this.Controls.Add(this.dropInvoice);
			this.Controls.Add(this.labelDocument);
			this.Controls.Add(this.labelPayment2);
			this.Controls.Add(this.labelCurrencyCode);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.textInvoice);
			this.Name = "PaymentDetail";
			((System.ComponentModel.ISupportInitialize)(this.separatorSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Sets invoice value.
		/// </summary>
		/// <param name="item">The item.</param>
		private void SetInvoiceValue(IDataItem item)
		{
			// An invoice with zero VAT sets vatrate to zero and disables the VAT fields, so
			// derived VAT stays zero and the VAT-to-gross conversion is skipped.
			if ((decimal)item["VAT"] != 0)
			{
				this.vatrate = GlobalSettings.VATRate;
				numericInvoiceVAT.Enabled = true;
				numericPaymentVAT.Enabled = true;
				numericVAT.Enabled = true;
			}
			else
			{
				this.vatrate = 0;
				numericInvoiceVAT.Value = 0;
				numericInvoiceVAT.Enabled = false;
				numericPaymentVAT.Value = 0;
				numericPaymentVAT.Enabled = false;
				numericVAT.Enabled = false;
			}
			// Outstanding amount is total minus advance minus already paid, e.g. 1200 - 200 - 400
			// = 600; VAT is reduced the same way.
			decimal value = (decimal)item["TotalWithVAT"] - (decimal)item["AdvanceValue"] - (decimal)item["PaymentValue"];
			decimal vat = (decimal)item["VAT"] - (decimal)item["AdvanceVAT"] - (decimal)item["PaymentVAT"];
			// A fully settled invoice reports no outstanding VAT either.
			if (value == 0)
			{
				vat = 0;
			}
			labelPaymentCurrencyCode.Text = item["CurrencyCode"].ToString();
			labelInvoiceCurrencyCode.Text = item["CurrencyCode"].ToString();
			labelInvoiceCurrencyCode2.Text = item["ProjectCurrencyCode"].ToString();
			// The invoice's rate is used first; with PaymentCurrencyPoint 0 it is replaced by the
			// rate on the payment date, otherwise it is kept when numeric and looked up by invoice
			// date when not.
			numericRate.Value = item["CurrencyRate"];
			if ((int)item["PaymentCurrencyPoint"] == 0) 
			{
				GetCurrencyRate(false, RateOperation.DateRate);
			}
			else 
			{
				double currencyRate;
				if (double.TryParse(item["CurrencyRate"].ToString(), out currencyRate)) 
				{
					numericRate.Text = item["CurrencyRate"].ToString();
				}
				else 
				{
					GetCurrencyRate(false, RateOperation.InvoiceRate);
				}
			}
			// With no rate and nothing outstanding the invoice amounts are shown blank instead of
			// zero.
			if (numericRate.Value == DBNull.Value && value == 0)
			{
				numericInvoice.Value = DBNull.Value;
				numericInvoiceVAT.Value = DBNull.Value;
			} 
			else 
			{
				numericInvoice.Value = value;
				numericInvoiceVAT.Value = vat;
				// In the same currency the proposed payment is capped at the payment's unallocated
				// sum: outstanding 600 with 500 unallocated proposes 500.
				if (labelInvoiceCurrencyCode.Text == labelPaymentCurrencyCode.Text && payment != null)
				{
					decimal val = (decimal)payment["Value"];
					foreach (DataRow row in payment.DataSet.Tables["PaymentLine"].Rows)
						val -= (decimal)row["PaymentValue"];

					if (value > val) value = val;
					numericPayment.Value = value;
				}
			}
		}

		private void dropInvoice_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The ID is copied even when the selection is cleared, so OnOk then rejects the
				// line for a missing invoice.
				textInvoice.Value = dropInvoice.Value;
				if (dropInvoice.Value == DBNull.Value )		
					return;				
				
				Guid classGuid = App.DocumentManager.GetClassGuid("Pjm5.Invoice");
				
				invoice = App.DocumentManager.Documents[classGuid].GetByID(dropInvoice.Value);				
				// Loading the selected invoice refreshes the amounts and rate before the captions,
				// which read invoice's currencies.
				SetInvoiceValue(invoice);				
				SetCurrencyCaptions();
			}
			catch( System.InvalidCastException InvalidCastEx )
			{
				if(InvalidCastEx != null)
				{
					// Default error message, added also a initial exception.
					App.ShowError(new Exception(Resources.ComplexSeparator, InvalidCastEx));
				}
				else
				{
					App.ShowError(InvalidCastEx);
				}
			}
		}
		/// <summary>
		/// Calculates values.
		/// </summary>
		protected void CalculateValues()
		{
			// When the rate equals the invoice's rate and the payment or VAT equals the invoice's
			// own total, the invoice's stored second-currency figures are used, so they match the
			// invoice exactly rather than a recomputed product.
			if (  dropInvoice.Value != DBNull.Value && invoice["CurrencyRate"].Equals(numericRate.Value) )
			{
				if ( invoice["TotalWithVAT"].Equals(numericPayment.Value) && invoice["TotalWithVATPC"] != DBNull.Value )
				{
					numericValue.Value = invoice["TotalWithVATPC"];
				}
				if ( invoice["VAT"].Equals(numericPaymentVAT.Value) && invoice["VATPC"] != DBNull.Value )
				{
					numericVAT.Value = invoice["VATPC"];
				}
			}
		}

		private void numericRate_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				CalculateValues();
				// Only a rate change marked by a button or by leaving the rate box reconverts all
				// amounts from numericPayment.
				if (changingrate)
				{
					numericPaymentChanged(null, null);
				}
			}
			catch (Exception ex)
			{
				// Critical exceptions propagate; anything else is shown to the user and the dialog
				// stays usable.
				if (Garrotro.Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				if(ex is InvalidCastException)
				{
					// Default error message, added also a initial exception.
					App.ShowError(new Exception(Resources.ComplexSeparator, ex));
				}
				else
				{
					App.ShowError(ex);
				}
			}
		}
		protected virtual void OnOk()
		{
			// Each failed check shows its message and resets DialogResult to None, which keeps the
			// dialog open despite buttonOk's OK result. Checks run in order: invoice, payment,
			// payment VAT, rate, converted amount, converted VAT, then the total.
			if (textInvoice.Value == DBNull.Value)
			{
				App.ShowError(Resources.WrongOperationInvoiceIsEmpty);
				this.DialogResult = DialogResult.None;
				return;
			}
			if (numericPayment.Value == DBNull.Value)
			{
				App.ShowError(Resources.WrongOperationTotalIsEmpty);
				this.DialogResult = DialogResult.None;
				return;
			}
			if (numericPaymentVAT.Value == DBNull.Value)
			{
				App.ShowError(Resources.WrongOperationVATIsEmpty);
				this.DialogResult = DialogResult.None;
				return;
			}
			if (numericRate.Value == DBNull.Value)
			{
				App.ShowError(Resources.WrongOperationCurrencyRateIsEmpty);
				this.DialogResult = DialogResult.None;
				return;
			}
			if (numericValue.Value == DBNull.Value)
			{
				App.ShowError(Resources.WrongOperationTotalPCIsEmpty);
				this.DialogResult = DialogResult.None;
				return;
			}
			if (numericVAT.Value == DBNull.Value)
			{
				App.ShowError(Resources.WrongOperationVATPCIsEmpty);
				this.DialogResult = DialogResult.None;
				return;
			}
			if (!CheckTotalValue())
			{
				this.DialogResult = DialogResult.None;
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			OnOk();
		}
		
		/// <summary>
		/// Checks the total value.
		/// </summary>
		/// <returns></returns>
		private bool CheckTotalValue()
		{
			if (payment != null)
			{
				decimal value = (decimal)payment["Value"];
				foreach (DataRow row in payment.DataSet.Tables["PaymentLine"].Rows)
					if (!InvoiceID.Equals(row["InvoiceID"]))
						value -= (decimal)row["PaymentValue"];
				
				decimal result = numericPayment.Value == DBNull.Value ? 0 : (decimal)numericPayment.Value;

				if (value < result && App.Question(Resources.PaymentTotalWarning) == DialogResult.No) 
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sets the currency captions.
		/// </summary>
		private void SetCurrencyCaptions()
		{
			// Codes[1] is the unit in "1 X = " and Codes[0] the currency the rate is expressed in;
			// the rate is locked when both are the same.
			string[] Codes = CurrencyCodes();
			labelCurrencyCode.Text = String.Format("1 {0} = ", Codes[1]);
			labelCurrencyCode2.Text = Codes[0];
			numericRate.ReadOnly = Codes[0] == Codes[1];
			buttonContractRate.Enabled = Codes[0] != Codes[1];
		}

		/// <summary>
		/// Gets the date to search rate by.
		/// </summary>
		/// <returns></returns>
		protected virtual DateTime GetRateDate()
		{
			// Uses the date part of the payment's date, or today when there is no payment; virtual
			// so subclasses can choose another date.
			if (payment != null)
			{
				return ((DateTime)payment["Date"]).Date;
			}
			return DateTime.Today;
		}

		/// <summary>
		/// Currencies the codes.
		/// </summary>
		/// <returns></returns>
		protected string[] CurrencyCodes()
		{
			// Returns a pair [0], [1] from the payment's (else invoice's) currency and the
			// invoice's project currency. If the payment currency is the national one it comes
			// first, otherwise the project currency does: payment USD, project EUR, national EUR
			// gives [EUR, USD].
			string Currency = string.Empty;
			if (payment != null)
				Currency = payment["CurrencyCode"].ToString();
			else if (invoice != null)
				Currency = invoice["CurrencyCode"].ToString();
			string ProjectCurrency = string.Empty;
			if (invoice != null)
				ProjectCurrency = invoice["ProjectCurrencyCode"].ToString();
			else
				ProjectCurrency = Currency;
			if (Currency == nationalCurrency)
			{
				return new string[]{Currency, ProjectCurrency};
			}
			else
			{
				return new string[]{ProjectCurrency, Currency};
			}
		}
		/// <summary>
		/// Gets the currency rate.
		/// </summary>
		/// <param name="showError">if set to <c>true</c> [show error].</param>
		/// <param name="operation">The operation.</param>
		public void GetCurrencyRate(bool showError, RateOperation operation)
		{
			// Without an invoice the rate is left untouched.
			if (invoice == null)
				return;
			DateTime RateDate = GetRateDate();
			
			string[] Codes = CurrencyCodes();
			
			// Equal currencies force a locked rate of 1 and disable the lookup button.
			if (Codes[1] == Codes[0])
			{
				numericRate.ReadOnly = true;
				numericRate.Value = 1m;
				buttonContractRate.Enabled = false;
				return;
			}
			numericRate.ReadOnly = false;
			buttonContractRate.Enabled = true;
			// By default the rate of Codes[1] against Codes[0] is read for the payment date; only
			// InvoiceRate with a nonzero PaymentCurrencyPoint reads it for the invoice date
			// instead. showError is passed through to GetRate.
			if ((int)invoice["PaymentCurrencyPoint"] == 0 || operation == RateOperation.DateRate)
			{
				Currency currency = new Currency(Codes[1]);
				numericRate.Value = currency.GetRate(new Currency(Codes[0]), RateDate, showError);
			}
			else if (operation == RateOperation.InvoiceRate)
			{
				RateDate = (DateTime)invoice["Date"];
				Currency currency = new Currency(Codes[1]);
				numericRate.Value = currency.GetRate(new Currency(Codes[0]), RateDate, showError);
			}
		}

		private void buttonContractRate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Set before the lookup so the resulting rate change reconverts all amounts.
				changingrate = true;
				GetCurrencyRate(true, RateOperation.DateRate);
			}
			catch (Exception ex)
			{
				if (Garrotro.Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens the currency.
		/// </summary>
		/// <param name="currencyCode">The currency code.</param>
		protected void OpenCurrency(object currencyCode)
		{
			// Finds the currency document's ID by code in the combo data source and opens it with
			// SelectionStart at the rate date.
			if (String.IsNullOrEmpty(currencyCode.ToString())) return;
			
			Guid classGuid = App.DocumentManager.GetClassGuid("Adf.Currency");
			object ID = App.ComboDataSources.LookUp("Currency", "ID", String.Format("[Code]='{0}'", currencyCode));
			IDataItem currency = App.DocumentManager.Documents[classGuid].GetByID(ID);

			SimpleContext context = new SimpleContext();
			context.PresentationDefaults["SelectionStart"] = GetRateDate();
			App.WindowManager.Open(currency, context);
		}

		private void buttonContractCurrency_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the unit currency, Codes[1], whose rate the dialog shows.
				changingrate = true;
				string[] Codes = CurrencyCodes();
				OpenCurrency(Codes[1]);
			}
			catch (Exception ex)
			{
				if (Garrotro.Adf.Common.IsCriticalException(ex))
				{
					throw;
				}
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Converts the value to the national currency value.
		/// </summary>
		/// <param name="Value">The value.</param>
		/// <returns></returns>
		private decimal ValueToPCValue(decimal Value)
		{
			// Without a rate the amount passes through unchanged; otherwise it is multiplied or
			// divided by the rate depending on whether labelCurrencyCode's text equals
			// nationalCurrency: 100 at rate 1.25 gives 125 or 80.
			if (numericRate.Value == DBNull.Value)
				return Value;
			return (labelCurrencyCode.Text == nationalCurrency) ?
				Value * (decimal)numericRate.Value :
				Value / (decimal)numericRate.Value;
		}

		/// <summary>
		/// Converts the national value to currency value.
		/// </summary>
		/// <param name="PCValue">The value.</param>
		/// <returns></returns>
		private decimal PCValueToValue(decimal PCValue)
		{
			// Uses the opposite operation of ValueToPCValue under the same test, so 125 converted
			// back at 1.25 gives 100 again.
			if (numericRate.Value == DBNull.Value)
				return PCValue;
			return (labelCurrencyCode.Text == nationalCurrency) ? 
				PCValue / (decimal)numericRate.Value :
				PCValue * (decimal)numericRate.Value;
		}

		/// <summary>
		/// Converts the value to the vat value.
		/// </summary>
		/// <param name="Value">The value.</param>
		/// <returns></returns>
		private decimal ValueToVATValue(decimal Value)
		{
			// Extracts the VAT contained in a gross amount: 120 at vatrate 0.2 gives 120 * 0.2 /
			// 1.2 = 20.
			return Value * vatrate / (1 + vatrate);
		}

		/// <summary>
		/// Converts the vat into value.
		/// </summary>
		/// <param name="VATValue">The vat.</param>
		/// <returns></returns>
		private decimal VATValueToValue(decimal VATValue)
		{
			// Inverse of ValueToVATValue: VAT 20 at 0.2 gives 20 * 1.2 / 0.2 = 120; callers skip
			// it when vatrate is zero.
			return VATValue * (1 + vatrate) / vatrate;
		}

		/// <summary>
		/// Handles the payment amount value changed event. 
		/// Recalculates PC and VAT amount.
		/// </summary>
		/// <param name="sender">Event sender object.</param>
		/// <param name="e">Event descriptor.</param>
		protected void numericPaymentChanged(object sender, System.EventArgs e)
		{
			// With vatrate 0.2 and a multiplying rate of 1.25, payment 120 gives payment VAT 20,
			// converted amount 150 and converted VAT 25.
			if (!editing)
			{
				editing = true;
				if (numericPayment.Value is decimal) 
				{
					numericPaymentVAT.Value = ValueToVATValue((decimal)numericPayment.Value);
					numericValue.Value = ValueToPCValue((decimal)numericPayment.Value);
					numericVAT.Value = ValueToVATValue((decimal)numericValue.Value);
				}
				editing = false;
				// Clearing the flag means later typed rate changes, not made through the buttons
				// or by leaving the box, no longer reconvert amounts.
				changingrate = false;
			}
		}

		/// <summary>
		/// Handles the payment VAT amount value changed event. 
		/// Recalculates payment amount, VAT amount and PC amount.
		/// </summary>
		/// <param name="sender">Event sender object.</param>
		/// <param name="e">Event descriptor.</param>
		protected void numericPaymentVATChanged(object sender, System.EventArgs e)
		{
			if (!editing)
			{
				editing = true;
				if (numericPaymentVAT.Value is decimal)
				{
					// With zero vatrate the payment amount is kept and only the converted figures
					// follow it.
					if (this.vatrate != 0)
					{
						numericPayment.Value = VATValueToValue((decimal)numericPaymentVAT.Value);
					}
					numericValue.Value = ValueToPCValue((decimal)numericPayment.Value);
					numericVAT.Value = ValueToVATValue((decimal)numericValue.Value);
				}
				editing = false;
			}
		}

		/// <summary>
		/// Handles the PC amount value changed event. 
		/// Recalculates payment amount, VAT amount and PC amount.
		/// </summary>
		/// <param name="sender">Event sender object.</param>
		/// <param name="e">Event descriptor.</param>
		protected void numericValueChanged(object sender, System.EventArgs e)
		{
			if (!editing)
			{
				editing = true;
				if (numericValue.Value is decimal) 
				{
					// Back-converts the edited amount, then derives VAT on both sides from the
					// gross amounts.
					numericPayment.Value = PCValueToValue((decimal)numericValue.Value);
					numericPaymentVAT.Value = ValueToVATValue((decimal)numericPayment.Value);
					numericVAT.Value = ValueToVATValue((decimal)numericValue.Value);
				}
				editing = false;
			}
		}

		/// <summary>
		/// Handles the PC VAT amount value changed event. 
		/// Recalculates PC and VAT amount.
		/// </summary>
		/// <param name="sender">Event sender object.</param>
		/// <param name="e">Event descriptor.</param>
		protected void numericVATChanged(object sender, System.EventArgs e)
		{
			if (!editing)
			{
				editing = true;
				if (numericVAT.Value is decimal)
				{
					// Payment VAT is back-converted from the converted VAT; with a nonzero vatrate
					// both gross amounts are then rebuilt from their VATs.
					numericPaymentVAT.Value = PCValueToValue((decimal)numericVAT.Value);
					if (this.vatrate != 0)
					{
						numericValue.Value = VATValueToValue((decimal)numericVAT.Value);
						numericPayment.Value = VATValueToValue((decimal)numericPaymentVAT.Value);
					}
				}
				editing = false;
			}
		}
	}	
}
