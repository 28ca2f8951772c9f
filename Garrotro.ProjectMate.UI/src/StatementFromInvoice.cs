/*
 * Builds a statement document from the invoice or calculation selected in the context. It loads
 * that source document, shows its totals in the project currency, and lets the user pick the
 * statement currency, exchange rate, number, date and period. It then runs a stored procedure that
 * creates the statement. OnLoad fills the controls from the source document and then sets up the
 * currency and rate. After that, the currency combo, rate editor, rate button and date picker all
 * lead back to SetRatedValues, which recomputes the payment and VAT in the chosen currency.
 * Handlers that change the rate or currency first detach the rate and currency change events, then
 * reattach them in finally. On OK the customer, number, currency and rate are checked, and the row
 * returned by the procedure is kept in CreatedItem for the caller.
 */
using System;
using System.Data;

using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	public class StatementFromInvoice : ModalDialog
	{
		/// <summary>
		/// Read-only total with VAT in the statement currency, set by InitializeCurrencyRate or
		/// SetRatedValues.
		/// </summary>
		protected Garrotro.Adf.UI.NumericEditEx numericPayment;

		/// <summary>
		/// Exchange rate for the statement currency, either looked up or typed in; ValidateData
		/// rejects DBNull and values of zero or below.
		/// </summary>
		protected Garrotro.Adf.UI.NumericEditEx numericRate;

		/// <summary>
		/// Read-only VAT of the source document in the project currency, taken from VATPC.
		/// </summary>
		protected Garrotro.Adf.UI.NumericEditEx numericInvoiceVAT;

		/// <summary>
		/// Read-only total with VAT of the source document in the project currency, taken from
		/// TotalWithVATPC; copied to numericPayment when the currencies match.
		/// </summary>
		protected Garrotro.Adf.UI.NumericEditEx numericInvoice;

		/// <summary>
		/// Statement number, up to 32 characters; when it is blank on OK, GetNumber offers to
		/// generate it.
		/// </summary>
		protected Garrotro.Adf.UI.BasicControl.TextBoxEx textNumber;

		/// <summary>
		/// Statement date; it drives the default period, the date used for the rate lookup, and
		/// number generation.
		/// </summary>
		protected Garrotro.Adf.UI.CalendarCombo calendarDate;

		protected System.Windows.Forms.Label label1;

		/// <summary>
		/// Валюта
		/// </summary>
		private Garrotro.Adf.UI.DropDownList comboCurrency;

		/// <summary>
		/// Re-reads the rate with errors shown; it is disabled when the rate is fixed at 1 or taken
		/// from the document.
		/// </summary>
		protected Garrotro.Adf.UI.PictureButton buttonContractRate;

		protected System.Windows.Forms.Label labelVAT1;

		protected System.Windows.Forms.Label labelPayment1;

		protected System.Windows.Forms.Label labelCurrencyCode;

		/// <summary>
		/// Объект Separator
		/// </summary>
		protected Garrotro.Adf.UI.Separator separatorFirst;

		protected System.Windows.Forms.Label labelDocumentVAT;

		/// <summary>
		/// Its Text holds the document's ProjectCurrencyCode and is compared with the combo value
		/// as the source currency.
		/// </summary>
		protected System.Windows.Forms.Label labelInvoiceCurrencyCode;

		protected System.Windows.Forms.Label labelDocumentSum;

		/// <summary>
		/// Документ
		/// </summary>
		protected Garrotro.Adf.UI.DocumentReference textDocument;

		/// <summary>
		/// Документ
		/// </summary>
		protected System.Windows.Forms.Label labelDocument;

		protected System.Windows.Forms.Label labelNumber;

		protected System.Windows.Forms.Label labelDate;

		protected Garrotro.Adf.UI.PictureButton buttonNumber;

		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOk;

		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;

		private System.ComponentModel.Container components;

		/// <summary>
		/// Selection the dialog was opened for; stays null with the parameterless constructor.
		/// </summary>
		private IContext context;

		/// <summary>
		/// Read-only VAT in the statement currency, filled alongside numericPayment.
		/// </summary>
		protected Garrotro.Adf.UI.NumericEditEx numericPaymentVAT;

		protected System.Windows.Forms.Label label2;

		protected System.Windows.Forms.Label label3;

		/// <summary>
		/// Period start; defaults from the document's PeriodStart or from the statement date.
		/// </summary>
		protected Garrotro.Adf.UI.CalendarCombo calendarStart;

		/// <summary>
		/// Period end; defaults from PeriodEnd or to one month after the start, minus a day.
		/// </summary>
		protected Garrotro.Adf.UI.CalendarCombo calendarEnd;

		/// <summary>
		/// Read when the form is constructed; SetRatedValues inverts the rate whenever the target
		/// currency differs from it.
		/// </summary>
		private string nationalCurrency = GlobalSettings.NationalCurrency;

		/// <summary>
		/// Source invoice or calculation loaded in the constructor; almost every method reads its
		/// columns.
		/// </summary>
		private IDataItem document;

		/// <summary>
		/// Cache behind ProjectInfo; stays null until the project query returns a row.
		/// </summary>
		private DataRow projectInfo;

		/// <summary>
		/// Set by GenerateDocument from the first returned row and exposed through CreatedItem.
		/// </summary>
		private DocumentRecord createdItem;

		/// <summary>
		/// Leaves context and document unset.
		/// </summary>
		public StatementFromInvoice() : base()
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Loads the selected document by the selection's Guid and ID, then points textDocument at
		/// that document's class.
		/// </summary>
		public StatementFromInvoice(IContext context) : base()
		{
			InitializeComponent();
			this.context = context;
			document = App.DocumentManager.Documents[this.context.SelectedItem.Guid].GetByID(
				this.context.SelectedItem["ID"]);

			// Определяем по докуменут тип документа для которого необходимо создать акт
			textDocument.DocumentClass = App.DocumentManager.GetClassName((short)document["Class"]);

			// InitializeComponent sets the class to Pjm5.Invoice, so only a calculation needs a
			// different label.
			if (textDocument.DocumentClass == "Pjm5.Calculation")
				this.labelDocument.Text = string.Format("{0}:",
					Properties.Resources.Pjm5Calculation);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region ProjectInfo
		/// <summary>
		/// Data
		/// </summary>
		private DataRow ProjectInfo
		{
			// Runs pjm5ProjectGetInfo for the document's ProjectID and caches the first row. If
			// there is no row or a non-critical error occurs, it returns null and the query runs
			// again on the next read.
			get
			{
				if(this.projectInfo != null)
				{
					return this.projectInfo;
				}

				try
				{
					using(AdfConnection connection = App.Session.CreateConnection())
					{
						connection.Open();

						using(AdfCommand command = App.DataManager.GetCommand("pjm5ProjectGetInfo"))
						{
							command.Connection = connection;

							command.Parameters["@ID"].Value = this.document["ProjectID"];

							DataTable table = new DataTable();

							AdfDataAdapter adapter = new AdfDataAdapter(command);

							adapter.Fill(table);

							if(table.Rows.Count > 0)
							{
								this.projectInfo = table.Rows[0];
							}
						}
					}
				}
				catch (Exception exception)
				{
					// Critical exceptions are rethrown; other errors are shown to the user and the
					// property falls through to return the cached value.
					if(Common.IsCriticalException(exception))
					{
						throw;
					}

					App.ShowError(exception);
				}

				return this.projectInfo;
			}
		}
		#endregion

		#region Suppress and Resume

		/// <summary>
		/// Удаляем обработчик событий
		/// </summary>
		private void UnwireEvents()
		{
			// Detaching prevents values set in code from triggering rate recalculation or currency
			// re-initialization.
			numericRate.ValueChanged -= numericRate_Validated;
			this.comboCurrency.ValueChanged -= comboCurrency_ValueChanged;
		}

		/// <summary>
		/// Ставим обработчик событий
		/// </summary>
		private void WireEvents()
		{
			// The rate handler is attached to ValueChanged here, on top of the Validated
			// subscription from InitializeComponent, so after load it runs on both events.
			numericRate.ValueChanged += numericRate_Validated;
			this.comboCurrency.ValueChanged += comboCurrency_ValueChanged;
		}

		#endregion

		// Override handlers for your events.
		#region Event handlers

		protected override void OnLoad(EventArgs e)
		{
			// Detaching first means that setting the currency and rate while loading does not run
			// those handlers, and the designer's comboCurrency subscription is not doubled when
			// WireEvents runs.
			UnwireEvents();

			// Заполняем контрол с документом
			InitializeDocument();

			// Must follow InitializeDocument, because the rate setup compares against
			// labelInvoiceCurrencyCode and copies numericInvoice values, which are set there.
			InitializeNewDocument();

			WireEvents();

			base.OnLoad (e);
		}
		#endregion


		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatementFromInvoice));
            this.numericPayment = new Garrotro.Adf.UI.NumericEditEx();
            this.numericRate = new Garrotro.Adf.UI.NumericEditEx();
            this.numericInvoiceVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.numericInvoice = new Garrotro.Adf.UI.NumericEditEx();
            this.textNumber = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.calendarDate = new Garrotro.Adf.UI.CalendarCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.comboCurrency = new Garrotro.Adf.UI.DropDownList();
            this.buttonContractRate = new Garrotro.Adf.UI.PictureButton();
            this.labelVAT1 = new System.Windows.Forms.Label();
            this.labelPayment1 = new System.Windows.Forms.Label();
            this.labelCurrencyCode = new System.Windows.Forms.Label();
            this.separatorFirst = new Garrotro.Adf.UI.Separator();
            this.labelDocumentVAT = new System.Windows.Forms.Label();
            this.labelInvoiceCurrencyCode = new System.Windows.Forms.Label();
            this.labelDocumentSum = new System.Windows.Forms.Label();
            this.textDocument = new Garrotro.Adf.UI.DocumentReference();
            this.labelDocument = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.buttonNumber = new Garrotro.Adf.UI.PictureButton();
            this.buttonOk = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.numericPaymentVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.calendarStart = new Garrotro.Adf.UI.CalendarCombo();
            this.label2 = new System.Windows.Forms.Label();
            this.calendarEnd = new Garrotro.Adf.UI.CalendarCombo();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).BeginInit();
            this.SuspendLayout();
            // 
            // numericPayment
            // 
            this.numericPayment.AllowNegative = true;
            this.numericPayment.FormatString = "#,##0.00";
            this.numericPayment.IsNull = false;
            resources.ApplyResources(this.numericPayment, "numericPayment");
            this.numericPayment.Name = "numericPayment";
            this.numericPayment.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Nothing;
            this.numericPayment.ReadOnly = true;
            // 
            // numericRate
            // 
            this.numericRate.AllowNegative = true;
            this.numericRate.FormatString = "0.00##";
            this.numericRate.IsNull = false;
            resources.ApplyResources(this.numericRate, "numericRate");
            this.numericRate.Name = "numericRate";
            this.numericRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Nothing;
            this.numericRate.Leave += new System.EventHandler(this.numericRate_Leave);
            this.numericRate.Validated += new System.EventHandler(this.numericRate_Validated);
            // 
            // numericInvoiceVAT
            // 
            this.numericInvoiceVAT.AllowNegative = true;
            this.numericInvoiceVAT.FormatString = "#,##0.00";
            this.numericInvoiceVAT.IsNull = false;
            resources.ApplyResources(this.numericInvoiceVAT, "numericInvoiceVAT");
            this.numericInvoiceVAT.Name = "numericInvoiceVAT";
            this.numericInvoiceVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Nothing;
            this.numericInvoiceVAT.ReadOnly = true;
            // 
            // numericInvoice
            // 
            this.numericInvoice.AllowNegative = true;
            this.numericInvoice.FormatString = "#,##0.00";
            this.numericInvoice.IsNull = false;
            resources.ApplyResources(this.numericInvoice, "numericInvoice");
            this.numericInvoice.Name = "numericInvoice";
            this.numericInvoice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Nothing;
            this.numericInvoice.ReadOnly = true;
            // 
            // textNumber
            // 
            resources.ApplyResources(this.textNumber, "textNumber");
            this.textNumber.MinimumSize = new System.Drawing.Size(0, 21);
            this.textNumber.MaxLength = 32;
            this.textNumber.Name = "textNumber";
            // 
            // calendarDate
            // 
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.Nullable = true;
            this.calendarDate.Value = new System.DateTime(2004, 10, 6, 0, 0, 0, 0);
            this.calendarDate.ValueChanged += new System.EventHandler(this.calendarDate_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // comboCurrency
            // 
            this.comboCurrency.DisplayMember = "Code";
            resources.ApplyResources(this.comboCurrency, "comboCurrency");
            this.comboCurrency.ItemSource = "Currency";
            this.comboCurrency.Name = "comboCurrency";
            this.comboCurrency.RowFilter = "[State]=1";
            this.comboCurrency.ShowOpenButton = false;
            this.comboCurrency.Sort = "Code ASC";
            this.comboCurrency.ValueMember = "Code";
            this.comboCurrency.ValueChanged += new System.EventHandler(this.comboCurrency_ValueChanged);
            // 
            // buttonContractRate
            // 
            this.buttonContractRate.Image = ((System.Drawing.Image)(resources.GetObject("buttonContractRate.Image")));
            resources.ApplyResources(this.buttonContractRate, "buttonContractRate");
            this.buttonContractRate.Name = "buttonContractRate";
            this.buttonContractRate.Click += new System.EventHandler(this.buttonContractRate_Click);
            // 
            // labelVAT1
            // 
            resources.ApplyResources(this.labelVAT1, "labelVAT1");
            this.labelVAT1.BackColor = System.Drawing.Color.Transparent;
            this.labelVAT1.Name = "labelVAT1";
            // 
            // labelPayment1
            // 
            resources.ApplyResources(this.labelPayment1, "labelPayment1");
            this.labelPayment1.BackColor = System.Drawing.Color.Transparent;
            this.labelPayment1.Name = "labelPayment1";
            // 
            // labelCurrencyCode
            // 
            resources.ApplyResources(this.labelCurrencyCode, "labelCurrencyCode");
            this.labelCurrencyCode.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrencyCode.Name = "labelCurrencyCode";
            // 
            // separatorFirst
            // 
            resources.ApplyResources(this.separatorFirst, "separatorFirst");
            this.separatorFirst.Name = "separatorFirst";
            // 
            // labelDocumentVAT
            // 
            resources.ApplyResources(this.labelDocumentVAT, "labelDocumentVAT");
            this.labelDocumentVAT.BackColor = System.Drawing.Color.Transparent;
            this.labelDocumentVAT.Name = "labelDocumentVAT";
            // 
            // labelInvoiceCurrencyCode
            // 
            resources.ApplyResources(this.labelInvoiceCurrencyCode, "labelInvoiceCurrencyCode");
            this.labelInvoiceCurrencyCode.BackColor = System.Drawing.Color.Transparent;
            this.labelInvoiceCurrencyCode.Name = "labelInvoiceCurrencyCode";
            // 
            // labelDocumentSum
            // 
            resources.ApplyResources(this.labelDocumentSum, "labelDocumentSum");
            this.labelDocumentSum.BackColor = System.Drawing.Color.Transparent;
            this.labelDocumentSum.Name = "labelDocumentSum";
            // 
            // textDocument
            // 
            this.textDocument.AutoCompleteList = "Invoice";
            this.textDocument.GarrotroStyle = 0;
            this.textDocument.BackColor = System.Drawing.SystemColors.Window;
            this.textDocument.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.textDocument.DocumentClass = "Pjm5.Invoice";
            resources.ApplyResources(this.textDocument, "textDocument");
            this.textDocument.Name = "textDocument";
            this.textDocument.ReadOnly = true;
            // 
            // labelDocument
            // 
            resources.ApplyResources(this.labelDocument, "labelDocument");
            this.labelDocument.BackColor = System.Drawing.Color.Transparent;
            this.labelDocument.Name = "labelDocument";
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelNumber.Name = "labelNumber";
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Name = "labelDate";
            // 
            // buttonNumber
            // 
            this.buttonNumber.Image = ((System.Drawing.Image)(resources.GetObject("buttonNumber.Image")));
            resources.ApplyResources(this.buttonNumber, "buttonNumber");
            this.buttonNumber.Name = "buttonNumber";
            this.buttonNumber.Click += new System.EventHandler(this.buttonNumber_Click);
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
            // numericPaymentVAT
            // 
            this.numericPaymentVAT.AllowNegative = true;
            resources.ApplyResources(this.numericPaymentVAT, "numericPaymentVAT");
            this.numericPaymentVAT.FormatString = "#,##0.00";
            this.numericPaymentVAT.IsNull = false;
            this.numericPaymentVAT.Name = "numericPaymentVAT";
            this.numericPaymentVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Nothing;
            this.numericPaymentVAT.ReadOnly = true;
            // 
            // calendarStart
            // 
            this.calendarStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.Font")));
            this.calendarStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.HeaderFont")));
            this.calendarStart.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
            this.calendarStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarStart, "calendarStart");
            this.calendarStart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarStart.Name = "calendarStart";
            this.calendarStart.Nullable = true;
            this.calendarStart.Value = new System.DateTime(2004, 10, 6, 0, 0, 0, 0);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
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
            this.calendarEnd.Value = new System.DateTime(2004, 10, 6, 0, 0, 0, 0);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // StatementFromInvoice
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.calendarEnd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.calendarStart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericPaymentVAT);
            this.Controls.Add(this.numericPayment);
            this.Controls.Add(this.numericRate);
            this.Controls.Add(this.numericInvoiceVAT);
            this.Controls.Add(this.numericInvoice);
            this.Controls.Add(this.textNumber);
            this.Controls.Add(this.calendarDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboCurrency);
            this.Controls.Add(this.buttonContractRate);
            this.Controls.Add(this.labelVAT1);
            this.Controls.Add(this.labelPayment1);
            this.Controls.Add(this.labelCurrencyCode);
            this.Controls.Add(this.separatorFirst);
            this.Controls.Add(this.labelDocumentVAT);
            this.Controls.Add(this.labelInvoiceCurrencyCode);
            this.Controls.Add(this.labelDocumentSum);
            this.Controls.Add(this.textDocument);
            this.Controls.Add(this.labelDocument);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.buttonNumber);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Name = "StatementFromInvoice";
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void InitializeDocument()
		{
			// Values set here are later read back from the controls as the source currency and
			// totals.
			this.textDocument.Value = document["ID"];

			// Выводим валюту счета
			this.labelInvoiceCurrencyCode.Text = document["ProjectCurrencyCode"].ToString();

			// Выводим сумму счета без НДС, с НДС и сумму НДС
			// Потдержка НДС для статей
			this.numericInvoice.Value = document["TotalWithVATPC"];
			this.numericInvoiceVAT.Value = document["VATPC"];
		}

		/// <summary>
		/// Инициализирует данные документа
		/// </summary>
		private void InitializeNewDocument()
		{
			// Выводим данные по документу - счету на оплату
			this.calendarDate.Value = (DateTime)document["Date"];
			// Without a stored period, a date on the 1st starts the period on the 1st of the
			// previous month; any other day starts it on the 1st of its own month. For example, 17
			// March gives 1 March and 1 March gives 1 February.
			if (document.Contains("PeriodStart"))
				this.calendarStart.Value = (DateTime)document["PeriodStart"];
			else
			{
				DateTime documentYear = this.calendarDate.Value;

				if (documentYear.Day == 1)
					this.calendarStart.Value =
						this.calendarDate.Value.AddMonths(-1);
				else
					this.calendarStart.Value =
						this.calendarDate.Value.AddDays(1 - this.calendarDate.Value.Day);
			}
			// The default end is one month after the start, minus a day. For example, 1 February
			// gives the last day of February.
			if (document.Contains("PeriodEnd"))
				this.calendarEnd.Value = (DateTime)document["PeriodEnd"];
			else
				this.calendarEnd.Value = this.calendarStart.Value.AddMonths(1).AddDays(-1.0);

			// инициализируем данные по валюте и курсу
			InitializeCurrencyCode();
			// Must run after InitializeCurrencyCode, since the rate case depends on the selected
			// currency.
			InitializeCurrencyRate();
		}

		/// <summary>
		/// For an invoice that has an advance (the Advance flag or a positive AdvanceValue), the
		/// combo is limited to the invoice's own currency. In every other case it lists active
		/// currencies and defaults to the project's statement currency.
		/// </summary>
		private void InitializeCurrencyCode()
		{
			if (this.textDocument.DocumentClass == "Pjm5.Invoice")
			{
				if ((bool)this.document["Advance"] ||
					(decimal)this.document["AdvanceValue"] > 0)
				{
					this.comboCurrency.RowFilter = string.Format("[Code]='{0}'", this.document["CurrencyCode"]);
					this.comboCurrency.Value = this.document["CurrencyCode"];
				}
				else
				{
					this.comboCurrency.RowFilter = "[State]=1";
					this.comboCurrency.Value =
						GetProjectStatementCurrencyDefault(this.document["ProjectID"]).ToString();
				}
			}
			else
			{
				this.comboCurrency.RowFilter = "[State]=1";
				this.comboCurrency.Value =
					GetProjectStatementCurrencyDefault(this.document["ProjectID"]).ToString();
			}
			// If the combo still holds DBNull, the project's CurrencyCode from ProjectInfo is used
			// instead.
			if (this.comboCurrency.Value == DBNull.Value)
			{
				this.comboCurrency.Value = this.ProjectInfo["CurrencyCode"];
			}
		}

		/// <summary>
		/// Runs pjm6GetProjectStatementCurrency with the project ID; callers turn the result into a
		/// string.
		/// </summary>
		private object GetProjectStatementCurrencyDefault(object projectID)
		{
			return App.Context.DataManager.ExecuteScalar("pjm6GetProjectStatementCurrency", projectID);
		}
		
		/// <summary>
		/// There are three cases. If the currency equals the project currency, the rate is fixed at
		/// 1 and the totals are copied. If it equals the invoice's CurrencyCode, the document's
		/// stored rate and totals are used. Otherwise the rate is looked up and the totals
		/// converted.
		/// </summary>
		private void InitializeCurrencyRate()
		{
			if (this.comboCurrency.Value.ToString() == this.labelInvoiceCurrencyCode.Text)
			{
				this.numericRate.Value = 1;
				this.numericRate.ReadOnly = true;
				this.buttonContractRate.Enabled = false;

				this.numericPayment.Value = this.numericInvoice.Value;
				this.numericPaymentVAT.Value = this.numericInvoiceVAT.Value;
				return;
			}
			if (this.comboCurrency.Value.ToString() == this.document["CurrencyCode"].ToString())
			{
				// When the document carries a rate, that rate and the document's TotalWithVAT and
				// VAT are shown and locked.
				if (this.document.Contains("CurrencyRate"))
				{
					this.numericRate.Value = this.document["CurrencyRate"];
					this.numericRate.ReadOnly = true;
					this.buttonContractRate.Enabled = false;
				}
				else
				{
					if (this.comboCurrency.Value.ToString() != this.labelInvoiceCurrencyCode.Text)
					{
						InitializeCurrencyRateFromDictionary();
						return;
					}
					else
						this.numericRate.Value = System.DBNull.Value;
				}
				this.numericPayment.Value = this.document["TotalWithVAT"];
				this.numericPaymentVAT.Value = this.document["VAT"];
				return;
			}
			InitializeCurrencyRateFromDictionary();
		}

		/// <summary>
		/// The lookup runs before conversion because SetRatedValues reads the rate it sets;
		/// afterwards the user may edit the rate.
		/// </summary>
		private void InitializeCurrencyRateFromDictionary()
		{
			SetCurrencyRate(false);

			SetRatedValues();

			this.numericRate.ReadOnly = false;
			this.buttonContractRate.Enabled = true;
		}

		/// <summary>
		/// Returns true if a number already exists, was generated, or the user chose No. It returns
		/// false on Cancel or when generation fails. When the stored setting is false, the prompt
		/// is skipped and the number is generated directly.
		/// </summary>
		private bool GetNumber
		{
			get
			{
				if (String.IsNullOrEmpty(this.textNumber.Text.Trim()))
				{
					string settingsKey = string.Format(
						"{0}.GetDocumentNumber.{1}",
						App.DocumentManager.GetClassGuid("Pjm5.Statement"),
						"ShowOptionalMessage");

					object showOptionalMessage = App.Settings[settingsKey];

					if (showOptionalMessage == null ||
						((bool)showOptionalMessage))
					{
						MessageBoxParameters parameters =
							new MessageBoxParameters(
							Properties.Resources.ConfirmDocumentNumberGeneration,
							App.ProductName,
							MessageBoxButtons.YesNoCancel,
							MessageBoxIcon.Asterisk);

						parameters.OptionText =
							Properties.Resources.AlwaysGenerateDocumentNumber;
						parameters.Checked = false;

						DialogResult dialogResult = App.ShowMessage(parameters);
						if (dialogResult == DialogResult.Cancel)
						{
							return false;
						}

						// Saved for Yes and No alike. Ticking the option stores false, so later
						// calls generate a number without asking.
						App.Settings[settingsKey] = !parameters.Checked;

						if (dialogResult == DialogResult.No)
						{
							return true;
						}
					}

					// Supplier and project come from the document when it has those columns,
					// otherwise from ProjectInfo.
					object companyID = 
						document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : this.ProjectInfo["SupplierCompanyID"];
					object projectID = 
						document.Contains("ProjectID") ? document["ProjectID"] : this.ProjectInfo["ID"];

					try
					{
						GenerateNumber(companyID, projectID);

					}
					catch (Exception exception)
					{
						if (Common.IsCriticalException(exception))
						{
							throw;
						}

						App.ShowError(Properties.Resources.StatementNumberCannotBeGenerated);
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// The number is checked first because GetNumber may prompt the user or fill textNumber;
		/// then a currency and a positive rate are required.
		/// </summary>
		private bool ValidateData()
		{
			if (!this.GetNumber)
				return false;

			if (this.comboCurrency.Value == DBNull.Value)
			{
				// Валюта срета не указана
				App.ShowError(Properties.Resources.InvoiceCurrencyIsNotDefined);
				return false;
			}
			if (this.numericRate.Value == DBNull.Value ||
				(decimal)this.numericRate.Value <= 0)
			{
				// Курс валюты не указан
				App.ShowError(Properties.Resources.CurrencyRateIsNotDefined);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Calculations and invoices use different procedures with the same parameters. Any
		/// non-critical error, including one from reading FileAs, is shown and the method returns
		/// false.
		/// </summary>
		private bool GenerateDocument()
		{
			if(ValidateData())
			{
				// определяем тип документа для расчетов и записываем имя процедуры
				// для которой нам необходимо создать документ - Акт

				string procedureName = this.textDocument.DocumentClass == "Pjm5.Calculation" ?
					"pjm5GenerateStatementFromCalculation" : "pjm5GenerateStatementFromInvoice";

				try
				{
					using(AdfConnection connection = App.Session.CreateConnection())
					{
						connection.Open();

						using(AdfCommand command = App.DataManager.GetCommand(procedureName))
						{
							command.Connection = connection;

							command.Parameters["@ID"].Value = document["ID"];

							command.Parameters["@Number"].Value = this.textNumber.Text;
							command.Parameters["@Date"].Value = this.calendarDate.Value;
							command.Parameters["@FileAs"].Value = this.FileAs;

							command.Parameters["@PeriodStart"].Value = this.calendarStart.Value;
							command.Parameters["@PeriodEnd"].Value = this.calendarEnd.Value;

							command.Parameters["@CurrencyCode"].Value = this.comboCurrency.Value;
							command.Parameters["@CurrencyRate"].Value = this.numericRate.Value;

							DataTable table = new DataTable();

							AdfDataAdapter adapter = new AdfDataAdapter(command);

							adapter.Fill(table);

							// Inform the product that the record has been created
							if(table.Rows.Count > 0)
							{
								// If the procedure returns no rows, createdItem stays null but the
								// method still returns true.
								createdItem = new DocumentRecord(table.Rows[0]);
							}
						}
					}

					return true;
				}
				catch(Exception exception)
				{
					if(Common.IsCriticalException(exception))
					{
						throw;
					}

					App.ShowError(exception);
				}
			}
			return false;
		}

		/// <summary>
		/// Non-null only after GenerateDocument received a row from the procedure.
		/// </summary>
		public DocumentRecord CreatedItem
		{
			get { return this.createdItem; }
		}

		/// <summary>
		/// Устанавливает в нужном обменном курсе все суммы
		/// </summary>
		private void SetRatedValues()
		{
			// Does nothing while the rate is DBNull; otherwise it overwrites numericPayment and
			// numericPaymentVAT.
			if (this.numericRate.Value != System.DBNull.Value)
			{
				decimal rate = (decimal)this.numericRate.Value;
				string currencyTo = this.comboCurrency.Value.ToString();
				decimal amountNDS = 0, amount=0;
				decimal vat = 0;
				decimal vatRate = 0;
				string currencyFrom = document["ProjectCurrencyCode"].ToString();


				// If the target is the project currency, the totals are taken unconverted.
				if (currencyFrom == currencyTo)
				{
					amount = (decimal)document["TotalWithVATPC"];
					vat = (decimal)document["VATPC"];
				}
				else
				{
					// When the target is not the national currency, the rate is inverted before
					// multiplying. For example, a rate of 80 becomes 0.0125, so 8000 converts to
					// 100. The class codes are compared with the document's Class below.
					short classTimeEntry =
						App.DocumentManager.GetClass("Pjm5.Calculation");
					short classStatement =
						App.DocumentManager.GetClass("Pjm5.TimeEntry");

					// если создается акт не по расчету то надо направление
					// сделки поменять . Иначе курс неверен.
					if (currencyTo != nationalCurrency)
						rate = 1 / rate;

					// Если акт создается по расчету
					if ((short)document["Class"] == classTimeEntry)
					{
						// вычисляем ставку НДС
						vatRate = (decimal)document["VATRate"];
						// бывает так что сумма расчета равна 0 а ставка НДС нет 
						// поэтому обязательно находим НДС исходя из ставки
						amountNDS =
							MathUtility.Round2((decimal)document["TotalWithVATPC"] * rate);
						// For a calculation, VAT is derived from the rounded converted gross and
						// VATRate rather than copied. For example, a gross of 120.00 at 0.20 gives
						// 120×0.2/1.2 = 20.00.
						vat =
							MathUtility.Round2(amountNDS * vatRate / (1 + vatRate));
						amount = amountNDS;
					}
					else
					{
						// если акт создается по счету
						decimal eachAmount =0 , eachVAT=0;
						// проходим по статьям и расчитываем в нужной валюте сумму
						// ,ндс и сумму с ндс.
						foreach (DataRow row in document.DataSet.Tables["Line"].Rows)
						{
							// For each invoice line, VAT and unit price are converted and rounded
							// separately. The price is multiplied by Amount, and the VAT is added
							// unless VATIsIncluded is set; for example, 3 × 10.00 plus VAT 6.00
							// gives 36.00.
							eachAmount = 0;
							eachVAT = 0;

							eachVAT =
								MathUtility.Round2((decimal)row["VATPC"] * rate);

							if ((bool)row["VATIsIncluded"])
								eachAmount =
									((decimal)row["Amount"] *
									MathUtility.Round2((decimal)row["PricePC"] * rate));
							else
								eachAmount =
									((decimal)row["Amount"] *
									MathUtility.Round2((decimal)row["PricePC"] * rate) +
									eachVAT);

							amount += eachAmount;
							vat += eachVAT;
						}

					}
				}

				// Totals are written even when no line or branch changed them, so with an empty
				// Line table they show zero.
				this.numericPayment.Value = amount;
				this.numericPaymentVAT.Value = vat;
			}
		}

		/// <summary>
		/// Returns an empty string unless App.IsCreated. Otherwise it formats the display name from
		/// the statement number template, the number text and the date, and throws when no template
		/// is found.
		/// </summary>
		private object FileAs
		{
			get
			{
				if (App.IsCreated)
				{
					object companyID =
						document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : this.ProjectInfo["SupplierCompanyID"];
					
					DocumentNumber dn =
						DocumentNumber.GetDocumentNumberTemplate((int)companyID,
						ProjectInfo["ID"],
						App.DocumentManager.GetClassGuid("Pjm5.Statement"));
					if (dn == null)
						throw new Exception(
							Properties.Resources.ConfirmDocumentNumberGeneration);

					return dn.FormatName(this.textNumber.Text, this.calendarDate.Value);
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Отображает в форме номер документа по шаблону
		/// </summary>
		/// <param name="companyID"></param>
		/// <param name="projectID"></param>
		private void GenerateNumber(object companyID, object projectID)
		{
			// Requests a number from the supplier's statement template for the project and date,
			// and writes it into textNumber.
			DocumentNumber dn =
				DocumentNumber.GetDocumentNumber((int)companyID,
				projectID,
				App.DocumentManager.GetClassGuid("Pjm5.Statement"),
				this.calendarDate.Value,
				true);
			this.textNumber.Text = dn.FormatNumber();
		}

		#region Event handlers

		/// <summary>
		/// Generates a number on demand, using the same supplier and project resolution as
		/// GetNumber; non-critical errors are shown to the user.
		/// </summary>
		private void buttonNumber_Click(object sender, EventArgs e)
		{
			try
			{
				object companyID =
						document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : this.ProjectInfo["SupplierCompanyID"];
				object projectID =
                        document.Contains("ProjectID") ? document["ProjectID"] : this.ProjectInfo["ID"];

				GenerateNumber(companyID, projectID);
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception))
				{
					throw;
				}

				App.ShowError(exception);
			}
		}
		

		/// <summary>
		/// Re-runs the rate setup for the new currency while the handlers are detached; finally
		/// restores them even after an error.
		/// </summary>
		private void comboCurrency_ValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();
			
			try
			{
				InitializeCurrencyRate();
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception))
				{
					throw;
				}

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// Возвращает пару кодов валют, где первая валюта - национальная либо
		/// вторая валюта
		/// </summary>
		/// <param name="statementCurrency"></param>
		/// <param name="invoiceCurrency"></param>
		/// <returns></returns>
		private string[] CurrencyCodes(string statementCurrency, string invoiceCurrency)
		{
			// Puts the national currency first when the statement uses it. For example, a national
			// statement currency with a foreign invoice gives {national, invoice}, and any other
			// statement currency gives {invoice, statement}.
			if (statementCurrency == GlobalSettings.NationalCurrency)
				return new string[] { statementCurrency, invoiceCurrency };
			else
				return new string[] { invoiceCurrency, statementCurrency };
		}

		/// <summary>
		/// Устанавливаем в форме курс используемой в данном документе валюты
		/// </summary>
		/// <param name="showError"></param>
		private void SetCurrencyRate(bool showError)
		{
			// Asks the second currency for its rate against the first on the statement date. When
			// both codes match, the rate field is left unchanged.
			string[] codes = this.CurrencyCodes(
				this.comboCurrency.Value.ToString(),
				this.labelInvoiceCurrencyCode.Text);

			if (String.CompareOrdinal(codes[0], codes[1]) != 0)
			{
				Currency currency = new Currency(codes[1]);
				this.numericRate.Value = currency.GetRate(new Currency(codes[0]),
					this.calendarDate.Value, showError);
			}
		}

		/// <summary>
		/// Обработчик кнопки выбора курса обмена из расчетной структуры 
		/// договоров
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonContractRate_Click(object sender, EventArgs e)
		{
			// Unlike the lookup on load, this one passes showError true and does not change
			// whether the rate is editable.
			UnwireEvents();
			try
			{
				SetCurrencyRate(true);

				SetRatedValues();
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception))
				{
					throw;
				}

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// Обработчик события нажатия на кнопку OK
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Setting DialogResult to None keeps the dialog open, overriding the OK that buttonOk
			// would otherwise close it with.
			if (ProjectInfo["CustomerCompanyID"] == DBNull.Value)
			{
				App.ShowError(Properties.Resources.CustomerCompanyIDIsNotDefined);
				this.DialogResult = DialogResult.None;
				return;
			}

			// сохраняем созданный документ и закрываем форму созданным результатом
			if (!GenerateDocument())
				this.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// SetRatedValues ignores DBNull, so only a positive rate actually changes the totals here.
		/// </summary>
		private void numericRate_Validated(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				if (this.numericRate.Value == DBNull.Value ||
					(decimal)this.numericRate.Value > 0)
					SetRatedValues();
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception))
				{
					throw;
				}

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// Offers a rate refresh when the currency differs from the project or invoice currency and
		/// is not empty; answering Yes runs the contract-rate handler.
		/// </summary>
		private void calendarDate_ValueChanged(object sender, EventArgs e)
		{
			// При изменении даты - при необходимости перенастриваем курс конвертации

			if (this.comboCurrency.Value.ToString() != this.labelInvoiceCurrencyCode.Text ||
				this.comboCurrency.Value.ToString() != this.document["CurrencyCode"].ToString())
			{
				if (!String.IsNullOrEmpty(this.comboCurrency.Value.ToString()))
				{
					DialogResult result = DialogResult.Yes;

					result = App.Question(Properties.Resources.ChangeCurrencyRateByDateQuestion,
						MessageBoxButtons.YesNo);

					if (result == DialogResult.Yes)
						buttonContractRate_Click(sender, e);
				}
			}
		}

		/// <summary>
		/// Unlike the Validated handler, this one warns the user about a missing, zero or negative
		/// rate instead of skipping it silently.
		/// </summary>
		private void numericRate_Leave(object sender, EventArgs e)
		{
			// если курс отрицательный или NULL - даем сообщение
			UnwireEvents();
			try
			{
				if (this.numericRate.Value == DBNull.Value ||
					(decimal)this.numericRate.Value <= 0)
					App.ShowError(Properties.Resources.CurrencyRateIsNotDefined);
				else
					SetRatedValues();
			}
			catch (Exception exception)
			{
				if (Common.IsCriticalException(exception))
				{
					throw;
				}

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}
		#endregion
	}
}
