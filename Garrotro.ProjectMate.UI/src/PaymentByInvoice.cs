/*
 * Runs a payment-against-invoice dialog built on PaymentDetail, adding a payment number, payment
 * date, payment type and a second exchange rate between the base currency and the other currency
 * in play. On load it sets default values, writes the rate captions and fills both rates according
 * to the invoice's PaymentCurrencyPoint: rates come either from the invoice's own date or from the
 * payment date. Changing the date re-runs the lookups only for payment-date invoices. OK checks
 * the number, builds FileAs from the supplier's numbering template and requires a base rate before
 * handing over to the base class; callers then read the results through the read-only properties.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Selects which date a rate lookup uses: the invoice date, the payment date, or neither (the
	/// current value is kept).
	/// </summary>
	public enum RateOperation
	{
		InvoiceRate,
		DateRate,
		NotUpdate,
	}

	public class PaymentByInvoice  : PaymentDetail
	{
		private System.Windows.Forms.Label label5;
		private Garrotro.Adf.UI.DropDownList dropPaymentType;
		/// <summary>
		/// Stays empty until OnLoad copies GlobalSettings.BaseCurrency, so BaseCurrencyCodes called
		/// earlier would return an empty base code.
		/// </summary>
		private string baseCurrency = string.Empty;
		protected Garrotro.Adf.UI.BasicControl.TextBoxEx textNumber;
		protected System.Windows.Forms.Label labelNumber;
		protected Garrotro.Adf.UI.CalendarCombo calendarDate;
		protected System.Windows.Forms.Label labelDate;
		protected System.Windows.Forms.Label labelCurrencyCode4;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonBaseCurrency;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonBaseRate;
		protected Garrotro.Adf.UI.NumericEditEx numericBaseRate;
		protected System.Windows.Forms.Label labelCurrencyCode3;
		protected Garrotro.Adf.UI.Separator separator1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Assigned only in OnOk, so FileAs is empty until the number check has passed.
		/// </summary>
		private string fileAs = string.Empty;

		public PaymentByInvoice()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The rest of this class reads the invoice's CurrencyCode, Date, SupplierCompanyID and
		/// PaymentCurrencyPoint through the inherited invoice member.
		/// </summary>
		public PaymentByInvoice(IDataItem invoice)
			: base(invoice)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// When form is loading.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Without a created application, none of the settings, captions or rate lookups run,
			// and the designer defaults stay.
			if (App.IsCreated)
			{
				baseCurrency = GlobalSettings.BaseCurrency;

				// baseCurrency is assigned first because setting the date can raise
				// calendarDate_ValueChanged, which already uses BaseCurrencyCodes; the explicit
				// lookups below then set the final values.
				calendarDate.Value = DateTime.Today;
				dropPaymentType.Value = 1;

				SetBaseCurrencyCaptions();
				// When the invoice fixes rates at its own date, a stored CurrencyRate that parses
				// as a number is reused. Only an unparsable one is looked up again.
				if ((int) invoice["PaymentCurrencyPoint"] == (int) Invoice.RatePoint.InvoiceDate)
				{
					if ((invoice) == null)
					{
						return;
					}
					double r;
					
					
						if (double.TryParse((invoice["CurrencyRate"]).ToString(), out r))
						{
							numericRate.Text = (invoice["CurrencyRate"]).ToString();
						}
						else
						{
							GetCurrencyRate(false, RateOperation.InvoiceRate);
						}
						GetBaseCurrencyRate(false, RateOperation.InvoiceRate);
				}
				else {
					GetBaseCurrencyRate(false, RateOperation.DateRate);
					GetCurrencyRate(false, RateOperation.InvoiceRate);
				}
				
				// Runs after both rates are set, so the derived amounts use the final rates.
				numericPaymentChanged(null, null);
				CalculateValues();
			}
		}

		#region Designer

		/// <summary>
		/// Inherited controls only receive resources here; the calendar's ValueChanged and the two
		/// base-currency buttons' Click events are the only handlers this class wires.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (PaymentByInvoice));
			this.label5 = new System.Windows.Forms.Label();
			this.dropPaymentType = new Garrotro.Adf.UI.DropDownList();
			this.textNumber = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.labelNumber = new System.Windows.Forms.Label();
			this.calendarDate = new Garrotro.Adf.UI.CalendarCombo();
			this.labelDate = new System.Windows.Forms.Label();
			this.labelCurrencyCode4 = new System.Windows.Forms.Label();
			this.buttonBaseCurrency = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonBaseRate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.numericBaseRate = new Garrotro.Adf.UI.NumericEditEx();
			this.labelCurrencyCode3 = new System.Windows.Forms.Label();
			this.separator1 = new Garrotro.Adf.UI.Separator();
			((System.ComponentModel.ISupportInitialize) (this.separatorFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.separatorSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.separator1)).BeginInit();
			this.SuspendLayout();
			// 
			// dropInvoice
			// 
			resources.ApplyResources(this.dropInvoice, "dropInvoice");
			// 
			// numericInvoice
			// 
			resources.ApplyResources(this.numericInvoice, "numericInvoice");
			// 
			// numericValue
			// 
			this.numericValue.FormatString = "#,##0.00";
			resources.ApplyResources(this.numericValue, "numericValue");
			// 
			// numericRate
			// 
			resources.ApplyResources(this.numericRate, "numericRate");
			// 
			// labelInvoiceCurrencyCode
			// 
			resources.ApplyResources(this.labelInvoiceCurrencyCode, "labelInvoiceCurrencyCode");
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			// 
			// numericPayment
			// 
			this.numericPayment.FormatString = "#,##0.00";
			resources.ApplyResources(this.numericPayment, "numericPayment");
			// 
			// numericPaymentVAT
			// 
			this.numericPaymentVAT.FormatString = "#,##0.00";
			resources.ApplyResources(this.numericPaymentVAT, "numericPaymentVAT");
			// 
			// numericVAT
			// 
			this.numericVAT.FormatString = "#,##0.00";
			resources.ApplyResources(this.numericVAT, "numericVAT");
			// 
			// textDescription
			// 
			resources.ApplyResources(this.textDescription, "textDescription");
			// 
			// labelPaymentCurrencyCode
			// 
			resources.ApplyResources(this.labelPaymentCurrencyCode, "labelPaymentCurrencyCode");
			// 
			// labelInvoiceCurrencyCode2
			// 
			resources.ApplyResources(this.labelInvoiceCurrencyCode2, "labelInvoiceCurrencyCode2");
			// 
			// textInvoice
			// 
			this.textInvoice.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.textInvoice, "textInvoice");
			// 
			// numericInvoiceVAT
			// 
			resources.ApplyResources(this.numericInvoiceVAT, "numericInvoiceVAT");
			// 
			// labelDocument
			// 
			resources.ApplyResources(this.labelDocument, "labelDocument");
			// 
			// labelDocumentSum
			// 
			resources.ApplyResources(this.labelDocumentSum, "labelDocumentSum");
			// 
			// labelDocumentVAT
			// 
			resources.ApplyResources(this.labelDocumentVAT, "labelDocumentVAT");
			// 
			// separatorFirst
			// 
			resources.ApplyResources(this.separatorFirst, "separatorFirst");
			// 
			// separatorSecond
			// 
			resources.ApplyResources(this.separatorSecond, "separatorSecond");
			// 
			// labelPayment1
			// 
			resources.ApplyResources(this.labelPayment1, "labelPayment1");
			// 
			// labelVAT1
			// 
			resources.ApplyResources(this.labelVAT1, "labelVAT1");
			// 
			// labelCurrencyCode
			// 
			resources.ApplyResources(this.labelCurrencyCode, "labelCurrencyCode");
			// 
			// labelPayment2
			// 
			resources.ApplyResources(this.labelPayment2, "labelPayment2");
			// 
			// labelVAT2
			// 
			resources.ApplyResources(this.labelVAT2, "labelVAT2");
			// 
			// buttonContractRate
			// 
			resources.ApplyResources(this.buttonContractRate, "buttonContractRate");
			// 
			// buttonContractCurrency
			// 
			resources.ApplyResources(this.buttonContractCurrency, "buttonContractCurrency");
			// 
			// labelCurrencyCode2
			// 
			resources.ApplyResources(this.labelCurrencyCode2, "labelCurrencyCode2");
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Name = "label5";
			// 
			// dropPaymentType
			// 
			resources.ApplyResources(this.dropPaymentType, "dropPaymentType");
			this.dropPaymentType.DisplayMember = "Name";
			this.dropPaymentType.ItemSource = "PaymentType";
			this.dropPaymentType.Name = "dropPaymentType";
			this.dropPaymentType.SelectedIndex = -1;
			this.dropPaymentType.ShowOpenButton = false;
			this.dropPaymentType.ValueMember = "ID";
			// 
			// textNumber
			// 
			resources.ApplyResources(this.textNumber, "textNumber");
			this.textNumber.Name = "textNumber";
			// 
			// labelNumber
			// 
			resources.ApplyResources(this.labelNumber, "labelNumber");
			this.labelNumber.BackColor = System.Drawing.Color.Transparent;
			this.labelNumber.Name = "labelNumber";
			// 
			// calendarDate
			// 
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font) (resources.GetObject("calendarDate.DropDownCalendar.Font")));
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font) (resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
			this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
			resources.ApplyResources(this.calendarDate, "calendarDate");
			this.calendarDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.calendarDate.Name = "calendarDate";
			this.calendarDate.Nullable = true;
			this.calendarDate.Value = new System.DateTime(2004, 10, 6, 0, 0, 0, 0);
			this.calendarDate.ValueChanged += new System.EventHandler(this.calendarDate_ValueChanged);
			// 
			// labelDate
			// 
			resources.ApplyResources(this.labelDate, "labelDate");
			this.labelDate.BackColor = System.Drawing.Color.Transparent;
			this.labelDate.Name = "labelDate";
			// 
			// labelCurrencyCode4
			// 
			resources.ApplyResources(this.labelCurrencyCode4, "labelCurrencyCode4");
			this.labelCurrencyCode4.BackColor = System.Drawing.Color.Transparent;
			this.labelCurrencyCode4.Name = "labelCurrencyCode4";
			// 
			// buttonBaseCurrency
			// 
			this.buttonBaseCurrency.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Office2007;
			resources.ApplyResources(this.buttonBaseCurrency, "buttonBaseCurrency");
			this.buttonBaseCurrency.Name = "buttonBaseCurrency";
			this.buttonBaseCurrency.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
			this.buttonBaseCurrency.Click += new System.EventHandler(this.buttonBaseCurrency_Click);
			// 
			// buttonBaseRate
			// 
			this.buttonBaseRate.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.zoom;
			resources.ApplyResources(this.buttonBaseRate, "buttonBaseRate");
			this.buttonBaseRate.Name = "buttonBaseRate";
			this.buttonBaseRate.Click += new System.EventHandler(this.buttonBaseRate_Click);
			// 
			// numericBaseRate
			// 
			this.numericBaseRate.FormatString = "0.00##";
			this.numericBaseRate.IsNull = true;
			resources.ApplyResources(this.numericBaseRate, "numericBaseRate");
			this.numericBaseRate.Name = "numericBaseRate";
			this.numericBaseRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Default;
			// 
			// labelCurrencyCode3
			// 
			resources.ApplyResources(this.labelCurrencyCode3, "labelCurrencyCode3");
			this.labelCurrencyCode3.BackColor = System.Drawing.Color.Transparent;
			this.labelCurrencyCode3.Name = "labelCurrencyCode3";
			// 
			// separator1
			// 
			resources.ApplyResources(this.separator1, "separator1");
			this.separator1.Name = "separator1";
			// 
			// PaymentByInvoice
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.labelCurrencyCode4);
			this.Controls.Add(this.buttonBaseCurrency);
			this.Controls.Add(this.buttonBaseRate);
			this.Controls.Add(this.numericBaseRate);
			this.Controls.Add(this.labelCurrencyCode3);
			this.Controls.Add(this.textNumber);
			this.Controls.Add(this.labelNumber);
			this.Controls.Add(this.calendarDate);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.dropPaymentType);
			this.Name = "PaymentByInvoice";
			this.Controls.SetChildIndex(this.buttonContractRate, 0);
			this.Controls.SetChildIndex(this.buttonContractCurrency, 0);
			this.Controls.SetChildIndex(this.labelCurrencyCode2, 0);
			this.Controls.SetChildIndex(this.labelCurrencyCode, 0);
			this.Controls.SetChildIndex(this.labelPayment2, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.labelDocument, 0);
			this.Controls.SetChildIndex(this.dropInvoice, 0);
			this.Controls.SetChildIndex(this.labelDocumentSum, 0);
			this.Controls.SetChildIndex(this.buttonOk, 0);
			this.Controls.SetChildIndex(this.separatorSecond, 0);
			this.Controls.SetChildIndex(this.separatorFirst, 0);
			this.Controls.SetChildIndex(this.labelPayment1, 0);
			this.Controls.SetChildIndex(this.labelVAT1, 0);
			this.Controls.SetChildIndex(this.labelVAT2, 0);
			this.Controls.SetChildIndex(this.labelInvoiceCurrencyCode, 0);
			this.Controls.SetChildIndex(this.labelPaymentCurrencyCode, 0);
			this.Controls.SetChildIndex(this.labelDescription, 0);
			this.Controls.SetChildIndex(this.labelInvoiceCurrencyCode2, 0);
			this.Controls.SetChildIndex(this.textInvoice, 0);
			this.Controls.SetChildIndex(this.labelDocumentVAT, 0);
			this.Controls.SetChildIndex(this.numericRate, 0);
			this.Controls.SetChildIndex(this.numericValue, 0);
			this.Controls.SetChildIndex(this.numericInvoice, 0);
			this.Controls.SetChildIndex(this.numericPayment, 0);
			this.Controls.SetChildIndex(this.numericPaymentVAT, 0);
			this.Controls.SetChildIndex(this.numericVAT, 0);
			this.Controls.SetChildIndex(this.textDescription, 0);
			this.Controls.SetChildIndex(this.numericInvoiceVAT, 0);
			this.Controls.SetChildIndex(this.dropPaymentType, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.labelDate, 0);
			this.Controls.SetChildIndex(this.calendarDate, 0);
			this.Controls.SetChildIndex(this.labelNumber, 0);
			this.Controls.SetChildIndex(this.textNumber, 0);
			this.Controls.SetChildIndex(this.labelCurrencyCode3, 0);
			this.Controls.SetChildIndex(this.numericBaseRate, 0);
			this.Controls.SetChildIndex(this.buttonBaseRate, 0);
			this.Controls.SetChildIndex(this.buttonBaseCurrency, 0);
			this.Controls.SetChildIndex(this.labelCurrencyCode4, 0);
			this.Controls.SetChildIndex(this.separator1, 0);
			((System.ComponentModel.ISupportInitialize) (this.separatorFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.separatorSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.separator1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Rates looked up "by date" use the payment date chosen in this dialog.
		/// </summary>
		protected override DateTime GetRateDate()
		{
			return calendarDate.Value;
		}

		private void SetBaseCurrencyCaptions()
		{
			// Called only from OnLoad; the invoice currency and base currency stay fixed
			// afterwards, so the captions are not refreshed anywhere else.
			string[] baseCurrencies = BaseCurrencyCodes();

			labelCurrencyCode3.Text = string.Format("1 {0} = ", baseCurrencies[1]);
			labelCurrencyCode4.Text = baseCurrencies[0];
		}

		/// <summary>
		/// Returns array of two base currencies: [0] - base currency; [1] - national currency.
		/// </summary>
		protected string[] BaseCurrencyCodes()
		{
			string invoiceCurrency = invoice["CurrencyCode"].ToString();
			string baseCurr = baseCurrency;

			// Order depends on the invoice currency. With national currency NC and base BC: an NC
			// invoice gives {NC, BC}, and a USD invoice gives {BC, USD}. The caption then reads "1
			// [1] = rate [0]".
			return invoiceCurrency == nationalCurrency ? new string[2] {invoiceCurrency, baseCurr} : new string[2] {baseCurr, invoiceCurrency};
		}

		protected override void OnOk()
		{
			// Trim makes a number made only of spaces count as missing.
			if (string.IsNullOrEmpty(textNumber.Text.Trim()))
			{
				App.ShowError(Resources.PaymentNumberIsNotDefined);
				// Resetting DialogResult keeps the dialog open so the user can correct the input.
				DialogResult = DialogResult.None;
				return;
			}

			// Built at OK time so it reflects the final number and date. It is empty when the
			// supplier company has no numbering template.
			fileAs = GenerateFileAs();
			if (string.IsNullOrEmpty(fileAs))
			{
				App.ShowError(Resources.NumberAndNameRulesIsNotDefined);
				DialogResult = DialogResult.None;
				return;
			}

			// A null base rate blocks saving. When the two base codes match, the rate is forced to
			// 1, so this only occurs for a lookup that returned nothing.
			if (numericBaseRate.Value == DBNull.Value)
			{
				App.ShowError(App.GetResourceString("#BaseCurrencyRateCannotBeNull"));
				DialogResult = DialogResult.None;
				return;
			}

			// Reached only after the number, FileAs and base-rate checks have all passed.
			base.OnOk();
		}

		public object Number
		{
			// Returns the text as typed, including any leading or trailing spaces that the OK
			// check ignored.
			get { return textNumber.Text; }
		}

		/// <summary>
		/// Generate FileAs.
		/// </summary>
		private string GenerateFileAs()
		{
			// The template is chosen by the invoice's supplier company together with the payment
			// document class, so a missing template for that pair produces an empty FileAs.
			Guid classGuid = App.DocumentManager.GetClassGuid("Adf.Payment");

			DocumentNumber numberTemplate = DocumentNumber.GetDocumentNumberTemplate((int) invoice["SupplierCompanyID"], null, classGuid);

			if (numberTemplate != null)
				return numberTemplate.FormatName(textNumber.Text, calendarDate.Value);

			return string.Empty;
		}

		public object FileAs
		{
			get { return fileAs; }
		}

		public object Date
		{
			get { return calendarDate.Value; }
		}

		public object BaseCurrencyRate
		{
			get { return numericBaseRate.Value; }
		}

		public object PaymentType
		{
			get { return dropPaymentType.Value; }
		}

		#region Get base currency rate

		private void GetBaseCurrencyRate(bool showError, RateOperation operation)
		{
			// This dialog date is the default; the InvoiceRate branch below replaces it with the
			// invoice date.
			DateTime rateDate = GetRateDate();

			string[] baseCurrencies = BaseCurrencyCodes();

			// The same currency on both sides always converts at 1, so editing and lookup are
			// disabled.
			if (baseCurrencies[0] == baseCurrencies[1])
			{
				// A constant 1 also makes the null-rate check in OnOk pass for this case.
				numericBaseRate.ReadOnly = true;
				numericBaseRate.Value = 1m;
				buttonBaseRate.Enabled = false;
			}
			else
			{
				if ((invoice) == null)
				{
					return;
				}

				// Payment-date invoices always take the payment date, even for NotUpdate. For
				// other invoices, NotUpdate matches neither branch and leaves the value untouched.
				if ((int) invoice["PaymentCurrencyPoint"] == (int) Invoice.RatePoint.PaymentDate ||
				    operation == RateOperation.DateRate)
				{
					// The rate is asked of currency [1] against currency [0], matching the caption
					// "1 [1] = rate [0]"; for an NC invoice this gives the value of 1 BC in NC.
					Currency currency2 = new Currency(baseCurrencies[1]);

					numericBaseRate.Value = currency2.GetRate(new Currency(baseCurrencies[0]), rateDate, showError);
				}
				else if (operation == RateOperation.InvoiceRate)
				{
					// Invoice-date invoices take the rate from the invoice's own date, not the
					// dialog date.
					rateDate = (DateTime) invoice["Date"];
					
					// base rate

					Currency currency2 = new Currency(baseCurrencies[1]);

					numericBaseRate.Value = currency2.GetRate(new Currency(baseCurrencies[0]), rateDate, showError);
				}
			}
		}

		#endregion

		/// <summary>
		/// OpenCurrency is passed the same element [1] that names the left side of the base-rate
		/// caption.
		/// </summary>
		private void buttonBaseCurrency_Click(object sender, EventArgs e)
		{
			try
			{
				string[] baseCurrencies = BaseCurrencyCodes();

				// Opens the currency shown on the left of the caption, element [1].
				OpenCurrency(baseCurrencies[1]);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonBaseRate_Click(object sender, EventArgs e)
		{
			try
			{
				// A manual request always uses the payment date and reports lookup errors.
				GetBaseCurrencyRate(true, RateOperation.DateRate);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void calendarDate_ValueChanged(object sender, EventArgs e)
		{
			if ((int) invoice["PaymentCurrencyPoint"] == (int) Invoice.RatePoint.PaymentDate)
			{
				GetBaseCurrencyRate(false, RateOperation.DateRate);
				// The base rate is refreshed before the invoice rate, the same order OnLoad uses
				// for payment-date invoices.
				GetCurrencyRate(false, RateOperation.DateRate);
			}
			else
			{
				// For invoice-date invoices, changing the payment date must not move the rates.
				GetBaseCurrencyRate(false, RateOperation.NotUpdate);
				GetCurrencyRate(false, RateOperation.NotUpdate);
			}
		}
	}
}
