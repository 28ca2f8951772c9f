/*
 * Edits one invoice record in a panel that shows the payment due date, a due period, two
 * reminders, the export status and a grid of linked invoices. PreInitialize uses the Advance flag
 * to choose what the grid lists, and derives the period from Date and DueDate. PostInitialize then
 * enables the reminder controls by record state. The due-date calendar and the period box keep
 * each other in step through two handlers that detach all handlers while they write, and both then
 * rebuild the due-date reminder from a reminder setting. The context menu and a grid double-click
 * add, remove or open linked advance invoices through named database commands, each on its own
 * connection, and the grid is then reloaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.ProjectMate.Notification.Reminder;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.RichText;
using System.ComponentModel;
using Calendar=Garrotro.ProjectMate.Booking.Data.Calendar;
using ContextMenu = System.Windows.Forms.ContextMenu;

namespace Garrotro.ProjectMate.UI
{
    /// <summary>
    /// Editor panel for one invoice. DataSource is the bound invoice record, and it is read by
    /// field name: Advance, Date, DueDate, InvoiceExpirationPeriodType and ID.
    /// </summary>
    public class InvoiceDetail : EditorControl
    {
        /// <summary>
        /// Due date control. Its value and numericDuration are kept consistent by
        /// calendarPaymentDate_ValueChanged and numericDuration_ValueChanged.
        /// </summary>
        private Garrotro.Adf.UI.CalendarCombo calendarPaymentDate;
        private Label label15;
        private Label labelDuration;
        private Garrotro.Adf.UI.Separator separator1;
        private IContainer components;
        private Garrotro.Adf.UI.Separator separatorAdvance;
        /// <summary>
        /// Due period, limited to 1–365 in InitializeComponent. Whether it counts inclusive
        /// calendar days or working days depends on comboInvoiceExpirationPeriodType.
        /// </summary>
        private Garrotro.Adf.UI.IntegerUpDown numericDuration;
        /// <summary>
        /// Working-day calendar, created once per panel. PreInitialize and both ValueChanged
        /// handlers share it for GetWorkingDays and AddWorkingDays.
        /// </summary>
        private Calendar calendar = new Calendar();
        /// <summary>
        /// Due-date reminder time, paired with checkReminder. UpdateReminder overwrites it whenever
        /// the due date changes.
        /// </summary>
        private Garrotro.Adf.UI.Calendar calendarReminderTime;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkReminder;
        private Garrotro.Adf.UI.Separator separator2;
        /// <summary>
        /// Invoice-date reminder time, paired with checkReminder1. This code manages only its
        /// enabled state, never its value.
        /// </summary>
        private Garrotro.Adf.UI.Calendar calendarReminderTime1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkReminder1;
        private GridLayoutManager gridLayoutManager1;
        private ColumnDefinition columnDefinition1;
        private ColumnDefinition columnDefinition2;
        private ColumnDefinition columnDefinition6;
        private RowDefinition rowDefinition1;
        private RowDefinition rowDefinition2;
        private RowDefinition rowDefinition3;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition6;
        private RowDefinition rowDefinition7;
        private RowDefinition rowDefinition8;
        private RowDefinition rowDefinition9;
        private RowDefinition rowDefinition11;
        private RowDefinition rowDefinition10;
        protected Garrotro.Adf.UI.PictureButton pictureButton2;
        /// <summary>
        /// Read-only grid whose DataSource is replaced by RefreshAdvanceInvoiceList or
        /// RefreshInvoiceAndStatementList, depending on the Advance flag.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
        /// <summary>
        /// Shared by pictureButton2. Its items are told apart by reference in menuItem_Click.
        /// </summary>
        protected ContextMenu contextMenu1;
        private Garrotro.Adf.CommandBars.MenuItem menuItemAppend;
        private Garrotro.Adf.CommandBars.MenuItem menuItem2;
        private Garrotro.Adf.CommandBars.MenuItem menuItemOpen;
        private Garrotro.Adf.CommandBars.MenuItem menuItem5;
        private Garrotro.Adf.CommandBars.MenuItem menuItemDelete;
        /// <summary>
        /// Holds two items from the resources. Index 1 selects working days, and any other index
        /// selects calendar days.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboInvoiceExpirationPeriodType;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
        private RowDefinition rowExchangeHR;
        private RowDefinition rowExchange;
        private Garrotro.Adf.UI.Separator separatorDataExchange;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkExchange;
        private RowDefinition rowExported;
        private RowDefinition rowExportedBy;
        private RowDefinition rowDefinition12;
        private Label labelExportDate;
        private Label labelExported;
        private Label labelExportEmployee;
        /// <summary>
        /// Read-only employee reference. It is shown or hidden together with the export date by the
        /// Exported setter.
        /// </summary>
        private Garrotro.Adf.UI.DocumentReferenceFiltered listExportedBy;
        /// <summary>
        /// Setting any non-DBNull value shows all four export controls and puts the value's string
        /// form into labelExported.
        /// </summary>
        public object Exported
        {
            get
            {
                // Reading always yields null. The assigned value is kept only as labelExported
                // text.
                return null;
            }

            set
            {
                // DBNull means the invoice has not been exported, so the export date and employee
                // rows are hidden.
                if (value == DBNull.Value)
                {
                    labelExportDate.Visible = false;
                    labelExported.Visible = false;
                    labelExportEmployee.Visible = false;
                    listExportedBy.Visible = false;
                    return;
                }

                labelExportDate.Visible = true;
                labelExported.Visible = true;
                labelExportEmployee.Visible = true;
                listExportedBy.Visible = true;
                labelExported.Text = value.ToString();
            }
        }

        public InvoiceDetail()
        {
            // Must run first, because it creates pictureButton2 and contextMenu1, and both are
            // still null before this call.
            InitializeComponent();
            // The button opens the advance invoice menu on click, so the menu is attached here.
            pictureButton2.ContextMenu = contextMenu1;
        }

        /// <summary>
        /// components owns gridLayoutManager1, which was created with it. The child controls in
        /// Controls are left to the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();

            // Printing is switched off while this panel is active. Each command is looked up and
            // may be absent.
            Command cmd = ParentFrame.CommandManager.Commands[Commands.PrintPreviewID];
            if (cmd != null)
            {
                cmd.Enabled = false;
            }

            Command cmdPrint = ParentFrame.CommandManager.Commands[Commands.PrintID];
            if (cmdPrint != null)
            {
                cmdPrint.Enabled = false;
            }

            Command cmdPrintImmediate = ParentFrame.CommandManager.Commands[Commands.PrintImmediateID];
            if (cmdPrintImmediate != null)
            {
                cmdPrintImmediate.Enabled = false;
            }

            // Append needs only edit rights on the bound record. Open needs only a non-empty grid,
            // so it stays available on a read-only invoice.
            bool enabled = DocumentManager.CanEdit(DataSource);
            this.menuItemAppend.Enabled = enabled;
            this.menuItemOpen.Enabled = gridEX1.RecordCount > 0;
            enabled = enabled && menuItemOpen.Enabled;

            if (enabled)
            {
                Janus.Windows.GridEX.GridEXRow row = gridEX1.GetRow();
                // Delete needs edit rights, at least one row, and a current row that is a data
                // record rather than a group or other row.
                enabled = row.RowType == Janus.Windows.GridEX.RowType.Record;
            }

            this.menuItemDelete.Enabled = enabled;
        }

        protected override void PreInitialize()
        {
            // An advance invoice lists the invoices and statements it is applied to, with payment
            // columns. Any other invoice lists its linked advance invoices with VAT and shows the
            // button that opens the link menu.
            if ((bool)DataSource["Advance"])
            {
                separatorAdvance.Text = Resources.AdvanceForInvoices;
                pictureButton2.Visible = false;
                gridEX1.RootTable.Columns["VAT"].Visible = false;
                gridEX1.RootTable.Columns["PaymentValue"].Visible = true;
                gridEX1.RootTable.Columns["PaymentVAT"].Visible = true;
                RefreshInvoiceAndStatementList();
            }
            else
            {
                separatorAdvance.Text = Resources.AdvanceInvoices;
                pictureButton2.Visible = true;
                gridEX1.RootTable.Columns["VAT"].Visible = true;
                gridEX1.RootTable.Columns["PaymentValue"].Visible = false;
                gridEX1.RootTable.Columns["PaymentVAT"].Visible = false;
                RefreshAdvanceInvoiceList();
            }

            // A new invoice (or one saved without it) is due on its date until the period is set.
            if (DataSource["Date"] == DBNull.Value)
                DataSource["Date"] = DateTime.Today;
            if (DataSource["DueDate"] == DBNull.Value)
                DataSource["DueDate"] = DataSource["Date"];

            // Stored type 1 means working days. The handlers test
            // comboInvoiceExpirationPeriodType.SelectedIndex == 1 for the same thing, so the
            // combo's item order must match the stored values.
            if ((int)DataSource["InvoiceExpirationPeriodType"] == 1)
            {
                // Working days come straight from GetWorkingDays, with no 1 added.
                // numericDuration_ValueChanged reverses this with AddWorkingDays, so the two calls
                // must stay paired.
                this.numericDuration.Value = calendar.GetWorkingDays(
                                                    (DateTime)DataSource["Date"],
                                                    (DateTime)DataSource["DueDate"]);
            }
            else
            {
                TimeSpan ts = (DateTime)DataSource["DueDate"] - (DateTime)DataSource["Date"];
                // Inclusive calendar-day count: 1 to 14 March is 13 days apart, so it shows 14.
                // The numericDuration handler reverses this with AddDays(Value − 1). (int)
                // truncates TotalDays, so a due time later in the day does not add a day.
                this.numericDuration.Value = (int)ts.TotalDays + 1;
            }

            // Runs after the column visibility switch above, so that widths fit the columns
            // actually shown.
            gridEX1.AutoSizeColumns();

            base.PreInitialize();
        }

        protected override void PostInitialize()
        {
            // The base runs first here, unlike PreInitialize, where the base runs last, after the
            // record fields are filled.
            base.PostInitialize();

            // The reminder time controls are editable only while their checkbox is ticked.
            calendarReminderTime1.Enabled = checkReminder1.Checked;
            calendarReminderTime.Enabled = checkReminder.Checked;

            this.EnableReminderInvoiceDate(this.DataSource.State == DataRecordState.Inserted ||
                                                 this.DataSource.State == DataRecordState.Editable);
            // This depends on the numeric order of DataRecordState: every state up to
            // ValidatedAndCommitted still allows the due-date reminder. The invoice-date reminder
            // above is limited to Inserted and Editable.
            this.EnableReminderInvoiceDueDate(( this.DataSource.State <= DataRecordState.ValidatedAndCommitted ) ||
                this.DataSource.State == DataRecordState.Editable);

        }

        /// <summary>
        /// The time control is enabled only when the checkbox is enabled and also ticked. For
        /// example, enable false disables both, whatever the tick.
        /// </summary>
        private void EnableReminderInvoiceDueDate(bool enable)
        {
            checkReminder.Enabled = enable;
            this.calendarReminderTime.Enabled = enable && checkReminder.Checked;
        }

        /// <summary>
        /// Same rule as EnableReminderInvoiceDueDate, applied to the invoice-date reminder pair.
        /// </summary>
        private void EnableReminderInvoiceDate(bool enable)
        {
            checkReminder1.Enabled = enable;
            this.calendarReminderTime1.Enabled = enable && checkReminder1.Checked;
        }

        protected override void UnwireEvents()
        {
            // Must detach exactly the handlers WireEvents attaches. Several handlers call this
            // pair around programmatic updates.
            this.calendarPaymentDate.ValueChanged -= new EventHandler(calendarPaymentDate_ValueChanged);
            this.numericDuration.ValueChanged -= new EventHandler(numericDuration_ValueChanged);
            this.checkReminder.CheckedChanged -= new EventHandler(checkReminder_CheckedChanged);
            this.checkReminder1.CheckedChanged -= new EventHandler(checkReminder1_CheckedChanged);
            base.UnwireEvents();
        }

        /// <summary>
        /// Attaches the same four handlers UnwireEvents removes. Each handler that detaches calls
        /// this again in finally. Calling it twice without UnwireEvents in between would attach
        /// each delegate twice, so every handler would run twice per change.
        /// </summary>
        protected override void WireEvents()
        {
            this.calendarPaymentDate.ValueChanged += new EventHandler(calendarPaymentDate_ValueChanged);
            this.numericDuration.ValueChanged += new EventHandler(numericDuration_ValueChanged);
            this.checkReminder.CheckedChanged += new EventHandler(checkReminder_CheckedChanged);
            this.checkReminder1.CheckedChanged += new EventHandler(checkReminder1_CheckedChanged);
            base.WireEvents();
        }

        private void comboScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        private void checkReminder1_CheckedChanged(object sender, EventArgs e)
        {
            calendarReminderTime1.Enabled = checkReminder1.Checked;
        }

        private void checkReminder_CheckedChanged(object sender, EventArgs e)
        {
            calendarReminderTime.Enabled = checkReminder.Checked;
        }

        /// <summary>
        /// Builds the controls and places each one in gridLayoutManager1 by row and column key,
        /// with text and sizes applied from the resources. gridEX1 sits in rowDefinition11, the
        /// only row with a Star height, so it takes the leftover vertical space, and
        /// columnDefinition3 takes the leftover width. Append, Open and Delete share
        /// menuItem_Click, while menuItem2 and menuItem5 get no click handler.
        /// </summary>
        private void InitializeComponent()
         {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceDetail));
            this.separatorAdvance = new Garrotro.Adf.UI.Separator();
            this.calendarPaymentDate = new Garrotro.Adf.UI.CalendarCombo();
            this.label15 = new System.Windows.Forms.Label();
            this.labelDuration = new System.Windows.Forms.Label();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.numericDuration = new Garrotro.Adf.UI.IntegerUpDown();
            this.calendarReminderTime = new Garrotro.Adf.UI.Calendar();
            this.checkReminder = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.separator2 = new Garrotro.Adf.UI.Separator();
            this.calendarReminderTime1 = new Garrotro.Adf.UI.Calendar();
            this.checkReminder1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowExchangeHR = new Garrotro.Adf.UI.RowDefinition();
            this.rowExchange = new Garrotro.Adf.UI.RowDefinition();
            this.rowExported = new Garrotro.Adf.UI.RowDefinition();
            this.rowExportedBy = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.pictureButton2 = new Garrotro.Adf.UI.PictureButton();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.comboInvoiceExpirationPeriodType = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.separatorDataExchange = new Garrotro.Adf.UI.Separator();
            this.checkExchange = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.labelExportDate = new System.Windows.Forms.Label();
            this.labelExportEmployee = new System.Windows.Forms.Label();
            this.labelExported = new System.Windows.Forms.Label();
            this.listExportedBy = new Garrotro.Adf.UI.DocumentReferenceFiltered();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItemAppend = new Garrotro.Adf.CommandBars.MenuItem();
            this.menuItem2 = new Garrotro.Adf.CommandBars.MenuItem();
            this.menuItemOpen = new Garrotro.Adf.CommandBars.MenuItem();
            this.menuItem5 = new Garrotro.Adf.CommandBars.MenuItem();
            this.menuItemDelete = new Garrotro.Adf.CommandBars.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorDataExchange)).BeginInit();
            this.SuspendLayout();
            // 
            // separatorAdvance
            // 
            this.gridLayoutManager1.SetAlignment(this.separatorAdvance, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separatorAdvance, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorAdvance, 4);
            resources.ApplyResources(this.separatorAdvance, "separatorAdvance");
            this.separatorAdvance.Name = "separatorAdvance";
            this.gridLayoutManager1.SetRowKey(this.separatorAdvance, "rowDefinition6");
            this.gridLayoutManager1.SetStretch(this.separatorAdvance, Garrotro.Adf.UI.Stretch.Columns);
            // 
            // calendarPaymentDate
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarPaymentDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.calendarPaymentDate, "columnDefinition2");
            this.calendarPaymentDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarPaymentDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarPaymentDate.DropDownCalendar.Font")));
            this.calendarPaymentDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarPaymentDate.DropDownCalendar.HeaderFont")));
            this.calendarPaymentDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarPaymentDate, "calendarPaymentDate");
            this.calendarPaymentDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarPaymentDate.Name = "calendarPaymentDate";
            this.calendarPaymentDate.Nullable = true;
            this.gridLayoutManager1.SetRowKey(this.calendarPaymentDate, "rowDefinition4");
            this.calendarPaymentDate.Value = new System.DateTime(2005, 2, 15, 0, 0, 0, 0);
            // 
            // label15
            // 
            this.gridLayoutManager1.SetAlignment(this.label15, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.label15, "columnDefinition1");
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            this.gridLayoutManager1.SetRowKey(this.label15, "rowDefinition4");
            // 
            // labelDuration
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDuration, System.Drawing.ContentAlignment.MiddleRight);
            this.gridLayoutManager1.SetColumnKey(this.labelDuration, "columnDefinition2");
            resources.ApplyResources(this.labelDuration, "labelDuration");
            this.labelDuration.Name = "labelDuration";
            this.gridLayoutManager1.SetRowKey(this.labelDuration, "rowDefinition4");
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 4);
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Columns);
            // 
            // numericDuration
            // 
            this.gridLayoutManager1.SetAlignment(this.numericDuration, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.numericDuration, "columnDefinition6");
            resources.ApplyResources(this.numericDuration, "numericDuration");
            this.numericDuration.Maximum = 365;
            this.numericDuration.Minimum = 1;
            this.numericDuration.Name = "numericDuration";
            this.gridLayoutManager1.SetRowKey(this.numericDuration, "rowDefinition4");
            this.numericDuration.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.numericDuration.Value = 1;
            // 
            // calendarReminderTime
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarReminderTime, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.calendarReminderTime, "columnDefinition2");
            this.calendarReminderTime.DefaultTime = ((System.TimeSpan)(System.TimeSpan.Parse("12:00:00")));
            resources.ApplyResources(this.calendarReminderTime, "calendarReminderTime");
            this.calendarReminderTime.Interval = 15;
            this.calendarReminderTime.Name = "calendarReminderTime";
            this.gridLayoutManager1.SetRowKey(this.calendarReminderTime, "rowDefinition5");
            // 
            // checkReminder
            // 
            this.gridLayoutManager1.SetAlignment(this.checkReminder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkReminder, "checkReminder");
            this.checkReminder.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkReminder, "columnDefinition1");
            this.checkReminder.Name = "checkReminder";
            this.gridLayoutManager1.SetRowKey(this.checkReminder, "rowDefinition5");
            // 
            // separator2
            // 
            this.gridLayoutManager1.SetAlignment(this.separator2, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator2, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator2, 4);
            resources.ApplyResources(this.separator2, "separator2");
            this.separator2.Name = "separator2";
            this.gridLayoutManager1.SetRowKey(this.separator2, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.separator2, Garrotro.Adf.UI.Stretch.Columns);
            // 
            // calendarReminderTime1
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarReminderTime1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.calendarReminderTime1, "columnDefinition2");
            this.calendarReminderTime1.DefaultTime = ((System.TimeSpan)(System.TimeSpan.Parse("12:00:00")));
            resources.ApplyResources(this.calendarReminderTime1, "calendarReminderTime1");
            this.calendarReminderTime1.Interval = 15;
            this.calendarReminderTime1.Name = "calendarReminderTime1";
            this.gridLayoutManager1.SetRowKey(this.calendarReminderTime1, "rowDefinition2");
            // 
            // checkReminder1
            // 
            this.gridLayoutManager1.SetAlignment(this.checkReminder1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkReminder1, "checkReminder1");
            this.checkReminder1.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkReminder1, "columnDefinition1");
            this.checkReminder1.Name = "checkReminder1";
            this.gridLayoutManager1.SetRowKey(this.checkReminder1, "rowDefinition2");
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition6,
            this.columnDefinition3});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowExchangeHR,
            this.rowExchange,
            this.rowExported,
            this.rowExportedBy,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition9,
            this.rowDefinition11,
            this.rowDefinition10,
            this.rowDefinition12});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(180, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rowDefinition1
            // 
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
            // rowExchangeHR
            // 
            this.rowExchangeHR.Key = "rowExchangeHR";
            // 
            // rowExchange
            // 
            this.rowExchange.Key = "rowExchange";
            // 
            // rowExported
            // 
            this.rowExported.Key = "rowExported";
            // 
            // rowExportedBy
            // 
            this.rowExportedBy.Key = "rowExportedBy";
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
            // rowDefinition11
            // 
            this.rowDefinition11.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // rowDefinition12
            // 
            this.rowDefinition12.Key = "rowDefinition12";
            // 
            // pictureButton2
            // 
            this.gridLayoutManager1.SetAlignment(this.pictureButton2, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.pictureButton2, "columnDefinition1");
            resources.ApplyResources(this.pictureButton2, "pictureButton2");
            this.pictureButton2.Name = "pictureButton2";
            this.gridLayoutManager1.SetRowKey(this.pictureButton2, "rowDefinition10");
            // 
            // gridEX1
            // 
            this.gridLayoutManager1.SetAlignment(this.gridEX1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridEX1.AllowCardSizing = false;
            this.gridEX1.AllowColumnDrag = false;
            this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridEX1.ColumnAutoResize = true;
            this.gridLayoutManager1.SetColumnKey(this.gridEX1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.gridEX1, 4);
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.VSNET;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Silver;
            this.gridLayoutManager1.SetRowKey(this.gridEX1, "rowDefinition11");
            this.gridLayoutManager1.SetStretch(this.gridEX1, Garrotro.Adf.UI.Stretch.Both);
            this.gridEX1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridEX1.DoubleClick += new System.EventHandler(this.gridEX1_DoubleClick);
            // 
            // comboInvoiceExpirationPeriodType
            // 
            this.gridLayoutManager1.SetAlignment(this.comboInvoiceExpirationPeriodType, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboInvoiceExpirationPeriodType, "columnDefinition3");
            this.comboInvoiceExpirationPeriodType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInvoiceExpirationPeriodType.DropDownWidth = 144;
            this.comboInvoiceExpirationPeriodType.FormattingEnabled = true;
            this.comboInvoiceExpirationPeriodType.Items.AddRange(new object[] {
            resources.GetString("comboInvoiceExpirationPeriodType.Items"),
            resources.GetString("comboInvoiceExpirationPeriodType.Items1")});
            resources.ApplyResources(this.comboInvoiceExpirationPeriodType, "comboInvoiceExpirationPeriodType");
            this.comboInvoiceExpirationPeriodType.MaxDropDownItems = 20;
            this.comboInvoiceExpirationPeriodType.Name = "comboInvoiceExpirationPeriodType";
            this.gridLayoutManager1.SetRowKey(this.comboInvoiceExpirationPeriodType, "rowDefinition4");
            this.comboInvoiceExpirationPeriodType.SelectedText = null;
            // 
            // separatorDataExchange
            // 
            this.gridLayoutManager1.SetAlignment(this.separatorDataExchange, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separatorDataExchange, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorDataExchange, 4);
            resources.ApplyResources(this.separatorDataExchange, "separatorDataExchange");
            this.separatorDataExchange.Name = "separatorDataExchange";
            this.gridLayoutManager1.SetRowKey(this.separatorDataExchange, "rowExchangeHR");
            this.gridLayoutManager1.SetStretch(this.separatorDataExchange, Garrotro.Adf.UI.Stretch.Columns);
            // 
            // checkExchange
            // 
            this.gridLayoutManager1.SetAlignment(this.checkExchange, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.checkExchange, "checkExchange");
            this.checkExchange.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkExchange, "columnDefinition1");
            this.checkExchange.Name = "checkExchange";
            this.gridLayoutManager1.SetRowKey(this.checkExchange, "rowExchange");
            // 
            // labelExportDate
            // 
            this.gridLayoutManager1.SetAlignment(this.labelExportDate, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelExportDate, "labelExportDate");
            this.gridLayoutManager1.SetColumnKey(this.labelExportDate, "columnDefinition1");
            this.labelExportDate.Name = "labelExportDate";
            this.gridLayoutManager1.SetRowKey(this.labelExportDate, "rowExported");
            // 
            // labelExportEmployee
            // 
            this.gridLayoutManager1.SetAlignment(this.labelExportEmployee, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelExportEmployee, "labelExportEmployee");
            this.gridLayoutManager1.SetColumnKey(this.labelExportEmployee, "columnDefinition1");
            this.labelExportEmployee.Name = "labelExportEmployee";
            this.gridLayoutManager1.SetRowKey(this.labelExportEmployee, "rowExportedBy");
            // 
            // labelExported
            // 
            this.gridLayoutManager1.SetAlignment(this.labelExported, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelExported, "labelExported");
            this.gridLayoutManager1.SetColumnKey(this.labelExported, "columnDefinition2");
            this.labelExported.Name = "labelExported";
            this.gridLayoutManager1.SetRowKey(this.labelExported, "rowExported");
            // 
            // listExportedBy
            // 
            this.gridLayoutManager1.SetAlignment(this.listExportedBy, System.Drawing.ContentAlignment.MiddleLeft);
            this.listExportedBy.AdditionalFilter = null;
            this.listExportedBy.AdditionalFilterLite = null;
            this.listExportedBy.AutoCompleteList = "Employee";
            resources.ApplyResources(this.listExportedBy, "listExportedBy");
            this.listExportedBy.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.ProjectMate;
            this.listExportedBy.BackColor = System.Drawing.SystemColors.Window;
            this.gridLayoutManager1.SetColumnKey(this.listExportedBy, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listExportedBy, 2);
            this.listExportedBy.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listExportedBy.DocumentClass = "Adf.Employee";
            this.listExportedBy.Name = "listExportedBy";
            this.listExportedBy.OnlyAdditionalFilters = false;
            this.listExportedBy.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.listExportedBy, "rowExportedBy");
            this.gridLayoutManager1.SetStretch(this.listExportedBy, Garrotro.Adf.UI.Stretch.Columns);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAppend,
            this.menuItem2,
            this.menuItemOpen,
            this.menuItem5,
            this.menuItemDelete});
            // 
            // menuItemAppend
            // 
            this.menuItemAppend.Command = null;
            this.menuItemAppend.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.menuItemAppend.Index = 0;
            this.menuItemAppend.OwnerDraw = true;
            resources.ApplyResources(this.menuItemAppend, "menuItemAppend");
            this.menuItemAppend.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Command = null;
            this.menuItem2.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.menuItem2.Index = 1;
            this.menuItem2.OwnerDraw = true;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItemOpen
            // 
            this.menuItemOpen.Command = null;
            this.menuItemOpen.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.menuItemOpen.Index = 2;
            this.menuItemOpen.OwnerDraw = true;
            resources.ApplyResources(this.menuItemOpen, "menuItemOpen");
            this.menuItemOpen.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Command = null;
            this.menuItem5.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.menuItem5.Index = 3;
            this.menuItem5.OwnerDraw = true;
            resources.ApplyResources(this.menuItem5, "menuItem5");
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Command = null;
            this.menuItemDelete.Group = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.menuItemDelete.Index = 4;
            this.menuItemDelete.OwnerDraw = true;
            resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
            this.menuItemDelete.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // InvoiceDetail
            // 
            this.Controls.Add(this.listExportedBy);
            this.Controls.Add(this.labelExported);
            this.Controls.Add(this.labelExportEmployee);
            this.Controls.Add(this.labelExportDate);
            this.Controls.Add(this.checkExchange);
            this.Controls.Add(this.separatorDataExchange);
            this.Controls.Add(this.comboInvoiceExpirationPeriodType);
            this.Controls.Add(this.pictureButton2);
            this.Controls.Add(this.gridEX1);
            this.Controls.Add(this.calendarReminderTime1);
            this.Controls.Add(this.checkReminder1);
            this.Controls.Add(this.calendarReminderTime);
            this.Controls.Add(this.checkReminder);
            this.Controls.Add(this.numericDuration);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.labelDuration);
            this.Controls.Add(this.calendarPaymentDate);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.separatorAdvance);
            this.Name = "InvoiceDetail";
            ((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorDataExchange)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

         }

        /// <summary>
        /// Loads the advance invoices linked to this invoice, passing its ID to the named browse
        /// command. It is called from PreInitialize for a non-advance invoice and after each add or
        /// remove.
        /// </summary>
        private void RefreshAdvanceInvoiceList()
        {
            using (AdfCommand cmd = App.DataManager.GetCommand("pjm5InvoiceAdvanceBrowse"))
            {
                cmd.Parameters["@ID"].Value = DataSource["ID"];
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    // Open sits outside the try, so a failed connection reaches the caller instead
                    // of App.ShowError, and the finally Close runs only after a successful Open.
                    conn.Open();
                    try
                    {
                        cmd.Connection = conn;
                        using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
                        {
                            // A fresh table replaces the grid source on each call. If the query
                            // fails, the error is shown and the grid keeps its previous rows.
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            gridEX1.DataSource = dt;
                            gridEX1.Refetch();
                        }
                    }
                    catch (Exception ex)
                    {
                        App.ShowError(ex);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as RefreshAdvanceInvoiceList, with a different command. It is used when this
        /// invoice is itself an advance, to list what it is applied to.
        /// </summary>
        private void RefreshInvoiceAndStatementList()
        {
            using (AdfCommand cmd = App.DataManager.GetCommand("pjm5InvoiceAndStatementBrowse"))
            {
                cmd.Parameters["@ID"].Value = DataSource["ID"];
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    try
                    {
                        cmd.Connection = conn;
                        using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            gridEX1.DataSource = dt;
                            gridEX1.Refetch();
                        }
                    }
                    catch (Exception ex)
                    {
                        App.ShowError(ex);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Links one selected advance invoice, item.ID, to this invoice, DataSource ID, through the
        /// named append command.
        /// </summary>
        private bool AppendAdvanceInvoice(DocumentRecord item)
        {
            using (AdfCommand cmd = App.DataManager.GetCommand("pjm5InvoiceAdvanceAppend"))
            {
                cmd.Parameters["@ID"].Value = DataSource["ID"];
                cmd.Parameters["@AdvanceInvoiceID"].Value = item.ID;
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    try
                    {
                        cmd.Connection = conn;
                        cmd.ExecuteNonQuery();

                        // Returns true only when the command ran. Errors are shown here and
                        // reported as false.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        App.ShowError(ex);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }

            // Reached only through the catch, after the error has been shown.
            return false;
        }

        /// <summary>
        /// Unlinks the advance invoice in the current grid row. The browse result must supply
        /// Number for the prompt and ID for the command.
        /// </summary>
        private void RemoveAdvanceInvoice() 
        {
            Janus.Windows.GridEX.GridEXRow row = gridEX1.GetRow();
            if (row.RowType != Janus.Windows.GridEX.RowType.Record)
            {
                return;
            }

            DataRowView view = (DataRowView)row.DataRow;
            // Asks for confirmation using the invoice number from the current row. Any answer
            // other than Yes cancels.
            if (App.Question(string.Format(Resources.ConfirmAdvanceInvoiceDelete, view["Number"]))!= DialogResult.Yes)
            {
                return;
            }
            
            using (AdfCommand cmd = App.DataManager.GetCommand("pjm5InvoiceAdvanceRemove"))
            {
                cmd.Parameters["@ID"].Value = DataSource["ID"];
                cmd.Parameters["@AdvanceInvoiceID"].Value = view["ID"];
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    try
                    {
                        cmd.Connection = conn;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        App.ShowError(ex);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }

            // Reloads even if removal failed, so the grid matches the database.
            RefreshAdvanceInvoiceList();
        }

        private void AppendAdvanceInvoice()
        {
            // Handlers stay detached while the selector dialog is open and the links are written.
            this.UnwireEvents();

            try
            {
                using (MultiSelectorDialog dlg = new MultiSelectorDialog("AdvanceInvoiceSelector"))
                {
                    dlg.SetDbParameter("@ID", DataSource["ID"]);
                    if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                    {
                        foreach (DocumentRecord item in dlg.SelectedList)
                        {
                            // Each link is its own command. The loop stops at the first failure,
                            // and links already added stay in place.
                            if (!AppendAdvanceInvoice(item))
                            {
                                break;
                            }
                        }
                    }
                }

                // Refreshes even when the dialog was cancelled or a link failed, so the grid shows
                // what was actually stored.
                RefreshAdvanceInvoiceList();
            }
            catch (System.Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                // Runs on every path, including an exception from the dialog, so the handlers are
                // always reattached.
                this.WireEvents();
            }
        }

        /// <summary>
        /// Opens the document in the current row. Its Class code picks the document type, its ID
        /// loads the record, and the window opens in this record's data context.
        /// </summary>
        private void OpenAdvance()
        {
            Janus.Windows.GridEX.GridEXRow row = gridEX1.GetRow();
            if (row.RowType != Janus.Windows.GridEX.RowType.Record)
            {
                return;
            }

            DataRowView view = (DataRowView)row.DataRow;
            // The (short) cast unboxes the value, so the Class column must come back as Int16. Any
            // other numeric type throws InvalidCastException.
            IDataItem item = App.DocumentManager.Documents[(short)view["Class"]].GetByID(view["ID"]);
            // GetByID's result is passed on unchecked, so a lookup that finds nothing passes that
            // straight to Open.
            App.WindowManager.Open(item, DataSource.Context);
        }

        /// <summary>
        /// Dispatches by comparing the sender to each item field. Any other sender does nothing.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            if (sender == this.menuItemAppend)
            {
                AppendAdvanceInvoice();
            }
            else if (sender == this.menuItemDelete)
            {
                RemoveAdvanceInvoice();
            }
            else if (sender == this.menuItemOpen)
            {
                OpenAdvance();
            }
        }

        private void gridEX1_DoubleClick(object sender, EventArgs e)
        {
            // Uses the Enabled state set by the last OnUpdateUI, so a double-click on an empty
            // grid does nothing.
            if (menuItemOpen.Enabled)
            {
                OpenAdvance();
            }
        }

        /// <summary>
        /// Recomputes the period from a due date the user picked, using the same formulas as
        /// PreInitialize. For example, Date on day 10 and a due date on day 19 give 9 days apart,
        /// so the period shows 10.
        /// </summary>
        private void calendarPaymentDate_ValueChanged(object sender, EventArgs e)
        {
            // Handlers are detached so that setting numericDuration and calendarPaymentDate here
            // does not re-enter this handler or numericDuration_ValueChanged. WireEvents in
            // finally restores them even after an error.
            UnwireEvents();

            try
            {
                // A due date before the invoice date is reset to the invoice date, with a duration
                // of 1.
                if ((DateTime)DataSource["Date"] > calendarPaymentDate.Value)
                {
                    numericDuration.Value = 1;
                    this.calendarPaymentDate.Value = (DateTime)DataSource["Date"];
                    this.UpdateReminder();
                    // Returning early still runs the finally, so the handlers are reattached.
                    return;
                }

                // Working days are counted here without the +1 the calendar-day branch adds,
                // matching PreInitialize.
                if (comboInvoiceExpirationPeriodType.SelectedIndex == 1)
                {
                    numericDuration.Value = calendar.GetWorkingDays( 
                        (DateTime)DataSource["Date"], calendarPaymentDate.Value);
                }
                else
                {
                    TimeSpan ts = calendarPaymentDate.Value - (DateTime)DataSource["Date"];
                    numericDuration.Value = (int)ts.TotalDays + 1;
                }
                this.UpdateReminder();
            }
            catch (System.Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                WireEvents();
            }
        }

        /// <summary>
        /// Aktualisiert die Erinnerung für Fälligkeitsdatum.
        /// </summary>
        private void UpdateReminder()
        {
            // With no due date there is nothing to derive a reminder from, so the reminder is left
            // untouched.
            if (this.calendarPaymentDate.BindableValue != null &&
                this.calendarPaymentDate.BindableValue != DBNull.Value)
            {
                // Copies the due date into the reminder first, because
                // InitReminderSettingPaymentDate reads calendarReminderTime.Value and moves it
                // back by the configured interval. Reversing the two calls would offset a stale
                // value.
                this.calendarReminderTime.Value = this.calendarPaymentDate.BindableValue;
                this.InitReminderSettingPaymentDate();
            }
        }

        /// <summary>
        /// Initialisiert die Einstellungen für Erinnerung für Fälligkeitsdatum aus der
        /// ReminderSetting.
        /// </summary>
        private void InitReminderSettingPaymentDate()
        {
            // A new service is built on each call, so settings are read fresh every time the due
            // date changes.
            try
            {
                ReminderSettingService rss = new ReminderSettingService();
                // Uses the reminder setting row for the invoice document class and subtype 'VP'.
                rss.RowFilter = string.Format("[Class]={0} AND [Subtype]='{1}'",
                    App.DocumentManager.GetClass("Pjm5.Invoice"), "VP");
                // InitialState 0 keeps the user's choice. Any other value switches the reminder
                // on. This line never switches it off.
                this.checkReminder.Checked = (int)rss["InitialState"] == 0 ? this.checkReminder.Checked : true;
                // A null or DBNull reminder leaves the time unset, though the checkbox may already
                // have been ticked above.
                if (this.calendarReminderTime.Value != null && 
                    this.calendarReminderTime.Value != DBNull.Value)
                {
                    DateTime date = (DateTime)this.calendarReminderTime.Value;
                    // Date drops the time of day, so the reminder is InitialInterval minutes
                    // before midnight at the start of the due date. For example, a due date of 14
                    // March with InitialInterval 1440 gives 13 March 00:00.
                    this.calendarReminderTime.Value = date.Date.AddMinutes(-(int)rss["InitialInterval"]);
                }
            }
            catch (Exception e)
            {
                // Critical exceptions propagate. Anything else is shown and leaves the reminder as
                // it was set so far.
                if ( Common.IsCriticalException(e) )
                {
                    throw;
                }
                else
                {
                    App.ShowError(e);
                }
            }
        }

        /// <summary>
        /// Recomputes the due date from the period the user set, the reverse of
        /// calendarPaymentDate_ValueChanged. Working days go through AddWorkingDays from Date.
        /// </summary>
        private void numericDuration_ValueChanged(object sender, EventArgs e)
        {
            // Detached so that setting calendarPaymentDate does not fire
            // calendarPaymentDate_ValueChanged and recompute the duration.
            UnwireEvents();

            try
            {
                if (comboInvoiceExpirationPeriodType.SelectedIndex == 1)
                {
                    this.calendarPaymentDate.Value = calendar.AddWorkingDays(
                        (DateTime)DataSource["Date"], 
                        numericDuration.Value);
                }
                else
                {
                    // The calendar-day count is inclusive, so the due date is Date plus (Value −
                    // 1) days. For example, Date 1 March and Value 14 give 14 March. Math.Max
                    // keeps the due date from falling before Date.
                    this.calendarPaymentDate.Value = ((DateTime)DataSource["Date"]).AddDays(
                        Math.Max(0, numericDuration.Value - 1));
                }
                // Keeps the due-date reminder aligned with the new due date, as
                // calendarPaymentDate_ValueChanged does.
                this.UpdateReminder();
            }
            catch (Exception ex)
            {
                // Unlike calendarPaymentDate_ValueChanged, which shows every exception, this
                // handler lets critical exceptions propagate after the finally has reattached the
                // handlers.
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }
                else
                {
                    App.ShowError(ex);
                }
            }
            finally
            {
                WireEvents();
            }
        }
    }
}
