/*
 * A modal dialog that creates a statement from the document selected in the caller's context by
 * running a stored command. The constructor loads that document. OnLoad fills in the read-only
 * document totals and proposes a date, a billing period, a currency and a rate. It does this with
 * the rate and currency handlers detached, so these writes do not trigger recalculation. Later
 * edits to currency, rate or date re-fetch the rate and recompute the payment totals through
 * SetCurrencyRate and SetRatedValues. OK validates the input, which may generate a number, then
 * runs the command and exposes the returned row through CreatedItem.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	public class StatementFromServiceAssignment : ModalDialog
	{
		#region Fields for controls

		protected NumericEditEx numericPayment;
		protected NumericEditEx numericRate;
		protected NumericEditEx numericInvoiceVAT;
		protected NumericEditEx numericInvoice;
		protected Garrotro.Adf.UI.BasicControl.TextBoxEx textNumber;
		protected CalendarCombo calendarDate;
		protected System.Windows.Forms.Label label1;
		private DropDownList comboCurrency;
		protected Garrotro.Adf.UI.PictureButton buttonContractRate;
		protected System.Windows.Forms.Label labelVAT1;
		protected System.Windows.Forms.Label labelPayment1;
		protected System.Windows.Forms.Label labelCurrencyCode;
		protected Garrotro.Adf.UI.Separator separatorFirst;
		protected System.Windows.Forms.Label labelDocumentVAT;
		protected System.Windows.Forms.Label labelInvoiceCurrencyCode;
		protected System.Windows.Forms.Label labelDocumentSum;
		protected DocumentReference textDocument;
		protected System.Windows.Forms.Label labelDocument;
		protected System.Windows.Forms.Label labelNumber;
		protected System.Windows.Forms.Label labelDate;
		protected Garrotro.Adf.UI.PictureButton buttonNumber;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOk;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		#endregion Fields for controls

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Caller's context; its selected item's Guid and ID identify the source document.
		/// </summary>
		private IContext context;

		protected NumericEditEx numericPaymentVAT;
		protected Label label2;
		protected Label label3;
		protected CalendarCombo calendarStart;
		protected CalendarCombo calendarEnd;

		/// <summary>
		/// Source record; every figure and code below is read from it through IValueMap.
		/// </summary>
		private IDataItem document;
		/// <summary>
		/// Cache of the first row of the project query; it stays null when the query failed or
		/// returned no rows.
		/// </summary>
		private System.Data.DataRow projectInfo;
		/// <summary>
		/// Set only when the generation command returns at least one row.
		/// </summary>
		private DocumentRecord createdItem;

		/// <summary>
		/// Leaves context and document null, while OnLoad reads document, so only the IContext
		/// overload gives a dialog that can be shown.
		/// </summary>
		public StatementFromServiceAssignment()
		{
			InitializeComponent();
		}

		public StatementFromServiceAssignment(IContext context)
		{
			InitializeComponent();

			this.context = context;
			// Picks the document collection by the selected item's Guid, then fetches the record
			// with the item's ID.
			document = 
				App.DocumentManager.Documents[
					context.SelectedItem.Guid
					].GetByID(
						((IValueMap)context.SelectedItem)["ID"]
						);

			// Replaces the designer's default class so the reference control matches the selected
			// document's own class.
			textDocument.DocumentClass =
				App.DocumentManager.GetClassName(
					(System.Int16)((IValueMap)document)["Class"]
					);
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
		/// Queries the project at most until one row is cached; an empty result or a non-critical
		/// error (shown to the user) returns null, and the next access queries again.
		/// </summary>
		private DataRow ProjectInfo
		{
			get
			{
				if( projectInfo != null ) return projectInfo;
				try
				{
					using(AdfConnection connection =
								  App.Session.CreateConnection())
					{
						connection.Open();

						using(AdfCommand command =
								  App.DataManager.GetCommand("pjm5ProjectGetInfo"))
						{
							command.Connection = connection;
							command.Parameters["@ID"].Value = ((IValueMap)document)["ProjectID"];

							DataTable result = new DataTable();
							AdfDataAdapter adapter = new AdfDataAdapter(command);
							adapter.Fill(result);

							if( result.Rows.Count > 0 ) projectInfo = result.Rows[0];
						}
					}
				}
				catch(Exception exception)
				{
					if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

					App.ShowError(exception);
				}

				return projectInfo;
			}
		}
		/// <summary>
		/// Both handlers write numericRate or comboCurrency, so every handler that does the same
		/// detaches them first and reattaches in a finally block. Only ValueChanged is detached
		/// here; the designer's Validated and Leave handlers stay attached.
		/// </summary>
		private void UnwireEvents()
		{
			// Note the rate's ValueChanged is routed to numericRate_Validated.
			this.numericRate.ValueChanged -= new System.EventHandler(this.numericRate_Validated);
			this.comboCurrency.ValueChanged -= new System.EventHandler(this.comboCurrency_ValueChanged);
		}

		private void WireEvents()
		{
			this.numericRate.ValueChanged += new System.EventHandler(this.numericRate_Validated);
			this.comboCurrency.ValueChanged += new System.EventHandler(this.comboCurrency_ValueChanged);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Removes the currency handler the designer attached, so the values set below cause no
			// recalculation; WireEvents then leaves exactly one subscription of each.
			UnwireEvents();

			// Must run first: it sets labelInvoiceCurrencyCode and the document totals, which the
			// currency-rate step compares against and copies.
			InitializeDocument();
			InitializeNewDocument();

			WireEvents();

			base.OnLoad(e);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatementFromServiceAssignment));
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
			this.numericPayment.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Default;
			this.numericPayment.ReadOnly = true;
			// 
			// numericRate
			// 
			this.numericRate.AllowNegative = true;
			this.numericRate.FormatString = "0.00##";
			this.numericRate.IsNull = false;
			resources.ApplyResources(this.numericRate, "numericRate");
			this.numericRate.Name = "numericRate";
			this.numericRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Default;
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
			this.numericInvoiceVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Default;
			this.numericInvoiceVAT.ReadOnly = true;
			// 
			// numericInvoice
			// 
			this.numericInvoice.AllowNegative = true;
			this.numericInvoice.FormatString = "#,##0.00";
			this.numericInvoice.IsNull = false;
			resources.ApplyResources(this.numericInvoice, "numericInvoice");
			this.numericInvoice.Name = "numericInvoice";
			this.numericInvoice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Default;
			this.numericInvoice.ReadOnly = true;
			// 
			// textNumber
			// 
			resources.ApplyResources(this.textNumber, "textNumber");
			this.textNumber.MinimumSize = new System.Drawing.Size(0, 21);
			this.textNumber.Name = "textNumber";
			// 
			// calendarDate
			// 
			// 
			// 
			// 
			this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
			this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.DarkGray;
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
			this.labelCurrencyCode.Validated += new System.EventHandler(this.numericRate_Validated);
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
			this.textDocument.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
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
			this.numericPaymentVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Default;
			this.numericPaymentVAT.ReadOnly = true;
			// 
			// calendarStart
			// 
			// 
			// 
			// 
			this.calendarStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.Font")));
			this.calendarStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.HeaderFont")));
			this.calendarStart.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.DarkGray;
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
			// 
			// 
			// 
			this.calendarEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendarEnd.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.Font")));
			this.calendarEnd.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.HeaderFont")));
			this.calendarEnd.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.DarkGray;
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
			// StatementFromServiceAssignment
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
			this.Name = "StatementFromServiceAssignment";
			((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// With ApplyVAT false, the VAT field is hidden and the total shows Sum. Otherwise it shows
		/// VAT and SumWithVAT.
		/// </summary>
		private void InitializeDocument()
		{
			textDocument.Value = ((IValueMap)document)["ID"];
			labelInvoiceCurrencyCode.Text = 
				((IValueMap)document)["CurrencyCode"].ToString();
			if( !(bool)((IValueMap)document)["ApplyVAT"] )
			{
				labelDocumentVAT.Visible = numericInvoiceVAT.Visible = false;
				numericInvoice.Value = ((IValueMap)document)["Sum"];
			}
			else
			{
				numericInvoiceVAT.Value = ((IValueMap)document)["VAT"];
				numericInvoice.Value = ((IValueMap)document)["SumWithVAT"];
			}
		}

		private void InitializeNewDocument()
		{
			try
			{
				using(Garrotro.Adf.Data.AdfConnection connection =
						  Garrotro.Adf.App.Session.CreateConnection())
				{
					connection.Open();
					using(Garrotro.Adf.Data.AdfCommand nextPaymentDateGet =
							  App.DataManager.GetCommand("pjm6NextPaymentDateGet"))
					{
						// Parameters are cleared and ProjectID added by name rather than set on a
						// predefined parameter.
						nextPaymentDateGet.Parameters.Clear();
						nextPaymentDateGet.Parameters.AddWithValue(
							"@ProjectID", ((IValueMap)document)["ProjectID"]);

						nextPaymentDateGet.Connection = connection;

						using(Garrotro.Adf.Data.AdfDataReader dataReader =
								  nextPaymentDateGet.ExecuteReader())
						{
							// The stored next payment date is used only when a row exists and its
							// value is not null; otherwise the current date and time.
							if( dataReader.Read() &&
								dataReader["StatementNextPaymentDate"] != DBNull.Value )
							{
								calendarDate.Value = 
									(DateTime)dataReader["StatementNextPaymentDate"];
							}
							else
							{
								calendarDate.Value = DateTime.Now;
							}
						}
					}
				}
			
			}
			catch(Exception exception)
			{
				if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;
				
				App.ShowError(exception);
			}

			// A date on the first of a month bills the whole previous month: 1 March gives 1
			// February through 28 or 29 February. Any other day bills its own month: 15 March
			// gives 1 March through 31 March.
			if( calendarDate.Value.Day == 1 )
			{
				calendarStart.Value = calendarDate.Value.AddMonths(-1);
			}
			else
			{
				calendarStart.Value = calendarDate.Value.AddDays(1 - calendarDate.Value.Day);
			}
			calendarEnd.Value = calendarStart.Value.AddMonths(1).AddDays(-1);

			// The currency must be chosen before the rate, because the rate step reads
			// comboCurrency.
			InitializeCurrencyCode();
			InitializeCurrencyRate();
		}

		private void InitializeCurrencyCode()
		{
			// The null-coalescing step turns a null scalar into DBNull, so the single check below
			// catches both "no value" cases and falls back to the project's currency.
			comboCurrency.Value = 
				GetProjectStatementCurrencyDefault(((IValueMap)document)["ProjectID"])
				?? DBNull.Value;
			if( comboCurrency.Value == DBNull.Value )
			{
				comboCurrency.Value = ProjectInfo["CurrencyCode"];
			}
		}

		/// <summary>
		/// Runs the scalar command with the project ID as its only argument; the result may be null
		/// or DBNull.
		/// </summary>
		private object GetProjectStatementCurrencyDefault(object projectID)
		{
			return 
				Garrotro.Adf.App.Context.DataManager.ExecuteScalar(
				"pjm6GetProjectStatementCurrency", projectID
				);
		}

		/// <summary>
		/// When the statement currency equals the document's currency label, the rate is fixed at 1
		/// and the totals are copied. For any other currency, the rate is fetched for the chosen
		/// date without showing an error, the totals are recomputed, and the rate becomes editable.
		/// </summary>
		private void InitializeCurrencyRate()
		{
			if( comboCurrency.Value.ToString() == labelInvoiceCurrencyCode.Text )
			{
				numericRate.Value = 1m;
				numericRate.ReadOnly = true;
				buttonContractRate.Enabled = false;
				numericPayment.Value = numericInvoice.Value;
				numericPaymentVAT.Value = numericInvoiceVAT.Value;
			}
			else
			{
				if( comboCurrency.Value.ToString() == ((IValueMap)document)["CurrencyCode"].ToString() )
				{
					if( document.Contains("CurrencyRate") )
					{
						numericRate.Value = ((IValueMap)document)["CurrencyRate"];
					}
					else
					{
						numericRate.Value = DBNull.Value;
					}
					numericRate.ReadOnly = true;
					buttonContractRate.Enabled = false;
					numericPayment.Value = ((IValueMap)document)["SumWithVAT"];
					numericPaymentVAT.Value = ((IValueMap)document)["VAT"];
				}
				else
				{
					SetCurrencyRate(false);
					SetRatedValues();
					numericRate.ReadOnly = false;
					buttonContractRate.Enabled = true;
				}
			}
		}

		/// <summary>
		/// A property with side effects: a blank number may prompt the user and fill textNumber,
		/// and false means abort. A non-blank number returns true untouched.
		/// </summary>
		private bool GetNumber
		{
			get
			{
				if( String.IsNullOrEmpty(textNumber.Text.Trim()) )
				{
					string messageKey = String.Format(
						"{0}.GetDocumentNumber.{1}",
						App.DocumentManager.GetClassGuid("Pjm5.Statement"),
						"ShowOptionalMessage"
						);
					// A missing setting counts as true, so the prompt is shown until the user
					// ticks the option.
					object showMessageSetting = App.Settings[messageKey];
					if(
						showMessageSetting == null ||
						(bool)showMessageSetting
						)
					{
						MessageBoxParameters messageParameters = new MessageBoxParameters(
							Garrotro.ProjectMate.UI.Properties.Resources.ConfirmDocumentNumberGeneration,
							App.ProductName,
							MessageBoxButtons.YesNoCancel,
							MessageBoxIcon.Information);
						messageParameters.OptionText =
							Garrotro.ProjectMate.UI.Properties.Resources.AlwaysGenerateDocumentNumber;
						messageParameters.Checked = false;

						DialogResult result = App.ShowMessage(messageParameters);
						// Cancel aborts. Any other answer stores the inverse of the tick box, so
						// ticking suppresses future prompts, and those later runs generate without
						// asking.
						if( result == DialogResult.Cancel ) return false;

						App.Settings[messageKey] = !messageParameters.Checked;
						
						// No proceeds with the number left blank.
						if( result == DialogResult.No ) return true;
					}

					// The supplier company and project come from the document when present,
					// otherwise from the cached project row.
					object companyID =
						document.Contains("SupplierCompanyID") ?
							((IValueMap)document)["SupplierCompanyID"] :
							ProjectInfo["SupplierCompanyID"];
					object projectID =
						document.Contains("ProjectID") ?
							((IValueMap)document)["ProjectID"] :
							ProjectInfo["ID"];

						try
						{
							GenerateNumber(companyID, projectID);
						}
						catch(Exception exception)
						{
							if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

							App.ShowError(
								Garrotro.ProjectMate.UI.Properties.Resources.StatementNumberCannotBeGenerated
								);

							return false;
						}
				}

				return true;
			}
		}

		/// <summary>
		/// Runs in this order: number (which may prompt or generate), then currency, then rate,
		/// which must be present and greater than zero. The first failure shows its message and
		/// returns false.
		/// </summary>
		private bool ValidateData()
		{
			if( !GetNumber ) return false;

			if( comboCurrency.Value == DBNull.Value )
			{
				App.ShowError( 
					Garrotro.ProjectMate.UI.Properties.Resources.InvoiceCurrencyIsNotDefined
					);

				return false;
			}

			if(
				numericRate.Value == DBNull.Value ||
				(decimal)numericRate.Value <= 0
				)
			{
				App.ShowError(
					Garrotro.ProjectMate.UI.Properties.Resources.CurrencyRateIsNotDefined
					);
				return false;
			}

			return true;
		}
		/// <summary>
		/// Returns true once the command ran, even when no row came back and createdItem stays
		/// null. Non-critical errors, including one thrown by FileAs, are shown and give false.
		/// </summary>
		private bool GenerateDocument()
		{
			if( ValidateData() )
			{
				const string commandID = "pjm6GenerateStatementFromServiceAssignment";

				try
				{
					using(AdfConnection connection =
							  App.Session.CreateConnection())
					{
						connection.Open();
						using(AdfCommand command =
								  App.DataManager.GetCommand(commandID))
						{
							command.Connection = connection;
							command.Parameters["@ID"].Value = ((IValueMap)document)["ID"];
							command.Parameters["@Number"].Value = textNumber.Text;
							command.Parameters["@Date"].Value = calendarDate.Value;
							command.Parameters["@FileAs"].Value = FileAs;
							command.Parameters["@PeriodStart"].Value = calendarStart.Value;
							command.Parameters["@PeriodEnd"].Value = calendarEnd.Value;
							command.Parameters["@CurrencyCode"].Value = comboCurrency.Value;
							command.Parameters["@CurrencyRate"].Value = numericRate.Value;

							DataTable result = new DataTable();
							AdfDataAdapter adapter = new AdfDataAdapter(command);
							adapter.Fill(result);

							if( result.Rows.Count > 0 ) createdItem = new DocumentRecord(result.Rows[0]);
						}
					}

					return true;
				}
				catch(Exception exception)
				{
					if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

					App.ShowError(exception);
				}
			}

			return false;
		}

		/// <summary>
		/// Null until a generation run returned a row.
		/// </summary>
		public DocumentRecord CreatedItem
		{
			get { return createdItem; }
		}

		/// <summary>
		/// Read once, when the dialog is constructed.
		/// </summary>
		string nationalCurrency = GlobalSettings.NationalCurrency;

		/// <summary>
		/// If the rate is null, the totals are left unchanged. For the document's own currency, its
		/// totals are copied as they are.
		/// </summary>
		private void SetRatedValues()
		{
			if( numericRate.Value != DBNull.Value )
			{
				decimal currencyRate = (decimal)numericRate.Value;
				string currencyCode = comboCurrency.Value.ToString();
				decimal newSumWithVAT = 0;
				decimal newVAT = 0;

				if( ((IValueMap)document)["CurrencyCode"].ToString() == currencyCode )
				{
					newSumWithVAT = (decimal)((IValueMap)document)["SumWithVAT"];
					newVAT = (decimal)((IValueMap)document)["VAT"];
				}
				else
				{
					// The rate is a national-currency amount per unit of the other currency, so it is
					// inverted when the statement's currency is not the national one.
					if( currencyCode != nationalCurrency )
					{
						currencyRate = 1 / currencyRate;
					}

					// Example with Price 1000, entered rate 2 inverted to 0.5, and VATRate 0.2.
					// VAT excluded: the sum is 500, VAT 100, total 600. VAT included: VAT = 500 *
					// 0.2 / 1.2 = 83.33 and the total stays 500.
					bool vatIsIncluded = (bool)((IValueMap)document)["VatIsIncluded"];

					decimal vatRate = (decimal)ProjectInfo["VATRate"];

					newSumWithVAT = MathUtility.Round2(
						(decimal)((IValueMap)document)["Price"] * currencyRate);

					newVAT = vatIsIncluded ? 
						MathUtility.Round2(newSumWithVAT * vatRate / (1 + vatRate)) : 
						MathUtility.Round2(newSumWithVAT * vatRate);

					newSumWithVAT = vatIsIncluded ? newSumWithVAT : newSumWithVAT + newVAT;
				}
				numericPayment.Value = newSumWithVAT;
				numericPaymentVAT.Value = newVAT;
			}
		}

		/// <summary>
		/// Outside App.IsCreated this yields an empty string. Otherwise it formats the number and
		/// date through the statement template for the company and project, and it throws when no
		/// template exists. The project ID always comes from ProjectInfo here.
		/// </summary>
		private object FileAs
		{
			get
			{
				if( App.IsCreated )
				{
					object companyID =
						document.Contains("SupplierCompanyID") ?
							((IValueMap)document)["SupplierCompanyID"] :
							ProjectInfo["SupplierCompanyID"];

					DocumentNumber documentNumberTemplate = 
						DocumentNumber.GetDocumentNumberTemplate(
						(int)companyID,
						ProjectInfo["ID"],
						Garrotro.Adf.App.DocumentManager.GetClassGuid("Pjm5.Statement")	
						);

					if( documentNumberTemplate == null )
						throw new Exception(
							Garrotro.ProjectMate.UI.Properties.Resources.ConfirmDocumentNumberGeneration
							);

					return documentNumberTemplate.FormatName(
						textNumber.Text, calendarDate.Value);
				}
				else
				{
					return String.Empty;
				}
			}
		}

		/// <summary>
		/// Requests a number for the company, project, statement class and current date, then
		/// writes its formatted form into textNumber. It overwrites any number already typed.
		/// </summary>
		private void GenerateNumber(object companyID, object projectID)
		{
			DocumentNumber documentNumber = DocumentNumber.GetDocumentNumber(
				(int)companyID,
				projectID,
				App.DocumentManager.GetClassGuid("Pjm5.Statement"),
				calendarDate.Value,
				true);
			textNumber.Text = documentNumber.FormatNumber();
		}


		/// <summary>
		/// Resolves company and project the same way as GetNumber, but always regenerates, whatever
		/// is in textNumber.
		/// </summary>
		private void buttonNumber_Click(object sender, EventArgs e)
		{
			try
			{
				object companyID =
					document.Contains("SupplierCompanyID") ?
					((IValueMap)document)["SupplierCompanyID"] :
					ProjectInfo["SupplierCompanyID"];
				object projectID =
					document.Contains("ProjectID") ?
					((IValueMap)document)["ProjectID"] :
					ProjectInfo["ID"];

				GenerateNumber(companyID, projectID);
			}
			catch(Exception exception)
			{
				if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

				App.ShowError(exception);
			}
		}

		/// <summary>
		/// Recalculates the rate and totals for the new currency, with handlers detached so the
		/// writes to numericRate do not re-enter.
		/// </summary>
		private void comboCurrency_ValueChanged(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				InitializeCurrencyRate();
			}
			catch(Exception exception)
			{
				if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// With a national statement currency this returns {statement, invoice}; otherwise
		/// {invoice, statement}. SetCurrencyRate converts from element 1 to element 0.
		/// </summary>
		private string[] CurrencyCodes(string statementCurrency, string invoiceCurrency)
		{
			return statementCurrency == GlobalSettings.NationalCurrency ? 
				new string[]{ statementCurrency, invoiceCurrency } : new string[]{ invoiceCurrency, statementCurrency };					
		}

		/// <summary>
		/// showError is passed to GetRate: false during load, so no message appears; true from the
		/// button.
		/// </summary>
		private void SetCurrencyRate(bool showError)
		{
			string[] codes
				= CurrencyCodes(
				comboCurrency.Value.ToString(),
				labelInvoiceCurrencyCode.Text
				);

			Garrotro.Adf.Data.Currency from =
				new Garrotro.Adf.Data.Currency(
				codes[1]
				);

			numericRate.Value = from.GetRate(
				new Garrotro.Adf.Data.Currency(
				codes[0]
				), calendarDate.Value, showError);
		}

		/// <summary>
		/// Re-fetches the rate for the current date, with errors shown, and recomputes the totals.
		/// </summary>
		private void buttonContractRate_Click(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{

				SetCurrencyRate(true);
				SetRatedValues();

			}

			catch(Exception exception)
			{
				if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// buttonOk carries DialogResult OK, so resetting it to None keeps the dialog open
			// after a rejected validation or a failed run.
			if( !GenerateDocument() ) DialogResult = DialogResult.None;
		}

		/// <summary>
		/// Also runs on every rate ValueChanged through WireEvents. It recomputes only for a null
		/// or positive rate, and a null rate leaves the totals unchanged.
		/// </summary>
		private void numericRate_Validated(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				if(
					numericRate.Value == DBNull.Value ||
					(decimal)numericRate.Value > 0
					)
				{
					SetRatedValues();
				}
			}
			catch(Exception exception)
			{
				if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

		/// <summary>
		/// UnwireEvents does not detach this handler. The condition holds unless the currency
		/// matches both the label and the document's currency code. Yes reuses the contract-rate
		/// handler.
		/// </summary>
		private void calendarDate_ValueChanged(object sender, EventArgs e)
		{
			if(
				comboCurrency.Value.ToString() != labelInvoiceCurrencyCode.Text ||
				comboCurrency.Value.ToString() != 
				((IValueMap)document)["CurrencyCode"].ToString()
				)
			{
				// An empty currency skips the question.
				if( !String.IsNullOrEmpty(comboCurrency.Value.ToString()) )
				{
					System.Windows.Forms.DialogResult buttonResult = 
						System.Windows.Forms.DialogResult.Yes;
					buttonResult = App.Question(
						Garrotro.ProjectMate.UI.Properties.Resources.ChangeCurrencyRateByDateQuestion,
						System.Windows.Forms.MessageBoxButtons.YesNo
						);

					if( buttonResult == DialogResult.Yes )
					{
						buttonContractRate_Click(sender, e);
					}
				}
			}
		}

		/// <summary>
		/// A missing or non-positive rate only shows a message; focus still leaves. A valid rate
		/// recomputes the totals.
		/// </summary>
		private void numericRate_Leave(object sender, EventArgs e)
		{
			UnwireEvents();
			try
			{
				if(
					numericRate.Value == DBNull.Value ||
					(decimal)numericRate.Value <= 0
					)
				{
					App.ShowError(
						Garrotro.ProjectMate.UI.Properties.Resources.CurrencyRateIsNotDefined
						);
				}
				else
				{
					SetRatedValues();
				}
			}
			catch(Exception exception)
			{
				if( Garrotro.Adf.Common.IsCriticalException(exception) ) throw;

				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}
	}
}
