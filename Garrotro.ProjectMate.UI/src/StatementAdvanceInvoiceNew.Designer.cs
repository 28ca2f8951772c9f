namespace Garrotro.ProjectMate.UI
{
    partial class StatementAdvanceInvoiceNew
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatementAdvanceInvoiceNew));
            this.labelInvoice = new System.Windows.Forms.Label();
            this.textInvoice = new Garrotro.Adf.UI.DocumentReference();
            this.numericInvoiceVATInInvoiceCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.numericInvoiceSumInInvoiceCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.labelInvoiceVATInInvoiceCurrency = new System.Windows.Forms.Label();
            this.labelInvoiceCurrencyCode = new System.Windows.Forms.Label();
            this.labelInvoiceSumInInvoiceCurrency = new System.Windows.Forms.Label();
            this.numericInvoiceVATInContractCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.labelInvoiceVATInContractCurrency = new System.Windows.Forms.Label();
            this.labelContractCurrencyCode = new System.Windows.Forms.Label();
            this.labelInvoiceSumInContractCurrency = new System.Windows.Forms.Label();
            this.numericInvoiceSumInContractCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.separatorClosedByOtherStatements = new Garrotro.Adf.UI.Separator();
            this.labelOtherStatementsSumInPaymentCurrency = new System.Windows.Forms.Label();
            this.numericOtherStatementsVATInPaymentCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.numericOtherStatementsSumInPaymentCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.labelOtherStatementsVATInPaymentCurrency = new System.Windows.Forms.Label();
            this.labelPaymentCurrencyCode = new System.Windows.Forms.Label();
            this.numericOtherStatementsVATInContractCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.numericOtherStatementsSumInContractCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.lOtherStatementsVATInContractCurrency = new System.Windows.Forms.Label();
            this.labelContractCurrencyCode1 = new System.Windows.Forms.Label();
            this.lOtherStatementsSumInProjectCurrency = new System.Windows.Forms.Label();
            this.separatorFirst = new Garrotro.Adf.UI.Separator();
            this.numericCurrentStatementVATInPaymentCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.numericCurrentStatementValueInPaymentCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.labelCurrentStatementVATInPaymentCurrency = new System.Windows.Forms.Label();
            this.labelPaymentCurrencyCode1 = new System.Windows.Forms.Label();
            this.labelCurrentStatementValueInPaymentCurrency = new System.Windows.Forms.Label();
            this.numericCurrentStatementVATInContractCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.numericCurrentStatementValueInContractCurrency = new Garrotro.Adf.UI.NumericEditEx();
            this.lCurrentStatementVATInContractCurrency = new System.Windows.Forms.Label();
            this.labelContractCurrencyCode2 = new System.Windows.Forms.Label();
            this.lCurrentStatementValueInContractCurrency = new System.Windows.Forms.Label();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.separatorClosedByOtherStatements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).BeginInit();
            this.SuspendLayout();
            // 
            // labelInvoice
            // 
            resources.ApplyResources(this.labelInvoice, "labelInvoice");
            this.labelInvoice.BackColor = System.Drawing.Color.Transparent;
            this.labelInvoice.Name = "labelInvoice";
            // 
            // textInvoice
            // 
            this.textInvoice.AutoCompleteList = "Invoice";
            this.textInvoice.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
            this.textInvoice.BackColor = System.Drawing.SystemColors.Window;
            this.textInvoice.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.textInvoice.DocumentClass = "Pjm5.Invoice";
            resources.ApplyResources(this.textInvoice, "textInvoice");
            this.textInvoice.Name = "textInvoice";
            this.textInvoice.ReadOnly = true;
            // 
            // numericInvoiceVATInInvoiceCurrency
            // 
            this.numericInvoiceVATInInvoiceCurrency.FormatString = "#,##0.00";
            this.numericInvoiceVATInInvoiceCurrency.IsNull = false;
            resources.ApplyResources(this.numericInvoiceVATInInvoiceCurrency, "numericInvoiceVATInInvoiceCurrency");
            this.numericInvoiceVATInInvoiceCurrency.Name = "numericInvoiceVATInInvoiceCurrency";
            this.numericInvoiceVATInInvoiceCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoiceVATInInvoiceCurrency.ReadOnly = true;
            // 
            // numericInvoiceSumInInvoiceCurrency
            // 
            this.numericInvoiceSumInInvoiceCurrency.FormatString = "#,##0.00";
            this.numericInvoiceSumInInvoiceCurrency.IsNull = false;
            resources.ApplyResources(this.numericInvoiceSumInInvoiceCurrency, "numericInvoiceSumInInvoiceCurrency");
            this.numericInvoiceSumInInvoiceCurrency.Name = "numericInvoiceSumInInvoiceCurrency";
            this.numericInvoiceSumInInvoiceCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoiceSumInInvoiceCurrency.ReadOnly = true;
            // 
            // labelInvoiceVATInInvoiceCurrency
            // 
            resources.ApplyResources(this.labelInvoiceVATInInvoiceCurrency, "labelInvoiceVATInInvoiceCurrency");
            this.labelInvoiceVATInInvoiceCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelInvoiceVATInInvoiceCurrency.Name = "labelInvoiceVATInInvoiceCurrency";
            // 
            // labelInvoiceCurrencyCode
            // 
            resources.ApplyResources(this.labelInvoiceCurrencyCode, "labelInvoiceCurrencyCode");
            this.labelInvoiceCurrencyCode.BackColor = System.Drawing.Color.Transparent;
            this.labelInvoiceCurrencyCode.Name = "labelInvoiceCurrencyCode";
            // 
            // labelInvoiceSumInInvoiceCurrency
            // 
            resources.ApplyResources(this.labelInvoiceSumInInvoiceCurrency, "labelInvoiceSumInInvoiceCurrency");
            this.labelInvoiceSumInInvoiceCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelInvoiceSumInInvoiceCurrency.Name = "labelInvoiceSumInInvoiceCurrency";
            // 
            // numericInvoiceVATInContractCurrency
            // 
            this.numericInvoiceVATInContractCurrency.FormatString = "#,##0.00";
            this.numericInvoiceVATInContractCurrency.IsNull = false;
            resources.ApplyResources(this.numericInvoiceVATInContractCurrency, "numericInvoiceVATInContractCurrency");
            this.numericInvoiceVATInContractCurrency.Name = "numericInvoiceVATInContractCurrency";
            this.numericInvoiceVATInContractCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoiceVATInContractCurrency.ReadOnly = true;
            // 
            // labelInvoiceVATInContractCurrency
            // 
            resources.ApplyResources(this.labelInvoiceVATInContractCurrency, "labelInvoiceVATInContractCurrency");
            this.labelInvoiceVATInContractCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelInvoiceVATInContractCurrency.Name = "labelInvoiceVATInContractCurrency";
            // 
            // labelContractCurrencyCode
            // 
            resources.ApplyResources(this.labelContractCurrencyCode, "labelContractCurrencyCode");
            this.labelContractCurrencyCode.BackColor = System.Drawing.Color.Transparent;
            this.labelContractCurrencyCode.Name = "labelContractCurrencyCode";
            // 
            // labelInvoiceSumInContractCurrency
            // 
            resources.ApplyResources(this.labelInvoiceSumInContractCurrency, "labelInvoiceSumInContractCurrency");
            this.labelInvoiceSumInContractCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelInvoiceSumInContractCurrency.Name = "labelInvoiceSumInContractCurrency";
            // 
            // numericInvoiceSumInContractCurrency
            // 
            this.numericInvoiceSumInContractCurrency.FormatString = "#,##0.00";
            this.numericInvoiceSumInContractCurrency.IsNull = false;
            resources.ApplyResources(this.numericInvoiceSumInContractCurrency, "numericInvoiceSumInContractCurrency");
            this.numericInvoiceSumInContractCurrency.Name = "numericInvoiceSumInContractCurrency";
            this.numericInvoiceSumInContractCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericInvoiceSumInContractCurrency.ReadOnly = true;
            // 
            // separatorClosedByOtherStatements
            // 
            resources.ApplyResources(this.separatorClosedByOtherStatements, "separatorClosedByOtherStatements");
            this.separatorClosedByOtherStatements.Name = "separatorClosedByOtherStatements";
            // 
            // labelOtherStatementsSumInPaymentCurrency
            // 
            resources.ApplyResources(this.labelOtherStatementsSumInPaymentCurrency, "labelOtherStatementsSumInPaymentCurrency");
            this.labelOtherStatementsSumInPaymentCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelOtherStatementsSumInPaymentCurrency.Name = "labelOtherStatementsSumInPaymentCurrency";
            // 
            // numericOtherStatementsVATInPaymentCurrency
            // 
            this.numericOtherStatementsVATInPaymentCurrency.FormatString = "#,##0.00";
            this.numericOtherStatementsVATInPaymentCurrency.IsNull = false;
            resources.ApplyResources(this.numericOtherStatementsVATInPaymentCurrency, "numericOtherStatementsVATInPaymentCurrency");
            this.numericOtherStatementsVATInPaymentCurrency.Name = "numericOtherStatementsVATInPaymentCurrency";
            this.numericOtherStatementsVATInPaymentCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericOtherStatementsVATInPaymentCurrency.ReadOnly = true;
            // 
            // numericOtherStatementsSumInPaymentCurrency
            // 
            this.numericOtherStatementsSumInPaymentCurrency.FormatString = "#,##0.00";
            this.numericOtherStatementsSumInPaymentCurrency.IsNull = false;
            resources.ApplyResources(this.numericOtherStatementsSumInPaymentCurrency, "numericOtherStatementsSumInPaymentCurrency");
            this.numericOtherStatementsSumInPaymentCurrency.Name = "numericOtherStatementsSumInPaymentCurrency";
            this.numericOtherStatementsSumInPaymentCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericOtherStatementsSumInPaymentCurrency.ReadOnly = true;
            // 
            // labelOtherStatementsVATInPaymentCurrency
            // 
            resources.ApplyResources(this.labelOtherStatementsVATInPaymentCurrency, "labelOtherStatementsVATInPaymentCurrency");
            this.labelOtherStatementsVATInPaymentCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelOtherStatementsVATInPaymentCurrency.Name = "labelOtherStatementsVATInPaymentCurrency";
            // 
            // labelPaymentCurrencyCode
            // 
            resources.ApplyResources(this.labelPaymentCurrencyCode, "labelPaymentCurrencyCode");
            this.labelPaymentCurrencyCode.BackColor = System.Drawing.Color.Transparent;
            this.labelPaymentCurrencyCode.Name = "labelPaymentCurrencyCode";
            // 
            // numericOtherStatementsVATInContractCurrency
            // 
            this.numericOtherStatementsVATInContractCurrency.FormatString = "#,##0.00";
            this.numericOtherStatementsVATInContractCurrency.IsNull = false;
            resources.ApplyResources(this.numericOtherStatementsVATInContractCurrency, "numericOtherStatementsVATInContractCurrency");
            this.numericOtherStatementsVATInContractCurrency.Name = "numericOtherStatementsVATInContractCurrency";
            this.numericOtherStatementsVATInContractCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericOtherStatementsVATInContractCurrency.ReadOnly = true;
            // 
            // numericOtherStatementsSumInContractCurrency
            // 
            this.numericOtherStatementsSumInContractCurrency.FormatString = "#,##0.00";
            this.numericOtherStatementsSumInContractCurrency.IsNull = false;
            resources.ApplyResources(this.numericOtherStatementsSumInContractCurrency, "numericOtherStatementsSumInContractCurrency");
            this.numericOtherStatementsSumInContractCurrency.Name = "numericOtherStatementsSumInContractCurrency";
            this.numericOtherStatementsSumInContractCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numericOtherStatementsSumInContractCurrency.ReadOnly = true;
            // 
            // lOtherStatementsVATInContractCurrency
            // 
            resources.ApplyResources(this.lOtherStatementsVATInContractCurrency, "lOtherStatementsVATInContractCurrency");
            this.lOtherStatementsVATInContractCurrency.BackColor = System.Drawing.Color.Transparent;
            this.lOtherStatementsVATInContractCurrency.Name = "lOtherStatementsVATInContractCurrency";
            // 
            // labelContractCurrencyCode1
            // 
            resources.ApplyResources(this.labelContractCurrencyCode1, "labelContractCurrencyCode1");
            this.labelContractCurrencyCode1.BackColor = System.Drawing.Color.Transparent;
            this.labelContractCurrencyCode1.Name = "labelContractCurrencyCode1";
            // 
            // lOtherStatementsSumInProjectCurrency
            // 
            resources.ApplyResources(this.lOtherStatementsSumInProjectCurrency, "lOtherStatementsSumInProjectCurrency");
            this.lOtherStatementsSumInProjectCurrency.BackColor = System.Drawing.Color.Transparent;
            this.lOtherStatementsSumInProjectCurrency.Name = "lOtherStatementsSumInProjectCurrency";
            // 
            // separatorFirst
            // 
            resources.ApplyResources(this.separatorFirst, "separatorFirst");
            this.separatorFirst.Name = "separatorFirst";
            // 
            // numericCurrentStatementVATInPaymentCurrency
            // 
            this.numericCurrentStatementVATInPaymentCurrency.FormatString = "#,##0.00";
            this.numericCurrentStatementVATInPaymentCurrency.IsNull = false;
            resources.ApplyResources(this.numericCurrentStatementVATInPaymentCurrency, "numericCurrentStatementVATInPaymentCurrency");
            this.numericCurrentStatementVATInPaymentCurrency.Name = "numericCurrentStatementVATInPaymentCurrency";
            this.numericCurrentStatementVATInPaymentCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            // 
            // numericCurrentStatementValueInPaymentCurrency
            // 
            this.numericCurrentStatementValueInPaymentCurrency.FormatString = "#,##0.00";
            this.numericCurrentStatementValueInPaymentCurrency.IsNull = false;
            resources.ApplyResources(this.numericCurrentStatementValueInPaymentCurrency, "numericCurrentStatementValueInPaymentCurrency");
            this.numericCurrentStatementValueInPaymentCurrency.Name = "numericCurrentStatementValueInPaymentCurrency";
            this.numericCurrentStatementValueInPaymentCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            // 
            // labelCurrentStatementVATInPaymentCurrency
            // 
            resources.ApplyResources(this.labelCurrentStatementVATInPaymentCurrency, "labelCurrentStatementVATInPaymentCurrency");
            this.labelCurrentStatementVATInPaymentCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrentStatementVATInPaymentCurrency.Name = "labelCurrentStatementVATInPaymentCurrency";
            // 
            // labelPaymentCurrencyCode1
            // 
            resources.ApplyResources(this.labelPaymentCurrencyCode1, "labelPaymentCurrencyCode1");
            this.labelPaymentCurrencyCode1.BackColor = System.Drawing.Color.Transparent;
            this.labelPaymentCurrencyCode1.Name = "labelPaymentCurrencyCode1";
            // 
            // labelCurrentStatementValueInPaymentCurrency
            // 
            resources.ApplyResources(this.labelCurrentStatementValueInPaymentCurrency, "labelCurrentStatementValueInPaymentCurrency");
            this.labelCurrentStatementValueInPaymentCurrency.BackColor = System.Drawing.Color.Transparent;
            this.labelCurrentStatementValueInPaymentCurrency.Name = "labelCurrentStatementValueInPaymentCurrency";
            // 
            // numericCurrentStatementVATInContractCurrency
            // 
            this.numericCurrentStatementVATInContractCurrency.FormatString = "#,##0.00";
            this.numericCurrentStatementVATInContractCurrency.IsNull = false;
            resources.ApplyResources(this.numericCurrentStatementVATInContractCurrency, "numericCurrentStatementVATInContractCurrency");
            this.numericCurrentStatementVATInContractCurrency.Name = "numericCurrentStatementVATInContractCurrency";
            this.numericCurrentStatementVATInContractCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            // 
            // numericCurrentStatementValueInContractCurrency
            // 
            this.numericCurrentStatementValueInContractCurrency.FormatString = "#,##0.00";
            this.numericCurrentStatementValueInContractCurrency.IsNull = false;
            resources.ApplyResources(this.numericCurrentStatementValueInContractCurrency, "numericCurrentStatementValueInContractCurrency");
            this.numericCurrentStatementValueInContractCurrency.Name = "numericCurrentStatementValueInContractCurrency";
            this.numericCurrentStatementValueInContractCurrency.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            // 
            // lCurrentStatementVATInContractCurrency
            // 
            resources.ApplyResources(this.lCurrentStatementVATInContractCurrency, "lCurrentStatementVATInContractCurrency");
            this.lCurrentStatementVATInContractCurrency.BackColor = System.Drawing.Color.Transparent;
            this.lCurrentStatementVATInContractCurrency.Name = "lCurrentStatementVATInContractCurrency";
            // 
            // labelContractCurrencyCode2
            // 
            resources.ApplyResources(this.labelContractCurrencyCode2, "labelContractCurrencyCode2");
            this.labelContractCurrencyCode2.BackColor = System.Drawing.Color.Transparent;
            this.labelContractCurrencyCode2.Name = "labelContractCurrencyCode2";
            // 
            // lCurrentStatementValueInContractCurrency
            // 
            resources.ApplyResources(this.lCurrentStatementValueInContractCurrency, "lCurrentStatementValueInContractCurrency");
            this.lCurrentStatementValueInContractCurrency.BackColor = System.Drawing.Color.Transparent;
            this.lCurrentStatementValueInContractCurrency.Name = "lCurrentStatementValueInContractCurrency";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // StatementAdvanceInvoiceNew
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.numericCurrentStatementVATInContractCurrency);
            this.Controls.Add(this.numericCurrentStatementValueInContractCurrency);
            this.Controls.Add(this.lCurrentStatementVATInContractCurrency);
            this.Controls.Add(this.labelContractCurrencyCode2);
            this.Controls.Add(this.lCurrentStatementValueInContractCurrency);
            this.Controls.Add(this.numericCurrentStatementVATInPaymentCurrency);
            this.Controls.Add(this.numericCurrentStatementValueInPaymentCurrency);
            this.Controls.Add(this.labelCurrentStatementVATInPaymentCurrency);
            this.Controls.Add(this.labelPaymentCurrencyCode1);
            this.Controls.Add(this.labelCurrentStatementValueInPaymentCurrency);
            this.Controls.Add(this.separatorFirst);
            this.Controls.Add(this.numericOtherStatementsVATInContractCurrency);
            this.Controls.Add(this.numericOtherStatementsSumInContractCurrency);
            this.Controls.Add(this.lOtherStatementsVATInContractCurrency);
            this.Controls.Add(this.labelContractCurrencyCode1);
            this.Controls.Add(this.lOtherStatementsSumInProjectCurrency);
            this.Controls.Add(this.labelOtherStatementsSumInPaymentCurrency);
            this.Controls.Add(this.numericOtherStatementsVATInPaymentCurrency);
            this.Controls.Add(this.numericOtherStatementsSumInPaymentCurrency);
            this.Controls.Add(this.labelOtherStatementsVATInPaymentCurrency);
            this.Controls.Add(this.labelPaymentCurrencyCode);
            this.Controls.Add(this.separatorClosedByOtherStatements);
            this.Controls.Add(this.numericInvoiceVATInContractCurrency);
            this.Controls.Add(this.labelInvoiceVATInContractCurrency);
            this.Controls.Add(this.labelContractCurrencyCode);
            this.Controls.Add(this.labelInvoiceSumInContractCurrency);
            this.Controls.Add(this.numericInvoiceSumInContractCurrency);
            this.Controls.Add(this.numericInvoiceVATInInvoiceCurrency);
            this.Controls.Add(this.numericInvoiceSumInInvoiceCurrency);
            this.Controls.Add(this.labelInvoiceVATInInvoiceCurrency);
            this.Controls.Add(this.labelInvoiceCurrencyCode);
            this.Controls.Add(this.labelInvoiceSumInInvoiceCurrency);
            this.Controls.Add(this.textInvoice);
            this.Controls.Add(this.labelInvoice);
            this.Name = "StatementAdvanceInvoiceNew";
            ((System.ComponentModel.ISupportInitialize)(this.separatorClosedByOtherStatements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFirst)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.Label labelInvoice;
        protected Garrotro.Adf.UI.DocumentReference textInvoice;
        protected Garrotro.Adf.UI.NumericEditEx numericInvoiceVATInContractCurrency;        
        protected Garrotro.Adf.UI.NumericEditEx numericInvoiceSumInInvoiceCurrency;
        protected System.Windows.Forms.Label labelInvoiceSumInInvoiceCurrency;        
        protected Garrotro.Adf.UI.NumericEditEx numericInvoiceSumInContractCurrency;        
        protected Garrotro.Adf.UI.Separator separatorClosedByOtherStatements;
        protected System.Windows.Forms.Label labelOtherStatementsSumInPaymentCurrency;
        protected Garrotro.Adf.UI.NumericEditEx numericOtherStatementsVATInPaymentCurrency;
        protected Garrotro.Adf.UI.NumericEditEx numericOtherStatementsSumInPaymentCurrency;
        protected System.Windows.Forms.Label labelOtherStatementsVATInPaymentCurrency;        
        protected Garrotro.Adf.UI.NumericEditEx numericOtherStatementsVATInContractCurrency;
        protected Garrotro.Adf.UI.NumericEditEx numericOtherStatementsSumInContractCurrency;
        protected System.Windows.Forms.Label lOtherStatementsVATInContractCurrency;
        protected System.Windows.Forms.Label lOtherStatementsSumInProjectCurrency;
        protected Garrotro.Adf.UI.Separator separatorFirst;
        protected Garrotro.Adf.UI.NumericEditEx numericCurrentStatementVATInPaymentCurrency;
        protected Garrotro.Adf.UI.NumericEditEx numericCurrentStatementValueInPaymentCurrency;
        protected System.Windows.Forms.Label labelCurrentStatementVATInPaymentCurrency;        
        protected System.Windows.Forms.Label labelCurrentStatementValueInPaymentCurrency;
        protected Garrotro.Adf.UI.NumericEditEx numericCurrentStatementVATInContractCurrency;
        protected Garrotro.Adf.UI.NumericEditEx numericCurrentStatementValueInContractCurrency;
        protected System.Windows.Forms.Label lCurrentStatementVATInContractCurrency;        
        protected System.Windows.Forms.Label lCurrentStatementValueInContractCurrency;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        protected Garrotro.Adf.UI.NumericEditEx numericInvoiceVATInInvoiceCurrency;		
		protected System.Windows.Forms.Label labelContractCurrencyCode;
        protected System.Windows.Forms.Label labelPaymentCurrencyCode;
        protected System.Windows.Forms.Label labelContractCurrencyCode1;
        protected System.Windows.Forms.Label labelContractCurrencyCode2;
        protected System.Windows.Forms.Label labelInvoiceCurrencyCode;
        protected System.Windows.Forms.Label labelPaymentCurrencyCode1;
        protected System.Windows.Forms.Label labelInvoiceVATInInvoiceCurrency;
        protected System.Windows.Forms.Label labelInvoiceVATInContractCurrency;
        protected System.Windows.Forms.Label labelInvoiceSumInContractCurrency;
    }
}
