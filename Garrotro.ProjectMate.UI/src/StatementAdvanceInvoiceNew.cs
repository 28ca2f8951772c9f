/*
 * Shows an invoice's totals, the totals already taken by other statements, and the current
 * statement's value and VAT in payment and contract currency, then saves the current-statement
 * figures through a stored procedure. Each public constructor builds a
 * StatementAdvanceInvoiceModel, which is the single source of the displayed numbers. OnLoad copies
 * the model into the controls. An edit in any of the four current-statement editors is sent to
 * model.Recalculate, and the result is copied back into all controls. OK validates the four
 * editors and then runs either the append or the edit procedure, depending on which constructor
 * created the dialog.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.Adf.Services;
using Garrotro.ProjectMate.UI.Properties;
using EditControls = Janus.Windows.GridEX.EditControls;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI.RichText;

namespace Garrotro.ProjectMate.UI
{
    public partial class StatementAdvanceInvoiceNew : ModalDialog
    {
        /// <summary>
        /// Shared state for the whole dialog: RebindModelCore reads from it, the TextChanged
        /// handlers write to it through Recalculate, and ExecuteSqlCommand takes its parameter
        /// values from it.
        /// </summary>
        private readonly StatementAdvanceInvoiceModel model;
        /// <summary>
        /// True only when the invoice constructor is used. OnOk uses it to choose between the
        /// append and edit stored procedures.
        /// </summary>
        private readonly bool appendMode;

        /// <summary>
        /// Both public constructors chain here, so every control exists before
        /// SetControlsVisibility walks this.Controls.
        /// </summary>
        private StatementAdvanceInvoiceNew()
            : base()
        {
            this.InitializeComponent();
        }

        public StatementAdvanceInvoiceNew(IDataItem statement, DocumentRecord invoice)
            : this()
        {
            // In this path SetControlsEditableState is not called, so the current-statement
            // editors keep their designer state (editable) and OK stays enabled.
            this.model = new StatementAdvanceInvoiceModel(statement, invoice);
            // Must follow the model assignment, because visibility is read from
            // model.ContractCurrencyValuesAreVisible.
            SetControlsVisibility();
            this.appendMode = true;
        }

        public StatementAdvanceInvoiceNew(IDataItem statement, DataRowView item, bool readOnly)
            : this()
        {
            this.model = new StatementAdvanceInvoiceModel(statement, item, readOnly);
            SetControlsVisibility();
            // Only the row-based path applies the read-only flag. When readOnly is true, all four
            // current-statement editors and the OK button are disabled.
            SetControlsEditableState();
            this.appendMode = false;
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form would close on its own. Resetting it to
        /// None after an error keeps the dialog open while the error is shown.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnOk();
            }
            catch (Exception ex)
            {
                IMessageBoxService mbSvc = ServiceManager.GetService<IMessageBoxService>();
                mbSvc.ShowError(null, ex);
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Same error handling as OK: a failure in OnCancel keeps the dialog open instead of
        /// closing it with Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.OnCancel();
            }
            catch (Exception ex)
            {
                this.DialogResult = DialogResult.None;
                IMessageBoxService mbSvc = ServiceManager.GetService<IMessageBoxService>();
                mbSvc.ShowError(null, ex);
            }
        }

        /// <summary>
        /// A validation failure sets DialogResult to None so the dialog stays open. After a
        /// successful stored procedure call, the button's OK result closes the form.
        /// </summary>
        protected virtual void OnOk()
        {
            if (!ValidateInput())
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            if (appendMode)
            {
                this.AppendAdvanceInvoice();
            }
            else
            {
                this.EditAdvanceInvoice();
            }
        }

        /// <summary>
        /// Empty hook that derived dialogs can override. Exceptions thrown from it are caught in
        /// buttonCancel_Click.
        /// </summary>
        protected virtual void OnCancel()
        {

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skips model binding when the form is hosted in the designer process.
            if (!InDesignMode())
            {
                this.RebindModel();
            }
        }

        /// <summary>
        /// Checks only for DBNull, so zero or negative amounts pass. The checks run in a fixed
        /// order, so only the first empty editor's message is shown.
        /// </summary>
        protected virtual bool ValidateInput()
        {
            if (numericCurrentStatementValueInPaymentCurrency.Value == System.DBNull.Value)
            {
                App.ShowError(Resources.WrongOperationTotalIsEmpty);
                return false;
            }

            if (numericCurrentStatementVATInPaymentCurrency.Value == System.DBNull.Value)
            {
                App.ShowError(Resources.WrongOperationVATIsEmpty);
                return false;
            }

            if (numericCurrentStatementValueInContractCurrency.Value == System.DBNull.Value)
            {
                App.ShowError(Resources.WrongOperationTotalPCIsEmpty);
                return false;
            }

            if (numericCurrentStatementVATInContractCurrency.Value == System.DBNull.Value)
            {
                App.ShowError(Resources.WrongOperationVATPCIsEmpty);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handlers are unwired around RebindModelCore because its Value assignments raise
        /// TextChanged. Without this, each rebind would call Recalculate and RebindModel again.
        /// Critical exceptions are rethrown; others are only shown to the user.
        /// </summary>
        protected void RebindModel()
        {
            try
            {
                if (model != null)
                {
                    UnwireEvents();
                    RebindModelCore();
                    WireEvents();
                }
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
        /// Must list exactly the handlers that UnwireEvents removes. Unsubscribing with a new
        /// delegate works because delegates compare by target and method.
        /// </summary>
        protected virtual void WireEvents()
        {
            this.numericCurrentStatementValueInPaymentCurrency.TextChanged += new EventHandler(numericCurrentStatementValueInPaymentCurrency_TextChanged);
            this.numericCurrentStatementValueInContractCurrency.TextChanged += new EventHandler(numericCurrentStatementValueInContractCurrency_TextChanged);
            this.numericCurrentStatementVATInPaymentCurrency.TextChanged += new EventHandler(numericCurrentStatementVATInPaymentCurrency_TextChanged);
            this.numericCurrentStatementVATInContractCurrency.TextChanged += new EventHandler(numericCurrentStatementVATInContractCurrency_TextChanged);
        }

        protected virtual void UnwireEvents()
        {
            this.numericCurrentStatementValueInPaymentCurrency.TextChanged -= new EventHandler(numericCurrentStatementValueInPaymentCurrency_TextChanged);
            this.numericCurrentStatementValueInContractCurrency.TextChanged -= new EventHandler(numericCurrentStatementValueInContractCurrency_TextChanged);
            this.numericCurrentStatementVATInPaymentCurrency.TextChanged -= new EventHandler(numericCurrentStatementVATInPaymentCurrency_TextChanged);
            this.numericCurrentStatementVATInContractCurrency.TextChanged -= new EventHandler(numericCurrentStatementVATInContractCurrency_TextChanged);
        }

        /// <summary>
        /// Overwrites every figure, including the editor the user is typing in, with the model's
        /// values after Recalculate.
        /// </summary>
        protected virtual void RebindModelCore()
        {
            this.textInvoice.Value = this.model.InvoiceId;
            this.numericInvoiceSumInInvoiceCurrency.Value = this.model.InvoiceSumInInvoiceCurrency;
            this.numericInvoiceVATInInvoiceCurrency.Value = this.model.InvoiceVATInInvoiceCurrency;
            this.numericInvoiceSumInContractCurrency.Value = this.model.InvoiceSumInContractCurrency;
            this.numericInvoiceVATInContractCurrency.Value = this.model.InvoiceVATInContractCurrency;

            this.numericOtherStatementsSumInPaymentCurrency.Value = this.model.OtherStatementsSumInPaymentCurrency;
            this.numericOtherStatementsVATInPaymentCurrency.Value = this.model.OtherStatementsVATInPaymentCurrency;
            this.numericOtherStatementsSumInContractCurrency.Value = this.model.OtherStatementsSumInContractCurrency;
            this.numericOtherStatementsVATInContractCurrency.Value = this.model.OtherStatementsVATInContractCurrency;

            this.numericCurrentStatementValueInPaymentCurrency.Value = this.model.CurrentStatementValueInPaymentCurrency;
            this.numericCurrentStatementVATInPaymentCurrency.Value = this.model.CurrentStatementVATInPaymentCurrency;
            this.numericCurrentStatementValueInContractCurrency.Value = this.model.CurrentStatementValueInContractCurrency;
            this.numericCurrentStatementVATInContractCurrency.Value = this.model.CurrentStatementVATInContractCurrency;

            // The invoice-currency label and both payment-currency labels all show
            // model.PaymentCurrency.Code.
            this.labelInvoiceCurrencyCode.Text = this.labelPaymentCurrencyCode.Text =
                this.labelPaymentCurrencyCode1.Text = this.model.PaymentCurrency.Code;

            this.labelContractCurrencyCode.Text = this.labelContractCurrencyCode1.Text = 
                this.labelContractCurrencyCode2.Text = this.model.ContractCurrency.Code;
        }

        /// <summary>
        /// Returns true only when the process is named "devenv". Any failure reading the process is
        /// treated as not being in design mode.
        /// </summary>
        public static bool InDesignMode()
        {
            try
            {
                return Process.GetCurrentProcess().ProcessName == "devenv";
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Matches on a substring of each control's Name. Every top-level control whose name
        /// contains "ContractCurrency" follows the model flag, including the three contract code
        /// labels. Renaming a control therefore changes whether it can be hidden.
        /// </summary>
        private void SetControlsVisibility()
        {
            foreach (Control c in this.Controls)
            {
                if (c.Name.Contains("ContractCurrency"))
                {
                    c.Visible = model.ContractCurrencyValuesAreVisible;
                }
            }
        }

        private void SetControlsEditableState()
        {
            this.numericCurrentStatementValueInPaymentCurrency.ReadOnly = model.ReadOnly;
            this.numericCurrentStatementVATInPaymentCurrency.ReadOnly   = model.ReadOnly;
            this.numericCurrentStatementValueInContractCurrency.ReadOnly= model.ReadOnly;
            this.numericCurrentStatementVATInContractCurrency.ReadOnly  = model.ReadOnly;
            this.buttonOK.Enabled = !model.ReadOnly;
        }

        /// <summary>
        /// When the editor is non-empty, its value is recalculated as the changed field and all
        /// fields are rebound. When it is emptied, all four current-statement editors are cleared.
        /// </summary>
        private void numericCurrentStatementValueInPaymentCurrency_TextChanged(object sender, EventArgs e)
        {
            if (!numericCurrentStatementValueInPaymentCurrency.IsNull)
            {
                model.Recalculate(ChangedValue.PaymentValueInPaymentCurrency,
                    this.GetNumericValue(numericCurrentStatementValueInPaymentCurrency));
                RebindModel();
            }
            else
            {
                ClearPaymentValues();
            }
        }

        private void numericCurrentStatementValueInContractCurrency_TextChanged(object sender, EventArgs e)
        {
            if (!numericCurrentStatementValueInContractCurrency.IsNull)
            {
                model.Recalculate(ChangedValue.PaymentValueInContractCurrency,
                    this.GetNumericValue(numericCurrentStatementValueInContractCurrency));
                RebindModel();
            }
            else
            {
                ClearPaymentValues();
            }
        }

        /// <summary>
        /// Unlike the two value handlers, emptying a VAT editor clears nothing. The field stays
        /// empty and ValidateInput rejects it on OK.
        /// </summary>
        private void numericCurrentStatementVATInPaymentCurrency_TextChanged(object sender, EventArgs e)
        {
            if (!numericCurrentStatementVATInPaymentCurrency.IsNull)
            {
                model.Recalculate(ChangedValue.PaymentVATInPaymentCurrency,
                    this.GetNumericValue(numericCurrentStatementVATInPaymentCurrency));
                RebindModel();
            }
        }

        private void numericCurrentStatementVATInContractCurrency_TextChanged(object sender, EventArgs e)
        {
            if (!numericCurrentStatementVATInContractCurrency.IsNull)
            {
                model.Recalculate(ChangedValue.PaymentVATInContractCurrency,
                    this.GetNumericValue(numericCurrentStatementVATInContractCurrency));
                RebindModel();
            }
        }

        private void AppendAdvanceInvoice()
        {
            this.ExecuteSqlCommand("pjm5StatementAdvanceAppend");
        }

        private void EditAdvanceInvoice()
        {
            this.ExecuteSqlCommand("pjm5StatementAdvanceEdit");
        }

        /// <summary>
        /// Values are taken from the model, not the editors, so they reflect the last Recalculate.
        /// The parameter names must match the stored procedure. Both the command and the connection
        /// are disposed when the call ends or throws.
        /// </summary>
        private void ExecuteSqlCommand(string storedProcedureName)
        {
            using(AdfCommand command = App.DataManager.GetCommand(storedProcedureName))
            {
                command.Parameters["@ID"].Value = model.StatementId;
                command.Parameters["@AdvanceInvoiceID"].Value = model.InvoiceId;
                command.Parameters["@StatementPaymentValue"].Value = model.CurrentStatementValueInPaymentCurrency;
                command.Parameters["@StatementPaymentVAT"].Value = model.CurrentStatementVATInPaymentCurrency;
                command.Parameters["@StatementPaymentValuePC"].Value = model.CurrentStatementValueInContractCurrency;
                command.Parameters["@StatementPaymentVATPC"].Value = model.CurrentStatementVATInContractCurrency;
                
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    command.Connection = connection;
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// This is an unboxing cast, so Value must hold a boxed decimal; a DBNull would throw. The
        /// handlers call it only after an IsNull check.
        /// </summary>
        protected decimal GetNumericValue(NumericEditEx editorControl)
        {
            return (decimal)editorControl.Value;
        }

        /// <summary>
        /// Handlers are unwired so that setting IsNull does not trigger more clearing or
        /// recalculation. The model itself is not changed here.
        /// </summary>
        private void ClearPaymentValues()
        {
            this.UnwireEvents();
            this.numericCurrentStatementValueInPaymentCurrency.IsNull = true;
            this.numericCurrentStatementVATInPaymentCurrency.IsNull = true;
            this.numericCurrentStatementValueInContractCurrency.IsNull = true;
            this.numericCurrentStatementVATInContractCurrency.IsNull = true;
            this.WireEvents();
        }
    }
}
