using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// A line of a payment against an invoice: the invoice, the amount and VAT paid in the
	/// payment's currency and in the contract's currency, and the rate between them. The figures
	/// are kept by the model (PaymentDetailModelBase); the controls show it (RebindModel) and
	/// pass each change to it.
	/// </summary>
	public class PaymentDetailNew : ModalDialog
	{
		protected PaymentDetailModelBase model;
		private int rebinding;

		protected DropDownList dropInvoice;
		protected DocumentReference textInvoice;
		protected Label labelInvoice;
		protected Label labelInvoiceSum;
		protected Label labelInvoiceVAT;
		protected Label labelInvoiceCurrencyCode;
		protected NumericEditEx numericInvoiceSum;
		protected NumericEditEx numericInvoiceVAT;
		protected Separator separatorFirst;
		protected Label labelPaymentSum;
		protected Label labelPaymentVAT;
		protected Label labelPaymentCurrencyCode;
		protected Label labelPaymentCurrencyCode1;
		protected NumericEditEx numericPaymentValueInPaymentCurrency;
		protected NumericEditEx numericPaymentVATInPaymentCurrency;
		protected Label labelContractCurrencyCode;
		protected NumericEditEx numericContractToPaymentCurrencyRate;
		protected ButtonEx buttonContractToPaymentCurrencyRate;
		protected ButtonEx buttonContractCurrency;
		protected Separator separatorSecond;
		protected Label labelPaymentSum1;
		protected Label labelPaymentVAT1;
		protected Label labelContractCurrencyCode1;
		protected NumericEditEx numericPaymentValueInContractCurrency;
		protected NumericEditEx numericPaymentVATInContractCurrency;
		protected Label labelDescription;
		protected AutoTextBox textDescription;
		protected ButtonEx buttonOk;
		protected ButtonEx buttonCancel;

		protected PaymentDetailNew()
		{
			dropInvoice = new DropDownList();
			textInvoice = new DocumentReference();
			labelInvoice = NewLabel("labelInvoice", "Invoice:", 12, 15);
			labelInvoiceSum = NewLabel("labelInvoiceSum", "Amount due:", 12, 42);
			labelInvoiceVAT = NewLabel("labelInvoiceVAT", "VAT due:", 250, 42);
			labelInvoiceCurrencyCode = NewLabel("labelInvoiceCurrencyCode", string.Empty, 200, 42);
			numericInvoiceSum = NewNumeric("numericInvoiceSum", 110, 39, true);
			numericInvoiceVAT = NewNumeric("numericInvoiceVAT", 330, 39, true);
			separatorFirst = new Separator();
			labelPaymentSum = NewLabel("labelPaymentSum", "Paid:", 12, 82);
			labelPaymentVAT = NewLabel("labelPaymentVAT", "VAT paid:", 250, 82);
			labelPaymentCurrencyCode = NewLabel("labelPaymentCurrencyCode", string.Empty, 200, 82);
			labelPaymentCurrencyCode1 = NewLabel("labelPaymentCurrencyCode1", string.Empty, 420, 82);
			numericPaymentValueInPaymentCurrency = NewNumeric("numericPaymentValueInPaymentCurrency", 110, 79, false);
			numericPaymentVATInPaymentCurrency = NewNumeric("numericPaymentVATInPaymentCurrency", 330, 79, false);
			labelContractCurrencyCode = NewLabel("labelContractCurrencyCode", string.Empty, 200, 109);
			numericContractToPaymentCurrencyRate = NewNumeric("numericContractToPaymentCurrencyRate", 110, 106, false);
			numericContractToPaymentCurrencyRate.DecimalDigits = 4;
			buttonContractToPaymentCurrencyRate = NewButton("buttonContractToPaymentCurrencyRate", "Rate", 12, 106);
			buttonContractCurrency = NewButton("buttonContractCurrency", "Currency", 250, 106);
			separatorSecond = new Separator();
			labelPaymentSum1 = NewLabel("labelPaymentSum1", "In contract currency:", 12, 149);
			labelPaymentVAT1 = NewLabel("labelPaymentVAT1", "VAT:", 250, 149);
			labelContractCurrencyCode1 = NewLabel("labelContractCurrencyCode1", string.Empty, 420, 149);
			numericPaymentValueInContractCurrency = NewNumeric("numericPaymentValueInContractCurrency", 110, 146, false);
			numericPaymentVATInContractCurrency = NewNumeric("numericPaymentVATInContractCurrency", 330, 146, false);
			labelDescription = NewLabel("labelDescription", "Description:", 12, 182);
			textDescription = new AutoTextBox();
			buttonOk = NewButton("buttonOk", "OK", 300, 215);
			buttonCancel = NewButton("buttonCancel", "Cancel", 385, 215);
			SuspendLayout();
			dropInvoice.Name = "dropInvoice";
			dropInvoice.ItemSource = "Invoice";
			dropInvoice.DisplayMember = "Name";
			dropInvoice.ValueMember = "ID";
			dropInvoice.SetBounds(110, 12, 350, 21);
			textInvoice.Name = "textInvoice";
			textInvoice.DocumentClass = "Pjm5.Invoice";
			textInvoice.ReadOnly = true;
			textInvoice.SetBounds(110, 12, 350, 21);
			separatorFirst.Name = "separatorFirst";
			separatorFirst.SetBounds(12, 68, 450, 4);
			separatorSecond.Name = "separatorSecond";
			separatorSecond.SetBounds(12, 135, 450, 4);
			textDescription.Name = "textDescription";
			textDescription.SetBounds(110, 179, 350, 21);
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Click += new EventHandler(buttonOk_Click);
			buttonCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { dropInvoice, textInvoice, separatorFirst, separatorSecond, textDescription });
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			ClientSize = new Size(472, 250);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			Text = "Payment";
			ResumeLayout(false);
			buttonContractCurrency.Click += delegate(object sender, EventArgs e) { OpenCurrency(model.ContractCurrency); };
			buttonContractToPaymentCurrencyRate.Click += new EventHandler(buttonContractToPaymentCurrencyRate_Click);
		}

		private PaymentDetailNew(PaymentDetailModelBase model) : this()
		{
			this.model = model;
			SetInvoiceControlsVisibility();
		}

		private Label NewLabel(string name, string text, int x, int y)
		{
			Label label = new Label();
			label.Name = name;
			label.Text = text;
			label.AutoSize = true;
			label.Location = new Point(x, y);
			Controls.Add(label);
			return label;
		}

		private NumericEditEx NewNumeric(string name, int x, int y, bool readOnly)
		{
			NumericEditEx numeric = new NumericEditEx();
			numeric.Name = name;
			numeric.SetBounds(x, y, 85, 21);
			numeric.ReadOnly = readOnly;
			Controls.Add(numeric);
			return numeric;
		}

		private ButtonEx NewButton(string name, string text, int x, int y)
		{
			ButtonEx button = new ButtonEx();
			button.Name = name;
			button.Text = text;
			button.SetBounds(x, y, 80, 23);
			Controls.Add(button);
			return button;
		}

		/// <summary>
		/// A new line of the payment, proposing what is left of it to allocate.
		/// </summary>
		public static PaymentDetailNew CreateFromPayment(IDataItem payment)
		{
			return new PaymentDetailNew(new PaymentDetailModel(payment));
		}

		/// <summary>
		/// An existing line of the payment.
		/// </summary>
		public static PaymentDetailNew CreateFromPaymentLineAndPayment(DataRowView paymentLine, IDataItem payment)
		{
			return new PaymentDetailNew(new PaymentDetailModel(paymentLine, payment));
		}

		#region Results

		public object PaymentLineId
		{
			get { return model.PaymentLineId; }
		}

		public int InvoiceId
		{
			get { return model.InvoiceId; }
		}

		public decimal PaymentValueInPaymentCurrency
		{
			get { return model.PaymentValueInPaymentCurrency; }
		}

		public decimal PaymentVATInPaymentCurrency
		{
			get { return model.PaymentVATInPaymentCurrency; }
		}

		public decimal ContractToPaymentCurrencyRate
		{
			get { return model.ContractToPaymentCurrencyRate; }
		}

		public decimal PaymentValueInContractCurrency
		{
			get { return model.PaymentValueInContractCurrency; }
		}

		public decimal PaymentVATInContractCurrency
		{
			get { return model.PaymentVATInContractCurrency; }
		}

		public string Description
		{
			get { return model.Description; }
		}

		#endregion

		/// <summary>
		/// The invoice is chosen from the list while the model allows it, else only shown.
		/// </summary>
		protected void SetInvoiceControlsVisibility()
		{
			dropInvoice.Visible = model.CanSelectInvoice;
			textInvoice.Visible = !model.CanSelectInvoice;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			dropInvoice.RowFilter = model.InvoiceRowFilter;
			RebindModel();
			WireEvents();
		}

		/// <summary>
		/// Shows the model's figures.
		/// </summary>
		protected void RebindModel()
		{
			rebinding++;
			try
			{
				RebindModelCore();
			}
			finally
			{
				rebinding--;
			}
		}

		protected virtual void RebindModelCore()
		{
			if (model.HasInvoice)
			{
				dropInvoice.Value = model.InvoiceId;
				textInvoice.Value = model.InvoiceId;
			}
			numericInvoiceSum.Value = model.InvoiceSum;
			numericInvoiceVAT.Value = model.InvoiceVAT;
			labelInvoiceCurrencyCode.Text = model.InvoiceCurrency.Code;
			labelPaymentCurrencyCode.Text = labelPaymentCurrencyCode1.Text = model.PaymentCurrency.Code;
			labelContractCurrencyCode.Text = labelContractCurrencyCode1.Text = model.ContractCurrency.Code;
			numericPaymentValueInPaymentCurrency.Value = model.PaymentValueInPaymentCurrency;
			numericPaymentVATInPaymentCurrency.Value = model.PaymentVATInPaymentCurrency;
			if (model.HasContractToPaymentCurrencyRate)
				numericContractToPaymentCurrencyRate.Value = model.ContractToPaymentCurrencyRate;
			else
				numericContractToPaymentCurrencyRate.IsNull = true;
			numericPaymentValueInContractCurrency.Value = model.PaymentValueInContractCurrency;
			numericPaymentVATInContractCurrency.Value = model.PaymentVATInContractCurrency;
			numericContractToPaymentCurrencyRate.ReadOnly = !model.CanChangeContractToPaymentCurrencyRate;
			buttonContractToPaymentCurrencyRate.Enabled = model.CanChangeContractToPaymentCurrencyRate;
			if (textDescription.Text != (model.Description ?? string.Empty))
				textDescription.Text = model.Description ?? string.Empty;
			foreach (Control control in Controls)
			{
				if (control != buttonCancel)
					control.Enabled = model.FormIsEnabled || control == buttonOk;
			}
		}

		protected virtual void WireEvents()
		{
			dropInvoice.ValueChanged += new EventHandler(dropInvoice_ValueChanged);
			numericPaymentValueInPaymentCurrency.ValueChanged += new EventHandler(numeric_ValueChanged);
			numericPaymentVATInPaymentCurrency.ValueChanged += new EventHandler(numeric_ValueChanged);
			numericContractToPaymentCurrencyRate.ValueChanged += new EventHandler(numeric_ValueChanged);
			numericPaymentValueInContractCurrency.ValueChanged += new EventHandler(numeric_ValueChanged);
			numericPaymentVATInContractCurrency.ValueChanged += new EventHandler(numeric_ValueChanged);
			textDescription.TextChanged += new EventHandler(textDescription_TextChanged);
		}

		protected virtual void UnwireEvents()
		{
			dropInvoice.ValueChanged -= new EventHandler(dropInvoice_ValueChanged);
			numericPaymentValueInPaymentCurrency.ValueChanged -= new EventHandler(numeric_ValueChanged);
			numericPaymentVATInPaymentCurrency.ValueChanged -= new EventHandler(numeric_ValueChanged);
			numericContractToPaymentCurrencyRate.ValueChanged -= new EventHandler(numeric_ValueChanged);
			numericPaymentValueInContractCurrency.ValueChanged -= new EventHandler(numeric_ValueChanged);
			numericPaymentVATInContractCurrency.ValueChanged -= new EventHandler(numeric_ValueChanged);
			textDescription.TextChanged -= new EventHandler(textDescription_TextChanged);
		}

		private void dropInvoice_ValueChanged(object sender, EventArgs e)
		{
			if (rebinding > 0 || dropInvoice.Value == DBNull.Value)
				return;
			try
			{
				model.BindInvoice(App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(dropInvoice.Value));
				RebindModel();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void numeric_ValueChanged(object sender, EventArgs e)
		{
			NumericEditEx numeric = (NumericEditEx)sender;
			if (rebinding > 0 || numeric.IsNull)
				return;
			try
			{
				ChangedValue changed = numeric == numericPaymentValueInPaymentCurrency ? ChangedValue.PaymentValueInPaymentCurrency
					: numeric == numericPaymentVATInPaymentCurrency ? ChangedValue.PaymentVATInPaymentCurrency
					: numeric == numericPaymentValueInContractCurrency ? ChangedValue.PaymentValueInContractCurrency
					: numeric == numericPaymentVATInContractCurrency ? ChangedValue.PaymentVATInContractCurrency
					: ChangedValue.ContractToPaymentCurrencyRate;
				model.Recalculate(changed, Convert.ToDecimal(numeric.Value));
				RebindModel();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void textDescription_TextChanged(object sender, EventArgs e)
		{
			if (rebinding == 0)
				model.UpdateDescription(textDescription.Text);
		}

		private void buttonContractToPaymentCurrencyRate_Click(object sender, EventArgs e)
		{
			try
			{
				model.LoadCurrencyRate(true);
				if (model.HasContractToPaymentCurrencyRate)
					model.Recalculate(ChangedValue.ContractToPaymentCurrencyRate, model.ContractToPaymentCurrencyRate);
				RebindModel();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			try
			{
				OnOk();
			}
			catch (Exception ex)
			{
				DialogResult = DialogResult.None;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Checks the line before the dialog closes with OK; an invoice and an amount within
		/// what is left of the payment are needed.
		/// </summary>
		protected virtual void OnOk()
		{
			if (!model.HasInvoice)
			{
				App.ShowError(Properties.Resources.WrongOperationInvoiceIsEmpty);
				DialogResult = DialogResult.None;
				return;
			}
			if (!model.HasContractToPaymentCurrencyRate)
			{
				App.ShowError(Properties.Resources.WrongOperationCurrencyRateIsEmpty);
				DialogResult = DialogResult.None;
				return;
			}
			if (!model.CheckTotalValue())
			{
				App.ShowError(Properties.Resources.PaymentTotalWarning);
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Opens the currency's card, showing its rates from the payment's date.
		/// </summary>
		protected void OpenCurrency(Currency currency)
		{
			if (currency == null || string.IsNullOrEmpty(currency.Code))
				return;
			object id = App.ComboDataSources.LookUp("Currency", "ID", string.Format("[Code]='{0}'", currency.Code));
			IDataItem item = App.DocumentManager.Documents[App.DocumentManager.GetClassGuid("Adf.Currency")].GetByID(id);
			SimpleContext context = new SimpleContext();
			context.PresentationDefaults["SelectionStart"] = model.PaymentDate;
			App.WindowManager.Open(item, context);
		}
	}
}
