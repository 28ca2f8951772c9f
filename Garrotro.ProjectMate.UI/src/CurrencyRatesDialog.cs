/*
 * Lets the user pick a document currency and a date and set two exchange rates, one against a
 * contract currency and one against the base currency. The setters of CurrencyCode,
 * ContractCurrencyCode and the two rate properties only store values in fields; OnLoad moves them
 * into the controls, and the getters read the controls back. On load and on each currency change,
 * SetCurrencyCaptions and InitializeCurrencyRate redraw the captions and set each rate to a fixed
 * 1, the caller's rate or a rate from Currency.GetRate. OK keeps the dialog open while a rate is
 * zero or negative.
 */
namespace Garrotro.ProjectMate.UI
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Garrotro.Adf;
    using Garrotro.Adf.Data;
    using Garrotro.Adf.UI;
    using Garrotro.Adf.UI.BasicControl;

    public class CurrencyRatesDialog : ModalDialog
    {
        protected ButtonEx buttonCancel;
        protected ButtonEx buttonOK;
        protected CalendarCombo calendarDate;
        protected Label labelDate;
        protected Label labelDocumentCurrency1;
        protected Label labelContractCurrency;
        protected Label labelBaseCurrency;
        protected Label labelDocumentCurrency2;
        private Adf.UI.NumericEditEx numericContractRate;
        private Adf.UI.NumericEditEx numericBaseRate;
        protected ButtonEx buttonContractRate;
        protected ButtonEx buttonCurrencyRate;
        private System.ComponentModel.Container components = null;
        private Adf.UI.DropDownList comboCurrency;
        protected System.Windows.Forms.Label label1;
        /// <summary>
        /// Set only by the IDataItem constructor; OnLoad, the layout and the caption code all read
        /// it, so the dialog needs that constructor before it is shown.
        /// </summary>
        private IDataItem document;
        /// <summary>
        /// Captured in OnLoad; the contract-currency button keeps using it even after the combo
        /// changes.
        /// </summary>
        string documentCurrencyCode = string.Empty;
        /// <summary>
        /// DBNull means the caller gave no rate, so InitializeCurrencyRate looks one up;
        /// comboCurrency_ValueChanged reuses these only while the combo shows the document's own
        /// currency.
        /// </summary>
        object documentContractCurrencyRate = DBNull.Value;
        object documentBaseCurrencyRate = DBNull.Value;
        private Adf.UI.Separator separatorContract;
        private Adf.UI.Separator separatorBase;
        protected ButtonEx buttonContractCurrency;
        protected ButtonEx buttonBaseCurrency;
        public string CurrencyCodeFieldName = "CurrencyCode";
        public string ContractCurrencyCodeFieldName = "ProjectCurrencyCode";
        /// <summary>
        /// DBNull means not set; SetDialogCaptions fills it from GlobalSettings before any rate is
        /// computed.
        /// </summary>
        public object baseCurrencyCode = DBNull.Value;
        public object nationalCurrencyCode = DBNull.Value;
        /// <summary>
        /// Read once, in SetDialogLayout during OnLoad; changing it after load has no effect on
        /// buttonOK.
        /// </summary>
        public bool EnableChangeCurrencyRate = true;
		/// <summary>
		/// Applied to comboCurrency.RowFilter only in OnLoad, so a value set after load does not
		/// reach the list.
		/// </summary>
		private string currencyListFilter = "[State] = 1";
        object currencyCode = DBNull.Value;
        object contractCurrencyCode = DBNull.Value;

        public CurrencyRatesDialog()
        {
            InitializeComponent();
        }

        public CurrencyRatesDialog(IDataItem document) : this()
        {
            this.document = document;
        }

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

		public string CurrencyListFilter
		{
			get
			{
				return this.currencyListFilter;
			}
			set
			{
				this.currencyListFilter = value;
			}
		}

        /// <summary>
        /// Without a BaseCurrencyRate field the height is cut at separatorBase, dropping the base
        /// row; with that field but no contract currency the height is cut the same way, but the
        /// contract row is hidden and the base controls move into its positions, so the base rate
        /// stays visible.
        /// </summary>
        private void SetDialogLayout()
        {
            if( !document.Contains( "BaseCurrencyRate" ) )
            {
                // No Base Currency in dialog
                ClientSize = new Size( ClientSize.Width, separatorBase.Top );
            }
            else if( this.ContractCurrencyCode == DBNull.Value )
            {
                // No Contract Currency in dialog
                ClientSize = new Size( ClientSize.Width, separatorBase.Top );
                
                separatorContract.Visible = false;
                labelContractCurrency.Visible = false;
                labelDocumentCurrency1.Visible = false;
                numericContractRate.Visible = false;
                buttonContractRate.Visible = false;
                buttonContractCurrency.Visible = false;

                separatorBase.Location = separatorContract.Location;
                labelBaseCurrency.Location = labelContractCurrency.Location;
                labelDocumentCurrency2.Location = labelDocumentCurrency1.Location;
                numericBaseRate.Location = numericContractRate.Location;
                buttonCurrencyRate.Location = buttonContractRate.Location;
                buttonBaseCurrency.Location = buttonContractCurrency.Location;
            }
            buttonOK.Enabled = EnableChangeCurrencyRate;
        }

        /// <summary>
        /// Contract currency when one is set and the document is neither an Adf.Payment nor a
        /// Pjm5.CreditMemo, otherwise the combo's currency; SetDialogCaptions uses the same test to
        /// pick the base separator caption.
        /// </summary>
        private string GetBasedCurrency()
        {
            Guid guid = document.Guid;

            if(guid != App.DocumentManager.GetClassGuid( "Adf.Payment" ) &&
                guid != App.DocumentManager.GetClassGuid( "Pjm5.CreditMemo" ) && contractCurrencyCode != DBNull.Value)
            {
                return contractCurrencyCode.ToString();
            }
            return CurrencyCode.ToString();
        }
        
        private void SetCurrencyCaptions()
        {
            string[] currencyCodes;

            // With national USD, document EUR and contract GBP, CurrencyCodes returns {GBP, EUR},
            // giving "1 EUR = " and the amount label GBP; with document USD it returns {USD, GBP},
            // giving "1 GBP = " and USD.
            currencyCodes = CurrencyCodes(CurrencyCode.ToString(), ContractCurrencyCode.ToString());

            labelDocumentCurrency1.Text = currencyCodes[0];
            labelContractCurrency.Text = string.Format("1 {0} = ", currencyCodes[1]);

            currencyCodes = CurrencyCodes(GetBasedCurrency(), baseCurrencyCode.ToString());

            labelDocumentCurrency2.Text = currencyCodes[0];
            labelBaseCurrency.Text = string.Format("1 {0} = ", currencyCodes[1]);
        }

        private void SetDialogCaptions()
        {
            // The defaults must be in place before SetCurrencyCaptions and the later
            // InitializeCurrencyRate call, which compare against these codes.
            if( this.baseCurrencyCode == DBNull.Value )
            {
                this.baseCurrencyCode = GlobalSettings.BaseCurrency;
            }

            if( this.nationalCurrencyCode == DBNull.Value )
            {
                this.nationalCurrencyCode = GlobalSettings.NationalCurrency;
            }

            SetCurrencyCaptions();

            Guid guid = document.Guid;

            if (guid != App.DocumentManager.GetClassGuid("Adf.Payment") &&
                guid != App.DocumentManager.GetClassGuid("Pjm5.CreditMemo") && 
                contractCurrencyCode != DBNull.Value)
            {
                this.separatorBase.Text = Properties.Resources.CurrencyCaption1;
            }
            else
            {
                this.separatorBase.Text = Properties.Resources.CurrencyCaption2;
            }
        }

        protected override void OnLoad(EventArgs e)
		{
            // CurrencyCode's getter reads the combo, so the caller's value is taken from the field
            // here and then written into the combo.
            documentCurrencyCode = this.currencyCode.ToString();

			comboCurrency.RowFilter = this.currencyListFilter;
            
            comboCurrency.Value = documentCurrencyCode;
            // Payments and credit memos lock the currency once a payee bank account is set; other
            // documents lock it when their DataSet has a second table with at least one row.
            if((Guid)document["Guid"] == App.DocumentManager.GetClassGuid("Adf.Payment") ||
                (Guid)document["Guid"] == App.DocumentManager.GetClassGuid("Pjm5.CreditMemo"))
            {
                comboCurrency.ReadOnly = document["PayeeBankAccountID"] != DBNull.Value;
            }
            else
            {
                comboCurrency.ReadOnly = (document.DataSet.Tables.Count > 1 &&
                    document.DataSet.Tables[1].Rows.Count > 0);
            }

            calendarDate.Value = Date;

            // Runs before InitializeCurrencyRate because it fills the base and national defaults
            // that the rate code relies on.
            SetDialogCaptions();

            InitializeCurrencyRate( documentCurrencyCode, documentContractCurrencyRate, 
                documentBaseCurrencyRate);
            SetDialogLayout();
			
            base.OnLoad (e);

		}


        /// <summary>
        /// Both rate fields show two to four decimals with NullBehavior set to Zero, and buttonOK
        /// carries DialogResult.OK, which buttonOK_Click resets on invalid rates.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrencyRatesDialog));
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.separatorContract = new Garrotro.Adf.UI.Separator();
            this.separatorBase = new Garrotro.Adf.UI.Separator();
            this.calendarDate = new Garrotro.Adf.UI.CalendarCombo();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelDocumentCurrency1 = new System.Windows.Forms.Label();
            this.labelContractCurrency = new System.Windows.Forms.Label();
            this.labelBaseCurrency = new System.Windows.Forms.Label();
            this.labelDocumentCurrency2 = new System.Windows.Forms.Label();
            this.numericContractRate = new Garrotro.Adf.UI.NumericEditEx();
            this.numericBaseRate = new Garrotro.Adf.UI.NumericEditEx();
            this.comboCurrency = new Garrotro.Adf.UI.DropDownList();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonBaseCurrency = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonContractCurrency = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCurrencyRate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonContractRate = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.separatorContract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorBase)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // separatorContract
            // 
            resources.ApplyResources(this.separatorContract, "separatorContract");
            this.separatorContract.Name = "separatorContract";
            // 
            // separatorBase
            // 
            resources.ApplyResources(this.separatorBase, "separatorBase");
            this.separatorBase.Name = "separatorBase";
            // 
            // calendarDate
            // 
            // 
            // calendarDate.DropDownCalendar
            // 
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Black;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.Nullable = true;
            this.calendarDate.Value = new System.DateTime(2004, 10, 6, 0, 0, 0, 0);
            // 
            // labelDate
            // 
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.Name = "labelDate";
            // 
            // labelDocumentCurrency1
            // 
            this.labelDocumentCurrency1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelDocumentCurrency1, "labelDocumentCurrency1");
            this.labelDocumentCurrency1.Name = "labelDocumentCurrency1";
            // 
            // labelContractCurrency
            // 
            resources.ApplyResources(this.labelContractCurrency, "labelContractCurrency");
            this.labelContractCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelContractCurrency.Name = "labelContractCurrency";
            // 
            // labelBaseCurrency
            // 
            resources.ApplyResources(this.labelBaseCurrency, "labelBaseCurrency");
            this.labelBaseCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelBaseCurrency.Name = "labelBaseCurrency";
            // 
            // labelDocumentCurrency2
            // 
            this.labelDocumentCurrency2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelDocumentCurrency2, "labelDocumentCurrency2");
            this.labelDocumentCurrency2.Name = "labelDocumentCurrency2";
            // 
            // numericContractRate
            // 
            this.numericContractRate.AllowNegative = true;
            this.numericContractRate.FormatString = "#,##0.00##";
            this.numericContractRate.IsNull = false;
            resources.ApplyResources(this.numericContractRate, "numericContractRate");
            this.numericContractRate.Name = "numericContractRate";
            this.numericContractRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            // 
            // numericBaseRate
            // 
            this.numericBaseRate.AllowNegative = true;
            this.numericBaseRate.FormatString = "#,##0.00##";
            this.numericBaseRate.IsNull = false;
            resources.ApplyResources(this.numericBaseRate, "numericBaseRate");
            this.numericBaseRate.Name = "numericBaseRate";
            this.numericBaseRate.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            // 
            // comboCurrency
            // 
            this.comboCurrency.DisplayMember = "Code";
            resources.ApplyResources(this.comboCurrency, "comboCurrency");
            this.comboCurrency.ItemSource = "Currency";
            this.comboCurrency.Name = "comboCurrency";
            this.comboCurrency.Sort = "Code ASC";
            this.comboCurrency.ValueMember = "Code";
            this.comboCurrency.ValueChanged += new System.EventHandler(this.comboCurrency_ValueChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonBaseCurrency
            // 
            this.buttonBaseCurrency.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Borland;
            resources.ApplyResources(this.buttonBaseCurrency, "buttonBaseCurrency");
            this.buttonBaseCurrency.Name = "buttonBaseCurrency";
            this.buttonBaseCurrency.Click += new System.EventHandler(this.buttonBaseCurrency_Click);
            // 
            // buttonContractCurrency
            // 
            this.buttonContractCurrency.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Borland;
            resources.ApplyResources(this.buttonContractCurrency, "buttonContractCurrency");
            this.buttonContractCurrency.Name = "buttonContractCurrency";
            this.buttonContractCurrency.Click += new System.EventHandler(this.buttonContractCurrency_Click);
            // 
            // buttonCurrencyRate
            // 
            this.buttonCurrencyRate.Image = Garrotro.ProjectMate.UI.Properties.Resources.zoom;
            resources.ApplyResources(this.buttonCurrencyRate, "buttonCurrencyRate");
            this.buttonCurrencyRate.Name = "buttonCurrencyRate";
            this.buttonCurrencyRate.Click += new System.EventHandler(this.buttonCurrencyRate_Click);
            // 
            // buttonContractRate
            // 
            this.buttonContractRate.Image = Garrotro.ProjectMate.UI.Properties.Resources.zoom;
            resources.ApplyResources(this.buttonContractRate, "buttonContractRate");
            this.buttonContractRate.Name = "buttonContractRate";
            this.buttonContractRate.Click += new System.EventHandler(this.buttonContractRate_Click);
            // 
            // CurrencyRatesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonBaseCurrency);
            this.Controls.Add(this.buttonContractCurrency);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboCurrency);
            this.Controls.Add(this.buttonCurrencyRate);
            this.Controls.Add(this.buttonContractRate);
            this.Controls.Add(this.numericBaseRate);
            this.Controls.Add(this.numericContractRate);
            this.Controls.Add(this.calendarDate);
            this.Controls.Add(this.labelBaseCurrency);
            this.Controls.Add(this.labelDocumentCurrency2);
            this.Controls.Add(this.labelContractCurrency);
            this.Controls.Add(this.labelDocumentCurrency1);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.separatorBase);
            this.Controls.Add(this.separatorContract);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "CurrencyRatesDialog";
            ((System.ComponentModel.ISupportInitialize)(this.separatorContract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorBase)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// When v1 is the national currency the pair stays {v1, v2}, otherwise it flips to {v2,
        /// v1}; callers show element 1 as the unit ("1 X = ") and element 0 as the amount, and look
        /// rates up as new Currency([1]).GetRate(new Currency([0]), ...).
        /// </summary>
        private string[] CurrencyCodes(string v1, string v2)
        {
            if (v1 == nationalCurrencyCode.ToString())
            {
                return new string[] { v1, v2 };
            }
            else
            {
                return new string[] { v2, v1 };
            }
        }

        private void InitializeCurrencyRate(string currencyCode, object contractRate, object baseRate)
        {
            // Reset first because an earlier call, for a previous combo value, may have locked the
            // field.
            numericContractRate.ReadOnly = false;
            // Per field: 1 and locked when the two currencies match, else the caller's rate, else
            // a lookup for the calendar date; document and contract both EUR give a locked 1.
            if (currencyCode == contractCurrencyCode.ToString())
            {
                numericContractRate.Value = 1m;
                numericContractRate.ReadOnly = true;
            }
            else if (contractRate != DBNull.Value)
            {
                numericContractRate.Value = contractRate;
            }
            else
            {
                string[] exchangeCodes = CurrencyCodes(currencyCode, contractCurrencyCode.ToString());
                Currency cur = new Currency(exchangeCodes[1]);
                numericContractRate.Value = cur.GetRate(new Currency(exchangeCodes[0]),
                    calendarDate.Value, false);
            }

            numericBaseRate.ReadOnly = false;
            string baseCurrency = GetBasedCurrency();
            // Also locked at 1 when the document has no BaseCurrencyRate field, the case where
            // SetDialogLayout hides the base row.
            if (baseCurrency == baseCurrencyCode.ToString() || !document.Contains("BaseCurrencyRate"))
            {
                numericBaseRate.Value = 1m;
                numericBaseRate.ReadOnly = true;
            }
            else if (baseRate != DBNull.Value)
            {
                numericBaseRate.Value = baseRate;
            }
            else
            {
                string[] baseExchange = CurrencyCodes(baseCurrency, baseCurrencyCode.ToString());
                Currency cur = new Currency(baseExchange[1]);
                numericBaseRate.Value = cur.GetRate(new Currency(baseExchange[0]),
                    calendarDate.Value, false);
            }
            buttonContractRate.Enabled = !numericContractRate.ReadOnly;
            buttonCurrencyRate.Enabled = !numericBaseRate.ReadOnly;
        }

        /// <summary>
        /// Unlike InitializeCurrencyRate, passes true as the last GetRate argument; if the lookup
        /// throws, the field keeps its old value and non-critical errors are shown.
        /// </summary>
        private void buttonContractRate_Click(object sender, EventArgs e)
        {
            try
            {
                string[] exchangeCodes = CurrencyCodes(
                    this.comboCurrency.Value.ToString(), contractCurrencyCode.ToString());
                Currency cur = new Currency(exchangeCodes[1]);
                numericContractRate.Value = cur.GetRate(new Currency(exchangeCodes[0]),
                    calendarDate.Value, true);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                Adf.App.ShowError(ex);
            }
            buttonOK.Focus();
        }

        private void buttonCurrencyRate_Click(object sender, EventArgs e)
        {
            try
            {
                string baseCurrency = GetBasedCurrency();
                string[] baseExchange = CurrencyCodes(baseCurrency, baseCurrencyCode.ToString());
                Currency cur = new Currency(baseExchange[1]);
                numericBaseRate.Value = cur.GetRate(new Currency(baseExchange[0]),
                    calendarDate.Value, true);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                Adf.App.ShowError(ex);
            }
            buttonOK.Focus();
        }

        /// <summary>
        /// If the document field holds EUR and the user picks USD, both rates become DBNull and are
        /// looked up; picking EUR again restores the caller's rates.
        /// </summary>
        private void comboCurrency_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                object contractRate = comboCurrency.Value.ToString() ==
                    ((IValueMap)document)[CurrencyCodeFieldName].ToString() 
                    ? documentContractCurrencyRate : DBNull.Value;
                object baseRate = comboCurrency.Value.ToString() ==
                    ((IValueMap)document)[CurrencyCodeFieldName].ToString() 
                    ? documentBaseCurrencyRate : DBNull.Value;
                SetCurrencyCaptions();
                InitializeCurrencyRate(comboCurrency.Value.ToString(), contractRate,
                    baseRate);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                Adf.App.ShowError(ex);
            }
        }

        public DateTime Date
        {
            get
            {
                return calendarDate.Value;
            }
            set
            {
                calendarDate.Value = value;
            }
        }

        /// <summary>
        /// The setter keeps the value for OnLoad; the getter returns the combo's current selection.
        /// </summary>
        public object CurrencyCode
        {
            get
            {
                return comboCurrency.Value;
            }
            set
            {
                currencyCode = value;
            }
        }

        /// <summary>
        /// Quotes in the code are doubled so the value stays inside the filter literal; the record
        /// opens with SelectionStart at the calendar's date, or DBNull when the calendar is empty.
        /// If no row matches, view[0] throws into the calling handler's catch block.
        /// </summary>
        private void OpenCurrency(object currencyCode)
        {
            Guid sitClassGuid = Adf.App.DocumentManager.GetClassGuid("Adf.Currency");

            DataView view = App.ComboDataSources["Currency"].GetDataView(
                string.Format("[Code]='{0}'", Convert.ToString(currencyCode).Replace("'", "''")), string.Empty);
            IDataItem item = Adf.App.DocumentManager.Documents[sitClassGuid].GetByID(new object[] { view[0]["ID"] });
            SimpleContext context = new SimpleContext();
            context.PresentationDefaults["SelectionStart"] =
                calendarDate.BindableValue == DBNull.Value ? DBNull.Value : (object)calendarDate.Value.Date;
            Adf.App.WindowManager.Open(item, context);
        }

        /// <summary>
        /// Uses the currency captured at load, not the combo's current value, to pick the unit
        /// currency of the contract row.
        /// </summary>
        private void buttonContractCurrency_Click(object sender, EventArgs e)
        {
            try
            {
                string[] exchangeCodes = CurrencyCodes(
                    documentCurrencyCode, ContractCurrencyCode.ToString());
                OpenCurrency(exchangeCodes[1]);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                Adf.App.ShowError(ex);
            }
        }

        private void buttonBaseCurrency_Click(object sender, EventArgs e)
        {
            try
            {
                string baseCurrency = GetBasedCurrency();
                string[] baseExchange = CurrencyCodes(baseCurrency, baseCurrencyCode.ToString());
                OpenCurrency(baseExchange[1]);
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;
                Adf.App.ShowError(ex);
            }
        }

        public object ContractCurrencyCode
        {
            get
            {
                return contractCurrencyCode;
            }
            set
            {
                contractCurrencyCode = value;
            }
        }

        public object ContractCurrencyRate
        {
            get
            {
                return numericContractRate.Value;
            }
            set
            {
                documentContractCurrencyRate = value;
            }
        }

        public object BaseCurrencyRate
        {
            get
            {
                return numericBaseRate.Value;
            }
            set
            {
                documentBaseCurrencyRate = value;
            }
        }

        /// <summary>
        /// Setting DialogResult to None is what keeps the form open, since buttonOK carries
        /// DialogResult.OK; DBNull rates pass the check.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if ((numericBaseRate.Value != DBNull.Value && (decimal)numericBaseRate.Value <= 0) ||
                (numericContractRate.Value != DBNull.Value && (decimal)numericContractRate.Value <= 0))
            {
                App.ShowError(Properties.Resources.WrongCurrencyRate);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }
    }
}
