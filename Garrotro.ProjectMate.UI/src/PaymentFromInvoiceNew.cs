/*
 * Dialog for entering a payment against an invoice. It extends the base payment detail form with a
 * payment number, a payment date, a payment type and a payment-to-base-currency rate. Edits in the
 * controls go into a PaymentFromInvoiceModel through its Update and Load calls, and RebindModel
 * then copies the model's values back into the controls. OnOk refuses to close until the number,
 * the FileAs name and the base rate are all set. Instances come only from CreateFromInvoice,
 * because both constructors are private.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Payment dialog built from an invoice, adding payment number, date, type and
    /// base-currency-rate controls to the base payment form.
    /// </summary>
    public class PaymentFromInvoiceNew : PaymentDetailNew
    {
        //---------------------------------------------
        #region Constructors
        //---------------------------------------------

        /// <summary>
        /// Конструктор.
        /// </summary>
        private PaymentFromInvoiceNew()
        {
            // The invoice constructor reaches this through this(), so all controls exist before
            // its body assigns the model.
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="invoice">Инвойс.</param>
        private PaymentFromInvoiceNew(IDataItem invoice)
            : this()
        {
            // The inherited model field must hold a PaymentFromInvoiceModel, because the Model
            // property casts it to that type.
            this.model = new PaymentFromInvoiceModel(invoice);
            SetInvoiceControlsVisibility();
        }

        //---------------------------------------------
        #endregion
        //---------------------------------------------

        //---------------------------------------------
        #region Properties
        //---------------------------------------------

        /// <summary>
        /// Модель.
        /// </summary>
        private PaymentFromInvoiceModel Model
        {
            // Casts the inherited model field. The cast throws if the field holds another model
            // type, and it returns null if no model has been assigned.
            get { return (PaymentFromInvoiceModel)this.model; }
        }

        //---------------------------------------------
        #endregion
        //---------------------------------------------

        //---------------------------------------------
        #region Methods
        //---------------------------------------------

        /// <summary>
        /// Отменяет подписку на события.
        /// </summary>
        protected override void UnwireEvents()
        {
            base.UnwireEvents();

            // Unsubscribing with a new delegate instance works because delegates compare equal
            // when they have the same target and method.
            this.dropPaymentType.ValueChanged -= new EventHandler(dropPaymentType_ValueChanged);
            this.textPaymentNumber.TextChanged -= new EventHandler(textPaymentNumber_TextChanged);
            this.calendarPaymentDate.ValueChanged -= new EventHandler(calendarPaymentDate_ValueChanged);
        }

        /// <summary>
        /// Перепривязывает модель.
        /// </summary>
        protected override void RebindModelCore()
        {
            base.RebindModelCore();

            // Copies the model's number, date and type into their controls. The type is cast to
            // int because the drop-down's values are IDs.
            this.textPaymentNumber.Text = this.model.PaymentNumber;
            this.calendarPaymentDate.Value = this.model.PaymentDate;
            this.dropPaymentType.Value = (int)this.model.PaymentType;

            // Both currency labels come from the model's base currency rate: its source currency
            // and its target currency.
            this.labelPaymentCurrencyCode2.Text = this.model.BaseCurrencyRateFromCurrency.Code;
            this.labelBaseCurrencyCode.Text = model.BaseCurrencyRateToCurrency.Code;
            // Without a model rate, the field is set to null so that it shows empty rather than a
            // stale number.
            if (Model.HasPaymentToBaseCurrencyRate)
            {
                this.numericBaseRate.Value = model.PaymentToBaseCurrencyRate;
            }
            else
            {
                this.numericBaseRate.IsNull = true;
            }
            // Whether the field is editable and whether the lookup button is enabled both follow
            // the same model flag.
            this.numericBaseRate.ReadOnly = !Model.CanChangePaymentToBaseCurrencyRate;
            this.buttonPaymentToBaseCurrencyRate.Enabled = Model.CanChangePaymentToBaseCurrencyRate;
        }

        /// <summary>
        /// Подписывается на события.
        /// </summary>
        protected override void WireEvents()
        {
            base.WireEvents();

            this.dropPaymentType.ValueChanged += new EventHandler(dropPaymentType_ValueChanged);
            this.textPaymentNumber.TextChanged += new EventHandler(textPaymentNumber_TextChanged);
            this.calendarPaymentDate.ValueChanged += new EventHandler(calendarPaymentDate_ValueChanged);
        }

        /// <summary>
        /// Производит некоторые действия перед закрытием формы по кнопке OK.
        /// </summary>
        protected override void OnOk()
        {
            // Trimming means a number made only of spaces counts as missing. Each check that fails
            // sets DialogResult to None and returns, which keeps the dialog open.
            if (String.IsNullOrEmpty(this.textPaymentNumber.Text.Trim()))
            {
                //Платежное поручение № не задано
                App.ShowError(
                    Garrotro.ProjectMate.UI.Properties.Resources.PaymentNumberIsNotDefined);
                // Отменяем закрытие формы.
                this.DialogResult = DialogResult.None; 
                return;
            }

            // FileAs is the name produced by the model. If it is empty, the dialog reports that
            // the number and name rules are not defined.
            if (String.IsNullOrEmpty(this.FileAs))
            {
                App.ShowError(Garrotro.ProjectMate.UI.Properties.Resources.NumberAndNameRulesIsNotDefined);
                // Отменяем закрытие формы.
                this.DialogResult = DialogResult.None; 
                return;
            }
 
            // The rate control allows DBNull, so an empty rate field reads as DBNull.Value here.
            if (this.numericBaseRate.Value == DBNull.Value)
            {
                //Не определен курс пересчета платежа в валюту бухгалтерии
                App.ShowError(App.GetResourceString("#BaseCurrencyRateCannotBeNull"));
                this.DialogResult = DialogResult.None; 
                return;
            }

            // The base OnOk runs only after all three checks pass.
            base.OnOk(); 
        }

        /// <summary>
        /// Выполняет некоторые действия перед загрузкой формы.
        /// </summary>
        /// <param name="e">Параметры события.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // After the base load, the rate field is cleared when the model has no rate, the same
            // rule RebindModelCore applies.
            if (!Model.HasPaymentToBaseCurrencyRate)
            {
                numericBaseRate.IsNull = true;
            }
        }

        /// <summary>
        /// Создает экземпляр класса PaymentFromInvoice.
        /// </summary>
        /// <param name="invoice">Инвойс.</param>
        /// <returns>Экземпляр класса</returns>
        public static PaymentFromInvoiceNew CreateFromInvoice(IDataItem invoice)
        {
            // Sole way to create this dialog, since both constructors are private.
            return new PaymentFromInvoiceNew(invoice);
        }

        /// <summary>
        /// Обработчик события изменения типа платежа.
        /// </summary>
        /// <param name="sender">Параметр пропускается.</param>
        /// <param name="e">Параметр пропускается.</param>
        private void dropPaymentType_ValueChanged(object sender,System.EventArgs e)
        {
            try
            {
                // DBNull means no type is selected; the designer starts the list with
                // SelectedIndex -1. That case leaves the model unchanged.
                if (this.dropPaymentType.Value != DBNull.Value)
                {
                    this.Model.UpdatePaymentType((PaymentType)this.dropPaymentType.Value);
                    // Rebinds so that every control shows the model's state after the type change.
                    this.RebindModel();
                }
            }
            catch(System.Exception exc)
            {
                // Errors are shown to the user instead of escaping the event handler.
                Garrotro.Adf.App.ShowError(exc);
            }
        }

        /// <summary>
        /// Обработчик события изменения номера платежа.
        /// </summary>
        /// <param name="sender">Параметр пропускается.</param>
        /// <param name="e">Параметр пропускается.</param>
        private void textPaymentNumber_TextChanged(object sender,System.EventArgs e)
        {
            try
            {
                // Runs on every text change, so the model's number follows each keystroke.
                this.Model.UpdatePaymentNumber(this.textPaymentNumber.Text);
                this.RebindModel();
            }
            catch (System.Exception exc)
            {
                Garrotro.Adf.App.ShowError(exc);
            }
        }

        /// <summary>
        /// Обработчик события изменения даты платежа.
        /// </summary>
        /// <param name="sender">Параметр пропускается.</param>
        /// <param name="e">Параметр пропускается.</param>
        private void calendarPaymentDate_ValueChanged(object sender,System.EventArgs e)
        {
            try
            {
                // A new date reloads both rates with false as the argument, so the rates shown for
                // the old date are no longer current.
                this.Model.UpdatePaymentDate(calendarPaymentDate.Value);
                this.Model.LoadCurrencyRate(false);
                this.Model.LoadBaseCurrencyRate(false); 

                // A rebind is needed when a rate exists to display or when a control still shows a
                // value the model no longer has. Example: no base rate for the new date while the
                // field shows 1.50 means a rebind, which clears the field; if the field is already
                // empty, no rebind is needed for that rate.
                bool needRebinding = false;

                if (Model.HasContractToPaymentCurrencyRate)
                {
                    // Recalculates the dependent amounts from the reloaded contract-to-payment
                    // rate.
                    this.Model.Recalculate(ChangedValue.ContractToPaymentCurrencyRate, this.Model.ContractToPaymentCurrencyRate);
                    needRebinding = true; 
                }
                else if (! Model.HasContractToPaymentCurrencyRate && ! numericContractToPaymentCurrencyRate.IsNull)
                {
                    needRebinding = true;
                }
                if (Model.HasPaymentToBaseCurrencyRate)
                {
                    needRebinding = true;
                }
                else if (!Model.HasPaymentToBaseCurrencyRate && !numericBaseRate.IsNull)
                {
                    needRebinding = true;
                }

                // The rebind is skipped only when the model has neither rate and both rate
                // controls are already empty.
                if (needRebinding)
                {
                    RebindModel();
                }
            }
            catch (System.Exception exc)
            {
                Garrotro.Adf.App.ShowError(exc);
            }

        }
        #endregion
        //---------------------------------------------
        //---------------------------------------------
        #region Properties
        //---------------------------------------------

        /// <summary>
        /// Наименование в соответствии с настройками типа документа
        /// </summary>
        [System.ComponentModel.Browsable(false),System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileAs
        {
            // Read-only views of the model, for callers to read the entered values from the
            // dialog.
            get { return Model.FileAs; }
        }
        /// <summary>
        /// Дата платежного документа
        /// </summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.DateTime PaymentDate
        {
            get { return Model.PaymentDate; }
        }
        /// <summary>
        /// Номер платежного документа
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string PaymentNumber
        {
            get { return Model.PaymentNumber; }
        }
        /// <summary>
        /// Тип платежа.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int PaymentType
        {
            // Exposes the payment type as its int value.
            get { return (int)Model.PaymentType; }
        }
        /// <summary>
        /// Курс пересчета в валюте учета (вНУ)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public decimal PaymentToBaseCurrencyRate
        {
            get { return Model.PaymentToBaseCurrencyRate; }
        }

        #endregion

        //---------------------------------------------
        #region
        //---------------------------------------------

        /// <summary>
        /// Открывает валюту платежа, из которой выполняется пересчет.
        /// </summary>
        private void buttonBaseCurrency_Click(object sender, EventArgs e)
        {
            // Opens the source currency of the base rate, the currency shown in
            // labelPaymentCurrencyCode2.
            OpenCurrency(Model.BaseCurrencyRateFromCurrency);
        }
 
        /// <summary>
        /// Загружает курс пересчета валюты платежа в валюту бухгалтерии.
        /// </summary>
        private void buttonBaseRate_Click(object sender, EventArgs e)
        {
            try
            {
                // Loads the rate with true, where the date handler passes false.
                Model.LoadBaseCurrencyRate(true);
                // If a rate was found, the controls are rebound; otherwise the field is cleared
                // instead of keeping an old value.
                if (model.HasPaymentToBaseCurrencyRate)
                {
                    this.RebindModel();
                }
                else
                {
                    this.numericBaseRate.IsNull = true;
                }
            }
            catch (Exception exc)
            {
                Garrotro.Adf.App.ShowError(exc);
            }
        }

        /// <summary>
        /// Обработчик события TextChanged numericBaseRate.
        /// </summary>
        /// <param name="sender">Параметр пропускается.</param>
        /// <param name="e">Параметр пропускается.</param>
        private void numericBaseRate_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A null field is skipped, because casting DBNull.Value to decimal would throw.
                if (!numericBaseRate.IsNull)
                {
                    // The typed rate goes into the model, and the rebind then refreshes the
                    // controls that depend on it.
                    Model.UpdatePaymentToBaseCurrencyRate((decimal)numericBaseRate.Value);
                    this.RebindModel();
                }
            }
            catch (Exception exc)
            {
                Garrotro.Adf.App.ShowError(exc);
            }
        }

        //---------------------------------------------
        #region Dispose
        //---------------------------------------------

        /// <summary>
        /// Освобождает ресурсы, занятые экземпляром
        /// </summary>
        /// <param name="disposing">True если ресурсы системы должны быть освобождены, иначе false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        //---------------------------------------------
        #region Windows Form Designer generated code
        //---------------------------------------------

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Controls added to this form. The invoice, sum, contract-rate and button controls set up
        /// below are inherited from the base form, which only reapplies resources to them here.
        /// </summary>
        protected System.Windows.Forms.Label labelBaseCurrencyCode;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonBaseCurrency;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonPaymentToBaseCurrencyRate;
        /// <summary>
        /// Starts empty and accepts DBNull. The format "0.00##" shows two to four decimals, so 1.5
        /// displays as 1.50 and 1.23456 as 1.2346.
        /// </summary>
        protected Garrotro.Adf.UI.NumericEditEx numericBaseRate;
        protected System.Windows.Forms.Label labelPaymentCurrencyCode2;
        protected Garrotro.Adf.UI.Separator separator1;
        private System.Windows.Forms.Label labelPaymentType;
        /// <summary>
        /// Lists items from the PaymentType source, showing Name and using ID as the value that is
        /// cast to the payment type.
        /// </summary>
        private Garrotro.Adf.UI.DropDownList dropPaymentType;
        protected Garrotro.Adf.UI.BasicControl.TextBoxEx textPaymentNumber;
        protected System.Windows.Forms.Label labelPaymentNumber;
        protected Garrotro.Adf.UI.CalendarCombo calendarPaymentDate;
        protected System.Windows.Forms.Label labelPaymentDate;

        /// <summary>
        /// Inicializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentFromInvoiceNew));
            this.labelBaseCurrencyCode = new System.Windows.Forms.Label();
            this.buttonBaseCurrency = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonPaymentToBaseCurrencyRate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.numericBaseRate = new Garrotro.Adf.UI.NumericEditEx();
            this.labelPaymentCurrencyCode2 = new System.Windows.Forms.Label();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.labelPaymentType = new System.Windows.Forms.Label();
            this.dropPaymentType = new Garrotro.Adf.UI.DropDownList();
            this.textPaymentNumber = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.labelPaymentNumber = new System.Windows.Forms.Label();
            this.calendarPaymentDate = new Garrotro.Adf.UI.CalendarCombo();
            this.labelPaymentDate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorSecond)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();
            // 
            // dropInvoice
            // 
            resources.ApplyResources(this.dropInvoice, "dropInvoice");
            // 
            // labelInvoice
            // 
            resources.ApplyResources(this.labelInvoice, "labelInvoice");
            // 
            // numericInvoiceSum
            // 
            resources.ApplyResources(this.numericInvoiceSum, "numericInvoiceSum");
            // 
            // labelInvoiceCurrencyCode
            // 
            resources.ApplyResources(this.labelInvoiceCurrencyCode, "labelInvoiceCurrencyCode");
            // 
            // labelInvoiceSum
            // 
            resources.ApplyResources(this.labelInvoiceSum, "labelInvoiceSum");
            // 
            // numericInvoiceVAT
            // 
            resources.ApplyResources(this.numericInvoiceVAT, "numericInvoiceVAT");
            // 
            // labelInvoiceVAT
            // 
            resources.ApplyResources(this.labelInvoiceVAT, "labelInvoiceVAT");
            // 
            // labelPaymentCurrencyCode
            // 
            resources.ApplyResources(this.labelPaymentCurrencyCode, "labelPaymentCurrencyCode");
            // 
            // buttonContractCurrency
            // 
            resources.ApplyResources(this.buttonContractCurrency, "buttonContractCurrency");
            // 
            // buttonContractToPaymentCurrencyRate
            // 
            resources.ApplyResources(this.buttonContractToPaymentCurrencyRate, "buttonContractToPaymentCurrencyRate");
            // 
            // numericContractToPaymentCurrencyRate
            // 
            resources.ApplyResources(this.numericContractToPaymentCurrencyRate, "numericContractToPaymentCurrencyRate");
            // 
            // labelContractCurrencyCode
            // 
            resources.ApplyResources(this.labelContractCurrencyCode, "labelContractCurrencyCode");
            // 
            // numericPaymentVATInPaymentCurrency
            // 
            resources.ApplyResources(this.numericPaymentVATInPaymentCurrency, "numericPaymentVATInPaymentCurrency");
            // 
            // numericPaymentValueInPaymentCurrency
            // 
            resources.ApplyResources(this.numericPaymentValueInPaymentCurrency, "numericPaymentValueInPaymentCurrency");
            // 
            // labelPaymentCurrencyCode1
            // 
            resources.ApplyResources(this.labelPaymentCurrencyCode1, "labelPaymentCurrencyCode1");
            // 
            // labelPaymentVAT
            // 
            resources.ApplyResources(this.labelPaymentVAT, "labelPaymentVAT");
            // 
            // labelPaymentSum
            // 
            resources.ApplyResources(this.labelPaymentSum, "labelPaymentSum");
            // 
            // separatorFirst
            // 
            resources.ApplyResources(this.separatorFirst, "separatorFirst");
            // 
            // numericPaymentVATInContractCurrency
            // 
            resources.ApplyResources(this.numericPaymentVATInContractCurrency, "numericPaymentVATInContractCurrency");
            // 
            // numericPaymentValueInContractCurrency
            // 
            resources.ApplyResources(this.numericPaymentValueInContractCurrency, "numericPaymentValueInContractCurrency");
            // 
            // labelContractCurrencyCode1
            // 
            resources.ApplyResources(this.labelContractCurrencyCode1, "labelContractCurrencyCode1");
            // 
            // labelPaymentVAT1
            // 
            resources.ApplyResources(this.labelPaymentVAT1, "labelPaymentVAT1");
            // 
            // separatorSecond
            // 
            resources.ApplyResources(this.separatorSecond, "separatorSecond");
            // 
            // labelPaymentSum1
            // 
            resources.ApplyResources(this.labelPaymentSum1, "labelPaymentSum1");
            // 
            // textDescription
            // 
            resources.ApplyResources(this.textDescription, "textDescription");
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
            // textInvoice
            // 
            this.textInvoice.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textInvoice, "textInvoice");
            // 
            // labelBaseCurrencyCode
            // 
            resources.ApplyResources(this.labelBaseCurrencyCode, "labelBaseCurrencyCode");
            this.labelBaseCurrencyCode.BackColor = System.Drawing.Color.Transparent;
            this.labelBaseCurrencyCode.Name = "labelBaseCurrencyCode";
            // 
            // buttonBaseCurrency
            // 
            this.buttonBaseCurrency.GarrotroStyle = global::Garrotro.Adf.StyledControls.GarrotroStyler.Style.ClassicRed;
            resources.ApplyResources(this.buttonBaseCurrency, "buttonBaseCurrency");
            this.buttonBaseCurrency.Name = "buttonBaseCurrency";
            this.buttonBaseCurrency.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.buttonBaseCurrency.Click += new System.EventHandler(this.buttonBaseCurrency_Click);
            // 
            // buttonPaymentToBaseCurrencyRate
            // 
            this.buttonPaymentToBaseCurrencyRate.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.zoom;
            resources.ApplyResources(this.buttonPaymentToBaseCurrencyRate, "buttonPaymentToBaseCurrencyRate");
            this.buttonPaymentToBaseCurrencyRate.Name = "buttonPaymentToBaseCurrencyRate";
            this.buttonPaymentToBaseCurrencyRate.Click += new System.EventHandler(this.buttonBaseRate_Click);
            // 
            // numericBaseRate
            // 
            this.numericBaseRate.FormatString = "0.00##";
            this.numericBaseRate.IsNull = true;
            resources.ApplyResources(this.numericBaseRate, "numericBaseRate");
            this.numericBaseRate.Name = "numericBaseRate";
            this.numericBaseRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericBaseRate.TextChanged += new System.EventHandler(this.numericBaseRate_TextChanged);
            // 
            // labelPaymentCurrencyCode2
            // 
            resources.ApplyResources(this.labelPaymentCurrencyCode2, "labelPaymentCurrencyCode2");
            this.labelPaymentCurrencyCode2.BackColor = System.Drawing.Color.Transparent;
            this.labelPaymentCurrencyCode2.Name = "labelPaymentCurrencyCode2";
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            // 
            // labelPaymentType
            // 
            resources.ApplyResources(this.labelPaymentType, "labelPaymentType");
            this.labelPaymentType.BackColor = System.Drawing.Color.Transparent;
            this.labelPaymentType.Name = "labelPaymentType";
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
            this.dropPaymentType.ValueChanged += new System.EventHandler(this.dropPaymentType_ValueChanged);
            // 
            // textPaymentNumber
            // 
            resources.ApplyResources(this.textPaymentNumber, "textPaymentNumber");
            this.textPaymentNumber.Name = "textPaymentNumber";
            this.textPaymentNumber.TextChanged += new System.EventHandler(this.textPaymentNumber_TextChanged);
            // 
            // labelPaymentNumber
            // 
            resources.ApplyResources(this.labelPaymentNumber, "labelPaymentNumber");
            this.labelPaymentNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelPaymentNumber.Name = "labelPaymentNumber";
            // 
            // calendarPaymentDate
            // 
            this.calendarPaymentDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarPaymentDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarPaymentDate.DropDownCalendar.Font")));
            this.calendarPaymentDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarPaymentDate.DropDownCalendar.HeaderFont")));
            this.calendarPaymentDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarPaymentDate, "calendarPaymentDate");
            this.calendarPaymentDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarPaymentDate.Name = "calendarPaymentDate";
            this.calendarPaymentDate.Nullable = true;
            this.calendarPaymentDate.Value = new System.DateTime(2004, 10, 6, 0, 0, 0, 0);
            this.calendarPaymentDate.ValueChanged += new System.EventHandler(this.calendarPaymentDate_ValueChanged);
            // 
            // labelPaymentDate
            // 
            resources.ApplyResources(this.labelPaymentDate, "labelPaymentDate");
            this.labelPaymentDate.BackColor = System.Drawing.Color.Transparent;
            this.labelPaymentDate.Name = "labelPaymentDate";
            // 
            // PaymentFromInvoiceNew
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textPaymentNumber);
            this.Controls.Add(this.labelPaymentNumber);
            this.Controls.Add(this.calendarPaymentDate);
            this.Controls.Add(this.labelPaymentDate);
            this.Controls.Add(this.labelPaymentType);
            this.Controls.Add(this.dropPaymentType);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.labelBaseCurrencyCode);
            this.Controls.Add(this.buttonBaseCurrency);
            this.Controls.Add(this.buttonPaymentToBaseCurrencyRate);
            this.Controls.Add(this.numericBaseRate);
            this.Controls.Add(this.labelPaymentCurrencyCode2);
            this.Name = "PaymentFromInvoiceNew";
            this.Controls.SetChildIndex(this.dropInvoice, 0);
            this.Controls.SetChildIndex(this.textInvoice, 0);
            this.Controls.SetChildIndex(this.labelInvoice, 0);
            this.Controls.SetChildIndex(this.labelInvoiceSum, 0);
            this.Controls.SetChildIndex(this.labelInvoiceCurrencyCode, 0);
            this.Controls.SetChildIndex(this.numericInvoiceSum, 0);
            this.Controls.SetChildIndex(this.labelInvoiceVAT, 0);
            this.Controls.SetChildIndex(this.numericInvoiceVAT, 0);
            this.Controls.SetChildIndex(this.labelContractCurrencyCode, 0);
            this.Controls.SetChildIndex(this.numericContractToPaymentCurrencyRate, 0);
            this.Controls.SetChildIndex(this.buttonContractToPaymentCurrencyRate, 0);
            this.Controls.SetChildIndex(this.buttonContractCurrency, 0);
            this.Controls.SetChildIndex(this.labelPaymentCurrencyCode, 0);
            this.Controls.SetChildIndex(this.separatorFirst, 0);
            this.Controls.SetChildIndex(this.labelPaymentSum, 0);
            this.Controls.SetChildIndex(this.labelPaymentCurrencyCode1, 0);
            this.Controls.SetChildIndex(this.numericPaymentValueInPaymentCurrency, 0);
            this.Controls.SetChildIndex(this.numericPaymentVATInPaymentCurrency, 0);
            this.Controls.SetChildIndex(this.labelPaymentSum1, 0);
            this.Controls.SetChildIndex(this.separatorSecond, 0);
            this.Controls.SetChildIndex(this.labelContractCurrencyCode1, 0);
            this.Controls.SetChildIndex(this.numericPaymentValueInContractCurrency, 0);
            this.Controls.SetChildIndex(this.numericPaymentVATInContractCurrency, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.textDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.labelPaymentVAT, 0);
            this.Controls.SetChildIndex(this.labelPaymentVAT1, 0);
            this.Controls.SetChildIndex(this.labelPaymentCurrencyCode2, 0);
            this.Controls.SetChildIndex(this.numericBaseRate, 0);
            this.Controls.SetChildIndex(this.buttonPaymentToBaseCurrencyRate, 0);
            this.Controls.SetChildIndex(this.buttonBaseCurrency, 0);
            this.Controls.SetChildIndex(this.labelBaseCurrencyCode, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.dropPaymentType, 0);
            this.Controls.SetChildIndex(this.labelPaymentType, 0);
            this.Controls.SetChildIndex(this.labelPaymentDate, 0);
            this.Controls.SetChildIndex(this.calendarPaymentDate, 0);
            this.Controls.SetChildIndex(this.labelPaymentNumber, 0);
            this.Controls.SetChildIndex(this.textPaymentNumber, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorSecond)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
