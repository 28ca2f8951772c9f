/*
 * Shows an advance invoice's totals and amounts already allocated, and lets the user set how much
 * of it goes to one statement, as a gross amount and its VAT in each of two currencies. A
 * constructor loads the invoice first, then the statement's currency codes and rate, then fills
 * the four allocation fields while the handlers are detached. After that, editing an amount
 * rederives the other fields through ValueChanged handlers that detach and reattach themselves
 * around each update. OnLoad may zero the VAT rate and shorten the form. OK sends the four
 * allocation fields, with the statement and invoice IDs, to an append or an edit command.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Booking.Data;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Dialog for allocating part of an advance invoice's payment to a billing statement. Amounts
	/// are kept in two currencies: the statement currency and the project currency (the PC fields).
	/// </summary>
	public class StatementAdvanceInvoice : DialogBase
	{
		private bool _readOnly;
		private IDataItem _statement;
		private IDataItem _invoice;
		/// <summary>
		/// A fraction used in the gross-to-VAT formula amount * rate / (1 + rate). It is read from
		/// GlobalSettings when the form is built, and OnLoad may zero it for this dialog alone.
		/// </summary>
		private decimal _vatRate = GlobalSettings.VATRate;
		/// <summary>
		/// Only the constructor taking a row sets this, and that row's ID column supplies the
		/// invoice to reload.
		/// </summary>
		private DataRowView _row;
		/// <summary>
		/// Multiplier from the statement currency to the project currency. It starts at 1, so with
		/// no rate on either record both sides show the same figures.
		/// </summary>
		private decimal _currerncyRate = 1;

		public StatementAdvanceInvoice()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Opens the dialog for a new allocation and proposes the amount still open.
		/// InitializeInvoice must run before InitializeStatement so that the statement's currency
		/// rate, when present, replaces the invoice's.
		/// </summary>
		public StatementAdvanceInvoice(IDataItem statement, DocumentRecord invoice)
			: this()
		{
			// Only the ID of the passed record is used here; every invoice figure comes from the
			// item that GetByID returns.
			InitializeInvoice(invoice.ID);
			InitializeStatement(statement);
			// The handlers stay detached while the proposal is seeded. Otherwise they would
			// recompute the VAT and project currency fields from the rates and overwrite the
			// values taken from the records.
			UnwireEvents();
			// A DBNull column counts as 0, so a statement with no total or payments leaves nothing
			// open. A non-null value must be a boxed decimal for the cast to succeed.
			decimal totalWithVAT = (((IValueMap)statement)["TotalWithVAT"] != DBNull.Value) ? (decimal)((IValueMap)statement)["TotalWithVAT"] : 0;
			decimal vat = (((IValueMap)statement)["VAT"] != DBNull.Value) ? (decimal)((IValueMap)statement)["VAT"] : 0;
			decimal paid = (((IValueMap)statement)["PaymentValue"] != DBNull.Value) ? (decimal)((IValueMap)statement)["PaymentValue"] : 0;
			decimal paidVAT = (((IValueMap)statement)["PaymentVAT"] != DBNull.Value) ? (decimal)((IValueMap)statement)["PaymentVAT"] : 0; ;
			
			// These fields were filled by InitializeInvoice, so bal is the invoice total minus
			// what statements have already taken from it.
			decimal bal = (decimal)numericInvoice.Value - (decimal)numericPaid.Value;
			decimal balVAT = (decimal)numericInvoiceVAT.Value - (decimal)numericPaidVAT.Value;

			// Proposes the smaller of what the statement still lacks and what the invoice still
			// has open. Example: statement total 1000 with 400 paid leaves 600; invoice 1000 with
			// 700 allocated leaves 300, so 300 and the invoice's open VAT are proposed.
			if ((totalWithVAT - paid) >= bal)
			{
				// On a tie this branch is taken, so the VAT proposed is the invoice's open VAT
				// rather than the statement's.
				numericStatement.Value = bal;
				numericStatementVAT.Value = balVAT;
			}
			else
			{
				// The VAT is the statement's VAT minus its paid VAT, which keeps the proposed pair
				// in step with the statement's own split.
				numericStatement.Value = totalWithVAT - paid;
				numericStatementVAT.Value = vat - paidVAT;
			}

			// The project currency proposal is worked out from the PC columns in the same way, not
			// converted from the amounts above. The two sides therefore match the stored figures
			// rather than the current rate.
			totalWithVAT = (((IValueMap)statement)["TotalWithVATPC"] != DBNull.Value) ? (decimal)((IValueMap)statement)["TotalWithVATPC"] : 0;
			vat = (((IValueMap)statement)["VATPC"] != DBNull.Value) ? (decimal)((IValueMap)statement)["VATPC"] : 0;
			paid = (((IValueMap)statement)["PaymentValuePC"] != DBNull.Value) ? (decimal)((IValueMap)statement)["PaymentValuePC"] : 0;
			paidVAT = (((IValueMap)statement)["PaymentVATPC"] != DBNull.Value) ? (decimal)((IValueMap)statement)["PaymentVATPC"] : 0; ;

			bal = (decimal)numericInvoicePC.Value - (decimal)numericPaidPC.Value;
			balVAT = (decimal)numericInvoiceVATPC.Value - (decimal)numericPaidVATPC.Value;

			// This choice is made apart from the one above. If the stored PC figures are not in
			// rate proportion, one side can take the invoice branch while the other takes the
			// statement branch.
			if ((totalWithVAT - paid) >= bal)
			{
				numericStatementPC.Value = bal;
				numericStatementVATPC.Value = balVAT;
			}
			else
			{
				numericStatementPC.Value = totalWithVAT - paid;
				numericStatementVATPC.Value = vat - paidVAT;
			}
			// From here on, user edits trigger the recalculation handlers.
			WireEvents();
		}

		/// <summary>
		/// Opens the dialog to change an existing allocation held in item; _row being set later
		/// makes OK edit rather than append.
		/// </summary>
		public StatementAdvanceInvoice(IDataItem statement, DataRowView item)
			: this()
		{
			_row = item;
			// item["ID"] holds the invoice ID, and the invoice is reloaded through it exactly as
			// for a new allocation.
			InitializeInvoice(item["ID"]);
			InitializeStatement(statement);
			UnwireEvents();

			// The stored allocation replaces the proposal that the other constructor computes;
			// DBNull shows as 0.
			numericStatement.Value = item["StatementPaymentValue"] != DBNull.Value ? item["StatementPaymentValue"] : 0m;
			numericStatementVAT.Value = item["StatementPaymentVAT"] != DBNull.Value ? item["StatementPaymentVAT"] : 0m;

			numericStatementPC.Value = item["StatementPaymentValuePC"] != DBNull.Value ? item["StatementPaymentValuePC"] : 0m;
			numericStatementVATPC.Value = item["StatementPaymentVATPC"] != DBNull.Value ? item["StatementPaymentVATPC"] : 0m;

			// The invoice's paid totals already include this allocation. Subtracting it leaves
			// only the other allocations shown as paid. Example: paid 500 including this 200 shows
			// 300.
			numericPaid.Value = (decimal)numericPaid.Value - (decimal)numericStatement.Value;
			numericPaidVAT.Value = (decimal)numericPaidVAT.Value - (decimal)numericStatementVAT.Value;

			numericPaidPC.Value = (decimal)numericPaidPC.Value - (decimal)numericStatementPC.Value;
			numericPaidVATPC.Value = (decimal)numericPaidVATPC.Value - (decimal)numericStatementVATPC.Value;
			WireEvents();
		}

		protected override void OnLoad(EventArgs e)
		{
			// This reads _statement, so it relies on one of the two data constructors having run;
			// the parameterless constructor leaves _statement unset.
			base.OnLoad(e);
			// With no VAT on either the invoice or the allocation, the rate becomes zero so that
			// editing the amount never derives VAT.
			if ((decimal)numericStatementVAT.Value == 0 && (decimal)numericInvoiceVAT.Value == 0)
				_vatRate = 0;
			// In a single-currency case the form is cut off at labelInvisible, dropping the area
			// that held the hidden project currency rows. Height - ClientSize.Height is the border
			// and caption height.
			if (((IValueMap)_statement)["CurrencyCode"].ToString() == ((IValueMap)_statement)["ProjectCurrencyCode"].ToString())
			{
				// Example: labelInvisible.Bottom 200 and Height 250 with ClientSize.Height 220
				// gives 230, the form height that ends at the label.
				int adjustedLabeInvisibleBottom = labelInvisible.Bottom + (Height - ClientSize.Height);
				Size = new System.Drawing.Size(Width, adjustedLabeInvisibleBottom);
			}
		}

		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI(e);
		}

		/// <summary>
		/// Locks only the statement currency amount and VAT fields and disables OK; the project
		/// currency fields stay editable.
		/// </summary>
		public bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				_readOnly = value;
				// The ValueChanged handlers stay wired, so an edit to numericStatementPC still
				// rewrites these two locked fields.
				numericStatement.ReadOnly = _readOnly;
				numericStatementVAT.ReadOnly = _readOnly;
				buttonOK.Enabled = !_readOnly;
			}
		}

		/// <summary>
		/// The handlers later read the Visible flags of numericStatementPC and
		/// numericStatementVATPC as their test for a single currency, so the hiding below also
		/// switches their behaviour.
		/// </summary>
		private void InitializeStatement(IDataItem statement)
		{
			_statement = statement;
			labelCurrencyCode.Text = ((IValueMap)_statement)["CurrencyCode"].ToString();
			labelCurrencyCode1.Text = labelCurrencyCode2.Text = labelCurrencyCode.Text;

			// This is an ordinal string comparison of the two codes; OnLoad repeats the same test
			// to decide the form height.
			if (((IValueMap)_statement)["CurrencyCode"].ToString() == ((IValueMap)_statement)["ProjectCurrencyCode"].ToString())
			{
				l1.Visible = l2.Visible = l3.Visible = l4.Visible = l5.Visible = l6.Visible = false;
				labelCurrencyProject.Visible = labelCurrencyProject1.Visible = labelCurrencyProject2.Visible = false;
				numericInvoicePC.Visible = numericInvoiceVATPC.Visible = false;
				numericPaidPC.Visible = numericPaidVATPC.Visible = false;
				numericStatementPC.Visible = numericStatementVATPC.Visible = false;
			}
			else
			{
				labelCurrencyProject.Text = labelCurrencyProject1.Text = labelCurrencyProject2.Text = ((IValueMap)_statement)["ProjectCurrencyCode"].ToString();
			}
			
			// A missing statement rate keeps the rate loaded from the invoice, or 1.
			if (((IValueMap)_statement)["CurrencyRate"] != DBNull.Value)
			    _currerncyRate = (decimal)((IValueMap)_statement)["CurrencyRate"];
			// When the statement is in the national currency the rate is inverted, so multiplying
			// converts toward the project currency. Example: 4 becomes 0.25.
			if (((IValueMap)_statement)["CurrencyCode"].ToString() == GlobalSettings.NationalCurrency)
				_currerncyRate = 1 / _currerncyRate;
		}

		/// <summary>
		/// Loads the invoice and fills the totals and the amounts already allocated. Missing values
		/// show as 0.
		/// </summary>
		private void InitializeInvoice(object id)
		{
			// The document class matches the one textDocument is bound to, so the displayed
			// reference and the loaded record agree.
			_invoice = App.DocumentManager.Documents["Pjm5.Invoice"].GetByID(id);
			// This control's value is later sent as @AdvanceInvoiceID, so it must stay the invoice
			// ID.
			textDocument.Value = ((IValueMap)_invoice)["ID"];

			numericInvoice.Value = ((IValueMap)_invoice)["TotalWithVAT"] != DBNull.Value ? ((IValueMap)_invoice)["TotalWithVAT"] : 0m;
			numericInvoiceVAT.Value = ((IValueMap)_invoice)["VAT"] != DBNull.Value ? ((IValueMap)_invoice)["VAT"] : 0m;
			
			numericInvoicePC.Value = ((IValueMap)_invoice)["TotalWithVATPC"] != DBNull.Value ? ((IValueMap)_invoice)["TotalWithVATPC"] : 0m;
			numericInvoiceVATPC.Value = ((IValueMap)_invoice)["VATPC"] != DBNull.Value ? ((IValueMap)_invoice)["VATPC"] : 0m;

			// These totals are what statements have already taken from the invoice; in edit mode
			// they include the allocation being edited.
			numericPaid.Value = ((IValueMap)_invoice)["StatementPaymentValue"] != DBNull.Value ? ((IValueMap)_invoice)["StatementPaymentValue"] : 0m;
			numericPaidVAT.Value = ((IValueMap)_invoice)["StatementPaymentVAT"] != DBNull.Value ? ((IValueMap)_invoice)["StatementPaymentVAT"] : 0m;

			numericPaidPC.Value = ((IValueMap)_invoice)["StatementPaymentValuePC"] != DBNull.Value ? ((IValueMap)_invoice)["StatementPaymentValuePC"] : 0m;
			numericPaidVATPC.Value = ((IValueMap)_invoice)["StatementPaymentVATPC"] != DBNull.Value ? ((IValueMap)_invoice)["StatementPaymentVATPC"] : 0m;


            // Any rate set here is only an interim value; InitializeStatement runs next and may
            // replace it.
            if (((IValueMap)_invoice)["CurrencyRate"] != DBNull.Value)
                _currerncyRate = (decimal)((IValueMap)_invoice)["CurrencyRate"];
		}

		/// <summary>
		/// A dialog opened without a row appends a new allocation; one opened with a row edits it.
		/// </summary>
		protected override void OnOK()
		{
			if (_row == null)
				AppendAdvanceInvoice();
			else
				EditAdvanceInvoice();
		}

		/// <summary>
		/// Saves the four allocation amounts against the statement and invoice IDs on a connection
		/// opened only for this call.
		/// </summary>
		private void AppendAdvanceInvoice()
		{
			// The parameters take the control values as they stand, and the connection is closed
			// and disposed even if ExecuteNonQuery throws.
			using (AdfCommand command = App.DataManager.GetCommand("pjm5StatementAdvanceAppend"))
			{
				// @ID is the statement's ID; the invoice travels separately as @AdvanceInvoiceID.
				command.Parameters["@ID"].Value = ((IValueMap)_statement)["ID"];
				command.Parameters["@AdvanceInvoiceID"].Value = textDocument.Value;
				command.Parameters["@StatementPaymentValue"].Value = numericStatement.Value;
				command.Parameters["@StatementPaymentVAT"].Value = numericStatementVAT.Value;
				command.Parameters["@StatementPaymentValuePC"].Value = numericStatementPC.Value;
				command.Parameters["@StatementPaymentVATPC"].Value = numericStatementVATPC.Value;

				using (AdfConnection connection = App.Session.CreateConnection())
				{
					connection.Open();
					command.Connection = connection;
					command.ExecuteNonQuery();
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Same parameters as the append, sent to the edit command.
		/// </summary>
		private void EditAdvanceInvoice()
		{
			using (AdfCommand command = App.DataManager.GetCommand("pjm5StatementAdvanceEdit"))
			{
				command.Parameters["@ID"].Value = ((IValueMap)_statement)["ID"];
				command.Parameters["@AdvanceInvoiceID"].Value = textDocument.Value;
				command.Parameters["@StatementPaymentValue"].Value = numericStatement.Value;
				command.Parameters["@StatementPaymentVAT"].Value = numericStatementVAT.Value;
				command.Parameters["@StatementPaymentValuePC"].Value = numericStatementPC.Value;
				command.Parameters["@StatementPaymentVATPC"].Value = numericStatementVATPC.Value;

				using (AdfConnection connection = App.Session.CreateConnection())
				{
					connection.Open();
					command.Connection = connection;
					command.ExecuteNonQuery();
					connection.Close();
				}
			}
		}

		#region - Events -
		/// <summary>
		/// Detaching before a handler sets other fields stops the handlers from triggering each
		/// other in a loop. Every detach is paired with WireEvents.
		/// </summary>
		private void UnwireEvents()
		{
			// Removing a delegate that is not attached does nothing. So the first call works even
			// though the designer wires only the ValueChanged handlers and never the TextChanged
			// check.
			numericStatement.ValueChanged -= new EventHandler(numericStatement_ValueChanged);
			numericStatementVAT.ValueChanged -= new EventHandler(numericStatementVAT_ValueChanged);
			numericStatementPC.ValueChanged -= new EventHandler(numericStatementPC_ValueChanged);

			numericStatement.TextChanged -= new EventHandler(fieldsMustContainDigits);
			numericStatementVAT.TextChanged -= new EventHandler(fieldsMustContainDigits);
			numericStatementPC.TextChanged -= new EventHandler(fieldsMustContainDigits);
		}

		private void WireEvents()
		{
			// Each call adds one subscription, so calling this twice without UnwireEvents in
			// between makes every handler fire twice.
			numericStatement.ValueChanged += new EventHandler(numericStatement_ValueChanged);
			numericStatementVAT.ValueChanged += new EventHandler(numericStatementVAT_ValueChanged);
			numericStatementPC.ValueChanged += new EventHandler(numericStatementPC_ValueChanged);

			numericStatement.TextChanged += new EventHandler(fieldsMustContainDigits);
			numericStatementVAT.TextChanged += new EventHandler(fieldsMustContainDigits);
			numericStatementPC.TextChanged += new EventHandler(fieldsMustContainDigits);
		}

		/// <summary>
		/// Editing the statement amount rederives its VAT, the project currency amount and that
		/// amount's VAT.
		/// </summary>
		private void numericStatement_ValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();
			if (numericStatement.Value != DBNull.Value)
			{
				// VAT is taken out of a gross amount. Example: 121 at a rate of 0.21 gives 21.
				numericStatementVAT.Value = (decimal)numericStatement.Value * _vatRate / (1 + _vatRate);
				// Example: 100 at a rate of 0.25 gives 25 in the project currency.
				numericStatementPC.Value = (decimal)numericStatement.Value * _currerncyRate;
				// The project currency VAT is taken from the converted gross amount rather than by
				// converting the VAT, so both use the same formula and rounding.
				numericStatementVATPC.Value = ((decimal)numericStatementPC.Value) * _vatRate / (1 + _vatRate);
			}
			else if (!numericStatementPC.Visible)//project.currency = statement.currency
			{
				numericStatementPC.Value = numericStatement.Value;
				numericStatementVATPC.Value = numericStatementVAT.Value;
			}
			WireEvents();
		}

		/// <summary>
		/// The reverse of numericStatement_ValueChanged: the project currency amount drives the
		/// statement side by dividing by the rate.
		/// </summary>
		private void numericStatementPC_ValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();
			if (numericStatement.Value != DBNull.Value)
			{
			    numericStatementVATPC.Value = (decimal) numericStatementPC.Value*_vatRate/(1 + _vatRate);
                // Example: 25 at a rate of 0.25 gives back 100. The statement VAT is then
                // rederived from that result.
                numericStatement.Value = (decimal)numericStatementPC.Value / _currerncyRate;
			    numericStatementVAT.Value = ((decimal) numericStatement.Value)*_vatRate/(1 + _vatRate);
				
			}
		    WireEvents();
		}

		/// <summary>
		/// Manual VAT edits are mirrored to the project currency VAT only when both currencies are
		/// the same.
		/// </summary>
		private void numericStatementVAT_ValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();
			// With two currencies a VAT edit leaves every other field unchanged, so the VAT no
			// longer follows the rate formula until an amount is edited again.
			if (!numericStatementVATPC.Visible)//project.currency = statement.currency
			{
				numericStatementVATPC.Value = numericStatementVAT.Value;
			}
			WireEvents();
		}

		/// <summary>
		/// Text with no digit at all, such as empty or a lone minus sign, is replaced with "0" so
		/// the field never holds an unreadable value.
		/// </summary>
		private void fieldsMustContainDigits(object sender, EventArgs e)
		{
			if (sender is Garrotro.Adf.UI.NumericEditEx)
			{
				Garrotro.Adf.UI.NumericEditEx nt = sender as Garrotro.Adf.UI.NumericEditEx;
				// Setting Text raises TextChanged again, but "0" contains a digit, so the nested
				// call makes no change.
				if (!nt.Text.Any(c => Char.IsDigit(c)))
					nt.Text = "0";
			}
		}
		#endregion

		#region - Component Designer generated code -
		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components is created in InitializeComponent and holds gridLayoutManager1, so
				// disposing it releases the layout manager.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatementAdvanceInvoice));
            this.numericInvoiceVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.numericInvoice = new Garrotro.Adf.UI.NumericEditEx();
            this.separatorFirst = new Garrotro.Adf.UI.Separator();
            this.labelDocumentVAT = new System.Windows.Forms.Label();
            this.labelCurrencyCode = new System.Windows.Forms.Label();
            this.labelDocumentSum = new System.Windows.Forms.Label();
            this.textDocument = new Garrotro.Adf.UI.DocumentReference();
            this.labelDocument = new System.Windows.Forms.Label();
            this.numericPaidVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.numericPaid = new Garrotro.Adf.UI.NumericEditEx();
            this.label1 = new System.Windows.Forms.Label();
            this.labelCurrencyCode1 = new System.Windows.Forms.Label();
            this.numericStatementVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.numericStatement = new Garrotro.Adf.UI.NumericEditEx();
            this.label4 = new System.Windows.Forms.Label();
            this.labelCurrencyCode2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.numericStatementVATPC = new Garrotro.Adf.UI.NumericEditEx();
            this.numericStatementPC = new Garrotro.Adf.UI.NumericEditEx();
            this.l6 = new System.Windows.Forms.Label();
            this.labelCurrencyProject2 = new System.Windows.Forms.Label();
            this.l5 = new System.Windows.Forms.Label();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.l3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.numericPaidVATPC = new Garrotro.Adf.UI.NumericEditEx();
            this.numericPaidPC = new Garrotro.Adf.UI.NumericEditEx();
            this.l4 = new System.Windows.Forms.Label();
            this.labelCurrencyProject1 = new System.Windows.Forms.Label();
            this.numericInvoicePC = new Garrotro.Adf.UI.NumericEditEx();
            this.l1 = new System.Windows.Forms.Label();
            this.labelCurrencyProject = new System.Windows.Forms.Label();
            this.l2 = new System.Windows.Forms.Label();
            this.numericInvoiceVATPC = new Garrotro.Adf.UI.NumericEditEx();
            this.labelInvisible = new System.Windows.Forms.Label();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonOK, System.Drawing.ContentAlignment.BottomRight);
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.gridLayoutManager1.SetRowKey(this.buttonOK, "rowDefinition9");
            // 
            // buttonCancel
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonCancel, System.Drawing.ContentAlignment.BottomRight);
            this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition6");
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.gridLayoutManager1.SetRowKey(this.buttonCancel, "rowDefinition9");
            // 
            // numericInvoiceVAT
            // 
            this.gridLayoutManager1.SetAlignment(this.numericInvoiceVAT, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericInvoiceVAT, "columnDefinition6");
            this.numericInvoiceVAT.FormatString = "#,##0.00";
            this.numericInvoiceVAT.IsNull = false;
            resources.ApplyResources(this.numericInvoiceVAT, "numericInvoiceVAT");
            this.numericInvoiceVAT.Name = "numericInvoiceVAT";
            this.numericInvoiceVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoiceVAT.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericInvoiceVAT, "rowDefinition2");
            // 
            // numericInvoice
            // 
            this.gridLayoutManager1.SetAlignment(this.numericInvoice, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericInvoice, "columnDefinition2");
            this.numericInvoice.FormatString = "#,##0.00";
            this.numericInvoice.IsNull = false;
            resources.ApplyResources(this.numericInvoice, "numericInvoice");
            this.numericInvoice.Name = "numericInvoice";
            this.numericInvoice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoice.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericInvoice, "rowDefinition2");
            // 
            // separatorFirst
            // 
            this.gridLayoutManager1.SetAlignment(this.separatorFirst, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separatorFirst, "separatorFirst");
            this.gridLayoutManager1.SetColumnKey(this.separatorFirst, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorFirst, 4);
            this.separatorFirst.Name = "separatorFirst";
            this.gridLayoutManager1.SetRowKey(this.separatorFirst, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.separatorFirst, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelDocumentVAT
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDocumentVAT, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDocumentVAT, "labelDocumentVAT");
            this.labelDocumentVAT.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelDocumentVAT, "columnDefinition3");
            this.labelDocumentVAT.Name = "labelDocumentVAT";
            this.gridLayoutManager1.SetRowKey(this.labelDocumentVAT, "rowDefinition2");
            // 
            // labelCurrencyCode
            // 
            resources.ApplyResources(this.labelCurrencyCode, "labelCurrencyCode");
            this.labelCurrencyCode.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrencyCode.Name = "labelCurrencyCode";
            this.gridLayoutManager1.SetRowKey(this.labelCurrencyCode, "rowDefinition2");
            // 
            // labelDocumentSum
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDocumentSum, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDocumentSum, "labelDocumentSum");
            this.labelDocumentSum.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelDocumentSum, "columnDefinition1");
            this.labelDocumentSum.Name = "labelDocumentSum";
            this.gridLayoutManager1.SetRowKey(this.labelDocumentSum, "rowDefinition2");
            // 
            // textDocument
            // 
            this.gridLayoutManager1.SetAlignment(this.textDocument, System.Drawing.ContentAlignment.MiddleLeft);
            this.textDocument.AutoCompleteList = "Invoice";
            this.textDocument.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLayoutManager1.SetColumnKey(this.textDocument, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textDocument, 3);
            this.textDocument.DocumentClass = "Pjm5.Invoice";
            resources.ApplyResources(this.textDocument, "textDocument");
            this.textDocument.Name = "textDocument";
            this.textDocument.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.textDocument, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.textDocument, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelDocument
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDocument, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDocument, "labelDocument");
            this.labelDocument.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelDocument, "columnDefinition1");
            this.labelDocument.Name = "labelDocument";
            this.gridLayoutManager1.SetRowKey(this.labelDocument, "rowDefinition1");
            // 
            // numericPaidVAT
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPaidVAT, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericPaidVAT, "columnDefinition6");
            this.numericPaidVAT.FormatString = "#,##0.00";
            this.numericPaidVAT.IsNull = false;
            resources.ApplyResources(this.numericPaidVAT, "numericPaidVAT");
            this.numericPaidVAT.Name = "numericPaidVAT";
            this.numericPaidVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericPaidVAT.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericPaidVAT, "rowDefinition4");
            // 
            // numericPaid
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPaid, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericPaid, "columnDefinition2");
            this.numericPaid.FormatString = "#,##0.00";
            this.numericPaid.IsNull = false;
            resources.ApplyResources(this.numericPaid, "numericPaid");
            this.numericPaid.Name = "numericPaid";
            this.numericPaid.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericPaid.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericPaid, "rowDefinition4");
            // 
            // label1
            // 
            this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition3");
            this.label1.Name = "label1";
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition4");
            // 
            // labelCurrencyCode1
            // 
            resources.ApplyResources(this.labelCurrencyCode1, "labelCurrencyCode1");
            this.labelCurrencyCode1.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrencyCode1.Name = "labelCurrencyCode1";
            this.gridLayoutManager1.SetRowKey(this.labelCurrencyCode1, "rowDefinition4");
            // 
            // numericStatementVAT
            // 
            this.gridLayoutManager1.SetAlignment(this.numericStatementVAT, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericStatementVAT, "columnDefinition6");
            this.numericStatementVAT.FormatString = "#,##0.00";
            this.numericStatementVAT.IsNull = false;
            resources.ApplyResources(this.numericStatementVAT, "numericStatementVAT");
            this.numericStatementVAT.Name = "numericStatementVAT";
            this.gridLayoutManager1.SetRowKey(this.numericStatementVAT, "rowDefinition7");
            this.numericStatementVAT.ValueChanged += new System.EventHandler(this.numericStatementVAT_ValueChanged);
            // 
            // numericStatement
            // 
            this.gridLayoutManager1.SetAlignment(this.numericStatement, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericStatement, "columnDefinition2");
            this.numericStatement.FormatString = "#,##0.00";
            this.numericStatement.IsNull = false;
            resources.ApplyResources(this.numericStatement, "numericStatement");
            this.numericStatement.Name = "numericStatement";
            this.gridLayoutManager1.SetRowKey(this.numericStatement, "rowDefinition7");
            this.numericStatement.ValueChanged += new System.EventHandler(this.numericStatement_ValueChanged);
            // 
            // label4
            // 
            this.gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition3");
            this.label4.Name = "label4";
            this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition7");
            // 
            // labelCurrencyCode2
            // 
            resources.ApplyResources(this.labelCurrencyCode2, "labelCurrencyCode2");
            this.labelCurrencyCode2.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrencyCode2.Name = "labelCurrencyCode2";
            this.gridLayoutManager1.SetRowKey(this.labelCurrencyCode2, "rowDefinition7");
            // 
            // label6
            // 
            this.gridLayoutManager1.SetAlignment(this.label6, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label6, "columnDefinition1");
            this.label6.Name = "label6";
            this.gridLayoutManager1.SetRowKey(this.label6, "rowDefinition7");
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition6});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.Margin = new Garrotro.Adf.UI.Thickness(4);
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition10,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition11});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(120D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(148D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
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
            // rowDefinition11
            // 
            this.rowDefinition11.Height = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // numericStatementVATPC
            // 
            this.gridLayoutManager1.SetAlignment(this.numericStatementVATPC, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericStatementVATPC, "columnDefinition6");
            this.numericStatementVATPC.FormatString = "#,##0.00";
            this.numericStatementVATPC.IsNull = false;
            resources.ApplyResources(this.numericStatementVATPC, "numericStatementVATPC");
            this.numericStatementVATPC.Name = "numericStatementVATPC";
            this.gridLayoutManager1.SetRowKey(this.numericStatementVATPC, "rowDefinition8");
            // 
            // numericStatementPC
            // 
            this.gridLayoutManager1.SetAlignment(this.numericStatementPC, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericStatementPC, "columnDefinition2");
            this.numericStatementPC.FormatString = "#,##0.00";
            this.numericStatementPC.IsNull = false;
            resources.ApplyResources(this.numericStatementPC, "numericStatementPC");
            this.numericStatementPC.Name = "numericStatementPC";
            this.gridLayoutManager1.SetRowKey(this.numericStatementPC, "rowDefinition8");
            this.numericStatementPC.ValueChanged += new System.EventHandler(this.numericStatementPC_ValueChanged);
            // 
            // l6
            // 
            this.gridLayoutManager1.SetAlignment(this.l6, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.l6, "l6");
            this.l6.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.l6, "columnDefinition3");
            this.l6.Name = "l6";
            this.gridLayoutManager1.SetRowKey(this.l6, "rowDefinition8");
            // 
            // labelCurrencyProject2
            // 
            resources.ApplyResources(this.labelCurrencyProject2, "labelCurrencyProject2");
            this.labelCurrencyProject2.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrencyProject2.Name = "labelCurrencyProject2";
            this.gridLayoutManager1.SetRowKey(this.labelCurrencyProject2, "rowDefinition8");
            // 
            // l5
            // 
            this.gridLayoutManager1.SetAlignment(this.l5, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.l5, "l5");
            this.l5.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.l5, "columnDefinition1");
            this.l5.Name = "l5";
            this.gridLayoutManager1.SetRowKey(this.l5, "rowDefinition8");
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separator1, "separator1");
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 4);
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // l3
            // 
            this.gridLayoutManager1.SetAlignment(this.l3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.l3, "l3");
            this.l3.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.l3, "columnDefinition1");
            this.l3.Name = "l3";
            this.gridLayoutManager1.SetRowKey(this.l3, "rowDefinition5");
            // 
            // label8
            // 
            this.gridLayoutManager1.SetAlignment(this.label8, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.label8, "columnDefinition1");
            this.label8.Name = "label8";
            this.gridLayoutManager1.SetRowKey(this.label8, "rowDefinition4");
            // 
            // numericPaidVATPC
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPaidVATPC, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericPaidVATPC, "columnDefinition6");
            this.numericPaidVATPC.FormatString = "#,##0.00";
            this.numericPaidVATPC.IsNull = false;
            resources.ApplyResources(this.numericPaidVATPC, "numericPaidVATPC");
            this.numericPaidVATPC.Name = "numericPaidVATPC";
            this.numericPaidVATPC.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericPaidVATPC.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericPaidVATPC, "rowDefinition5");
            // 
            // numericPaidPC
            // 
            this.gridLayoutManager1.SetAlignment(this.numericPaidPC, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericPaidPC, "columnDefinition2");
            this.numericPaidPC.FormatString = "#,##0.00";
            this.numericPaidPC.IsNull = false;
            resources.ApplyResources(this.numericPaidPC, "numericPaidPC");
            this.numericPaidPC.Name = "numericPaidPC";
            this.numericPaidPC.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericPaidPC.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericPaidPC, "rowDefinition5");
            // 
            // l4
            // 
            this.gridLayoutManager1.SetAlignment(this.l4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.l4, "l4");
            this.l4.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.l4, "columnDefinition3");
            this.l4.Name = "l4";
            this.gridLayoutManager1.SetRowKey(this.l4, "rowDefinition5");
            // 
            // labelCurrencyProject1
            // 
            resources.ApplyResources(this.labelCurrencyProject1, "labelCurrencyProject1");
            this.labelCurrencyProject1.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrencyProject1.Name = "labelCurrencyProject1";
            this.gridLayoutManager1.SetRowKey(this.labelCurrencyProject1, "rowDefinition5");
            // 
            // numericInvoicePC
            // 
            this.gridLayoutManager1.SetAlignment(this.numericInvoicePC, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericInvoicePC, "columnDefinition2");
            this.numericInvoicePC.FormatString = "#,##0.00";
            this.numericInvoicePC.IsNull = false;
            resources.ApplyResources(this.numericInvoicePC, "numericInvoicePC");
            this.numericInvoicePC.Name = "numericInvoicePC";
            this.numericInvoicePC.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoicePC.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericInvoicePC, "rowDefinition10");
            // 
            // l1
            // 
            this.gridLayoutManager1.SetAlignment(this.l1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.l1, "l1");
            this.l1.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.l1, "columnDefinition1");
            this.l1.Name = "l1";
            this.gridLayoutManager1.SetRowKey(this.l1, "rowDefinition10");
            // 
            // labelCurrencyProject
            // 
            resources.ApplyResources(this.labelCurrencyProject, "labelCurrencyProject");
            this.labelCurrencyProject.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrencyProject.Name = "labelCurrencyProject";
            this.gridLayoutManager1.SetRowKey(this.labelCurrencyProject, "rowDefinition10");
            // 
            // l2
            // 
            this.gridLayoutManager1.SetAlignment(this.l2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.l2, "l2");
            this.l2.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.l2, "columnDefinition3");
            this.l2.Name = "l2";
            this.gridLayoutManager1.SetRowKey(this.l2, "rowDefinition10");
            // 
            // numericInvoiceVATPC
            // 
            this.gridLayoutManager1.SetAlignment(this.numericInvoiceVATPC, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericInvoiceVATPC, "columnDefinition6");
            this.numericInvoiceVATPC.FormatString = "#,##0.00";
            this.numericInvoiceVATPC.IsNull = false;
            resources.ApplyResources(this.numericInvoiceVATPC, "numericInvoiceVATPC");
            this.numericInvoiceVATPC.Name = "numericInvoiceVATPC";
            this.numericInvoiceVATPC.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoiceVATPC.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.numericInvoiceVATPC, "rowDefinition10");
            // 
            // labelInvisible
            // 
            this.gridLayoutManager1.SetAlignment(this.labelInvisible, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelInvisible, "labelInvisible");
            this.labelInvisible.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.labelInvisible, "columnDefinition1");
            this.labelInvisible.Name = "labelInvisible";
            this.gridLayoutManager1.SetRowKey(this.labelInvisible, "rowDefinition9");
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(84D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // StatementAdvanceInvoice
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelInvisible);
            this.Controls.Add(this.numericInvoiceVATPC);
            this.Controls.Add(this.l2);
            this.Controls.Add(this.labelCurrencyProject);
            this.Controls.Add(this.l1);
            this.Controls.Add(this.numericInvoicePC);
            this.Controls.Add(this.numericPaidVATPC);
            this.Controls.Add(this.numericPaidPC);
            this.Controls.Add(this.l4);
            this.Controls.Add(this.labelCurrencyProject1);
            this.Controls.Add(this.l3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.numericStatementVATPC);
            this.Controls.Add(this.numericStatementPC);
            this.Controls.Add(this.l6);
            this.Controls.Add(this.labelCurrencyProject2);
            this.Controls.Add(this.l5);
            this.Controls.Add(this.numericStatementVAT);
            this.Controls.Add(this.numericStatement);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelCurrencyCode2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numericPaidVAT);
            this.Controls.Add(this.numericPaid);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelCurrencyCode1);
            this.Controls.Add(this.numericInvoiceVAT);
            this.Controls.Add(this.numericInvoice);
            this.Controls.Add(this.separatorFirst);
            this.Controls.Add(this.labelDocumentVAT);
            this.Controls.Add(this.labelCurrencyCode);
            this.Controls.Add(this.labelDocumentSum);
            this.Controls.Add(this.textDocument);
            this.Controls.Add(this.labelDocument);
            this.Name = "StatementAdvanceInvoice";
            this.Controls.SetChildIndex(this.labelDocument, 0);
            this.Controls.SetChildIndex(this.textDocument, 0);
            this.Controls.SetChildIndex(this.labelDocumentSum, 0);
            this.Controls.SetChildIndex(this.labelCurrencyCode, 0);
            this.Controls.SetChildIndex(this.labelDocumentVAT, 0);
            this.Controls.SetChildIndex(this.separatorFirst, 0);
            this.Controls.SetChildIndex(this.numericInvoice, 0);
            this.Controls.SetChildIndex(this.numericInvoiceVAT, 0);
            this.Controls.SetChildIndex(this.labelCurrencyCode1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.numericPaid, 0);
            this.Controls.SetChildIndex(this.numericPaidVAT, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.labelCurrencyCode2, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.numericStatement, 0);
            this.Controls.SetChildIndex(this.numericStatementVAT, 0);
            this.Controls.SetChildIndex(this.l5, 0);
            this.Controls.SetChildIndex(this.labelCurrencyProject2, 0);
            this.Controls.SetChildIndex(this.l6, 0);
            this.Controls.SetChildIndex(this.numericStatementPC, 0);
            this.Controls.SetChildIndex(this.numericStatementVATPC, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.l3, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.labelCurrencyProject1, 0);
            this.Controls.SetChildIndex(this.l4, 0);
            this.Controls.SetChildIndex(this.numericPaidPC, 0);
            this.Controls.SetChildIndex(this.numericPaidVATPC, 0);
            this.Controls.SetChildIndex(this.numericInvoicePC, 0);
            this.Controls.SetChildIndex(this.l1, 0);
            this.Controls.SetChildIndex(this.labelCurrencyProject, 0);
            this.Controls.SetChildIndex(this.l2, 0);
            this.Controls.SetChildIndex(this.numericInvoiceVATPC, 0);
            this.Controls.SetChildIndex(this.labelInvisible, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
		#endregion

		private System.ComponentModel.IContainer components;
		protected NumericEditEx numericInvoiceVAT;
		protected NumericEditEx numericInvoice;
		protected Separator separatorFirst;
		protected Label labelDocumentVAT;
		protected Label labelCurrencyCode;
		protected Label labelDocumentSum;
		protected DocumentReference textDocument;
		protected Label labelDocument;
		protected NumericEditEx numericPaidVAT;
		protected NumericEditEx numericPaid;
		protected Label label1;
		protected Label labelCurrencyCode1;
		/// <summary>
		/// This field and numericStatement, numericStatementPC and numericStatementVATPC are the
		/// only values OK sends; every other numeric field is display only.
		/// </summary>
		protected NumericEditEx numericStatementVAT;
		protected NumericEditEx numericStatement;
		protected Label label4;
		protected Label labelCurrencyCode2;
		protected Label label6;
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private ColumnDefinition columnDefinition6;
		private RowDefinition rowDefinition1;
		private RowDefinition rowDefinition2;
		private RowDefinition rowDefinition3;
		private RowDefinition rowDefinition4;
		private RowDefinition rowDefinition5;
		private RowDefinition rowDefinition6;
		private RowDefinition rowDefinition7;
		private RowDefinition rowDefinition8;
		private RowDefinition rowDefinition9;
		private RowDefinition rowDefinition11;
		private RowDefinition rowDefinition10;
        protected NumericEditEx numericPaidVATPC;
        protected NumericEditEx numericPaidPC;
        protected Label l4;
        protected Label labelCurrencyProject1;
        protected Label l3;
        protected Label label8;
        protected Separator separator1;
        protected NumericEditEx numericStatementVATPC;
        protected NumericEditEx numericStatementPC;
        protected Label l6;
        protected Label labelCurrencyProject2;
        protected Label l5;
        private ColumnDefinition columnDefinition3;
        protected NumericEditEx numericInvoiceVATPC;
        protected Label l2;
        protected Label labelCurrencyProject;
        protected Label l1;
        protected NumericEditEx numericInvoicePC;
        /// <summary>
        /// The layout places this label in the button row, and OnLoad uses its bottom edge as the
        /// form's cut-off line when the project currency rows are hidden.
        /// </summary>
        protected Label labelInvisible;
	}
}
