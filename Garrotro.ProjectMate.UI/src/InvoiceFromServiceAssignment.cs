/*
 * Shows a modal dialog that creates an invoice from the record selected in the calling context. On
 * load it reads that record and its project, then fills the sums, the next payment date, the bank
 * account, the currency and the exchange rate, and for service assignments the description and
 * service type. On OK it validates the input, may generate an invoice number, and sends the record
 * as XML plus the dialog's values to a stored procedure. It then links any chosen advance invoices
 * to the new invoice and exposes the result through CreatedItem. While the currency, bank-account
 * and advance handlers run, they are detached so that their own assignments do not re-enter them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    public class InvoiceFromServiceAssignment: ModalDialog
    {
        #region Designer Fields

        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOk;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        protected Garrotro.Adf.UI.PictureButton buttonNumber;
        protected Garrotro.Adf.UI.BasicControl.TextBoxEx textNumber;
        protected System.Windows.Forms.Label labelNumber;
        protected Garrotro.Adf.UI.CalendarCombo calendarDate;
        protected System.Windows.Forms.Label labelDate;
        protected System.Windows.Forms.Label labelDocument;
        protected Garrotro.Adf.UI.NumericEditEx numericInvoiceVAT;
        protected Garrotro.Adf.UI.NumericEditEx numericInvoice;
        protected System.Windows.Forms.Label labelDocumentVAT;
        protected System.Windows.Forms.Label labelInvoiceCurrencyCode;
        protected System.Windows.Forms.Label labelDocumentSum;
        protected Garrotro.Adf.UI.Separator separatorFirst;
        protected Garrotro.Adf.UI.NumericEditEx numericRate;
        protected System.Windows.Forms.Label labelCurrencyCode;
        protected Garrotro.Adf.UI.PictureButton buttonContractRate;
        protected System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.DropDownList comboCurrency;
        private System.ComponentModel.Container components;
        protected Garrotro.Adf.UI.DocumentReference textDocument;
        private System.Windows.Forms.Label labelAccount;
        private Garrotro.Adf.UI.DropDownList dropSupplierAcc;
        protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAdvance;
        protected Garrotro.Adf.UI.AutoTextBox textDescription;
        protected System.Windows.Forms.Label labelDescription;
        private Garrotro.Adf.UI.Separator separator2;
        private Garrotro.Adf.UI.TextListBox listInvoice;
        private Garrotro.Adf.UI.BasicControl.ButtonEx pictureButtonInvoice;
        private Garrotro.Adf.UI.DropDownList comboServiceType;
        private System.Windows.Forms.Label label2;

        #endregion

        #region Properties

        /// <summary>
        /// Builds the new invoice's display name from the invoice-class numbering template for the
        /// supplier company and project, using the typed number and the chosen date. Company and
        /// project come from the record when it has those columns, else from ProjectInfo. Any
        /// failure, including a company value that is not a boxed int, is rethrown as a plain
        /// Exception carrying only the resource message. Outside a created App it yields an empty
        /// string.
        /// </summary>
        object FileAs
        {
            get
            {
                if (App.IsCreated)
                    try
                    {
                        object company = document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : ProjectInfo["SupplierCompanyID"];
                        object project = document.Contains("ProjectID") ? document["ProjectID"] : ProjectInfo["ID"];
                        DocumentNumber template = DocumentNumber.GetDocumentNumberTemplate((int)company, project, App.DocumentManager.GetClassGuid("Pjm5.Invoice"));
                        return template.FormatName(this.textNumber.Text, this.calendarDate.Value);
                    }
                    catch
                    {
                        throw new Exception(ProjectMate.UI.Properties.Resources.ConfirmDocumentNumberGeneration);
                    }
                return string.Empty;
            }
        }
        private IContext context;
        /// <summary>
        /// Full record for the selected item; only the context constructor sets it, and almost
        /// every method dereferences it.
        /// </summary>
        private IDataItem document;
        /// <summary>
        /// Lazily loaded project row, cached by ProjectInfo once a row is found.
        /// </summary>
        private DataRow projectInfo;
        /// <summary>
        /// Set by GenerateDocument when the stored procedure returns a row; otherwise it stays
        /// null.
        /// </summary>
        private DocumentRecord createdItem;
        private string fileAs = string.Empty;
        private string nationalCurrency = GlobalSettings.NationalCurrency;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves context and document null; only the context overload loads the record that OnLoad
        /// reads.
        /// </summary>
        public InvoiceFromServiceAssignment()
        {
            InitializeComponent();
        }

        public InvoiceFromServiceAssignment(IContext context)
        {
            InitializeComponent();
            this.context = context;
            // Takes the document collection keyed by the selected item's class Guid and reloads
            // the record by its ID.
            document = App.DocumentManager.Documents[this.context.SelectedItem.Guid].GetByID(new object[] { this.context.SelectedItem["ID"] });
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Actualiza el estado de todos los controles que no se modifica directamente.
        /// </summary>
        protected override void OnUpdateUI(EventArgs e)
        {
            base.OnUpdateUI(e);
            // Service type is editable only for non-advance invoices, or when the advance box is
            // locked. For example, checked and enabled gives disabled, and the value is then
            // cleared so no service type is sent with an advance.
            this.comboServiceType.Enabled = !this.checkAdvance.Checked || !checkAdvance.Enabled;
            if (!this.comboServiceType.Enabled && this.comboServiceType.Value != DBNull.Value)
            {
                this.comboServiceType.Value = DBNull.Value;
            }
        }
        #endregion
        #region Private Properties

        /// <summary>
        /// Runs pjm5ProjectGetInfo for the record's ProjectID and caches the first row. On error or
        /// an empty result it returns null without caching, so the next access queries again, and
        /// callers that index the result then fail.
        /// </summary>
        private DataRow ProjectInfo
        {
            get
            {
                if (projectInfo == null)
                {
                    try
                    {
                        using (AdfConnection connection = App.Session.CreateConnection())
                        {
                            connection.Open();
                            using (AdfCommand command = App.DataManager.GetCommand("pjm5ProjectGetInfo"))
                            {
                                command.Connection = connection;
                                command.Parameters["@ID"].Value = document["ProjectID"];
                                DataTable dataSet = new DataTable();
                                AdfDataAdapter adapter = new AdfDataAdapter(command);
                                adapter.Fill(dataSet);
                                if (dataSet.Rows.Count > 0)
                                {
                                    projectInfo = dataSet.Rows[0];
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is reported here, and the property returns null to its caller.
                        App.ShowError(ex);
                    }
                }
                return projectInfo;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region EventHandlers

        protected override void OnLoad(EventArgs e)
        {
            // Handlers are detached first so the many value assignments during initialisation do
            // not trigger currency, bank-account or advance logic. InitializeDocument must run
            // before InitializeNewDocument, because the rate logic compares against the project
            // currency label set there. The calendarDate handler is not among those detached, so
            // the load-time date assignment can raise the rate question when a foreign currency is
            // already selected.
            UnwireEvents();
            InitializeDocument();
            InitializeNewDocument();
            WireEvents();
            base.OnLoad(e);
        }

        /// <summary>
        /// Removing a delegate that is not attached does nothing, so repeated calls are harmless.
        /// </summary>
        private void UnwireEvents()
        {
            this.comboCurrency.ValueChanged -= new EventHandler(comboCurrency_ValueChanged);
            this.checkAdvance.CheckedChanged -= new EventHandler(checkAdvance_CheckedChanged);
            this.dropSupplierAcc.ValueChanged -= new EventHandler(dropSupplierAcc_ValueChanged);
        }

        /// <summary>
        /// Each call adds another subscription, so calls must stay paired with UnwireEvents or
        /// handlers would run twice.
        /// </summary>
        private void WireEvents()
        {
            this.comboCurrency.ValueChanged += new EventHandler(comboCurrency_ValueChanged);
            this.checkAdvance.CheckedChanged += new EventHandler(checkAdvance_CheckedChanged);
            this.dropSupplierAcc.ValueChanged += new EventHandler(dropSupplierAcc_ValueChanged);
        }

        /// <summary>
        /// Designer layout. Note that checkAdvance starts checked, calendarDate is nullable, and
        /// the OK, number, rate, invoice-picker and date handlers are attached here permanently.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceFromServiceAssignment));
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
            this.separatorFirst.BeginInit();
            this.separator2.BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            this.calendarDate.DropDownCalendar.Name = ProjectMate.UI.Properties.Resources.RecurYearMonthDay;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2003;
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
            this.textDocument.AutoCompleteList = "ServiceAssignment";
            this.textDocument.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textDocument.DocumentClass = "Pjm5.ServiceAssignment";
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
            this.numericInvoiceVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Null;
            this.numericInvoiceVAT.ReadOnly = true;
            // 
            // numericInvoice
            // 
            this.numericInvoice.AllowNegative = true;
            this.numericInvoice.FormatString = "#,##0.00";
            this.numericInvoice.IsNull = false;
            resources.ApplyResources(this.numericInvoice, "numericInvoice");
            this.numericInvoice.Name = "numericInvoice";
            this.numericInvoice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Null;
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
            this.numericRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Null;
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
            this.listInvoice.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Secondary;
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
            // InvoiceFromServiceAssignment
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
            this.Name = "InvoiceFromServiceAssignment";
            this.separatorFirst.EndInit();
            this.separator2.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Shows SumWithVAT and VAT only for service-assignment records; other classes show zero.
        /// When the project does not apply VAT, the VAT is taken out of the total. For example,
        /// 1210 with VAT 210 shows 1000 and 0. The unboxing casts need exact short, decimal and
        /// bool values; DBNull throws here.
        /// </summary>
        private void InitializeDocument()
        {
            decimal invoiceSum = 0;
            decimal invoiceSumVAT = 0;

            this.textDocument.Value = document["ID"];
            // This label holds the project currency code, the reference that the rate logic and
            // the date handler compare against.
            this.labelInvoiceCurrencyCode.Text = ProjectInfo["CurrencyCode"].ToString();
            this.listInvoice.ReadOnly = false;
            this.pictureButtonInvoice.Enabled = true;

            if ((short)document["Class"] == App.DocumentManager.GetClass("Pjm5.ServiceAssignment"))
            {
                invoiceSum = (decimal)document["SumWithVAT"];
                invoiceSumVAT = (decimal)document["VAT"];
            }

            if (!(bool)ProjectInfo["ApplyVAT"])
            {
                invoiceSum -= invoiceSumVAT;
                invoiceSumVAT = 0;
            }

            this.numericInvoice.Value = invoiceSum;
            this.numericInvoiceVAT.Value = invoiceSumVAT;
        }
        /// <summary>
        /// Sets the invoice date from the project's next payment date, falling back to now when no
        /// row or a null value comes back. It then picks the bank account and currency before
        /// computing the rate, which needs the chosen currency.
        /// </summary>
        private void InitializeNewDocument()
        {
            try
            {
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    connection.Open();
                    using (AdfCommand command = App.DataManager.GetCommand("pjm6NextPaymentDateGet"))
                    {
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@ProjectID", document["ProjectID"]);
                        command.Connection = connection;
                        using (AdfDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read() && reader["InvoiceNextPaymentDate"] != DBNull.Value)
                                calendarDate.Value = (DateTime)reader["InvoiceNextPaymentDate"];
                            else
                                calendarDate.Value = DateTime.Now;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Critical exceptions propagate; others are shown, and loading continues with the
                // date left as it was.
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            InitializeCurrencyCode();
            SetDocumentCurrencyCode();
            InitializeDocumentCharacteristic();
        }
        /// <summary>
        /// Service assignments cannot be advances, so the box is unchecked and locked. Events are
        /// detached during load, so the unchecked branch of checkAdvance_CheckedChanged does not
        /// run here; this method repeats its description and list steps itself. Other classes keep
        /// the designer default of checked.
        /// </summary>
        private void InitializeDocumentCharacteristic()
        {
            if ((short)document["Class"] == App.DocumentManager.GetClass("Pjm5.ServiceAssignment"))
            {
                this.checkAdvance.Checked = false;
                this.checkAdvance.Enabled = false;
                this.textDescription.ReadOnly = false;
                this.textDescription.Text = GetInvoiceDescriptionAndServiceType();
                this.listInvoice.Clear();
            }
        }
        /// <summary>
        /// Besides returning the record's FileAs as the description, this sets comboServiceType to
        /// the record's service type and sets its text from pjm5ServiceTypeGet.
        /// </summary>
        private string GetInvoiceDescriptionAndServiceType()
        {
            object serviceTypeID = document["ServiceTypeID"];
            this.comboServiceType.Value = serviceTypeID;
            try
            {
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    connection.Open();
                    using (AdfCommand command = App.DataManager.GetCommand("pjm5ServiceTypeGet"))
                    {
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@ID", serviceTypeID);
                        command.Connection = connection;
                        using (AdfDataReader reader = command.ExecuteReader())
                        {
                            // Text becomes empty when the service type is missing or has no
                            // FileAs.
                            if (reader.Read() && reader["FileAs"] != DBNull.Value)
                                comboServiceType.Text = reader["FileAs"].ToString();
                            else
                                comboServiceType.Text = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            return document["FileAs"].ToString();
        }
        /// <summary>
        /// Chooses the bank account, then the currency, each with fallbacks, and finally narrows
        /// the currency list to the single chosen code.
        /// </summary>
        private void InitializeCurrencyCode()
        {
            object serviceCompanyID = DBNull.Value;

            serviceCompanyID = document["SupplierCompanyID"];

            // Limits accounts to active ones of the supplier company. For example, company 7 gives
            // "[CompanyID]=7 AND [State]=1". The currency clause is added only when advances are
            // already listed and the record has a CurrencyCode.
            string rowFilter = string.Format("[CompanyID]={0} AND [State]=1", serviceCompanyID);
            if (listInvoice.Items.Count > 0 && document.Contains("CurrencyCode"))
                rowFilter += string.Format(" AND [CurrencyCode]='{0}'", document["CurrencyCode"]);
            dropSupplierAcc.RowFilter = rowFilter;

            Guid project = App.DocumentManager.GetClassGuid("Pjm5.Project");
            IDataItem itemProject = App.DocumentManager.Documents[project].GetByID(new object[] { document["ProjectID"] });
            // The project's own bank account takes precedence over any automatic pick.
            if (itemProject["BankAccountID"] != DBNull.Value)
                dropSupplierAcc.Value = itemProject["BankAccountID"];

            // With no project account and exactly one eligible account, that account is selected;
            // with several, the field stays empty and ValidateData blocks OK.
            if (dropSupplierAcc.Value == DBNull.Value && dropSupplierAcc.Items.Count == 1)
            {
                NamedObject obj = (NamedObject)dropSupplierAcc.Items[0];
                dropSupplierAcc.Value = obj.Value;
            }

            // Invoice currency follows the selected account's currency when the account defines
            // one.
            if (dropSupplierAcc.Value != DBNull.Value)
            {
                IDataItem bankAccount = dropSupplierAcc.DataItem;
                if (bankAccount["CurrencyCode"] != DBNull.Value)
                    comboCurrency.Value = bankAccount["CurrencyCode"];
            }

            // Falls back to the record's CurrencyCode, or FromCurrencyCode when that column is
            // absent, and finally to the project currency.
            if (comboCurrency.Value == DBNull.Value)
                comboCurrency.Value = document.Contains("CurrencyCode") ? document["CurrencyCode"] : document["FromCurrencyCode"];

            if (comboCurrency.Value == DBNull.Value)
                comboCurrency.Value = ProjectInfo["CurrencyCode"];

            comboCurrency.RowFilter = string.Format("[Code]='{0}'", comboCurrency.Value);

        }
        /// <summary>
        /// If the currency equals the project currency, the rate is fixed at 1 and locked.
        /// Otherwise it takes the record's stored rate when the record's currency matches the
        /// selection. A null, 0 or 1 result is treated as unset and fetched silently. For example,
        /// project USD with selection and record EUR at 1.1 keeps 1.1.
        /// </summary>
        private void InitializeCurrencyRate()
        {
            if (comboCurrency.Value.ToString() == this.labelInvoiceCurrencyCode.Text)
            {
                this.numericRate.Value = 1;
                this.numericRate.ReadOnly = true;
                this.buttonContractRate.Enabled = false;
            }
            else
            {
                if (document.Contains("CurrencyCode") && document["CurrencyCode"].ToString() == comboCurrency.Value.ToString())
                    this.numericRate.Value = document["CurrencyRate"];

                if (numericRate.Value == DBNull.Value || (decimal)numericRate.Value == 0 || (decimal)numericRate.Value == 1)
                    SetCurrencyRate(false);

                this.numericRate.ReadOnly = false;
                this.buttonContractRate.Enabled = true;
            }
        }
        /// <summary>
        /// Property with side effects: it may prompt the user and fill textNumber. When a number is
        /// already typed, it returns true at once. It returns false only on Cancel or on a
        /// generation failure.
        /// </summary>
        private bool GetInvoiceNumber
        {
            get
            {
                if (string.IsNullOrEmpty(textNumber.Text.Trim()))
                {
                    // Check option to show again this message
                    string msgOptName = string.Format("{0}.GetDocumentNumber.{1}", App.DocumentManager.GetClassGuid("Pjm5.Invoice"), "ShowOptionalMessage");
                    // The setting key is the invoice class Guid followed by
                    // ".GetDocumentNumber.ShowOptionalMessage". A missing value or true means the
                    // user is asked; false means a number is generated without asking.
                    object msg = App.Settings[msgOptName];
                    if (msg == null || (bool)msg)
                    {
                        // Show message to confirm
                        MessageBoxParameters parameters = new MessageBoxParameters(ProjectMate.UI.Properties.Resources.ConfirmDocumentNumberGeneration, App.ProductName,
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                        parameters.OptionText = ProjectMate.UI.Properties.Resources.AlwaysGenerateDocumentNumber;
                        parameters.Checked = false;
                        DialogResult dr = App.ShowMessage(parameters);
                        // Cancel leaves before the option is saved, so ticking the box and then
                        // cancelling changes nothing.
                        if (dr == DialogResult.Cancel)
                            return false;
                        // Save option to show message
                        App.Settings[msgOptName] = !parameters.Checked;
                        // Exit if number is not to be generated
                        if (dr == DialogResult.No)
                            return true;
                    }
                    object company = document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : ProjectInfo["SupplierCompanyID"];
                    object project = document.Contains("ProjectID") ? document["ProjectID"] : ProjectInfo["ID"];

                    try
                    {
                        GenerateNumber(company, project);
                    }
                    catch
                    {
                        App.ShowError(ProjectMate.UI.Properties.Resources.InvoiceNumberCannotBeGenerated);
                        return false;
                    }

                }
                return true;
            }
        }
        /// <summary>
        /// Number handling comes first so a Cancel stops before any other message. Then the bank
        /// account, the currency and a positive rate are checked. Null and non-positive rates share
        /// one message.
        /// </summary>
        private bool ValidateData()
        {
            if (!GetInvoiceNumber)
                return false;

            if (dropSupplierAcc.Value == DBNull.Value)
            {
                App.ShowError(ProjectMate.UI.Properties.Resources.BankAccountIsNotDefined);
                return false;
            }

            if (comboCurrency.Value == DBNull.Value)
            {
                App.ShowError(ProjectMate.UI.Properties.Resources.InvoiceCurrencyIsNotDefined);
                return false;
            }

            if (numericRate.Value == DBNull.Value)
            {
                App.ShowError(ProjectMate.UI.Properties.Resources.CurrencyRateIsNotDefined);
                return false;
            }
            else if ((decimal)numericRate.Value <= 0)
            {
                App.ShowError(ProjectMate.UI.Properties.Resources.CurrencyRateIsNotDefined);
                return false;
            }

            return true;
        }
        private bool GenerateDocument()
        {
            // The && runs ValidateData first, so the number prompt appears even for other classes.
            // Those classes then get false with no message, which keeps the dialog open.
            if (ValidateData() && document.Guid == App.DocumentManager.GetClassGuid("Pjm5.ServiceAssignment"))
            {
                try
                {
                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        connection.Open();
                        using (AdfCommand command = App.DataManager.GetCommand("pjm5GenerateInvoiceFromRecord"))
                        {
                            command.Connection = connection;
                            // The whole record dataset travels as XML; the dialog's choices
                            // override it through the separate parameters.
                            command.Parameters["@Xml"].Value = document.DataSet.GetXml();
                            command.Parameters["@DocumentClass"].Value = document["Class"];
                            command.Parameters["@Number"].Value = this.textNumber.Text;
                            command.Parameters["@Date"].Value = this.calendarDate.Value;
                            // Reading FileAs here can throw; the catch below shows it and returns
                            // false.
                            command.Parameters["@FileAs"].Value = FileAs;
                            command.Parameters["@BankAccountID"].Value = dropSupplierAcc.Value;
                            command.Parameters["@CurrencyCode"].Value = comboCurrency.Value;
                            command.Parameters["@CurrencyRate"].Value = numericRate.Value;
                            command.Parameters["@Advance"].Value = checkAdvance.Checked;
                            command.Parameters["@ServiceTypeID"].Value = comboServiceType.Value;
                            // An empty description, for example on advance invoices where the box
                            // is cleared, is sent as database null.
                            command.Parameters["@Description"].Value = !string.IsNullOrEmpty(textDescription.Text) ? (object)textDescription.Text : DBNull.Value;
                            DataTable dataSet = new DataTable();
                            AdfDataAdapter adapter = new AdfDataAdapter(command);
                            adapter.Fill(dataSet);
                            if (dataSet.Rows.Count > 0)
                            {
                                DocumentRecord record = new DocumentRecord(dataSet.Rows[0]);
                                // Advances are linked before CreatedItem is set. Link failures are
                                // counted rather than thrown, so creation still reports success.
                                AppendAdvanceInvoices(record);
                                createdItem = record;
                            }
                        }
                    }
                    // Also reached when the procedure returns no row; CreatedItem then stays null.
                    return true;
                }
                catch (Exception ex)
                {
                    App.ShowError(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Tries every listed advance, catching each failure. For example, three advances with one
        /// failure show one message with the count 1 after the other two have been attempted.
        /// </summary>
        private void AppendAdvanceInvoices(DocumentRecord invoice)
        {
            int errors = 0;
            for (int i = 0; i < listInvoice.Items.Count; i++)
                try
                {
                    AppendAdvanceInvoice(invoice, (DocumentRecord)this.listInvoice.Items[i]);
                }
                catch
                { errors++; }

            if (errors > 0)
                App.ShowError(ProjectMate.UI.Properties.Resources.AdvanceAddError, errors);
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

        /// <summary>
        /// Null until OK has produced an invoice row.
        /// </summary>
        public DocumentRecord CreatedItem
        {
            get { return createdItem; }
        }
        private void GenerateNumber(object companyID, object projectID)
        {
            // The company must be a boxed int or the cast throws; both callers catch that.
            DocumentNumber invoice = DocumentNumber.GetDocumentNumber((int)companyID, projectID, App.DocumentManager.GetClassGuid("Pjm5.Invoice"), calendarDate.Value, true);
            this.textNumber.Text = invoice.FormatNumber();
        }
        /// <summary>
        /// Manually regenerates the number; on failure the error is shown and the typed number is
        /// kept.
        /// </summary>
        private void buttonNumber_Click(object sender, EventArgs e)
        {
            try
            {
                object company = document.Contains("SupplierCompanyID") ? document["SupplierCompanyID"] : ProjectInfo["SupplierCompanyID"];
                object project = document.Contains("ProjectID") ? document["ProjectID"] : ProjectInfo["ID"];
                GenerateNumber(company, project);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (!GenerateDocument())
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Recomputes the rate for the newly chosen currency, with handlers detached so the rate
        /// update cannot cascade.
        /// </summary>
        private void comboCurrency_ValueChanged(object sender, EventArgs e)
        {
            UnwireEvents();
            try
            {
                SetDocumentCurrencyCode();
            }
            catch (Exception ex)
            { App.ShowError(ex); }
            finally
            { WireEvents(); }
        }
        /// <summary>
        /// Puts v1 first only when it is the national currency; otherwise v2 goes first whatever it
        /// is. For example, with EUR national, ("EUR","USD") and ("USD","EUR") both give {EUR,USD},
        /// and ("USD","GBP") gives {GBP,USD}.
        /// </summary>
        private string[] CurrencyCodes(string v1, string v2)
        {
            if (v1 == GlobalSettings.NationalCurrency)
                return new string[2] { v1, v2 };
            else
                return new string[2] { v2, v1 };
        }
        /// <summary>
        /// Asks the second code's Currency for its rate against the first at the invoice date.
        /// showError is false during automatic setup and true from the button.
        /// </summary>
        private void SetCurrencyRate(bool showError)
        {
            string[] codes = CurrencyCodes(comboCurrency.Value.ToString(), this.labelInvoiceCurrencyCode.Text);
            Currency currency = new Currency(codes[1]);
            numericRate.Value = currency.GetRate(new Currency(codes[0]), calendarDate.Value, showError);
        }
        /// <summary>
        /// Also invoked by calendarDate_ValueChanged when the user agrees to refresh the rate.
        /// </summary>
        private void buttonContractRate_Click(object sender, EventArgs e)
        {
            UnwireEvents();
            try
            {
                SetCurrencyRate(true);
            }
            catch (Exception ex)
            { App.ShowError(ex); }
            finally
            { WireEvents(); }
        }

        /// <summary>
        /// The picker is filtered by the record's project and the current invoice currency.
        /// Selected records already in the list, as judged by Items.Contains, are not added again.
        /// </summary>
        private void pictureButtonInvoice_Click(object sender, EventArgs e)
        {

            UnwireEvents();
            try
            {
                
                using (MultiSelectorDialog selector = new MultiSelectorDialog("AdvanceInvoiceSelector"))
                {
                    selector.SetDbParameter("@ID", DBNull.Value);
                    selector.SetDbParameter("@ProjectID", document["ProjectID"]);
                    selector.SetDbParameter("@CurrencyCode", this.comboCurrency.Value);
                    
                    if (selector.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        foreach (DocumentRecord value in selector.SelectedList)
                            if (!listInvoice.Items.Contains(value))
                                this.listInvoice.Items.Add(value);
                    }
                }
            }
            catch (Exception ex)
            { App.ShowError(ex); }
            finally
            {
                WireEvents();
            }
        }

        /// <summary>
        /// Checked clears and locks the description and enables the picker. Unchecked restores the
        /// description and service type from the record, empties the advance list and disables the
        /// picker. OnUpdateUI separately handles service-type enabling.
        /// </summary>
        private void checkAdvance_CheckedChanged(object sender, EventArgs e)
        {
            UnwireEvents();
            try
            {
                if (checkAdvance.Checked)
                {
                    this.textDescription.ReadOnly = true;
                    this.textDescription.Text = string.Empty;
                    this.pictureButtonInvoice.Enabled = true;
                }
                else
                {
                    this.textDescription.ReadOnly = false;
                    this.textDescription.Text = GetInvoiceDescriptionAndServiceType();
                    this.listInvoice.Clear();
                    this.pictureButtonInvoice.Enabled = false;
                }
            }
            catch (Exception ex)
            { App.ShowError(ex); }
            finally
            {
                WireEvents();
            }
        }
        /// <summary>
        /// Single entry point for rate refreshes after a currency change; load and both change
        /// handlers use it.
        /// </summary>
        private void SetDocumentCurrencyCode()
        {
            InitializeCurrencyRate();
        }

        /// <summary>
        /// Keeps the currency tied to the selected account. With no account, the value is DBNull
        /// and the filter becomes "[Code]=''". The rate is recomputed only when the code actually
        /// changes.
        /// </summary>
        private void dropSupplierAcc_ValueChanged(object sender, EventArgs e)
        {
            UnwireEvents();
            try
            {
                object value = DBNull.Value;
                if (dropSupplierAcc.Value != DBNull.Value)
                    value = dropSupplierAcc.DataItem["CurrencyCode"];
                comboCurrency.RowFilter = string.Format("[Code]='{0}'", value);
                if (comboCurrency.Value.ToString() != value.ToString())
                {
                    comboCurrency.Value = value;
                    SetDocumentCurrencyCode();
                }
            }
            catch (Exception ex)
            { App.ShowError(ex); }
            finally
            {
                WireEvents();
            }
        }

        private void calendarDate_ValueChanged(object sender, EventArgs e)
        {
            // Asks only when a non-empty currency differs from the project currency. This handler
            // stays attached, so programmatic date changes ask too.
            if ((comboCurrency.Value.ToString()) != this.labelInvoiceCurrencyCode.Text && !string.IsNullOrEmpty((comboCurrency.Value.ToString())))
            {
                DialogResult dr = DialogResult.Yes;

                dr = App.Question(ProjectMate.UI.Properties.Resources.ChangeCurrencyRateByDateQuestion, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                    buttonContractRate_Click(sender, e);
            }
        }

        #endregion
    }
}
