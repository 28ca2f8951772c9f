/*
 * Runs a data export for one own company and saves the returned XML to a file the user picks. The
 * constructor builds the period choices and may hide the advance-facture option. Next, the Load
 * handler reads the stored last-export date and chooses between "since last export" mode and
 * period mode. OnLoad then selects the user's default company, and the combo's ValueChanged
 * handler sets the suggested file name and the last-export row. On OK the company choice is
 * checked, a file is requested, and RequestXmlData turns the current control values into command
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garrotro.Adf;

using System.Xml;
using System.Text;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// buttonOK and buttonCancel, which the layout code places in the bottom row, are inherited
    /// from DialogBase.
    /// </summary>
    public class ExportDialogBase : DialogBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected Garrotro.Adf.UI.BasicControl.GroupBoxEx groupState;
        /// <summary>
        /// Holds a company ID, using ValueMember "ID" from the "OwnCompanyExchange" source filtered
        /// to [ExchangeBanned]=0, or DBNull when nothing is selected.
        /// </summary>
        protected Garrotro.Adf.UI.DropDownList comboSupplier;
        protected Label label2;
        protected SaveFileDialog saveFileDialog;
        protected Garrotro.Adf.UI.Calendar calendarFrom;
        /// <summary>
        /// Starts checked in the designer. Its Checked state goes into ExportFlag even when the
        /// checkbox is hidden or disabled.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx AdvanceFactureCheckbox;
        /// <summary>
        /// Starts checked in the designer, so "since last export" is the default mode whenever a
        /// stored date exists.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx lastRadio;
        private Garrotro.Adf.UI.Separator separator4;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx periodButton;
        private DatePeriodControl periodControl;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkInvoicesOnly;
        private Garrotro.Adf.UI.Separator separator1;
        private Garrotro.Adf.UI.DocumentReferenceFiltered listExportedBy;
        private Label labelExported;
        private Label labelExportEmployee;
        private Label labelExportDate;
        private GridLayoutManager gridLayoutManager1;
        private RowDefinition rowDefinition1;
        private RowDefinition rowDefinition2;
        private RowDefinition rowDefinition3;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition10;
        private RowDefinition rowDefinition11;
        private ColumnDefinition columnDefinition1;
        private ColumnDefinition columnDefinition2;
        private ColumnDefinition columnDefinition3;
        private ColumnDefinition columnDefinition4;
        private ColumnDefinition columnDefinition5;
        private ColumnDefinition columnDefinition6;
        private ColumnDefinition columnDefinition7;
        private RowDefinition rowDefinition12;
        private GridLayoutManager gridLayoutManager2;
        private ColumnDefinition columnDefinition8;
        private ColumnDefinition columnDefinition9;
        private ColumnDefinition columnDefinition10;
        private ColumnDefinition columnDefinition11;
        private ColumnDefinition columnDefinition12;
        private ColumnDefinition columnDefinition13;
        private ColumnDefinition columnDefinition14;
        private RowDefinition rowDefinition13;
        private RowDefinition rowDefinition14;
        private RowDefinition rowDefinition15;
        private RowDefinition rowDefinition16;
        private RowDefinition rowDefinition17;

        /// <summary>
        /// InitializeComponent must run first, because every later line uses the controls it
        /// creates.
        /// </summary>
        public ExportDialogBase()
        {
            InitializeComponent();

            // Periods appear in the order they are added. ThisQuarter is the only one added with
            // the extra true argument.
            periodControl.AddPeriod(DatePeriodControl.PeriodType.Today);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.ThisWeek);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.ThisMonth);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.ThisQuarter, true);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.Yesterday);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.LastWeek);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.LastMonth);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.LastQuarter);
            periodControl.AddPeriod(DatePeriodControl.PeriodType.Custom);

            // This handler is attached only here. Its effect applies on later toggles.
            // checkInvoicesOnly starts unchecked, so the advance-facture checkbox starts enabled,
            // which matches.
            checkInvoicesOnly.CheckedChanged += CheckInvoicesOnly_CheckedChanged;

            // Runs in the constructor, before the form is shown, so the height change is applied
            // before the first layout.
            SetAdvanceFactureCheckboxVisibility();
        }

        private void SetAdvanceFactureCheckboxVisibility()
        {
            // The parameter defaults to false, so the checkbox is hidden unless it is configured
            // on.
            if(!((bool)App.Session.GetParameterValue("Pjm7", "ShowFacture", false)))
            {
                AdvanceFactureCheckbox.Visible = false;
                // The group and the form shrink by the checkbox height so no empty gap remains.
                // This must run after InitializeComponent, when the sizes exist.
                var removedControlHeight = AdvanceFactureCheckbox.Height;
                groupState.Height -= removedControlHeight;
                Height -= removedControlHeight;
            }
        }

        /// <summary>
        /// Exceptions from the Load handler or from the default selection are reported without
        /// stopping the dialog. This includes errors raised by the ValueChanged chain.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // base.OnLoad raises Load, so ExportDialogBase_Load has set the calendar and
                // radios before the defaults below are applied.
                base.OnLoad(e);

                // When App.IsCreated is false, no default company is set and the combo keeps
                // SelectedIndex -1.
                if (App.IsCreated)
                {
                    InitializeDefaultValues();
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void InitializeDefaultValues()
        {
            // Assigning the value raises ValueChanged. That sets the file name and queries the
            // last export for the default company.
            comboSupplier.Value = GetDefaultSupplierId();
        }
         
        /// <summary>
        /// Fills the last-export row for the selected company. The command returns the date and the
        /// employee through output parameters, which start as DBNull.
        /// </summary>
        private void InitializeLastExchange()
        {
            // Each call opens and disposes its own connection, so a change of company always gives
            // a fresh query.
            using (AdfConnection connection = App.Session.CreateConnection())
            {
                connection.Open();
                using (AdfCommand command = (AdfCommand)App.DataManager.GetCommand("pjm6GetLastExport1C"))
                {
                    command.Connection = connection;
                    // Passed as is, so DBNull reaches the command when no company is selected.
                    command.Parameters["@SupplierID"].Value = comboSupplier.Value;
                    command.Parameters["@DataLastExport"].Value = DBNull.Value;
                    command.Parameters["@EmployeeID"].Value = DBNull.Value;
                    command.ExecuteNonQuery();
                    // Receives the employee ID or DBNull. The read-only reference control shows
                    // that employee.
                    listExportedBy.Value = command.Parameters["@EmployeeID"].Value;
                    labelExported.Text = command.Parameters["@DataLastExport"].Value.ToString();
                }
            }
            // A DBNull date converts to an empty string. The whole last-export row is then hidden.
            bool visibility = labelExported.Text.Length > 0;
            // The chained assignment gives all five controls the same visibility.
            listExportedBy.Visible = labelExportDate.Visible = labelExported.Visible = labelExportEmployee.Visible = separator1.Visible = visibility;
        }

        /// <summary>
        /// Maps the logged-in user to an employee, then to that employee's company. Returns DBNull
        /// when the user has no employee record.
        /// </summary>
        protected object GetDefaultSupplierId()
        {
             // The filter is built by string.Format. For example, user ID 7 gives "[UserID]=7".
             // The result is compared with DBNull.Value to detect a missing match.
             object employeeId = App.ComboDataSources.LookUp("Employee", "ID", string.Format("[UserID]={0}", App.Session.User.ID));
             object supplierId = DBNull.Value;

             // The second lookup runs only when an employee was found. Otherwise DBNull is
             // returned unchanged.
             if (employeeId != DBNull.Value)
                 supplierId = App.ComboDataSources.LookUp("Employee", "CompanyID", string.Format("[ID]={0}", employeeId));

            return supplierId;
        }

        /// <summary>
        /// Every failure path sets DialogResult to None, so the user can correct the choice without
        /// reopening the dialog.
        /// </summary>
        protected override void OnOK()
        {
            try
            {
                // Passes when a company ID is set, or when the combo shows the all-own-companies
                // text with no value behind it.
                if (comboSupplier.Value != System.DBNull.Value || comboSupplier.Text == Resources.AllOwnCompanies)
                {
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // Other failures from the query, such as a timeout, are not
                            // XmlException. They reach the outer catch.
                            XmlDocument xmlDoc = RequestXmlData();

                            // Writes to the chosen path. Any existing file there is replaced.
                            xmlDoc.Save(saveFileDialog.FileName);

                            App.ShowMessage(Resources.ExportSuccessfullyCompleted);
                        }
                        catch (XmlException)
                        {
                            // An empty result has no root element, so XmlDocument.Load throws
                            // XmlException. That case is reported as nothing to export, and the
                            // dialog stays open.
                            DialogResult = DialogResult.None;
                            Adf.App.ShowError(Resources.NoRecordsToExport);
                        }
                    }
                    else
                    {
                        // Setting DialogResult to None keeps the dialog open when the user cancels
                        // the file prompt.
                        DialogResult = DialogResult.None;
                    }
                }
                else
                {
                    App.ShowMessage(Resources.SupplierCannotBeNull);
                    DialogResult = DialogResult.None;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Runs synchronously, so the UI waits for the command for up to its timeout.
        /// </summary>
        public XmlDocument RequestXmlData()
        {
            using (AdfConnection connection = App.Session.CreateConnection())
            {
                connection.Open();
                using (AdfCommand command = (AdfCommand)App.DataManager.GetCommand("Export1C"))
                {
                    command.Connection = connection;
                    // The cast needs the calendar to hold a date. The Load handler disables the
                    // last-export radio when no stored date exists.
                    command.Parameters["@StartDate"].Value = lastRadio.Checked? (DateTime)calendarFrom.Value: periodControl.StartDate;
                    // In last-export mode the range runs from the stored date to the current
                    // moment. For example, a stored date of 1 March gives 1 March up to now.
                    command.Parameters["@EndDate"].Value = lastRadio.Checked ? DateTime.Now : periodControl.EndDate;
                    // DBNull.ToString() is empty, so an unset company is sent as 0. OnOK lets an
                    // unset value through only when the all-own-companies entry is shown.
                    command.Parameters["@SupplierID"].Value = (comboSupplier.Value.ToString() == "") ? 0 : comboSupplier.Value;
                    // ExportFlag packs three choices into decimal digits. Units: 0 for "since last
                    // export", 1 for a period. Tens: advance factures. Hundreds: invoices only.
                    // For example, a period with advance factures and without invoices only gives
                    // 1 + 10 + 0 = 11.
                    command.Parameters["@ExportFlag"].Value = (lastRadio.Checked ? 0 : 1) + (AdvanceFactureCheckbox.Checked ? 1 : 0) * 10 + (checkInvoicesOnly.Checked ? 1 : 0) * 100;
                    // The timeout is in seconds, so 600 allows ten minutes.
                    command.CommandTimeout = 600;
                    // The document is filled completely before the using blocks dispose the
                    // command and connection.
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(command.ExecuteXmlReader());
                    return xmlDoc;
                }
            }
        }

        #region Events

        /// <summary>
        /// The file name is set before the database query. If the query throws, the suggested name
        /// is still in place.
        /// </summary>
        private void comboSupplier_ValueChanged(object sender, EventArgs e)
        {
            GetFilenameBySupplier();
            InitializeLastExchange();
        } 

        /// <summary>
        /// Builds the suggested name for saveFileDialog. Because DefaultExt is "xml", the dialog
        /// adds .xml when the user types no extension.
        /// </summary>
        private void GetFilenameBySupplier()
        { 
            // With no company value, the combo text is used. Otherwise the company Code is used.
            // For example, code "A*B" becomes "A_B_ProjectMate_1C".
            StringBuilder filename = new StringBuilder(comboSupplier.Value.ToString() == "" ? comboSupplier.Text : App.ComboDataSources.LookUp("Company", "Code", string.Format("ID={0}", comboSupplier.Value)).ToString());
            filename = filename.Replace('*', '_');
            filename = filename.Replace('?', '_');
            // Double quotes are removed rather than replaced. For example, code Q"1 becomes
            // Q1_ProjectMate_1C.
            filename = filename.Replace("\"", "");
            
            filename = filename.Append("_ProjectMate_1C");
            this.saveFileDialog.FileName = filename.ToString();
        }

        #endregion

        /// <summary>
        /// Registered in InitializeComponent. It runs from base.OnLoad, before
        /// InitializeDefaultValues.
        /// </summary>
        private void ExportDialogBase_Load(object sender, EventArgs e)
        {
            // Without a stored last-export date, only period mode is possible. The period radio is
            // forced on and the last-export controls are disabled.
            this.calendarFrom.Value = App.Session.GetParameterValue("Pjm6", "LastExportDate");
            // GetParameterValue is called here without a default, and a missing stored date is
            // detected as DBNull.
            var isCalendarEmpty = this.calendarFrom.Value == DBNull.Value;
            periodControl.Enabled = isCalendarEmpty;
            calendarFrom.Enabled = !isCalendarEmpty;
            lastRadio.Enabled = !isCalendarEmpty;
            // When a date exists, this sets false and leaves lastRadio as checked by the designer.
            periodButton.Checked = isCalendarEmpty; 
        }

        private void lastRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Only the period picker follows the radio. calendarFrom keeps the enabled state set
            // in the Load handler.
            periodControl.Enabled = !lastRadio.Checked;
        }

        /// <summary>
        /// Fires on every change of checkInvoicesOnly, including changes made in code.
        /// </summary>
        private void CheckInvoicesOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the checkbox leaves its Checked state unchanged.
            AdvanceFactureCheckbox.Enabled = !checkInvoicesOnly.Checked;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The grid layout managers were constructed with this container, so disposing it
            // covers them along with the container's other components.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always called, so the base form releases its own resources even when disposing is
            // false.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDialogBase));
            this.groupState = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.listExportedBy = new Garrotro.Adf.UI.DocumentReferenceFiltered();
            this.labelExported = new System.Windows.Forms.Label();
            this.labelExportEmployee = new System.Windows.Forms.Label();
            this.labelExportDate = new System.Windows.Forms.Label();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.checkInvoicesOnly = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.calendarFrom = new Garrotro.Adf.UI.Calendar();
            this.AdvanceFactureCheckbox = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.lastRadio = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.separator4 = new Garrotro.Adf.UI.Separator();
            this.periodButton = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.periodControl = new Garrotro.ProjectMate.UI.DatePeriodControl();
            this.comboSupplier = new Garrotro.Adf.UI.DropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition17 = new Garrotro.Adf.UI.RowDefinition();
            this.gridLayoutManager2 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition12 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition13 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition14 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition13 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition14 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition15 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition16 = new Garrotro.Adf.UI.RowDefinition();
            ((System.ComponentModel.ISupportInitialize)(this.groupState)).BeginInit();
            this.groupState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.gridLayoutManager2.SetRowKey(this.buttonOK, "rowDefinition16");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.gridLayoutManager2.SetRowKey(this.buttonCancel, "rowDefinition16");
            // 
            // groupState
            // 
            this.groupState.BackColor = System.Drawing.Color.Transparent;
            this.groupState.Controls.Add(this.listExportedBy);
            this.groupState.Controls.Add(this.labelExported);
            this.groupState.Controls.Add(this.labelExportEmployee);
            this.groupState.Controls.Add(this.labelExportDate);
            this.groupState.Controls.Add(this.separator1);
            this.groupState.Controls.Add(this.checkInvoicesOnly);
            this.groupState.Controls.Add(this.calendarFrom);
            this.groupState.Controls.Add(this.AdvanceFactureCheckbox);
            this.groupState.Controls.Add(this.lastRadio);
            this.groupState.Controls.Add(this.separator4);
            this.groupState.Controls.Add(this.periodButton);
            this.groupState.Controls.Add(this.periodControl);
            resources.ApplyResources(this.groupState, "groupState");
            this.groupState.Name = "groupState";
            this.gridLayoutManager2.SetRowKey(this.groupState, "rowDefinition15");
            // 
            // listExportedBy
            // 
            this.listExportedBy.AdditionalFilter = null;
            this.listExportedBy.AdditionalFilterLite = null;
            this.listExportedBy.AutoCompleteList = "Employee";
            resources.ApplyResources(this.listExportedBy, "listExportedBy");
            this.listExportedBy.GarrotroStyle = default(Garrotro.Adf.StyledControls.GarrotroStyler.Style);
            this.listExportedBy.BackColor = System.Drawing.SystemColors.Window;
            this.listExportedBy.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listExportedBy.DocumentClass = "Adf.Employee";
            this.listExportedBy.Name = "listExportedBy";
            this.listExportedBy.OnlyAdditionalFilters = false;
            this.listExportedBy.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.listExportedBy, "rowDefinition11");
            // 
            // labelExported
            // 
            resources.ApplyResources(this.labelExported, "labelExported");
            this.labelExported.Name = "labelExported";
            // 
            // labelExportEmployee
            // 
            resources.ApplyResources(this.labelExportEmployee, "labelExportEmployee");
            this.labelExportEmployee.Name = "labelExportEmployee";
            this.gridLayoutManager1.SetRowKey(this.labelExportEmployee, "rowDefinition11");
            // 
            // labelExportDate
            // 
            resources.ApplyResources(this.labelExportDate, "labelExportDate");
            this.gridLayoutManager1.SetMargin(this.labelExportDate, new Garrotro.Adf.UI.Thickness(2, 6, 2, 2));
            this.labelExportDate.Name = "labelExportDate";
            this.gridLayoutManager1.SetRowKey(this.labelExportDate, "rowDefinition12");
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition10");
            // 
            // checkInvoicesOnly
            // 
            resources.ApplyResources(this.checkInvoicesOnly, "checkInvoicesOnly");
            this.checkInvoicesOnly.BackColor = System.Drawing.Color.Transparent;
            this.checkInvoicesOnly.Name = "checkInvoicesOnly";
            this.gridLayoutManager1.SetRowKey(this.checkInvoicesOnly, "rowDefinition3");
            // 
            // calendarFrom
            // 
            this.calendarFrom.DefaultTime = System.TimeSpan.Parse("12:00:00");
            resources.ApplyResources(this.calendarFrom, "calendarFrom");
            this.calendarFrom.Interval = 15;
            this.calendarFrom.Name = "calendarFrom";
            this.gridLayoutManager1.SetRowKey(this.calendarFrom, "rowDefinition7");
            this.calendarFrom.ShowNullButton = true;
            // 
            // AdvanceFactureCheckbox
            // 
            resources.ApplyResources(this.AdvanceFactureCheckbox, "AdvanceFactureCheckbox");
            this.AdvanceFactureCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.AdvanceFactureCheckbox.Checked = true;
            this.AdvanceFactureCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AdvanceFactureCheckbox.Name = "AdvanceFactureCheckbox";
            this.gridLayoutManager1.SetRowKey(this.AdvanceFactureCheckbox, "rowDefinition2");
            // 
            // lastRadio
            // 
            resources.ApplyResources(this.lastRadio, "lastRadio");
            this.lastRadio.Checked = true;
            this.gridLayoutManager1.SetMargin(this.lastRadio, new Garrotro.Adf.UI.Thickness(2, 12, 2, 2));
            this.lastRadio.Name = "lastRadio";
            this.gridLayoutManager1.SetRowKey(this.lastRadio, "rowDefinition6");
            this.lastRadio.TabStop = true;
            this.lastRadio.UseVisualStyleBackColor = true;
            this.lastRadio.CheckedChanged += new System.EventHandler(this.lastRadio_CheckedChanged);
            // 
            // separator4
            // 
            resources.ApplyResources(this.separator4, "separator4");
            this.separator4.Name = "separator4";
            this.gridLayoutManager1.SetRowKey(this.separator4, "rowDefinition4");
            // 
            // periodButton
            // 
            resources.ApplyResources(this.periodButton, "periodButton");
            this.gridLayoutManager1.SetMargin(this.periodButton, new Garrotro.Adf.UI.Thickness(2, 12, 2, 2));
            this.periodButton.Name = "periodButton";
            this.gridLayoutManager1.SetRowKey(this.periodButton, "rowDefinition8");
            this.periodButton.TabStop = true;
            this.periodButton.UseVisualStyleBackColor = true;
            // 
            // periodControl
            // 
            resources.ApplyResources(this.periodControl, "periodControl");
            this.periodControl.Name = "periodControl";
            this.gridLayoutManager1.SetRowKey(this.periodControl, "rowDefinition9");
            // 
            // comboSupplier
            // 
            this.comboSupplier.DisplayMember = "Name";
            resources.ApplyResources(this.comboSupplier, "comboSupplier");
            this.comboSupplier.ItemSource = "OwnCompanyExchange";
            this.comboSupplier.Name = "comboSupplier";
            this.comboSupplier.RowFilter = "[ExchangeBanned]=0";
            this.gridLayoutManager2.SetRowKey(this.comboSupplier, "rowDefinition14");
            this.comboSupplier.SelectedIndex = -1;
            this.comboSupplier.ShowOpenButton = false;
            this.comboSupplier.Sort = "Name ASC";
            this.comboSupplier.ValueMember = "ID";
            this.comboSupplier.ValueChanged += new System.EventHandler(this.comboSupplier_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            this.gridLayoutManager2.SetRowKey(this.label2, "rowDefinition14");
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition7});
            this.gridLayoutManager1.ContainerControl = this.groupState;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition10,
            this.rowDefinition11,
            this.rowDefinition12,
            this.rowDefinition17});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Height = new Garrotro.Adf.UI.GridLength(16, Garrotro.Adf.UI.GridUnitType.Pixel);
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
            // rowDefinition10
            // 
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // rowDefinition11
            // 
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition12
            // 
            this.rowDefinition12.Key = "rowDefinition12";
            // 
            // rowDefinition17
            // 
            this.rowDefinition17.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Pixel);
            this.rowDefinition17.Key = "rowDefinition17";
            // 
            // gridLayoutManager2
            // 
            this.gridLayoutManager2.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition8,
            this.columnDefinition9,
            this.columnDefinition10,
            this.columnDefinition11,
            this.columnDefinition12,
            this.columnDefinition13,
            this.columnDefinition14});
            this.gridLayoutManager2.ContainerControl = this;
            this.gridLayoutManager2.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition13,
            this.rowDefinition14,
            this.rowDefinition15,
            this.rowDefinition16});
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition9
            // 
            this.columnDefinition9.Key = "columnDefinition9";
            this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition10
            // 
            this.columnDefinition10.Key = "columnDefinition10";
            this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition11
            // 
            this.columnDefinition11.Key = "columnDefinition11";
            this.columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(8, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition12
            // 
            this.columnDefinition12.Key = "columnDefinition12";
            this.columnDefinition12.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition13
            // 
            this.columnDefinition13.Key = "columnDefinition13";
            this.columnDefinition13.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition14
            // 
            this.columnDefinition14.Key = "columnDefinition14";
            this.columnDefinition14.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rowDefinition13
            // 
            this.rowDefinition13.Height = new Garrotro.Adf.UI.GridLength(6, Garrotro.Adf.UI.GridUnitType.Pixel);
            this.rowDefinition13.Key = "rowDefinition13";
            // 
            // rowDefinition14
            // 
            this.rowDefinition14.Key = "rowDefinition14";
            // 
            // rowDefinition15
            // 
            this.rowDefinition15.Key = "rowDefinition15";
            // 
            // rowDefinition16
            // 
            this.rowDefinition16.Key = "rowDefinition16";
            // 
            // ExportDialogBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboSupplier);
            this.Controls.Add(this.groupState);
            this.Name = "ExportDialogBase";
            this.Load += new System.EventHandler(this.ExportDialogBase_Load);
            this.Controls.SetChildIndex(this.groupState, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.comboSupplier, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupState)).EndInit();
            this.groupState.ResumeLayout(false);
            this.groupState.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
