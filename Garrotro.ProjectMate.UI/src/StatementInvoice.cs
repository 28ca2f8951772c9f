/*
 * Creates an invoice from one selected record: a statement, service request, calculation, time
 * entry or expense. The constructor resolves the source record. OnLoad then captions the reference
 * by class, InitializeDocument fills the total, VAT and service type, and InitializeNewDocument
 * sets the date, bank account, currency, rate and description before the change handlers are
 * attached. The currency, account, advance and rate-button handlers detach the linked handlers
 * while they recompute the rate or description. On OK the input is validated and a number
 * generated if needed, a stored procedure builds the invoice from the record's XML, and listed
 * advances are linked to the new row exposed by CreatedItem.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.CommandBars;

using Janus.Windows.GridEX;
using Janus.Windows.CalendarCombo;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The parameterless constructor leaves context and document null, while OnLoad and every
	/// initialisation step read document, so the dialog depends on the IContext constructor.
	/// </summary>
	public class StatementInvoice : ModalDialog
	{
		protected ButtonEx buttonOk;
		protected ButtonEx buttonCancel;
		protected PictureButton buttonNumber;
		
		protected TextBoxEx textNumber;
		protected Label labelNumber;
		protected Garrotro.Adf.UI.CalendarCombo calendarDate;
		protected Label labelDate;
		protected Label labelDocument;
		protected NumericEditEx numericInvoiceVAT;
		protected NumericEditEx numericInvoice;
		protected Label labelDocumentVAT;
		protected Label labelInvoiceCurrencyCode;
		protected Label labelDocumentSum;
		protected Separator separatorFirst;
		protected NumericEditEx numericRate;
		protected Label labelCurrencyCode;
		protected PictureButton buttonContractRate;
		protected Label label1;
		private Garrotro.Adf.UI.DropDownList comboCurrency;
		private System.ComponentModel.Container components = null;
		protected DocumentReference textDocument;
		private System.Windows.Forms.Label labelAccount;
		private Garrotro.Adf.UI.DropDownList dropSupplierAcc;
		protected CheckBoxEx checkAdvance;
		protected Garrotro.Adf.UI.AutoTextBox textDescription;
		protected System.Windows.Forms.Label labelDescription;
		private IContext context = null;
		/// <summary>
		/// The source record. Its Class number picks the branch in OnLoad, InitializeDocument,
		/// InitializeCurrencyCode and InitializeDocumentCharacteristic, while GenerateDocument
		/// matches its Guid instead.
		/// </summary>
		private IDataItem document = null;
		private Separator separator2;
		private TextListBox listInvoice;
		private ButtonEx pictureButtonInvoice;

		/// <summary>
		/// Backing field for ProjectInfo, filled on the first successful query.
		/// </summary>
		private DataRow projectInfo = null;
		private Garrotro.Adf.UI.DropDownList comboServiceType;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Set only when the generating procedure returns the new invoice row; it stays null
		/// otherwise, including when the dialog is cancelled.
		/// </summary>
		private DocumentRecord createdItem = null;
		/// <summary>
		/// Reads the horizontal DPI through a Graphics made for the desktop window handle. At any
		/// other DPI the designed layout is kept.
		/// </summary>
		private void CenterButtons120dpi()
		{
			using (System.Drawing.Graphics _current = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
			{
				int _dpiX;
				// At 120 dpi the OK and Cancel buttons are moved down one pixel.
				_dpiX = (int) _current.DpiX;  // need explicit cast to int

				if (_dpiX == 120)
				{
                    buttonCancel.Location = new Point(buttonCancel.Location.X, buttonCancel.Location.Y + 1);
                    buttonOk.Location = new Point(buttonOk.Location.X, buttonOk.Location.Y + 1);
				}
			}

		}
		private string fileAs = string.Empty;
		private string nationalCurrency = GlobalSettings.NationalCurrency;
        public StatementInvoice()
        {
            InitializeComponent();
                        CenterButtons120dpi();
        }
		/// <summary>
		/// InitializeComponent runs before the DPI shift so that the buttons being moved already
		/// exist.
		/// </summary>
		public StatementInvoice(IContext context)
		{
			InitializeComponent();
			CenterButtons120dpi();

			this.context = context;
			
			// A time entry is loaded with GetInfoByID. An XmlDataDocument is used as given. Every
			// other item is reloaded by ID from its document class.
			if (context.SelectedItem.GetType().FullName == "Garrotro.ProjectMate.Data.TimeEntry")
			{
				document = App.DocumentManager.Documents[context.SelectedItem.Guid].GetInfoByID(context.SelectedItem["ID"]);
			}
			else if (context.SelectedItem is XmlDataDocument)
			{
				document = context.SelectedItem;
			}
			else
			{
				document = App.DocumentManager.Documents[context.SelectedItem.Guid].GetByID(context.SelectedItem["ID"]);
			}
		}
		
		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI (e);
			
			// The service type can only be chosen when the invoice is not an advance. When it is
			// locked, its value is cleared so that no service type is sent with an advance.
			comboServiceType.Enabled = !checkAdvance.Checked || !checkAdvance.Enabled;
			
			// Comparing first means the value is written once, not on every UI update.
			if (!comboServiceType.Enabled && comboServiceType.Value != System.DBNull.Value)
				comboServiceType.Value = System.DBNull.Value;
		}
		
		/// <summary>
		/// The value is loaded once and cached. If the query fails or returns no rows, this stays
		/// null, and it is queried again on the next access.
		/// </summary>
		DataRow ProjectInfo {
			get {
				if (projectInfo != null)
					return projectInfo;

				try
				{
					using (AdfConnection _connection = App.Session.CreateConnection())
					{
						_connection.Open();
						using (AdfCommand _command = App.DataManager.GetCommand("pjm5ProjectGetInfo"))
						{
							_command.Connection = _connection;
							// The project is located by the document's ProjectID.
							_command.Parameters["@ID"].Value = document["ProjectID"];

							DataTable _table = new DataTable();
							AdfDataAdapter _adapter = new AdfDataAdapter(_command);
							_adapter.Fill(_table);
							if (_table.Rows.Count > 0)
							{
								// Only the first returned row is kept.
								projectInfo = _table.Rows[0];
							}
						}
					}
				}
				catch (Exception ex)
				{
					App.ShowError(ex);
				}
				return projectInfo;
			} 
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

		#region Initialization
		/// <summary>
		/// Handlers are detached while the controls are filled, so filling them does not fire the
		/// currency, advance and account handlers. They are attached again only after both
		/// initialisation steps.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			UnwireEvents();

			// The class sets the caption and which class and autocomplete list textDocument
			// searches. For any other class the designer's invoice settings stay.
			if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Statement"))
			{
				labelDocument.Text = string.Format("{0}:", Properties.Resources.Statement);
				textDocument.AutoCompleteList = "Statement";
				textDocument.DocumentClass = "Pjm5.Statement";
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
			{
				labelDocument.Text = string.Format("{0}:", Properties.Resources.ServiceRequest);
				textDocument.AutoCompleteList = "ServiceRequest";
				textDocument.DocumentClass = "Pjm5.ServiceRequest";
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Calculation"))
			{
				labelDocument.Text = string.Format("{0}:", Properties.Resources.Pjm5Calculation);
				textDocument.AutoCompleteList = "Calculation";
				textDocument.DocumentClass = "Pjm5.Calculation";
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.TimeEntry"))
			{
				labelDocument.Text = string.Format("{0}:", Properties.Resources.Pjm5TimeEntry);
				textDocument.AutoCompleteList = "TimeEntry";
				textDocument.DocumentClass = "Pjm5.TimeEntry";
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Expense"))
			{
				labelDocument.Text = string.Format("{0}:", Properties.Resources.Pjm5Expense);
				textDocument.AutoCompleteList = "Expense";
				textDocument.DocumentClass = "Pjm5.Expense";
			}

			// InitializeDocument must run before InitializeNewDocument. It loads the advance list,
			// which InitializeCurrencyCode checks to narrow the accounts, and it fills
			// textDocument, which InitializeDocumentCharacteristic reads.
			InitializeDocument();
			InitializeNewDocument();
			WireEvents();
			
			// The base handler runs only after the controls are filled and the handlers wired.
			base.OnLoad (e);
		}


		#endregion

		#region Event handling webbing
		/// <summary>
		/// Each handler below detaches these events while it changes linked controls, then
		/// reattaches them in finally. This stops currency, account and advance changes from
		/// triggering each other.
		/// </summary>
		void UnwireEvents()
		{
			// Removing a handler that is not attached does nothing, which is the case at the first
			// call in OnLoad.
			comboCurrency.ValueChanged -= new EventHandler(comboCurrency_ValueChanged);
			checkAdvance.CheckedChanged -= new EventHandler(checkAdvance_CheckedChanged);
			dropSupplierAcc.ValueChanged -= new EventHandler(dropSupplierAcc_ValueChanged);
		}

		/// <summary>
		/// Adding a handler twice would make it run twice per change, so each WireEvents call
		/// follows an UnwireEvents call; the handlers keep that pairing by reattaching in finally.
		/// </summary>
		void WireEvents()
		{
			comboCurrency.ValueChanged += new EventHandler(comboCurrency_ValueChanged);
			checkAdvance.CheckedChanged += new EventHandler(checkAdvance_CheckedChanged);
			dropSupplierAcc.ValueChanged += new EventHandler(dropSupplierAcc_ValueChanged);
		}
		#endregion
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatementInvoice));
			this.buttonOk = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonNumber = new Garrotro.Adf.UI.PictureButton();
			this.textNumber = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.labelNumber = new System.Windows.Forms.Label();
			this.calendarDate = new Garrotro.Adf.UI.CalendarCombo();
			this.labelDate = new System.Windows.Forms.Label();
			this.textDocument = new Garrotro.Adf.UI.DocumentReference();
			this.labelDocument = new System.Windows.Forms.Label();
			this.numericInvoiceVAT = new Garrotro.Adf.UI.NumericEditEx();
			this.numericInvoice = new Garrotro.Adf.UI.NumericEditEx();
			this.labelDocumentVAT = new System.Windows.Forms.Label();
			this.labelInvoiceCurrencyCode = new System.Windows.Forms.Label();
			this.labelDocumentSum = new System.Windows.Forms.Label();
			this.separatorFirst = new Garrotro.Adf.UI.Separator();
			this.numericRate = new Garrotro.Adf.UI.NumericEditEx();
			this.labelCurrencyCode = new System.Windows.Forms.Label();
			this.buttonContractRate = new Garrotro.Adf.UI.PictureButton();
			this.label1 = new System.Windows.Forms.Label();
			this.comboCurrency = new Garrotro.Adf.UI.DropDownList();
			this.labelAccount = new System.Windows.Forms.Label();
			this.dropSupplierAcc = new Garrotro.Adf.UI.DropDownList();
			this.checkAdvance = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.textDescription = new Garrotro.Adf.UI.AutoTextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.separator2 = new Garrotro.Adf.UI.Separator();
			this.listInvoice = new Garrotro.Adf.UI.TextListBox();
			this.pictureButtonInvoice = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.comboServiceType = new Garrotro.Adf.UI.DropDownList();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
			this.SuspendLayout();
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
			// buttonNumber
			// 
			this.buttonNumber.Image = ((System.Drawing.Image)(resources.GetObject("buttonNumber.Image")));
			resources.ApplyResources(this.buttonNumber, "buttonNumber");
			this.buttonNumber.Name = "buttonNumber";
			this.buttonNumber.Click += new System.EventHandler(this.buttonNumber_Click);
			// 
			// textNumber
			// 
			resources.ApplyResources(this.textNumber, "textNumber");
			this.textNumber.MaxLength = 32;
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
			this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
			this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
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
			// textDocument
			// 
			this.textDocument.AutoCompleteList = "Invoice";
			this.textDocument.BackColor = System.Drawing.Color.WhiteSmoke;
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
			// numericInvoiceVAT
			// 
			this.numericInvoiceVAT.AllowNegative = true;
			this.numericInvoiceVAT.FormatString = "#,##0.00";
			this.numericInvoiceVAT.IsNull = false;
			resources.ApplyResources(this.numericInvoiceVAT, "numericInvoiceVAT");
			this.numericInvoiceVAT.Name = "numericInvoiceVAT";
			this.numericInvoiceVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.numericInvoiceVAT.ReadOnly = true;
			// 
			// numericInvoice
			// 
			this.numericInvoice.AllowNegative = true;
			this.numericInvoice.FormatString = "#,##0.00";
			this.numericInvoice.IsNull = false;
			resources.ApplyResources(this.numericInvoice, "numericInvoice");
			this.numericInvoice.Name = "numericInvoice";
			this.numericInvoice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			this.numericInvoice.ReadOnly = true;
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
			// separatorFirst
			// 
			resources.ApplyResources(this.separatorFirst, "separatorFirst");
			this.separatorFirst.Name = "separatorFirst";
			// 
			// numericRate
			// 
			this.numericRate.AllowNegative = true;
			this.numericRate.FormatString = "0.00##";
			this.numericRate.IsNull = false;
			resources.ApplyResources(this.numericRate, "numericRate");
			this.numericRate.Name = "numericRate";
			this.numericRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
			// 
			// labelCurrencyCode
			// 
			resources.ApplyResources(this.labelCurrencyCode, "labelCurrencyCode");
			this.labelCurrencyCode.BackColor = System.Drawing.Color.Transparent;
			this.labelCurrencyCode.Name = "labelCurrencyCode";
			// 
			// buttonContractRate
			// 
			this.buttonContractRate.Image = ((System.Drawing.Image)(resources.GetObject("buttonContractRate.Image")));
			resources.ApplyResources(this.buttonContractRate, "buttonContractRate");
			this.buttonContractRate.Name = "buttonContractRate";
			this.buttonContractRate.Click += new System.EventHandler(this.buttonContractRate_Click);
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
			this.comboCurrency.ShowOpenButton = false;
			this.comboCurrency.Sort = "Code ASC";
			this.comboCurrency.ValueMember = "Code";
			// 
			// labelAccount
			// 
			resources.ApplyResources(this.labelAccount, "labelAccount");
			this.labelAccount.BackColor = System.Drawing.Color.Transparent;
			this.labelAccount.Name = "labelAccount";
			// 
			// dropSupplierAcc
			// 
			this.dropSupplierAcc.DisplayMember = "Name";
			resources.ApplyResources(this.dropSupplierAcc, "dropSupplierAcc");
			this.dropSupplierAcc.ItemSource = "BankAccount";
			this.dropSupplierAcc.ShowOpenButton = false;
			this.dropSupplierAcc.Name = "dropSupplierAcc";
			this.dropSupplierAcc.ValueMember = "ID";
			// 
			// checkAdvance
			// 
			resources.ApplyResources(this.checkAdvance, "checkAdvance");
			this.checkAdvance.BackColor = System.Drawing.Color.Transparent;
			this.checkAdvance.Checked = true;
			this.checkAdvance.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkAdvance.Name = "checkAdvance";
			this.checkAdvance.UseVisualStyleBackColor = false;
			// 
			// textDescription
			// 
			resources.ApplyResources(this.textDescription, "textDescription");
			this.textDescription.Name = "textDescription";
			this.textDescription.ReadOnly = true;
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.BackColor = System.Drawing.Color.Transparent;
			this.labelDescription.Name = "labelDescription";
			// 
			// separator2
			// 
			resources.ApplyResources(this.separator2, "separator2");
			this.separator2.Name = "separator2";
			// 
			// listInvoice
			// 
			this.listInvoice.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Office2007;
			resources.ApplyResources(this.listInvoice, "listInvoice");
			this.listInvoice.Name = "listInvoice";
			// 
			// pictureButtonInvoice
			// 
			resources.ApplyResources(this.pictureButtonInvoice, "pictureButtonInvoice");
			this.pictureButtonInvoice.Name = "pictureButtonInvoice";
			this.pictureButtonInvoice.Click += new System.EventHandler(this.pictureButtonInvoice_Click);
			// 
			// comboServiceType
			// 
			this.comboServiceType.DisplayMember = "Name";
			resources.ApplyResources(this.comboServiceType, "comboServiceType");
			this.comboServiceType.ItemSource = "ServiceType";
			this.comboServiceType.Name = "comboServiceType";
			this.comboServiceType.RowFilter = "[State] = 1";
			this.comboServiceType.Sort = "Name ASC";
			this.comboServiceType.ValueMember = "ID";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Name = "label2";
			// 
			// StatementInvoice
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.comboServiceType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.checkAdvance);
			this.Controls.Add(this.separator2);
			this.Controls.Add(this.listInvoice);
			this.Controls.Add(this.pictureButtonInvoice);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textDescription);
			this.Controls.Add(this.numericRate);
			this.Controls.Add(this.numericInvoiceVAT);
			this.Controls.Add(this.numericInvoice);
			this.Controls.Add(this.textNumber);
			this.Controls.Add(this.calendarDate);
			this.Controls.Add(this.labelAccount);
			this.Controls.Add(this.dropSupplierAcc);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboCurrency);
			this.Controls.Add(this.buttonContractRate);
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
			this.Name = "StatementInvoice";
			((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Invoice gereration
		/// <summary>
		/// Loads the advances linked to the given statement through pjm5StatementAdvanceBrowse,
		/// adding one DocumentRecord per returned row.
		/// </summary>
		void RefreshAdvanceInvoiceList(IDataItem document)
		{
      // The list is cleared first, so repeated calls from checkAdvance_CheckedChanged do not add
      // the same advances twice.
      listInvoice.Clear();

			using (AdfCommand _command = App.DataManager.GetCommand("pjm5StatementAdvanceBrowse"))
			{
				_command.Parameters["@ID"].Value = document["ID"];
				using (AdfConnection _connection = App.Session.CreateConnection())
				{
					// A failure to open the connection is not caught here and reaches the caller.
					_connection.Open();

					try
					{
						_command.Connection = _connection;
						using (AdfDataAdapter _adapter = new AdfDataAdapter(_command))
						{
							DataTable _table = new DataTable();
							_adapter.Fill(_table);
							foreach (DataRow row in _table.Rows)
							{
								listInvoice.Items.Add(new DocumentRecord(row));
							}
						}

            // Advances already linked to the statement lock the list, so the user can add no
            // others.
            if (listInvoice.Items.Count > 0)
            {
              listInvoice.ReadOnly = true;
              pictureButtonInvoice.Enabled = false;
            }
					}
					catch (Exception ex)
					{
						App.ShowError(ex);
					}
					finally
					{
						_connection.Close();
					}
				}
			}
		}

		/// <summary>
		/// Shows the source record's total and VAT in the read-only boxes, reads the project
		/// currency and takes the service type where the class has one.
		/// </summary>
		void InitializeDocument()
		{
			decimal _total = 0;
			decimal _vat = 0;
			// This stays DBNull for statements, time entries and expenses, so these start with no
			// service type.
			object serviceTypeID = DBNull.Value;

			textDocument.Value = document["ID"];
			// This label holds the project currency. InitializeCurrencyRate, SetCurrencyRate and
			// calendarDate_ValueChanged compare or pair the invoice currency with this text.
			labelInvoiceCurrencyCode.Text = ProjectInfo["CurrencyCode"].ToString();
      // The list and its add button are made editable before the statement branch, which locks
      // them again when advances are found.
      listInvoice.ReadOnly = false;
      pictureButtonInvoice.Enabled = true;

			if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Statement"))
			{
        RefreshAdvanceInvoiceList(document);

				// Statements, calculations and expenses read the TotalWithVATPC and VATPC columns,
				// while service requests read TotalWithVAT and VAT.
				_total = (decimal)document["TotalWithVATPC"];
				_vat = (decimal)document["VATPC"];
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
			{
				_total = (decimal)document["TotalWithVAT"];
				_vat = (decimal)document["VAT"];

				serviceTypeID = document["ServiceTypeID"];
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Calculation"))
			{
				_total = (decimal)document["TotalWithVATPC"];
				_vat = (decimal)document["VATPC"];

				serviceTypeID = document["ServiceTypeID"];
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.TimeEntry"))
			{
				// A time entry has no stored total, so it is Rate times BillableHour, for example
				// 100 × 12 = 1200.
				_total = (decimal)document["Rate"] * (decimal)document["BillableHour"];
				// The VAT rate comes from the CommonBusiness parameter, 0.00 when unset, which
				// makes VAT 0 in both branches below.
				decimal vatRate = (decimal)App.Session.GetParameterValue("CommonBusiness", "VATRate", 0.00M);
				if ((bool)document["RatesWithVAT"])
				{
					// When rates already include VAT, the VAT share is total*rate/(rate+1). With a
					// total of 1200 and a rate of 0.20, this gives 1200*0.20/1.20 = 200, and the
					// total stays 1200.
					_vat = MathUtility.Round2(_total*vatRate/(vatRate + 1.00M));
				}
				else
				{
					// When rates exclude VAT, VAT is added on top. With 1000 at 0.20, VAT is 200
					// and the total becomes 1200.
					_vat = MathUtility.Round2(_total * vatRate);
					_total += _vat;
				}
			}
			else if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Expense"))
			{
				_total = (decimal)document["TotalWithVATPC"];
				_vat = (decimal)document["VATPC"];
			}

			// For a project without VAT the VAT share is taken out of the total, so 1200 with 200
			// VAT shows as 1000 with 0 VAT. This applies to every document class.
			if (!(bool)ProjectInfo["ApplyVAT"])
			{
				_total -= _vat;
				_vat = 0;
			}

			// These values are only shown. The invoice amounts are built by the procedure from the
			// record's XML.
			numericInvoice.Value = _total;
			numericInvoiceVAT.Value = _vat;
			comboServiceType.Value = serviceTypeID;
        }

		/// <summary>
		/// Sets the date from a Date column, or else from StartTime. If the record has neither, the
		/// designer's date stays.
		/// </summary>
		void InitializeNewDocument()
		{
			if (document.Contains("Date"))
			{
				// calendarDate_ValueChanged is not among the handlers UnwireEvents detaches, so
				// setting the date runs it. If comboCurrency still holds DBNull, whose text is
				// empty, it asks nothing.
				calendarDate.Value = (DateTime)document["Date"];
			}
			else if (document.Contains("StartTime"))
			{
				calendarDate.Value = (DateTime)document["StartTime"];
			}

			// The date is set first because SetCurrencyRate looks the rate up for
			// calendarDate.Value. InitializeCurrencyCode must precede SetDocumentCurrencyCode,
			// which compares the comboCurrency.Value it sets.
			InitializeCurrencyCode();
			SetDocumentCurrencyCode();
			InitializeDocumentCharacteristic();
		}

		/// <summary>
		/// Sets the advance check box and the description. A non-statement record cannot be an
		/// advance, so the box is cleared and locked and the description is made editable and
		/// filled from the record.
		/// </summary>
		void InitializeDocumentCharacteristic()
		{
			if ((System.Int16)document["Class"] != App.DocumentManager.GetClass("Pjm5.Statement"))
			{
				checkAdvance.Checked = false;
				checkAdvance.Enabled = false;
				textDescription.ReadOnly = false;

				System.Int16 _classCalculation = App.DocumentManager.GetClass("Pjm5.Calculation");
				System.Int16 _classTimeEntry = App.DocumentManager.GetClass("Pjm5.TimeEntry");
				System.Int16 _classExpense = App.DocumentManager.GetClass("Pjm5.Expense");
				System.Int16 _classServiceRequest = App.DocumentManager.GetClass("Pjm5.ServiceRequest");
				// Each of the four non-statement classes handled in OnLoad matches here. Any other
				// class takes the FileAs of the referenced item.
				if (
          (textDocument.SelectedItem.Class == _classCalculation) ||
          (textDocument.SelectedItem.Class == _classTimeEntry) ||
          (textDocument.SelectedItem.Class == _classExpense) ||
          ((textDocument.SelectedItem.Class == _classServiceRequest))
          )
				{
					// The record is reloaded by ID through its class only when the loaded item
					// lacks a Description column.
					IDataItem _document = document.Contains("Description") ? document : App.DocumentManager.Documents[textDocument.SelectedItem.Class].GetByID(document["ID"]);
					if (_document.Contains("Description"))
						textDescription.Text = (_document["Description"] == DBNull.Value) ? _document["FileAs"].ToString() : _document["Description"].ToString();
					else
						textDescription.Text = string.Empty;
				}
				else
					textDescription.Text = textDocument.SelectedItem.FileAs;
			}
			else
			{
				// A statement with a payment above zero cannot be billed as an advance. The
				// advance list is cleared and a payment description is filled in instead.
				if((decimal)document["PaymentValue"] + (decimal)document["PaymentVAT"] > 0)
				{
					checkAdvance.Checked = false;
					checkAdvance.Enabled = false;
					textDescription.ReadOnly = false;
					textDescription.Text = GetInvoiceDescription();
					listInvoice.Clear();
					pictureButtonInvoice.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Fills the PaymentByStatement resource with these arguments, in this order: period start
		/// and end, the project's contract number and date, and the statement's number and date.
		/// The resource decides how they appear.
		/// </summary>
		string GetInvoiceDescription()
		{
			return string.Format(
				Properties.Resources.PaymentByStatement,
				document["PeriodStart"],
                document["PeriodEnd"],
				ProjectInfo["ContractNumber"],
				ProjectInfo["ContractDate"],
				document["Number"],
				document["Date"]);
		}

      void InitializeCurrencyCode()
		{
			object _companyID = DBNull.Value;
			// Statements, service requests and calculations carry their own SupplierCompanyID.
			// Time entries and expenses take it from the project.
			if (((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Statement")) ||
				((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.ServiceRequest")) || 
				((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Calculation")))
			{
				_companyID = document["SupplierCompanyID"];
			}
			else
			{
				_companyID = ProjectInfo["SupplierCompanyID"];
			}
			// Only active accounts of the supplier company are offered. Once advance invoices are
			// listed, the choice is also limited to the document's currency, so that it matches
			// the advances.
			string _filter = string.Format("[CompanyID]={0} AND [State]=1", _companyID);
			// The list holds items at this point only when RefreshAdvanceInvoiceList found
			// advances for a statement.
			if ((listInvoice.Items.Count > 0) && (document.Contains("CurrencyCode")))
			{
				_filter += string.Format(" AND [CurrencyCode]='{0}'", document["CurrencyCode"]);
			}
			this.dropSupplierAcc.RowFilter = _filter;

			Guid _classProject = App.DocumentManager.GetClassGuid("Pjm5.Project");
			// The project is loaded again through the document manager to read its BankAccountID,
			// which ProjectInfo is not used for.
			IDataItem _project = App.DocumentManager.Documents[_classProject].GetByID(document["ProjectID"]);
			// The project's own bank account wins. If it has none and exactly one account passes
			// the filter, that one is chosen.
			if (_project["BankAccountID"] != System.DBNull.Value)
				dropSupplierAcc.Value = _project["BankAccountID"];
			if (dropSupplierAcc.Value == System.DBNull.Value && dropSupplierAcc.Items.Count == 1)
			{
				NamedObject _namedObject = (NamedObject)dropSupplierAcc.Items[0];
				dropSupplierAcc.Value = _namedObject.Value;
			}
			// The chosen account's currency sets the invoice currency. After that come the
			// document's currency, or for a document without one its FromCurrencyCode, and last
			// the project currency.
			if (dropSupplierAcc.Value != System.DBNull.Value)
			{
				// _project is reused here to hold the selected account's data item.
				_project = dropSupplierAcc.DataItem;
				if (_project["CurrencyCode"] != System.DBNull.Value)
					comboCurrency.Value = _project["CurrencyCode"];
			}

			if (comboCurrency.Value == System.DBNull.Value)
				comboCurrency.Value = document.Contains("CurrencyCode") ? document["CurrencyCode"] : document["FromCurrencyCode"];

			if (comboCurrency.Value == System.DBNull.Value)
				comboCurrency.Value = ProjectInfo["CurrencyCode"];

			// Limits the currency list to the single code chosen, so the currency follows the bank
			// account rather than free choice.
			comboCurrency.RowFilter = string.Format("[Code]='{0}'", comboCurrency.Value);
		}

		/// <summary>
		/// Sets numericRate for the chosen invoice currency against the project currency shown in
		/// labelInvoiceCurrencyCode.
		/// </summary>
		void InitializeCurrencyRate()
		{
			// When the invoice currency equals the project currency, the rate is fixed at 1 and
			// cannot be edited.
			if (comboCurrency.Value.ToString() == labelInvoiceCurrencyCode.Text)
			{
				numericRate.Value = 1M;
				numericRate.ReadOnly = true;
				buttonContractRate.Enabled = false;
			}
			else
			{
				System.Int16 classStatement = App.DocumentManager.GetClass("Pjm5.Statement");
				System.Int16 classCalculation = App.DocumentManager.GetClass("Pjm5.Calculation");
				System.Int16 classExpense = App.DocumentManager.GetClass("Pjm5.Expense");
				System.Int16 documentClass = (System.Int16) document["Class"];

				// A statement keeps its own rate when the invoice is in the statement's currency.
				// An expense keeps its rate when the invoice is in the expense's source currency.
				if(documentClass == classStatement && document["CurrencyCode"].ToString() == comboCurrency.Value.ToString())
					numericRate.Value = document["CurrencyRate"];
				else if (documentClass == classExpense && document["FromCurrencyCode"].ToString() == comboCurrency.Value.ToString())
					numericRate.Value = document["CurrencyRate"];

				// A rate that is missing, 0 or 1 is treated as unset, and a calculation always
				// takes a fresh rate. In those cases the rate is looked up for the selected date
				// without showing errors.
				if (numericRate.Value == System.DBNull.Value || (decimal)numericRate.Value == 0 || (decimal)numericRate.Value == 1 || documentClass == classCalculation)
					SetCurrencyRate(false);
				// The resulting rate stays editable, and buttonContractRate can fetch it again.
				numericRate.ReadOnly = false;
				buttonContractRate.Enabled = true;
			}
		}
		#endregion
		#region Event handling
		/// <summary>
		/// With an empty number box this may prompt the user and fill textNumber through
		/// GenerateNumber. It returns false for Cancel in the prompt or for a failed generation,
		/// which stops ValidateData.
		/// </summary>
		private bool GetInvoiceNumber
		{
			get
			{
				if (String.IsNullOrEmpty(textNumber.Text.Trim()))
				{
					// The key joins the invoice class Guid with GetDocumentNumber and
					// ShowOptionalMessage.
					string selectorSettingKey = string.Format("{0}.GetDocumentNumber.{1}", App.DocumentManager.GetClassGuid("Pjm5.Invoice"), "ShowOptionalMessage");
					object selectorSettingResult = App.Settings[selectorSettingKey];
					// The prompt is shown unless the user turned it off; a missing setting counts
					// as on. No keeps the number box empty, and Yes generates a number.
					if (selectorSettingResult == null || (bool)selectorSettingResult)
					{
						MessageBoxParameters mbParams = new MessageBoxParameters(
							Properties.Resources.ConfirmDocumentNumberGeneration,
							App.ProductName,
							MessageBoxButtons.YesNoCancel,
							MessageBoxIcon.Asterisk);
						mbParams.OptionText = Properties.Resources.AlwaysGenerateDocumentNumber;
						mbParams.Checked = false;
						DialogResult result = App.ShowMessage(mbParams);

						if (result == DialogResult.Cancel)
							return false;
						// Ticking the option saves false, so the prompt is not shown again.
						App.Settings[selectorSettingKey] = !mbParams.Checked;
						if (result == DialogResult.No)
							return true;
					}

					// The supplier company and project come from the record when it has those
					// columns, else from ProjectInfo. buttonNumber_Click makes the same choice.
					object supplierCompanyID = document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : ProjectInfo["SupplierCompanyID"];
					object projectID = document.Contains("ProjectID") ? document["ProjectID"] : ProjectInfo["ID"];
					try
					{
						GenerateNumber(supplierCompanyID, projectID);
					}
					catch
					{
						App.ShowError(Properties.Resources.InvoiceNumberCannotBeGenerated);
						return false;
					}
				}
				// A typed number is kept. Text of only spaces counts as empty and triggers
				// generation.
				return true;
			}
		}

		/// <summary>
		/// The checks stop at the first failure, and each failure shows its own message. The number
		/// is checked first, so a number may be generated even when a later check fails.
		/// </summary>
		private bool ValidateData()
		{
			if (!GetInvoiceNumber)
				return false;

			if (dropSupplierAcc.Value == System.DBNull.Value)
			{
				App.ShowError(Properties.Resources.BankAccountIsNotDefined);
				return false;
			}

			if (comboCurrency.Value == System.DBNull.Value)
			{
				App.ShowError(Properties.Resources.InvoiceCurrencyIsNotDefined);
				return false;
			}

			if (numericRate.Value == System.DBNull.Value)
			{
				App.ShowError(Properties.Resources.CurrencyRateIsNotDefined);
				return false;
			}

			// A zero or negative rate is rejected with the same message as a missing one.
			if ((decimal)numericRate.Value <= 0)
			{
				App.ShowError(Properties.Resources.CurrencyRateIsNotDefined);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true only when validation passes, the record's Guid is one of the five classes
		/// and the procedure runs without throwing. Errors are shown here and false is returned.
		/// </summary>
		private bool GenerateDocument()
		{
			if (ValidateData())
			{
				if((document.Guid == App.DocumentManager.GetClassGuid("Pjm5.Statement")) ||
					(document.Guid == App.DocumentManager.GetClassGuid("Pjm5.ServiceRequest")) ||
					(document.Guid == App.DocumentManager.GetClassGuid("Pjm5.Calculation")) ||
					(document.Guid == App.DocumentManager.GetClassGuid("Pjm5.TimeEntry")) ||
					(document.Guid == App.DocumentManager.GetClassGuid("Pjm5.Expense")))
				{
					try
					{
						using (AdfConnection _connection = App.Session.CreateConnection())
						{
							_connection.Open();
							using (AdfCommand _command = App.DataManager.GetCommand("pjm5GenerateInvoiceFromRecord"))
							{
								_command.Connection = _connection;
								// The whole DataSet of the source record is sent as XML, together
								// with the number, date, account, currency, rate, advance flag,
								// service type and description chosen in the dialog.
								_command.Parameters["@Xml"].Value = document.DataSet.GetXml();
								_command.Parameters["@DocumentClass"].Value = document["Class"];
								_command.Parameters["@Number"].Value = textNumber.Text;
								_command.Parameters["@Date"].Value = calendarDate.Value;
								// Reading FileAs can throw, and that exception is caught below and
								// shown.
								_command.Parameters["@FileAs"].Value = FileAs;
								_command.Parameters["@BankAccountID"].Value = dropSupplierAcc.Value;
								_command.Parameters["@CurrencyCode"].Value = comboCurrency.Value;
								_command.Parameters["@CurrencyRate"].Value = numericRate.Value;
								_command.Parameters["@Advance"].Value = checkAdvance.Checked;
								_command.Parameters["@ServiceTypeID"].Value = comboServiceType.Value;
								// An empty description is sent as DBNull.
								_command.Parameters["@Description"].Value = (!String.IsNullOrEmpty(textDescription.Text)) ? textDescription.Text : (object) DBNull.Value;
								DataTable _table = new DataTable();
								AdfDataAdapter _adapter = new AdfDataAdapter(_command);

								_adapter.Fill(_table);

								// The advances are linked only when the procedure returns the new
								// invoice row. True is still returned even when no row comes back.
								if (_table.Rows.Count > 0)
								{
									DocumentRecord _createdInvoice = new DocumentRecord(_table.Rows[0]);
									// Advance links are made before createdItem is set. Link
									// failures are counted and shown rather than thrown, so the
									// invoice still counts as created.
									AppendAdvanceInvoices(_createdInvoice);
									createdItem = _createdInvoice;
								}
							}
						}
						return true;
					}
					catch (Exception exception)
					{
						App.ShowError(exception);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Links each listed advance in turn. A failure on one does not stop the rest, and the
		/// number of failures is shown once at the end, for example 2 when two of five fail.
		/// </summary>
		private void AppendAdvanceInvoices(DocumentRecord invoice)
		{
			int errors = 0 ;
			for (int i = 0; i < listInvoice.Items.Count; i++)
			{
				try
				{
					AppendAdvanceInvoice(invoice, (DocumentRecord)listInvoice.Items[i]);
				}
				catch
				{
					errors++;
				}
			}
			if (errors > 0)
			{
				App.ShowError(Properties.Resources.AdvanceAddError, errors);
			}
		}

		/// <summary>
		/// Each link opens its own connection and runs pjm5InvoiceAdvanceAppend with the invoice
		/// and advance IDs.
		/// </summary>
		private void AppendAdvanceInvoice(DocumentRecord invoice, DocumentRecord advance)
		{
			using (AdfCommand command = App.DataManager.GetCommand("pjm5InvoiceAdvanceAppend"))
			{
				command.Parameters["@ID"].Value = invoice.ID;
				command.Parameters["@AdvanceInvoiceID"].Value = advance.ID;
				using (AdfConnection connection = App.Session.CreateConnection())
				{
					connection.Open();
					command.Connection = connection;
					command.ExecuteNonQuery();
				}
			}
		}

		public DocumentRecord CreatedItem
		{
			get
			{
				return createdItem;
			}
		}

		/// <summary>
		/// Builds the invoice's display name by applying the number template for the supplier
		/// company and project to the typed number and date. While App is not created it yields an
		/// empty string.
		/// </summary>
		private object FileAs 
		{
			get
			{
				if (!App.IsCreated)
					return string.Empty;
				object company_id;
				DocumentNumber number;
				object formattedName;
				try
				{
					company_id = document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : ProjectInfo["SupplierCompanyID"];
					// The company ID is cast to int. A DBNull or other type fails here and ends in
					// the catch below.
					number = DocumentNumber.GetDocumentNumberTemplate(
						(int) company_id,
						ProjectInfo["ID"],
						App.DocumentManager.GetClassGuid("Pjm5.Invoice"));
					formattedName = number.FormatName(textNumber.Text, calendarDate.Value);
				}
				catch
				{
					// Any failure to find the template or format the name is reported with the
					// number-generation message.
					throw new Exception(Properties.Resources.ConfirmDocumentNumberGeneration);
				}
				return formattedName;				
			}
		}
		
		#region Number

		/// <summary>
		/// Gets the next invoice number for the company, project and date from DocumentNumber and
		/// writes it, formatted, into textNumber. The company ID must cast to int.
		/// </summary>
		private void GenerateNumber(object companyID, object projectID)
		{
			DocumentNumber number = DocumentNumber.GetDocumentNumber(
				(int)companyID,
				projectID,
				App.DocumentManager.GetClassGuid("Pjm5.Invoice"),
				calendarDate.Value,
				true);
			textNumber.Text = number.FormatNumber();
		}
		#endregion
		#region Event handling
		/// <summary>
		/// Generates a number without the prompt GetInvoiceNumber shows, overwriting whatever
		/// textNumber holds.
		/// </summary>
		private void buttonNumber_Click(object sender, System.EventArgs e)
		{
			try
			{
				object supplierCompanyID = document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : ProjectInfo["SupplierCompanyID"];
				object projectID = document.Contains("ProjectID") ? document["ProjectID"] : ProjectInfo["ID"];
				GenerateNumber(supplierCompanyID, projectID);
			}
			catch (Exception exception)
			{
				App.ShowError(exception);
			}
		}
		
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Without a customer company the dialog stays open, because DialogResult is set to
			// None.
			if (ProjectInfo["CustomerCompanyID"] == System.DBNull.Value)
			{
				App.ShowError(Properties.Resources.CustomerCompanyIDIsNotDefined);
				this.DialogResult = DialogResult.None;
			}
			else if (!GenerateDocument())
			{
				this.DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Recomputes the rate for the new currency through SetDocumentCurrencyCode.
		/// </summary>
		private void comboCurrency_ValueChanged(object sender, System.EventArgs e)
		{
			UnwireEvents();

			try
			{
				SetDocumentCurrencyCode();
			}
			catch (Exception exception)
			{
				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}
		

		/// <summary>
		/// Puts the national currency first when statementCurrency is the national currency, and otherwise puts invoiceCurrency
		/// first. SetCurrencyRate then takes the rate of the second code against the first.
		/// </summary>
		string[] CurrencyCodes(string statementCurrency, string invoiceCurrency)
		{
			if (statementCurrency == GlobalSettings.NationalCurrency)
			{
				return new string[] { statementCurrency, invoiceCurrency };
			}
			else
			{
				return new string[] { invoiceCurrency, statementCurrency };
			}
		}
		

		private void SetCurrencyRate(bool showError)
		{
			// The invoice currency is passed as statementCurrency and the project currency as
			// invoiceCurrency. With the invoice in the national currency and the project in
			// another, codes is {national, project} and the project currency's rate against the
			// national one is fetched.
			string[] codes = CurrencyCodes(comboCurrency.Value.ToString(), labelInvoiceCurrencyCode.Text);
			Currency currency = new Currency(codes[1]);
			// showError goes to GetRate. It is false for automatic lookups and true when the user
			// asks through the button.
			numericRate.Value = currency.GetRate(new Currency(codes[0]), calendarDate.Value, showError);
		}

		/// <summary>
		/// Also called from calendarDate_ValueChanged once the user agrees to refresh the rate for
		/// a new date.
		/// </summary>
		private void buttonContractRate_Click(object sender, System.EventArgs e)
		{
			UnwireEvents();

			try
			{
				SetCurrencyRate(true);
			}
			catch (Exception exception)
			{
				App.ShowError(exception);
			}
			finally
			{
				WireEvents();
			}
		}

    /// <summary>
    /// Offers the project's advance invoices in the current invoice currency and appends the ones
    /// picked to listInvoice.
    /// </summary>
    private void pictureButtonInvoice_Click(object sender, System.EventArgs e)
    {
      UnwireEvents();

      try
      {
			  using (MultiSelectorDialog selectorDlg = new MultiSelectorDialog("AdvanceInvoiceSelector"))
        { 
				  selectorDlg.SetDbParameter("@ID", System.DBNull.Value);
				  selectorDlg.SetDbParameter("@ProjectID", document["ProjectID"]);
        selectorDlg.SetDbParameter("@CurrencyCode", comboCurrency.Value);

          if (selectorDlg.ShowDialog(ParentForm) == DialogResult.OK)
          {
            foreach (DocumentRecord record in selectorDlg.SelectedList)
            {

              // The Contains check stops an advance that is already listed from being added twice.
              if (!listInvoice.Items.Contains(record))
              {
                listInvoice.Items.Add(record);
              }
            }
          }
			   }

      }
      catch (Exception exception)
      {
        App.ShowError(exception);
      }
      finally
      {
        WireEvents();
      }
    }

    /// <summary>
    /// Only statements reach this handler by user action, because InitializeDocumentCharacteristic
    /// disables the box for other classes. GetInvoiceDescription reads statement columns such as
    /// PeriodStart.
    /// </summary>
    private void checkAdvance_CheckedChanged(object sender, System.EventArgs e)
    {
      UnwireEvents();

      try
      {
        if (checkAdvance.Checked)
        {
          textDescription.ReadOnly = true;
          textDescription.Text = string.Empty;
          pictureButtonInvoice.Enabled = true;
			
			    if ((System.Int16)document["Class"] == App.DocumentManager.GetClass("Pjm5.Statement"))
          {
			      // Checking the box again restores the advances already linked to the statement,
			      // because unchecking emptied the list.
			      RefreshAdvanceInvoiceList(document);
          }
        }
        else
        {
          textDescription.ReadOnly = false;
          textDescription.Text = GetInvoiceDescription();
          listInvoice.Clear();
          pictureButtonInvoice.Enabled = false;
        }
      }
      catch (Exception exception)
      {
        App.ShowError(exception);
      }
      finally
      {
        WireEvents();
      }
    }

    /// <summary>
    /// Sets the rate after the currency is set or changed. The expense case locks in the stored
    /// rate, and every other case goes through InitializeCurrencyRate.
    /// </summary>
    void SetDocumentCurrencyCode()
	{
		System.Int16 classExpense = App.DocumentManager.GetClass("Pjm5.Expense");
		System.Int16 documentClass = (System.Int16)document["Class"];
		// For an expense paid in the invoice currency, its stored rate is locked in and cannot be
		// changed here.
		if(documentClass == classExpense && document["FromCurrencyCode"].ToString() == comboCurrency.Value.ToString())
		{
			numericRate.Value = document["CurrencyRate"];
			numericRate.ReadOnly = true;
			buttonContractRate.Enabled = false;
		}
		else
		{
			InitializeCurrencyRate();
		}
	}

	private void dropSupplierAcc_ValueChanged(object sender, System.EventArgs e)
	{
		UnwireEvents();

		try
		{
			object _currencyCode = DBNull.Value;
			if (dropSupplierAcc.Value != System.DBNull.Value)
			{
				// The invoice currency follows the newly picked account's currency.
				_currencyCode = dropSupplierAcc.DataItem["CurrencyCode"];
			}
			// The same single-code filter is applied when the account changes. With no account,
			// the filter is built from the text of DBNull.
			comboCurrency.RowFilter = string.Format("[Code]='{0}'", _currencyCode);
			// The rate is recalculated only when the currency actually changes. This keeps a rate
			// the user typed when the account is reselected with the same currency.
			if (comboCurrency.Value.ToString() != _currencyCode.ToString())
			{
				comboCurrency.Value = _currencyCode;
				SetDocumentCurrencyCode();
			}
		}
		catch (Exception exception)
		{
			App.ShowError(exception);
		}
		finally
		{
			WireEvents();
		}
	}
	#endregion

		/// <summary>
		/// Offers to refresh the rate when the date changes, because rates are looked up for a
		/// date.
		/// </summary>
		private void calendarDate_ValueChanged(object sender, EventArgs e)
		{
			// The question is asked only when the currency differs from the project currency and
			// is not empty.
			if (comboCurrency.Value.ToString() != this.labelInvoiceCurrencyCode.Text && !string.IsNullOrEmpty(comboCurrency.Value.ToString()))
			{
				DialogResult result = DialogResult.Yes;
				result = App.Question(Properties.Resources.ChangeCurrencyRateByDateQuestion, MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					// Reuses the button handler, so the lookup shows errors and detaches the
					// linked handlers like a manual request.
					buttonContractRate_Click(sender, e);
				}
			}
		}
		#endregion
	}
}
