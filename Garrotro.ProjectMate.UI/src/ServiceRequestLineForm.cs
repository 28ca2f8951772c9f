/*
 * Edits one line of a service request: the chosen service assignment, its price, the planned and
 * actual amounts and a description. OnLoad fills the controls from an existing row, or leaves them
 * blank for a new line. Picking a service through buttonService_Click loads that service's price
 * with ServiceInfo, and InitService converts the price to match the request's VAT setting. The
 * change handlers recompute the total. While they run, they detach the price and actual-amount
 * handlers, so their own writes do not call them again. OnOK requires a chosen service and then
 * calls Save, which passes every field to a stored procedure.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using System.Data.SqlClient;


namespace Garrotro.ProjectMate.UI
{
    public class ServiceRequestLineForm : DialogBase
    {
        /// <summary>
        /// Read-only total, equal to price times actual amount; only CalcSum writes it.
        /// </summary>
        private Garrotro.Adf.UI.NumericEditEx numericSum;
        private System.Windows.Forms.Label labelTotal;

        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelPrice;
        private System.Windows.Forms.Label lc2;
        private System.Windows.Forms.Label labelAmount;
        private Garrotro.Adf.UI.Separator separator2;
        private Garrotro.Adf.UI.NumericEditEx numericPrice;
        private Garrotro.Adf.UI.NumericEditEx numericAmountPlan;
        protected Garrotro.Adf.UI.TextListBox textListService;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonService;
        private Garrotro.Adf.UI.NumericEditEx numericAmountFact;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The parent request; its CurrencyCode, FinanceEnable, VATIsIncluded, ProjectID and ID
        /// fields are read through the indexer.
        /// </summary>
        private IDataItem requestDataSource;
        private Separator separator1;
        private AutoTextBox autoTextDescr;
        private Label labelBottom;
        private DataRowView selectedRow;

        /// <summary>
        /// With this constructor requestDataSource stays null, so OnLoad skips all loading and lc2
        /// keeps its designer text.
        /// </summary>
        public ServiceRequestLineForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// dataSource is indexed at once, so it must not be null here.
        /// </summary>
        public ServiceRequestLineForm(DataRowView row, IDataItem dataSource)
        {
            InitializeComponent();
            selectedRow = row;
            requestDataSource = dataSource;
            lc2.Text = requestDataSource[@"CurrencyCode"].ToString();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (requestDataSource == null)
            {
                base.OnLoad(e);
                return;
            }
            try
            {
                // Rebuilds the service as a DocumentRecord from its ID, the same item type the
                // selector adds, because Save casts Items[0] to DocumentRecord.
                if (selectedRow != null)
                {
                    textListService.Items.Add(App.DataManager.GetDocumentRecord(@"Pjm5.ServiceAssignment", (int)selectedRow[@"ServiceAssignmentID"]));
                    // These casts assume non-null decimal columns; a DBNull throws, which the
                    // catch below shows before the form still loads.
                    numericPrice.Value = (decimal)selectedRow["Price"];
                    autoTextDescr.Text = selectedRow["Description"].ToString();
                    numericAmountPlan.Value = (decimal)selectedRow["RequestAmount"];
                    numericAmountFact.Value = (decimal)selectedRow["FactAmount"];
                }
                // With finance hidden, the description label and box move up into the price row,
                // and the box stretches down to labelBottom's bottom edge.
                if (!((bool)requestDataSource["FinanceEnable"]))
                {
                    labelPrice.Visible = false;
                    labelTotal.Visible = false;
                    numericPrice.Visible = false;
                    numericSum.Visible = false;
                    labelDescription.Top = labelPrice.Top;
                    autoTextDescr.Top = numericPrice.Top;
                    autoTextDescr.Height = labelBottom.Bottom - numericPrice.Top;
                }
            }
            catch (Exception exc)
            {
                // Critical exceptions propagate; others are shown and loading goes on.
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Attaches only the price and actual-amount handlers; numericAmountPlan's handler is
        /// attached in InitializeComponent and is never detached.
        /// </summary>
        private void WireEvents()
        {
            numericPrice.ValueChanged += new EventHandler(numericPrice_ValueChanged);
            numericAmountFact.ValueChanged += new EventHandler(numericAmountFact_ValueChanged);
        }

        private void UnwireEvents()
        {
            numericPrice.ValueChanged -= new EventHandler(numericPrice_ValueChanged);
            numericAmountFact.ValueChanged -= new EventHandler(numericAmountFact_ValueChanged);
        }

        /// <summary>
        /// Returns the first row that pjm5ServiceAssignmentInfo gives for the service ID. It
        /// returns null when no row comes back, or after any exception, which is shown first.
        /// </summary>
        private DataRow ServiceInfo(DocumentRecord service)
        {
            try
            {
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    using (AdfCommand procCommand = App.DataManager.GetCommand(@"pjm5ServiceAssignmentInfo"))
                    {
                        procCommand.Connection = conn;
                        procCommand.Parameters["@ID"].Value = service.ID;
                        DataTable result = new DataTable();
                        AdfDataAdapter dataAdapter = new AdfDataAdapter(procCommand);
                        dataAdapter.Fill(result);
                        if (result.Rows.Count > 0)
                            return result.Rows[0];
                    }
                }
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
            return null;
        }

        /// <summary>
        /// Sets default amounts, loads the service price and converts it between the service's and
        /// the request's VAT conventions, then recomputes the total.
        /// </summary>
        private void InitService(DocumentRecord service)
        {
            UnwireEvents();
            DataRow row;
            row = ServiceInfo(service);
            // Empty or zero amounts become 1. The plan handler is still attached, so changing the
            // plan amount can also run numericAmountPlan_ValueChanged.
            if (numericAmountPlan.Value == DBNull.Value || (decimal)numericAmountPlan.Value == 0)
                numericAmountPlan.Value = 1;
            if (numericAmountFact.Value == DBNull.Value || (decimal)numericAmountFact.Value == 0)
                numericAmountFact.Value = 1;
            // Falls back to 0 when the parameter is unset, so every conversion below leaves the
            // price unchanged.
            decimal vatRate = (decimal)App.Session.GetParameterValue(@"CommonBusiness", @"VATRate", 0m);
            decimal price = (decimal)row["Price"];
            if ((bool)row["ProjectApplyVAT"])
            {
                // With a rate of 0.2, a 100 price that excludes VAT becomes 120 for a
                // VAT-inclusive request. Going the other way, a VAT-inclusive 100 becomes 100 /
                // 1.2 = 83.33… when the request excludes VAT.
                if ((bool)requestDataSource["VATIsIncluded"])
                {
                    if ((bool)row["VATIsIncluded"])
                        numericPrice.Value = (decimal)row["Price"];
                    else
                        numericPrice.Value = (decimal)row["Price"] * (1 + vatRate);
                }
                else
                {
                    if ((bool)row["VATIsIncluded"])
                        numericPrice.Value = (decimal)row["Price"] / (1 + vatRate);
                    else
                        numericPrice.Value = (decimal)row["Price"];
                }
            }
            else
            {
                // A project that does not apply VAT takes the service price as it is.
                numericPrice.Value = (decimal)row["Price"];
            }
            CalcSum();
            WireEvents();
        }

        private void CalcSum()
        {
            // Empty fields count as 0; a price of 12.50 and an actual amount of 3 give 37.50.
            decimal price = (numericPrice.Value == DBNull.Value) ? 0 : (decimal)numericPrice.Value;
            decimal amount = (numericAmountFact.Value == DBNull.Value) ? 0 : (decimal)numericAmountFact.Value;
            numericSum.Value = price * amount;
        }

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceRequestLineForm));
            this.lc2 = new System.Windows.Forms.Label();
            this.numericSum = new Garrotro.Adf.UI.NumericEditEx();
            this.labelTotal = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelAmount = new System.Windows.Forms.Label();
            this.numericAmountPlan = new Garrotro.Adf.UI.NumericEditEx();
            this.labelPrice = new System.Windows.Forms.Label();
            this.numericPrice = new Garrotro.Adf.UI.NumericEditEx();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.textListService = new Garrotro.Adf.UI.TextListBox();
            this.buttonService = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.numericAmountFact = new Garrotro.Adf.UI.NumericEditEx();
            this.autoTextDescr = new Garrotro.Adf.UI.AutoTextBox();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.labelBottom = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // lc2
            // 
            this.lc2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lc2, "lc2");
            this.lc2.Name = "lc2";
            // 
            // numericSum
            // 
            this.numericSum.FormatString = "#,##0.00;*****";
            this.numericSum.IsNull = false;
            resources.ApplyResources(this.numericSum, "numericSum");
            this.numericSum.Name = "numericSum";
            this.numericSum.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.False;
            this.numericSum.ReadOnly = true;
            // 
            // labelTotal
            // 
            resources.ApplyResources(this.labelTotal, "labelTotal");
            this.labelTotal.BackColor = System.Drawing.Color.Transparent;
            this.labelTotal.Name = "labelTotal";
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Name = "labelDescription";
            // 
            // labelAmount
            // 
            resources.ApplyResources(this.labelAmount, "labelAmount");
            this.labelAmount.BackColor = System.Drawing.Color.Transparent;
            this.labelAmount.Name = "labelAmount";
            // 
            // numericAmountPlan
            // 
            this.numericAmountPlan.FormatString = "#,##0.####";
            this.numericAmountPlan.IsNull = false;
            resources.ApplyResources(this.numericAmountPlan, "numericAmountPlan");
            this.numericAmountPlan.Name = "numericAmountPlan";
            this.numericAmountPlan.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.False;
            this.numericAmountPlan.ValueChanged += new System.EventHandler(this.numericAmountPlan_ValueChanged);
            // 
            // labelPrice
            // 
            resources.ApplyResources(this.labelPrice, "labelPrice");
            this.labelPrice.BackColor = System.Drawing.Color.Transparent;
            this.labelPrice.Name = "labelPrice";
            // 
            // numericPrice
            // 
            this.numericPrice.IsNull = false;
            resources.ApplyResources(this.numericPrice, "numericPrice");
            this.numericPrice.Name = "numericPrice";
            this.numericPrice.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.False;
            this.numericPrice.ValueChanged += new System.EventHandler(this.numericPrice_ValueChanged);
            // 
            // separator2
            // 
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            // 
            // textListService
            // 
            resources.ApplyResources(this.textListService, "textListService");
            this.textListService.Name = "textListService";
            // 
            // buttonService
            // 
            resources.ApplyResources(this.buttonService, "buttonService");
            this.buttonService.Name = "buttonService";
            this.buttonService.Click += new System.EventHandler(this.buttonService_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // numericAmountFact
            // 
            this.numericAmountFact.FormatString = "#,##0.####";
            this.numericAmountFact.IsNull = false;
            resources.ApplyResources(this.numericAmountFact, "numericAmountFact");
            this.numericAmountFact.Name = "numericAmountFact";
            this.numericAmountFact.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.False;
            this.numericAmountFact.ValueChanged += new System.EventHandler(this.numericAmountFact_ValueChanged);
            // 
            // autoTextDescr
            // 
            resources.ApplyResources(this.autoTextDescr, "autoTextDescr");
            this.autoTextDescr.Name = "autoTextDescr";
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            // 
            // labelBottom
            // 
            resources.ApplyResources(this.labelBottom, "labelBottom");
            this.labelBottom.Name = "labelBottom";
            // 
            // ServiceRequestLineForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.autoTextDescr);
            this.Controls.Add(this.numericPrice);
            this.Controls.Add(this.labelBottom);
            this.Controls.Add(this.numericAmountPlan);
            this.Controls.Add(this.numericSum);
            this.Controls.Add(this.numericAmountFact);
            this.Controls.Add(this.textListService);
            this.Controls.Add(this.buttonService);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.labelPrice);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.lc2);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.separator1);
            this.Name = "ServiceRequestLineForm";
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.labelTotal, 0);
            this.Controls.SetChildIndex(this.lc2, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.labelAmount, 0);
            this.Controls.SetChildIndex(this.labelPrice, 0);
            this.Controls.SetChildIndex(this.separator2, 0);
            this.Controls.SetChildIndex(this.buttonService, 0);
            this.Controls.SetChildIndex(this.textListService, 0);
            this.Controls.SetChildIndex(this.numericAmountFact, 0);
            this.Controls.SetChildIndex(this.numericSum, 0);
            this.Controls.SetChildIndex(this.numericAmountPlan, 0);
            this.Controls.SetChildIndex(this.labelBottom, 0);
            this.Controls.SetChildIndex(this.numericPrice, 0);
            this.Controls.SetChildIndex(this.autoTextDescr, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Dialog operations

        protected override void OnOK()
        {
            // Refuses to save without a service; the exception leaves OnOK before Save runs.
            if (textListService.Objects.Count == 0)
            {
                throw new InvalidOperationException(Properties.Resources.ServiceForRequestIsNotDefined);
            }
            Save();
        }

        #endregion Dialog operations

        private void buttonService_Click(object sender, EventArgs e)
        {
            try
            {
                // The full selector is used when finance is enabled, and the short one otherwise.
                string selector = ((bool)requestDataSource["FinanceEnable"] == true) ? @"ServiceSelectorFixed" : @"ServiceSelectorFixedShort";
                using (SelectorDialog dialog = new SelectorDialog(selector, false))
                {
                    // Limits the choice to services assigned to this request's project.
                    dialog.SetDbParameter(@"@ProjectID", requestDataSource["ProjectID"]);
                    dialog.SetDbParameter(@"@Assigned", true);
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        DocumentRecord obj = dialog.Selected;
                        // Picking a service already in the list does nothing, so its price is not
                        // reloaded.
                        if (!textListService.Items.Contains(obj))
                        {
                            textListService.Text = string.Empty;
                            // Items are appended here, but Save reads only the first one.
                            textListService.Items.Add(obj);
                            InitService(obj);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Exceptions are not caught here, so they propagate out through OnOK.
        /// </summary>
        private void Save()
        {
            using (AdfCommand command = App.DataManager.GetCommand(@"pjm5ServiceRequestLineUpdate"))
            {
                if (selectedRow == null)
                    command.Parameters[@"@ID"].Value = DBNull.Value;
                else
                    command.Parameters[@"@ID"].Value = selectedRow[@"ID"];
                // @ServiceRequestID is set only when the procedure declares it.
                if (command.Parameters.Contains(@"@ServiceRequestID"))
                    command.Parameters[@"@ServiceRequestID"].Value = requestDataSource[@"ID"];
                // When no service is listed, @ServiceAssignmentID keeps whatever default the
                // command gives it.
                if (textListService.Objects.Count > 0)
                {
                    DocumentRecord obj = (DocumentRecord)textListService.Items[0];
                    command.Parameters[@"@ServiceAssignmentID"].Value = obj.ID;
                }
                command.Parameters[@"@RequestAmount"].Value = numericAmountPlan.Value;
                command.Parameters[@"@FactAmount"].Value = numericAmountFact.Value;
                command.Parameters[@"@Price"].Value = numericPrice.Value;
                // An empty description is stored as DBNull rather than an empty string.
                command.Parameters[@"@Description"].Value = string.IsNullOrEmpty(autoTextDescr.Text) ? (object)DBNull.Value : autoTextDescr.Text;
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    command.Connection = connection;
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The price and actual-amount handlers are detached during the recompute and reattached in
        /// finally, even after an error.
        /// </summary>
        private void numericPrice_ValueChanged(object sender, EventArgs e)
        {
            UnwireEvents();
            try
            {
                CalcSum();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
            finally
            {
                WireEvents();
            }
        }

        private void numericAmountFact_ValueChanged(object sender, EventArgs e)
        {
            UnwireEvents();
            try
            {
                CalcSum();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
            finally
            {
                WireEvents();
            }
        }

        /// <summary>
        /// A change to the planned amount overwrites the actual amount. For example, setting the
        /// plan to 5 sets the actual amount to 5 and the total to price × 5. The actual-amount
        /// handler is detached meanwhile, so CalcSum runs only once.
        /// </summary>
        private void numericAmountPlan_ValueChanged(object sender, EventArgs e)
        {
            UnwireEvents();
            try
            {
                numericAmountFact.Value = numericAmountPlan.Value;
                CalcSum();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
            finally
            {
                WireEvents();
            }
        }
    }
}
