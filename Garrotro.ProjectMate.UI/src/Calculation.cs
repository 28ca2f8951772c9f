/*
 * Edits a billing calculation on a project. The user sets the entry kind, the period and the
 * currency, then applies a discount, markup, cap or fixed amount to the stored totals to show
 * cost, total, advance and VAT. PreInitialize caches layout rows, fills the lists and sets the
 * period. PostInitialize restores the display currency, sets visibility, recomputes and sets
 * isLoaded last, which gates project defaults and dirty marking. The project row is cached and
 * read again after a contract change, and discount edits run through DiscountTotals into GetCost,
 * GetTotal and GetTotalsSum. Two static hooks clear the billable mark on time entries or expenses
 * when a calculation is approved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.Dialogs;

using Garrotro.Adf.UI.BasicControl;
using Janus.Windows.GridEX;
using Garrotro.Adf.Data;
using Janus.Windows.EditControls;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.Notification;
using Garrotro.Adf.Security;
using Janus.Windows.UI.Dock;
using Garrotro.ProjectMate.UI.Word;

using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI {
    /// <summary>
    /// Form for a billing calculation on a project. It combines the selected entry kind, the
    /// period, the currency and a discount, markup, cap or fixed amount into cost, total, VAT and
    /// advance figures.
    /// </summary>
    public class Calculation : Garrotro.ProjectMate.UI.ContractedBaseDocument {
        protected Label label1;
        /// <summary>
        /// Holds NamedObject items that pair a class ID with display text. The DocumentClass
        /// property reads and writes the selected item's Value.
        /// </summary>
        private ComboBoxEx comboClass;
        private Label label2;
        private CalendarCombo calendarStart;
        private CalendarCombo calendarEnd;
        private System.ComponentModel.IContainer components;
        protected Label label7;
        private DropDownList dropDownCurrency;
        private GridLayoutManager gridLayoutManager1;
        private ColumnDefinition columnDefinition1;
        private ColumnDefinition columnDefinition2;
        private ColumnDefinition columnDefinition3;
        private ColumnDefinition columnDefinition4;
        private ColumnDefinition columnDefinition5;
        private ColumnDefinition columnDefinition6;
        private ColumnDefinition columnDefinition7;
        private RowDefinition rowDefinition1;
        private RowDefinition rowDefinition2;
        private RowDefinition rowDefinition3;
        private RowDefinition rowDefinition4;
        private RowDefinition rowDefinition5;
        private RowDefinition rowDefinition10;
        private RowDefinition rowDefinition12;
        private RowDefinition rowDefinitionSeparator;
        private Garrotro.Adf.UI.Separator separatorAdvance;
        private RowDefinition rowDescription;
        protected TextBoxEx textDescription;
        private Label label3;
        private DropDownList comboServiceType;
        private Label label4;
        private Separator separator4;
        private RowDefinition rowAllCost;
        private RowDefinition rowAllDiscount;
        private RowDefinition rowAllTotal;
        private RowDefinition rowAllVAT;
        private RowDefinition rowAllTotalWithVAT;
        private Label labelTotalWithVAT;
        private Label labelVAT;
        private Label labelTotalWithAdvance;
        private Label labelDiscount;
        private Label labelCost;
        private NumericEditEx numericTotalWithVAT;
        private NumericEditEx numericVAT;
        private NumericEditEx numericTotalWithAdvance;
        private NumericEditEx numericTotal;
        private NumericEditEx numericCost;
        private Label labelCurTotalWithVAT;
        private Label labelCurVAT;
        private Label labelCurTotalWithAdvance;
        private Label labelCurCost;
        private RowDefinition rowDefinitionAdd;
        /// <summary>
        /// Its raw index drives GetTotal, ReorderRows, SetControlsVisibility and its own change
        /// handler, so inserting an item into its list would shift the meaning of every later
        /// index.
        /// </summary>
        private ComboBoxEx comboBoxDiscountType;
        private Label labelDiscountType;
        /// <summary>
        /// Holds the discount as a ratio of the cost, not a whole percent. DiscountTotals
        /// multiplies the cost by it directly, and CalculateDiscountWithTotals writes amount
        /// divided by cost here, so 0.25 means a quarter of the cost.
        /// </summary>
        private NumericEditEx numericDiscountPercent;
        private NumericEditEx numericDiscountTotal;
        private Label labelCurTotal;
        private ColumnDefinition columnDefinition8;
        /// <summary>
        /// Index 0 makes the percent box the source and shows it. Index 1 makes the amount in the
        /// displayed currency the source. SetDiscountDefaultValues maps a stored true to index 1.
        /// </summary>
        private ComboBoxEx comboBoxDiscountView;
        private CheckBoxEx checkRatesWithVAT;
        private ColumnDefinition columnDefinition9;
        private ColumnDefinition columnDefinition10;
        private Label labelTotal;
        private Separator separator1;
        private RowDefinition rowAllTotalWithAdvance;
        private ColumnDefinition columnDefinition11;
        private Label labelCurDiscountTotal;
        private Label labelPercentDiscount;
        private RowDefinition rowSeparator;
        /// <summary>
        /// Copied from the row's AdvanceFlag in SetControlsVisibility. It shows the advance total
        /// row, and it locks the entry kind, as do existing lines.
        /// </summary>
        private Boolean advanceFlag;
        private RowDefinition rowDefinition11;
        /// <summary>
        /// Discount amount in the project currency, while numericDiscountTotal holds the same
        /// discount in the document currency. Only the box that matches
        /// showCalculationProjectCurrency is shown for editing.
        /// </summary>
        private NumericEditEx numericDiscountTotalPC;
        private Label labelDiscountValue;
        private Label labelCurDiscountTotalReadOnly;
        /// <summary>
        /// Shows the discount in the displayed currency for reading only. CalculateTotal copies it
        /// from the matching amount box and, for a cap, limits it to the cost.
        /// </summary>
        private NumericEditEx numericDiscountTotalReadOnly;
        /// <summary>
        /// True when amounts are shown and edited in the project currency. It is restored from
        /// application settings in PostInitialize and changed by the two display commands in
        /// OnCommandExecuted.
        /// </summary>
        private Boolean showCalculationProjectCurrency;
        /// <summary>
        /// Cached result of pjm5ProjectGet for the current project, loaded lazily by each method
        /// that needs project values. Later code reads only its first row.
        /// </summary>
        private DataTable project = null;
        /// <summary>
        /// Project discount defaults for all four entry kinds, rebuilt on each
        /// GetDiscountDefaultValue call once the form has loaded.
        /// </summary>
        private Dictionary<string, object> discountDefaultValues;
        /// <summary>
        /// False from PreInitialize until the end of PostInitialize, and again from OnSaving. While
        /// it is false, handlers neither apply project defaults nor mark the document dirty, and a
        /// discount type change keeps the stored amounts.
        /// </summary>
        private Boolean isLoaded = false;
        private object supplierCompanyID = DBNull.Value;
        /// <summary>
        /// Starts true so the first reader loads the project. OnLoad and dropContract_ValueChanged
        /// set it again, because a new contract can point at another project.
        /// </summary>
        private Boolean needProjectRefresh = true;
        /// <summary>
        /// Base grid row indexes of the advance, VAT and total-with-VAT rows. They are read once in
        /// PreInitialize, before ReorderRows moves any control.
        /// </summary>
        private Int32 TotalWithAdvanceRow, VATRow, TotalWithVATRow;
        /// <summary>
        /// Cached rates-with-VAT flag. It stays null until UpdateRatesWithVAT first runs, after
        /// which SetControlsVisibility reads its Value directly.
        /// </summary>
        private Boolean? RatesWithVAT = null;

        public Calculation() {
            InitializeComponent();
            // Registers the description box for spell checking, then reads the horizontal DPI
            // through a Graphics made for the desktop window and disposed at once.
            SpellCheckerTargets.Add(new Garrotro.Adf.UI.TextBoxSpellCheckerTarget(textDescription));
            // Only an exact 120 DPI matches the check below, so other scaled settings keep the
            // margin set in InitializeComponent.
            float dpi = 0f;
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                dpi = g.DpiX;
            }
            // At 120 dpi the comments box gets a bottom margin of 3 instead of the 2 set in
            // InitializeComponent. It must come after that call to take effect.
            if (dpi == 120f)
            {
                gridLayoutManager1.SetMargin(textComments, new Thickness(0, 2, 0, 3));
            }//отступы для 120% шрифта
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Dates and discount defaults are filled in only for a new calculation that has a
            // contract selected, and the project is read fresh for it.
            if (dropContract.Text!=null && DataSource != null && DataSource.State == ActionModes.Insert)
            {
                needProjectRefresh = true;
                SetCalculationDates();
                GetDiscountDefaultValue();
                // The calendar and discount writes above pass through change handlers that can set
                // Dirty. Clearing the flag afterwards leaves a new calculation unmodified until
                // the user edits it.
                Dirty = false;
            }
        }

        /// <summary>
        /// Returns false when there is no project or no end date can be found, and callers then
        /// fill in the current month themselves. Setting calendarStart and calendarEnd fires their
        /// ValueChanged handlers, which keep the start no later than the end. In the
        /// first-calculation branch, the start is already set when the end lookup fails.
        /// </summary>
        private Boolean SetCalculationDates() {
            if (ProjectInfo == null)
                return false;

            // The project row is cached. A contract change sets needProjectRefresh, so the next
            // method that needs the row reads it again.
            if (project == null || needProjectRefresh) {
                project = App.DataManager.ExecuteDataTable("pjm5ProjectGet", 
                    new Object[] { (Int32)ProjectInfo["ID"] });
                needProjectRefresh = false;
            }

            DateTime dateStart, dateEnd;
            // A new period starts the day after the latest earlier calculation of the same kind
            // ends. A next payment date stored on the project takes precedence over one computed
            // from the recurrence.
            if (IsPreviousCalculationExists(out dateStart)) {
                DateTime startDate = dateStart;
                // A DBNull column gives an empty string, so only a stored value takes this branch.
                // For example, when the previous period ended on the last day of a month, the new
                // one starts on the 1st and ends on the stored next payment date.
                if (project.Rows[0]["CalculationNextPaymentDate"].ToString() != "") {
                    DateTime.TryParse(project.Rows[0]["CalculationNextPaymentDate"].ToString(),
                        out dateEnd);
                } else {
                    if (!CalculateEndPaymentDate(startDate, out dateEnd))
                        return false;
                }

                calendarStart.Value = startDate;
                calendarEnd.Value = dateEnd;
            } else {
                // With no earlier calculation of this kind, the period starts on the project's
                // Date and ends on its stored next payment date. When that date is missing, the
                // method returns false.
                calendarStart.Value = (DateTime)ProjectInfo["Date"];

                if (!CalculationNextPaymentDate(out dateEnd))
                    return false;

                calendarEnd.Value = dateEnd;
            }

            return true;
        }

        /// <summary>
        /// Refreshes the project row when needed. Once the form is loaded, it copies the type,
        /// view, amount and percent defaults for all four entry kinds into a new dictionary and
        /// applies those for the current kind. It is called when a new calculation loads and when
        /// the contract, entry kind or currency changes.
        /// </summary>
        private void GetDiscountDefaultValue() {
            if (ProjectInfo == null)
                return;

            if (project == null || needProjectRefresh) {
                project = App.DataManager.ExecuteDataTable("pjm5ProjectGet",
                    new Object[] { (Int32)ProjectInfo["ID"] });
                needProjectRefresh = false;
            }

            // Defaults apply only after PostInitialize has set isLoaded. Opening a saved
            // calculation therefore keeps its stored discount, and so does the save itself,
            // because OnSaving clears the flag.
            if (isLoaded) {
                // A fresh dictionary replaces the old one, so values read for a previous contract
                // do not linger.
                discountDefaultValues = new Dictionary<string, object>();
                discountDefaultValues.Add("DiscountTypeByTime", project.Rows[0]["DiscountTypeByTime"]);
                discountDefaultValues.Add("DiscountViewByTime", project.Rows[0]["DiscountViewByTime"]);
                discountDefaultValues.Add("DiscountByTime", project.Rows[0]["DiscountByTime"]);
                discountDefaultValues.Add("DiscountPercentByTime", project.Rows[0]["DiscountPercentByTime"]);
                discountDefaultValues.Add("DiscountTypeByExpense", project.Rows[0]["DiscountTypeByExpense"]);
                discountDefaultValues.Add("DiscountViewByExpense", project.Rows[0]["DiscountViewByExpense"]);
                discountDefaultValues.Add("DiscountByExpense", project.Rows[0]["DiscountByExpense"]);
                discountDefaultValues.Add("DiscountPercentByExpense", project.Rows[0]["DiscountPercentByExpense"]);
                discountDefaultValues.Add("DiscountTypeByPhone", project.Rows[0]["DiscountTypeByPhone"]);
                discountDefaultValues.Add("DiscountViewByPhone", project.Rows[0]["DiscountViewByPhone"]);
                discountDefaultValues.Add("DiscountByPhone", project.Rows[0]["DiscountByPhone"]);
                discountDefaultValues.Add("DiscountPercentByPhone", project.Rows[0]["DiscountPercentByPhone"]);
                discountDefaultValues.Add("DiscountTypeByServiceRequest", project.Rows[0]["DiscountTypeByServiceRequest"]);
                discountDefaultValues.Add("DiscountViewByServiceRequest", project.Rows[0]["DiscountViewByServiceRequest"]);
                discountDefaultValues.Add("DiscountByServiceRequest", project.Rows[0]["DiscountByServiceRequest"]);
                discountDefaultValues.Add("DiscountPercentByServiceRequest", project.Rows[0]["DiscountPercentByServiceRequest"]);
                SetDiscountDefaultValues();
            }
        }

        /// <summary>
        /// Parses the project's next payment date. A DBNull column turns into an empty string, so
        /// TryParse fails and the method returns false with the date set to DateTime.MinValue.
        /// </summary>
        private Boolean CalculationNextPaymentDate(out DateTime date) {
            if (project == null || needProjectRefresh) {
                project = App.DataManager.ExecuteDataTable("pjm5ProjectGet",
                    new Object[] { (Int32)ProjectInfo["ID"] });
                needProjectRefresh = false;
            }

            return DateTime.TryParse(project.Rows[0]["CalculationNextPaymentDate"].ToString(), out date);
        }
        /// <summary>
        /// Computes the inclusive end of one recurrence period that starts at beginDate, using the
        /// project's recurrence pattern. A false result means there is no project or no pattern.
        /// </summary>
        private Boolean CalculateEndPaymentDate(DateTime beginDate, out DateTime endDate) {
            endDate = default(DateTime);

            if (ProjectInfo == null)
                return false;

            if (project == null || needProjectRefresh) {
                project = App.DataManager.ExecuteDataTable("pjm5ProjectGet",
                    new Object[] { (Int32)ProjectInfo["ID"] });
            needProjectRefresh = false;
            }

            // Without a recurrence pattern on the project, no end date can be computed, and
            // callers fall back to their own defaults.
            if (project.Rows[0]["CalculationRecurrencePatternID"] == DBNull.Value)
                return false;

            //узнать расчетный период платежа
            DataTable dataTable = App.DataManager.ExecuteDataTable("pjm6AssistantRecurrenceGet",
                new Object[] { (Int32)project.Rows[0]["CalculationRecurrencePatternID"] });
            // Only the first row of the recurrence record is read, and its RecurrenceType value is
            // cast straight to AssistantRecurrenceType.
            AssistantRecurrenceType period = (AssistantRecurrenceType)dataTable.Rows[0]["RecurrenceType"];
            // End dates are inclusive. Weekly ends 6 days after the start and Workly 9 days after.
            // Monthly adds Interval months less a day, so a start on the 1st with Interval 1 ends
            // on the last day of that month. Yearly always adds one year less a day.
            if (period == AssistantRecurrenceType.Weekly)
                endDate = beginDate.AddDays(7).AddDays(-1);
            else if (period == AssistantRecurrenceType.Workly)
                endDate = beginDate.AddDays(10).AddDays(-1);
            else if (period == AssistantRecurrenceType.Monthly || period == AssistantRecurrenceType.Monthly24)
                endDate = beginDate.AddMonths((Int32)dataTable.Rows[0]["Interval"]).AddDays(-1);
            else if (period == AssistantRecurrenceType.Yearly || period == AssistantRecurrenceType.Yearly29)
                endDate = beginDate.AddYears(1).AddDays(-1);

            // True is returned even when the type matches none of the branches above. In that case
            // endDate stays at default(DateTime).
            return true;
        }
        /// <summary>
        /// Finds the latest calculation of the selected kind for the project and returns the day
        /// after its PeriodEnd. For example, a PeriodEnd on the 31st of a month gives the 1st of
        /// the next month.
        /// </summary>
        private Boolean IsPreviousCalculationExists(out DateTime date) {
            date = default(DateTime);

            if (ProjectInfo == null)
                return false;

            Int32 id = (Int32)ProjectInfo["ID"];
            //найти предыдущий расчет по типу
            DateTime today = DateTime.Today.Date;
            // The browse arguments after the project ID are fixed, with today passed twice. Rows
            // of every kind come back and are narrowed in memory below.
            DataTable dataTableCalcPrev = App.DataManager.ExecuteDataTable("pjm5CalculationBrowseByProject",
                new object[] { id, 5, 0, 0, today, today });
            // The match uses the combo's display text, so the CalculationType column must hold the
            // same text as the selected list item for a previous calculation to be found.
            DataRow[] calcPrev = dataTableCalcPrev.Select("CalculationType = '" + comboClass.Text + "'",
                "Date DESC");
            if (calcPrev.Length > 0) {
                // The latest previous calculation is the first row after sorting by Date
                // descending.
                DateTime.TryParse(calcPrev[0]["PeriodEnd"].ToString(), out date);
                date = date.AddDays(1);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Enables or disables document commands for the current state and marks which currency
        /// display is active.
        /// </summary>
        protected override void OnUpdateUI() {
            base.OnUpdateUI();

            Boolean isUpdate = (this.DataSource.State == ActionModes.Update);

            CommandManager commandManager = this.ParentFrame.CommandManager;

            // Invoice and statement generation stay available only while the target document is
            // not approved.
            if (DataSource.State == ActionModes.Edit) {
                commandManager.EnableCommand("Pjm5.GenerateInvoiceFromStatement", 
                    !(Boolean)DataSource["InvoiceApproved"]);
                commandManager.EnableCommand("Pjm5.GenerateStatementFromInvoice", 
                    !(Boolean)DataSource["StatementApproved"]);
            }
            // Markup is offered only for a calculation in update state.
            commandManager.EnableCommand("Pjm6.CalculationMarkUp", isUpdate);

            // The checked states mirror showCalculationProjectCurrency. The document-currency and
            // choices commands are checked when it is false, and the project-currency command when
            // it is true.
            Command commandPC = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrency"];
            Command commandPPC = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentProjectCurrency"];
            Command commandPCC = ParentFrame.CommandManager.Commands["Pjm5.ShowPaymentCurrencyChoices"];

            if (commandPC != null)
                commandPC.Checked = !showCalculationProjectCurrency;
            
            if (commandPC != null)
                commandPPC.Checked = showCalculationProjectCurrency;

            if (commandPC != null)
                commandPCC.Checked = !showCalculationProjectCurrency;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing) {
            // components owns gridLayoutManager1, which InitializeComponent created with it, so
            // disposing the container also releases the layout manager.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Detaches only what WireEvents attaches: the entry-kind index change and the three
        /// discount boxes. Handlers attached in InitializeComponent stay attached, such as those
        /// for the discount type, view, dates, contract and currency.
        /// </summary>
        protected override void UnwireEvents() {
            comboClass.SelectedIndexChanged -= new System.EventHandler(this.comboClass_SelectedIndexChanged);
            numericDiscountTotal.ValueChanged -= new System.EventHandler(this.numericDiscount_ValueChanged);
            numericDiscountTotalPC.ValueChanged -= new System.EventHandler(this.numericDiscount_ValueChanged);
            numericDiscountPercent.ValueChanged -= new System.EventHandler(this.numericDiscount_ValueChanged);

            base.UnwireEvents();
        }
        /// <summary>
        /// Attaches before the base call, mirroring UnwireEvents, which detaches before its base
        /// call. numericDiscount_ValueChanged depends on this pair to pause its own recursion.
        /// </summary>
        protected override void WireEvents() {
            comboClass.SelectedIndexChanged += new System.EventHandler(this.comboClass_SelectedIndexChanged);
            numericDiscountTotal.ValueChanged += new System.EventHandler(this.numericDiscount_ValueChanged);
            numericDiscountTotalPC.ValueChanged += new System.EventHandler(this.numericDiscount_ValueChanged);
            numericDiscountPercent.ValueChanged += new System.EventHandler(this.numericDiscount_ValueChanged);

            base.WireEvents();
        }

        /// <summary>
        /// Builds the entry-kind list once. It always starts with time entries and expenses, then
        /// adds phone calls and service requests when they are enabled. It also fills the discount
        /// type and view lists once and, for a new calculation, selects the first kind.
        /// </summary>
        private void RefreshTypeList() {
            //обновить список
            if (comboClass.Items.Count == 0) {
                NamedObject item = new NamedObject(
                    App.DocumentManager.GetClass("Pjm5.TimeEntry"), Properties.Resources.Pjm5TimeEntry);
                comboClass.Items.Add(item);
                item = new NamedObject(App.DocumentManager.GetClass("Pjm5.Expense"), Properties.Resources.Pjm5Expense);
                comboClass.Items.Add(item);
                // Phone calls appear only when the session enables them, and service requests only
                // when that feature is on.
                if ((Boolean)App.Session.GetParameterValue("Pjm5", "UsePhoneCalls")) {
                    item = new NamedObject(App.DocumentManager.GetClass("Pjm5.PhoneCall"),
                        Properties.Resources.Pjm5PhoneCall);
                    comboClass.Items.Add(item);
                }
                if (App.Session.EnabledServiceRequest.Value) {
                    item = new NamedObject(App.DocumentManager.GetClass("Pjm5.ServiceRequest"),
                        Properties.Resources.Pjm5ServiceRequest);
                    comboClass.Items.Add(item);
                }
            }
            // A new calculation starts with the first kind in the list.
            if (DataSource.State == ActionModes.Insert) {
                //выбрать первый пункт
                DocumentClass = ((NamedObject)comboClass.Items[0]).Value;
            }

            // The Count checks here and for the entry kinds keep repeated initialisation from
            // adding the same items twice.
            if (comboBoxDiscountType.Items.Count == 0) {
                comboBoxDiscountType.Items.AddRange(new object[] {Resources.DiscountType_Item,
                    Resources.DiscountType_Item1, Resources.DiscountType_Item2,
                    Resources.DiscountType_Item3, Resources.DiscountType_Item4});
            }

            if (comboBoxDiscountView.Items.Count == 0) {
                comboBoxDiscountView.Items.AddRange(new object[] {Resources.DiscountView_Item,
                    Resources.DiscountView_Item1});
            }
        }

        /// <summary>
        /// Called from PostInitialize with the row's CurrencyCode. For a saved code USD, the filter
        /// becomes [State]=1 OR [Code]='USD', while DBNull or an empty code leaves only active
        /// currencies.
        /// </summary>
        private void SetCurrencyFilter(Object currency) {
            // Active currencies are listed, plus the document's current code, so a currency
            // already saved on the document stays selectable after it is deactivated.
            string curCode = currency == DBNull.Value ? "" : currency.ToString();

            if (string.IsNullOrEmpty(curCode))
                dropDownCurrency.RowFilter = "[State]=1";
            else
                dropDownCurrency.RowFilter = string.Format("[State]=1 OR [Code]='{0}'", curCode);
        }

        /// <summary>
        /// Refreshes the currency labels, the read-only discount and, for a saved calculation, all
        /// five totals from GetTotalsSum, all in the displayed currency.
        /// </summary>
        private void CalculateTotal() {
            SetTotalCurrency();

            // The read-only amount mirrors whichever currency is on display, and an empty value is
            // shown as 0.
            numericDiscountTotalReadOnly.Value = showCalculationProjectCurrency ? 
                numericDiscountTotalPC.Value : numericDiscountTotal.Value;
            if (numericDiscountTotalReadOnly.Value == DBNull.Value)
                numericDiscountTotalReadOnly.Value = 0;

            // A new calculation has no stored totals to sum, so its total boxes are left as they
            // are.
            if (DataSource.State != ActionModes.Insert) {
                Dictionary<string, Decimal> totals = GetTotalsSum();

                // For a cap, the read-only amount shown never exceeds the cost. A cap of 900 on a
                // cost of 800 shows 800, which matches what GetTotal returns.
                if (comboBoxDiscountType.SelectedIndex == 3 && (Decimal)numericDiscountTotalReadOnly.Value > totals["Cost"])
                    numericDiscountTotalReadOnly.Value = totals["Cost"];

                numericTotalWithAdvance.Value = totals["TotalWithAdvance"];
                numericVAT.Value = totals["VAT"];
                numericTotalWithVAT.Value = totals["TotalWithVAT"];
                numericCost.Value = totals["Cost"];
                numericTotal.Value = totals["Total"];
            }
        }

        /// <summary>
        /// Returns the project currency when it is displayed and known, then the document currency,
        /// then an empty string. SetTotalCurrency writes the empty string as blank labels.
        /// </summary>
        private string GetCurrency() {
            if (showCalculationProjectCurrency && ProjectInfo != null)
                return ProjectInfo["CurrencyCode"].ToString();

            if (dropDownCurrency.Value != null)
                return dropDownCurrency.Value.ToString();

            return string.Empty;
        }

        //установка даты - "Период с" и "Период по" в дату
        //текущего месяца, при добавлении карточки
        private void InitializePeriod() {
            if (DataSource.State == ActionModes.Insert ) {
                DateTime date = (DataSource["Date"] != DBNull.Value) ? (DateTime)DataSource["Date"] :
                    DateTime.Today.Date;

                // A new calculation covers the whole month of its date. For a date in a 30-day
                // month, the period runs from day 1 to day 30.
                DateTime pStart = new DateTime(date.Year, date.Month, 1);
                // Writing Date back stores today when the row had no date. A date on the 15th of a
                // 31-day month gives a period from day 1 to day 31.
                DataSource["Date"] = date;
                DataSource["PeriodStart"] = pStart;
                DataSource["PeriodEnd"] = pStart.AddMonths(1).AddDays(-1).Date;
            }
        }

        /// <summary>
        /// Clearing isLoaded before the base save keeps handlers that fire while saving from
        /// applying project defaults or marking the document dirty. Only PostInitialize sets it
        /// back to true.
        /// </summary>
        protected override void OnSaving(System.ComponentModel.CancelEventArgs e) {
            isLoaded = false;
            base.OnSaving(e);
        }

        /// <summary>
        /// Handles the two display-currency commands and markup, and marks each handled command.
        /// Exceptions that are not critical are shown instead of propagated.
        /// </summary>
        protected override void OnCommandExecuted(CommandEventArgs e) {
            try {
                // Read once, before either branch. Index 0 means the discount is entered as a
                // percent.
                Boolean isDiscountCost = (comboBoxDiscountView.SelectedIndex == 0);
                if (e.Command.Name == "Pjm5.ShowPaymentCurrency") {
                    showCalculationProjectCurrency = false;
                    // The choice of display currency is saved in the application settings and
                    // restored in PostInitialize.
                    App.Settings["Pjm5ShowCalculationProjectCurrency"] = showCalculationProjectCurrency;
                    this.numericDiscountPercent.Visible = isDiscountCost;
                    this.labelPercentDiscount.Visible = isDiscountCost;
                    this.labelCurDiscountTotal.Visible = !isDiscountCost;
                    this.numericDiscountTotalPC.Visible = (!isDiscountCost && showCalculationProjectCurrency);
                    this.numericDiscountTotal.Visible = (!isDiscountCost && !showCalculationProjectCurrency);
                    // Recomputing moves the read-only discount, the currency labels and the totals
                    // to the newly chosen currency.
                    CalculateTotal();
                    e.Handled = true;
                }

                if (e.Command.Name == "Pjm5.ShowPaymentProjectCurrency") {
                    showCalculationProjectCurrency = true;
                    App.Settings["Pjm5ShowCalculationProjectCurrency"] = showCalculationProjectCurrency;
                    this.numericDiscountPercent.Visible = isDiscountCost;
                    this.labelPercentDiscount.Visible = isDiscountCost;
                    this.labelCurDiscountTotal.Visible = !isDiscountCost;
                    this.numericDiscountTotalPC.Visible = (!isDiscountCost && showCalculationProjectCurrency);
                    this.numericDiscountTotal.Visible = (!isDiscountCost && !showCalculationProjectCurrency);
                    CalculateTotal();
                    e.Handled = true;
                }

                if (e.Command.Name == "Pjm6.CalculationMarkUp") {
                    // The calculation must be saved before markup can run. The form is refreshed
                    // only when the dialog reports a change.
                    if (!ReadyToOperation(Garrotro.ProjectMate.UI.Properties.Resources.ConfirmSaveBeforeMarkUp, Garrotro.ProjectMate.UI.Properties.Resources.AlwaysSaveBeforeMarkUp, "MarkUp"))
                        return;

                    using (CalculationMarkUpDialog markUpDialog =
                        new CalculationMarkUpDialog(this.DataSource)) {
                        // The dialog works on this form's DataSource. DoRefresh on the parent
                        // frame reloads the document after markup changed it.
                        markUpDialog.ShowDialog();
                        if (markUpDialog.Changed)
                            base.ParentFrame.DoRefresh();
                    }
                    e.Handled = true;
                }
            } catch (Exception ex) {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            } finally {
                // The base handler always runs, whether or not a command was handled here or
                // failed.
                base.OnCommandExecuted(e);
            }
        }

        /// <summary>
        /// The same rule applies to service types: active ones plus the one already saved on the
        /// document.
        /// </summary>
        private String ServiceTypeFilter() {
            // For a saved service type 7, the filter becomes [State]=1 OR [ID]=7.
            if (DataSource["ServiceTypeID"] == DBNull.Value)
                return "[State]=1";
            else
                return String.Format("[State]=1 OR [ID]={0}", DataSource["ServiceTypeID"]);
        }

        /// <summary>
        /// Clears isLoaded first, so the lists, kind and period set here neither apply project
        /// defaults nor mark the form dirty. The base initialisation runs last.
        /// </summary>
        protected override void PreInitialize() {
            isLoaded = false;
            // These base indexes must be read before any reordering, because ReorderRows counts
            // down from them on every call.
            TotalWithAdvanceRow = gridLayoutManager1.RowDefinitions.KeyToIndex("rowAllTotalWithAdvance");
            VATRow = gridLayoutManager1.RowDefinitions.KeyToIndex("rowAllVAT");
            TotalWithVATRow = gridLayoutManager1.RowDefinitions.KeyToIndex("rowAllTotalWithVAT");

            comboServiceType.RowFilter = ServiceTypeFilter();
            RefreshTypeList();

            //Установка даты - "Период с" и "Период по" в дату
            //текущего месяца, при добавлении карточки
            InitializePeriod();

            pictureButton2.Enabled = (DataSource.State <= ActionModes.Update);

            base.PreInitialize();
        }

        protected override void PostInitialize() {
            base.PostInitialize();

            //загрузка настройки отображения (учитывая валюты)
            object showCalcPjmCurrency = App.Settings["Pjm5ShowCalculationProjectCurrency"];
            // A missing setting means amounts are shown in the document currency.
            showCalculationProjectCurrency = (showCalcPjmCurrency != null && (Boolean)showCalcPjmCurrency);

            // Follows the same rule as the view handler: the percent box for view 0, otherwise the
            // amount box of the displayed currency.
            Boolean isDiscountCost = (comboBoxDiscountView.SelectedIndex == 0);
            this.numericDiscountTotalPC.Visible = (!isDiscountCost && showCalculationProjectCurrency);
            this.numericDiscountTotal.Visible = (!isDiscountCost && !showCalculationProjectCurrency);
            this.labelCurDiscountTotal.Visible = !isDiscountCost;
            this.labelPercentDiscount.Visible = isDiscountCost;
            this.numericDiscountPercent.Visible = isDiscountCost;

            SetCurrencyFilter(DataSource["CurrencyCode"]);

            SetCurrencyValue();
            SetControlsVisibility();
            // DiscountTotals runs while isLoaded is still false, so it recomputes the amounts and
            // totals without setting Dirty.
            DiscountTotals();
            // From here on, user changes apply project defaults and mark the document dirty.
            isLoaded = true;
        }

        /// <summary>
        /// Decides the rates-with-VAT flag, shows it in the check box, writes it to the row and
        /// caches it in RatesWithVAT. refresh is true only after a contract change on a loaded
        /// form, and false when SetControlsVisibility calls it.
        /// </summary>
        private void UpdateRatesWithVAT(Boolean refresh) {
            Boolean ratesWithVAT = RatesWithVAT.HasValue && RatesWithVAT.Value;
            // For a calculation without lines, a refresh takes VAT in rates and the VAT rate from
            // the project default, falling back to the document's own flag. Otherwise the first
            // call takes the document's flag, falling back to the project. Later calls keep the
            // cached value.
            if (refresh && DataSource.DataSet.Tables["CalculationLine"].Rows.Count == 0)
            {
                //если расчет еще не заполнен позициями, сбросить ставку с ндс
                //на ставку по умолчанию
                ratesWithVAT = ProjectInfo["RatesWithVAT"] != DBNull.Value ? 
                    (Boolean)ProjectInfo["RatesWithVAT"] : 
                    (Boolean)DataSource["RatesWithVAT"];

                // This is the only path here that writes VATRate, and GetVATRate reads the row's
                // rate before the project's.
                DataSource["VATRate"] = ProjectInfo["VATRate"];
            }
            else if (!RatesWithVAT.HasValue)
            {
                ratesWithVAT = DataSource["RatesWithVAT"] != DBNull.Value ? 
                    (Boolean)DataSource["RatesWithVAT"] : 
                    (Boolean)ProjectInfo["RatesWithVAT"];
            }

            // Only time entries can have rates with VAT; for every other kind the flag is forced
            // to false and written back to the document.
            ratesWithVAT = ratesWithVAT && (Int16)DocumentClass == 
                App.DocumentManager.GetClass("Pjm5.TimeEntry");
            checkRatesWithVAT.Checked = ratesWithVAT;
            DataSource["RatesWithVAT"] = ratesWithVAT;
            RatesWithVAT = ratesWithVAT;
        }

        /// <summary>
        /// Управление доступностью контролов.
        /// </summary>
        private void SetControlsVisibility() {
            // Sets what is enabled and visible for the entry kind, the lines, the project, VAT and
            // the advance, then positions the total rows and refreshes the currency labels.
            // UpdateRatesWithVAT runs inside it, so calling it also writes RatesWithVAT to the
            // row.
            if ((Int16)DocumentClass == App.DocumentManager.GetClass("Pjm5.Expense")) {
                // Only expenses may carry their own currency, and only until the calculation has
                // lines. Other kinds take the contract currency in SetCurrencyValue.
                dropDownCurrency.Enabled = (DataSource.DataSet.Tables["CalculationLine"].Rows.Count == 0);
            } else {
                dropDownCurrency.Enabled = false;
            }

            checkRatesWithVAT.Visible = (Int16)DocumentClass == 
                App.DocumentManager.GetClass("Pjm5.TimeEntry");

            //недоступность контроля "Договор"
            dropContract.ReadOnly = (DataSource.DataSet.Tables["CalculationLine"].Rows.Count > 0);
            // Customer and supplier follow the contract lock, and each button is enabled exactly
            // when its box is editable.
            documentCustomer.ReadOnly = dropContract.ReadOnly;
            documentSupplier.ReadOnly = dropContract.ReadOnly;
            buttonCustomer.Enabled = !documentCustomer.ReadOnly;
            buttonSupplier.Enabled = !documentSupplier.ReadOnly;

            // −1 means neither the row nor the project has a rate. It counts as non-zero below, so
            // the VAT rows stay visible while the label keeps its plain text.
            Decimal vatRate = GetVATRate();

            // The project is loaded here only when ProjectInfo exists. Without it, the VAT rows
            // keep their previous visibility and RatesWithVAT is not updated.
            if (project == null || needProjectRefresh) {
                if (ProjectInfo != null) {
                    project = App.DataManager.ExecuteDataTable("pjm5ProjectGet",
                        new Object[] { (Int32)ProjectInfo["ID"] });
                    needProjectRefresh = false;
                }
            }
            if (project != null) {
                UpdateRatesWithVAT(false);

                // UpdateRatesWithVAT must run first, because it fills RatesWithVAT before its
                // value is read here.
                Boolean calculateVAT = RatesWithVAT.Value || vatRate != 0;

                // With VAT already in the rates, the total-with-VAT row is hidden, since
                // GetTotalsSum leaves that total at 0.
                labelTotalWithVAT.Visible = RatesWithVAT.Value ? false : calculateVAT;
                numericTotalWithVAT.Visible = RatesWithVAT.Value ? false : calculateVAT;
                labelCurTotalWithVAT.Visible = RatesWithVAT.Value ? false : calculateVAT;
                labelVAT.Visible = calculateVAT;
                numericVAT.Visible = calculateVAT;
                labelCurVAT.Visible = calculateVAT;
            }

            // The label is reset on each call so that VAT text from a previous kind does not
            // remain.
            labelVAT.Text = Garrotro.ProjectMate.UI.Properties.Resources.CalculationVAT;
            // Both format arguments are empty strings, so the cost label takes the resource text
            // with blank placeholders.
            labelCost.Text = String.Format(Garrotro.ProjectMate.UI.Properties.Resources.CalculationTotal, "", "");

            // A rate is stored as a fraction, so 0.2 is shown as 20.
            if (checkRatesWithVAT.Checked)
                labelVAT.Text = Garrotro.ProjectMate.UI.Properties.Resources.CalculationVATInc;
            else if (vatRate != -1)
                labelVAT.Text = String.Format(Garrotro.ProjectMate.UI.Properties.Resources.CalculationVATPercent, vatRate * 100);

            // A DBNull or any other non-Boolean AdvanceFlag counts as no advance.
            advanceFlag = (DataSource["AdvanceFlag"] is Boolean) ? (Boolean)DataSource["AdvanceFlag"] : false;
            labelTotalWithAdvance.Visible = advanceFlag;
            numericTotalWithAdvance.Visible = advanceFlag;
            labelCurTotalWithAdvance.Visible = advanceFlag;

            // The entry kind is locked once lines exist or an advance is set.
            comboClass.Enabled = (DataSource.DataSet.Tables["CalculationLine"].Rows.Count == 0) && !advanceFlag;

            // Without a project, the discount type, view and amounts are read-only. A cap or fixed
            // amount also locks the view, which is held at absolute.
            comboBoxDiscountType.ReadOnly = (ProjectInfo == null);
            comboBoxDiscountView.ReadOnly = ((ProjectInfo == null) ||
                comboBoxDiscountType.SelectedIndex == 3 || comboBoxDiscountType.SelectedIndex == 4);
            numericDiscountPercent.ReadOnly = (ProjectInfo == null);
            numericDiscountTotal.ReadOnly = (ProjectInfo == null);
            numericDiscountTotalPC.ReadOnly = (ProjectInfo == null);

            // Passing the flag itself, not null, means the layout does not depend on Visible,
            // which Windows Forms reports as false while a parent is hidden.
            ReorderRows(advanceFlag);
            
            //установка текста в валюте
            SetTotalCurrency();
        }

        /// <summary>
        /// Gets and sets the entry kind as the class ID held by the selected NamedObject. Callers
        /// cast it to Int16 to compare it with DocumentManager class IDs.
        /// </summary>
        public object DocumentClass {
            // When nothing is selected, SelectedItem is null, so reading Value throws
            // NullReferenceException.
            get { return ((NamedObject)this.comboClass.SelectedItem).Value; }
            set {
                // A service-request calculation must still display its kind when the feature is
                // off, so the item is added on demand.
                if ((Int16)value == App.DocumentManager.GetClass("Pjm5.ServiceRequest")) {
                    if (!App.Session.EnabledServiceRequest.Value) {
                        NamedObject item = new NamedObject(App.DocumentManager.GetClass("Pjm5.ServiceRequest"),
                            Properties.Resources.Pjm5ServiceRequest);
                        comboClass.Items.Add(item);
                    }
                }
                this.DataSource["DocumentClass"] = value;
                this.comboClass.SelectedItem = new NamedObject(value, String.Empty);
            }
        }

        /// <summary>
        /// Builds the controls and places each on the grid by row and column key. The order of the
        /// row list sets the indexes that PreInitialize caches. It also attaches the contract, kind
        /// value, date, currency, discount type and discount view handlers, which UnwireEvents does
        /// not remove.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calculation));
            this.comboClass = new ComboBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.calendarStart = new CalendarCombo();
            this.calendarEnd = new CalendarCombo();
            this.label7 = new System.Windows.Forms.Label();
            this.dropDownCurrency = new Garrotro.Adf.UI.DropDownList();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition10 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition9 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition8 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionSeparator = new Garrotro.Adf.UI.RowDefinition();
            this.rowDescription = new Garrotro.Adf.UI.RowDefinition();
            this.rowSeparator = new Garrotro.Adf.UI.RowDefinition();
            this.rowAllCost = new Garrotro.Adf.UI.RowDefinition();
            this.rowAllDiscount = new Garrotro.Adf.UI.RowDefinition();
            this.rowAllTotal = new Garrotro.Adf.UI.RowDefinition();
            this.rowAllTotalWithAdvance = new Garrotro.Adf.UI.RowDefinition();
            this.rowAllVAT = new Garrotro.Adf.UI.RowDefinition();
            this.rowAllTotalWithVAT = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinitionAdd = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition12 = new Garrotro.Adf.UI.RowDefinition();
            this.separator4 = new Garrotro.Adf.UI.Separator();
            this.labelCost = new System.Windows.Forms.Label();
            this.separatorAdvance = new Garrotro.Adf.UI.Separator();
            this.textDescription = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.comboServiceType = new Garrotro.Adf.UI.DropDownList();
            this.label4 = new System.Windows.Forms.Label();
            this.labelDiscount = new System.Windows.Forms.Label();
            this.labelTotalWithAdvance = new System.Windows.Forms.Label();
            this.labelVAT = new System.Windows.Forms.Label();
            this.labelTotalWithVAT = new System.Windows.Forms.Label();
            this.numericCost = new Garrotro.Adf.UI.NumericEditEx();
            this.numericTotal = new Garrotro.Adf.UI.NumericEditEx();
            this.numericTotalWithAdvance = new Garrotro.Adf.UI.NumericEditEx();
            this.numericVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.numericTotalWithVAT = new Garrotro.Adf.UI.NumericEditEx();
            this.labelCurCost = new System.Windows.Forms.Label();
            this.labelCurTotalWithAdvance = new System.Windows.Forms.Label();
            this.labelCurVAT = new System.Windows.Forms.Label();
            this.labelCurTotalWithVAT = new System.Windows.Forms.Label();
            this.labelDiscountType = new System.Windows.Forms.Label();
            this.comboBoxDiscountType = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.numericDiscountPercent = new Garrotro.Adf.UI.NumericEditEx();
            this.numericDiscountTotal = new Garrotro.Adf.UI.NumericEditEx();
            this.labelCurTotal = new System.Windows.Forms.Label();
            this.comboBoxDiscountView = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.checkRatesWithVAT = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.labelTotal = new System.Windows.Forms.Label();
            this.labelCurDiscountTotal = new System.Windows.Forms.Label();
            this.labelPercentDiscount = new System.Windows.Forms.Label();
            this.numericDiscountTotalPC = new Garrotro.Adf.UI.NumericEditEx();
            this.labelDiscountValue = new System.Windows.Forms.Label();
            this.numericDiscountTotalReadOnly = new Garrotro.Adf.UI.NumericEditEx();
            this.labelCurDiscountTotalReadOnly = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCustomer
            // 
            gridLayoutManager1.SetColumnKey(this.buttonCustomer, "columnDefinition5");
            resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
            gridLayoutManager1.SetRowKey(this.buttonCustomer, "rowDefinition1");
            gridLayoutManager1.SetStretch(this.buttonCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonSupplier
            // 
            gridLayoutManager1.SetAlignment(this.buttonSupplier, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.buttonSupplier, "columnDefinition1");
            resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
            gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowDefinition1");
            gridLayoutManager1.SetStretch(this.buttonSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelContract
            // 
            gridLayoutManager1.SetAlignment(this.labelContract, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelContract, "labelContract");
            gridLayoutManager1.SetColumnKey(this.labelContract, "columnDefinition5");
            gridLayoutManager1.SetRowKey(this.labelContract, "rowDefinition2");
            // 
            // dropContract
            // 
            gridLayoutManager1.SetAlignment(this.dropContract, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.dropContract, "columnDefinition6");
            gridLayoutManager1.SetColumnSpan(this.dropContract, 5);
            resources.ApplyResources(this.dropContract, "dropContract");
            gridLayoutManager1.SetRowKey(this.dropContract, "rowDefinition2");
            gridLayoutManager1.SetStretch(this.dropContract, Garrotro.Adf.UI.Stretch.Both);
            this.dropContract.ValueChanged += new System.EventHandler(this.dropContract_ValueChanged);
            // 
            // documentCustomer
            // 
            resources.ApplyResources(this.documentCustomer, "documentCustomer");
            gridLayoutManager1.SetColumnKey(this.documentCustomer, "columnDefinition6");
            gridLayoutManager1.SetColumnSpan(this.documentCustomer, 5);
            gridLayoutManager1.SetRowKey(this.documentCustomer, "rowDefinition1");
            gridLayoutManager1.SetStretch(this.documentCustomer, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // documentSupplier
            // 
            gridLayoutManager1.SetAlignment(this.documentSupplier, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.documentSupplier, "documentSupplier");
            gridLayoutManager1.SetColumnKey(this.documentSupplier, "columnDefinition2");
            gridLayoutManager1.SetColumnSpan(this.documentSupplier, 4);
            this.documentSupplier.MinimumSize = new System.Drawing.Size(234, 21);
            gridLayoutManager1.SetRowKey(this.documentSupplier, "rowDefinition1");
            gridLayoutManager1.SetStretch(this.documentSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // pictureButton2
            // 
            gridLayoutManager1.SetAlignment(this.pictureButton2, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.pictureButton2, "columnDefinition1");
            gridLayoutManager1.SetColumnSpan(this.pictureButton2, 2);
            resources.ApplyResources(this.pictureButton2, "pictureButton2");
            gridLayoutManager1.SetRowKey(this.pictureButton2, "rowDefinitionAdd");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition2");
            // 
            // calendarDate
            // 
            gridLayoutManager1.SetAlignment(this.calendarDate, System.Drawing.ContentAlignment.MiddleRight);
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Silver;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            gridLayoutManager1.SetRowKey(this.calendarDate, "rowDefinition2");
            // 
            // labelNumber
            // 
            gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.labelNumber, "columnDefinition1");
            resources.ApplyResources(this.labelNumber, "labelNumber");
            gridLayoutManager1.SetRowKey(this.labelNumber, "rowDefinition2");
            // 
            // textNumber
            // 
            gridLayoutManager1.SetAlignment(this.textNumber, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.textNumber, "columnDefinition2");
            resources.ApplyResources(this.textNumber, "textNumber");
            gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition2");
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition5");
            gridLayoutManager1.SetRowKey(this.labelName, "rowDefinitionAdd");
            // 
            // textComments
            // 
            gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            gridLayoutManager1.SetColumnSpan(this.textComments, 11);
            resources.ApplyResources(this.textComments, "textComments");
            gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
            gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition10");
            this.textComments.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
            gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
            // 
            // textFileAs
            // 
            gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition6");
            gridLayoutManager1.SetColumnSpan(this.textFileAs, 2);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinitionAdd");
            // 
            // listContacts
            // 
            gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            gridLayoutManager1.SetColumnSpan(this.listContacts, 4);
            resources.ApplyResources(this.listContacts, "listContacts");
            gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition12");
            gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Both);
            // 
            // listCategories
            // 
            gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
            gridLayoutManager1.SetColumnSpan(this.listCategories, 6);
            resources.ApplyResources(this.listCategories, "listCategories");
            gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 4));
            gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition12");
            gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Both);
            // 
            // buttonCategories
            // 
            gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 0, 2, 2));
            gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition12");
            gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Both);
            // 
            // buttonContacts
            // 
            gridLayoutManager1.SetAlignment(this.buttonContacts, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 0, 2, 2));
            gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition12");
            gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Both);
            // 
            // comboClass
            // 
            gridLayoutManager1.SetAlignment(this.comboClass, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.comboClass, "columnDefinition2");
            gridLayoutManager1.SetColumnSpan(this.comboClass, 4);
            this.comboClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboClass.DropDownWidth = 299;
            resources.ApplyResources(this.comboClass, "comboClass");
            this.comboClass.MaxDropDownItems = 20;
            this.comboClass.Name = "comboClass";
            gridLayoutManager1.SetRowKey(this.comboClass, "rowDefinition3");
            this.comboClass.SelectedText = null;
            gridLayoutManager1.SetStretch(this.comboClass, Garrotro.Adf.UI.Stretch.Horizontal);
            this.comboClass.SelectedValueChanged += new System.EventHandler(this.comboClass_SelectedValueChanged);
            // 
            // label1
            // 
            gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label1, "label1");
            gridLayoutManager1.SetColumnKey(this.label1, "columnDefinition1");
            this.label1.Name = "label1";
            gridLayoutManager1.SetRowKey(this.label1, "rowDefinition3");
            // 
            // label2
            // 
            gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label2, "label2");
            gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
            this.label2.Name = "label2";
            gridLayoutManager1.SetRowKey(this.label2, "rowDefinition4");
            // 
            // calendarStart
            // 
            gridLayoutManager1.SetAlignment(this.calendarStart, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.calendarStart, "columnDefinition2");
            gridLayoutManager1.SetColumnSpan(this.calendarStart, 2);
            this.calendarStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.Font")));
            this.calendarStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.HeaderFont")));
            this.calendarStart.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Silver;
            this.calendarStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarStart, "calendarStart");
            this.calendarStart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarStart.Name = "calendarStart";
            this.calendarStart.Nullable = true;
            gridLayoutManager1.SetRowKey(this.calendarStart, "rowDefinition4");
            this.calendarStart.Value = new System.DateTime(2005, 1, 21, 0, 0, 0, 0);
            this.calendarStart.ValueChanged += new System.EventHandler(this.calendarStart_ValueChanged);
            // 
            // calendarEnd
            // 
            gridLayoutManager1.SetColumnSpan(this.calendarEnd, 2);
            this.calendarEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarEnd.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.Font")));
            this.calendarEnd.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.HeaderFont")));
            this.calendarEnd.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Silver;
            this.calendarEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarEnd, "calendarEnd");
            this.calendarEnd.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarEnd.Name = "calendarEnd";
            this.calendarEnd.Nullable = true;
            gridLayoutManager1.SetRowKey(this.calendarEnd, "rowDefinition4");
            this.calendarEnd.Value = new System.DateTime(2005, 1, 21, 0, 0, 0, 0);
            this.calendarEnd.ValueChanged += new System.EventHandler(this.calendarEnd_ValueChanged);
            // 
            // label7
            // 
            gridLayoutManager1.SetAlignment(this.label7, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label7, "label7");
            gridLayoutManager1.SetColumnKey(this.label7, "columnDefinition5");
            this.label7.Name = "label7";
            gridLayoutManager1.SetRowKey(this.label7, "rowDefinition3");
            // 
            // dropDownCurrency
            // 
            gridLayoutManager1.SetAlignment(this.dropDownCurrency, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.dropDownCurrency, "columnDefinition6");
            this.dropDownCurrency.DisplayMember = "Code";
            resources.ApplyResources(this.dropDownCurrency, "dropDownCurrency");
            this.dropDownCurrency.ItemSource = "Currency";
            this.dropDownCurrency.Name = "dropDownCurrency";
            gridLayoutManager1.SetRowKey(this.dropDownCurrency, "rowDefinition3");
            this.dropDownCurrency.SelectedIndex = -1;
            this.dropDownCurrency.ShowOpenButton = false;
            this.dropDownCurrency.Sort = "Code ASC";
            gridLayoutManager1.SetStretch(this.dropDownCurrency, Garrotro.Adf.UI.Stretch.Horizontal);
            this.dropDownCurrency.ValueMember = "Code";
            this.dropDownCurrency.ValueChanged += new System.EventHandler(this.dropDownCurrency_ValueChanged);
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition10,
            this.columnDefinition9,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition11,
            this.columnDefinition7,
            this.columnDefinition8});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinitionSeparator,
            this.rowDescription,
            this.rowSeparator,
            this.rowAllCost,
            this.rowAllDiscount,
            this.rowAllTotal,
            this.rowAllTotalWithAdvance,
            this.rowAllVAT,
            this.rowAllTotalWithVAT,
            this.rowDefinitionAdd,
            this.rowDefinition10,
            this.rowDefinition11,
            this.rowDefinition12});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(108, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition10
            // 
            this.columnDefinition10.Key = "columnDefinition10";
            this.columnDefinition10.Width = new Garrotro.Adf.UI.GridLength(36, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition9
            // 
            this.columnDefinition9.Key = "columnDefinition9";
            this.columnDefinition9.Width = new Garrotro.Adf.UI.GridLength(94, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(108, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition11
            // 
            this.columnDefinition11.Key = "columnDefinition11";
            this.columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(36, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(94, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition8
            // 
            this.columnDefinition8.Key = "columnDefinition8";
            this.columnDefinition8.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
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
            // rowDefinitionSeparator
            // 
            this.rowDefinitionSeparator.Key = "rowDefinitionSeparator";
            // 
            // rowDescription
            // 
            this.rowDescription.Key = "rowDescription";
            // 
            // rowSeparator
            // 
            this.rowSeparator.Key = "rowSeparator";
            // 
            // rowAllCost
            // 
            this.rowAllCost.Key = "rowAllCost";
            // 
            // rowAllDiscount
            // 
            this.rowAllDiscount.Key = "rowAllDiscount";
            // 
            // rowAllTotal
            // 
            this.rowAllTotal.Key = "rowAllTotal";
            // 
            // rowAllTotalWithAdvance
            // 
            this.rowAllTotalWithAdvance.Key = "rowAllTotalWithAdvance";
            // 
            // rowAllVAT
            // 
            this.rowAllVAT.Key = "rowAllVAT";
            // 
            // rowAllTotalWithVAT
            // 
            this.rowAllTotalWithVAT.Key = "rowAllTotalWithVAT";
            // 
            // rowDefinitionAdd
            // 
            this.rowDefinitionAdd.Key = "rowDefinitionAdd";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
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
            // separator4
            // 
            gridLayoutManager1.SetAlignment(this.separator4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separator4, "separator4");
            gridLayoutManager1.SetColumnKey(this.separator4, "columnDefinition5");
            gridLayoutManager1.SetColumnSpan(this.separator4, 6);
            this.separator4.Name = "separator4";
            gridLayoutManager1.SetRowKey(this.separator4, "rowSeparator");
            gridLayoutManager1.SetStretch(this.separator4, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelCost
            // 
            gridLayoutManager1.SetAlignment(this.labelCost, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCost, "labelCost");
            gridLayoutManager1.SetColumnKey(this.labelCost, "columnDefinition5");
            gridLayoutManager1.SetMargin(this.labelCost, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCost.Name = "labelCost";
            gridLayoutManager1.SetRowKey(this.labelCost, "rowAllCost");
            gridLayoutManager1.SetStretch(this.labelCost, Garrotro.Adf.UI.Stretch.Both);
            // 
            // separatorAdvance
            // 
            resources.ApplyResources(this.separatorAdvance, "separatorAdvance");
            gridLayoutManager1.SetColumnKey(this.separatorAdvance, "columnDefinition1");
            gridLayoutManager1.SetColumnSpan(this.separatorAdvance, 11);
            this.separatorAdvance.Name = "separatorAdvance";
            gridLayoutManager1.SetRowKey(this.separatorAdvance, "rowDefinitionSeparator");
            gridLayoutManager1.SetStretch(this.separatorAdvance, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // textDescription
            // 
            this.textDescription.AllowDrop = true;
            gridLayoutManager1.SetColumnKey(this.textDescription, "columnDefinition2");
            gridLayoutManager1.SetColumnSpan(this.textDescription, 10);
            resources.ApplyResources(this.textDescription, "textDescription");
            this.textDescription.MaxLength = 2048;
            this.textDescription.Multiline = true;
            this.textDescription.Name = "textDescription";
            gridLayoutManager1.SetRowKey(this.textDescription, "rowDescription");
            this.textDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            gridLayoutManager1.SetStretch(this.textDescription, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // label3
            // 
            gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label3, "label3");
            gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
            this.label3.Name = "label3";
            // 
            // comboServiceType
            // 
            gridLayoutManager1.SetAlignment(this.comboServiceType, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.comboServiceType, "columnDefinition2");
            gridLayoutManager1.SetColumnSpan(this.comboServiceType, 4);
            this.comboServiceType.DisplayMember = "Name";
            resources.ApplyResources(this.comboServiceType, "comboServiceType");
            this.comboServiceType.ItemSource = "ServiceType";
            this.comboServiceType.Name = "comboServiceType";
            gridLayoutManager1.SetRowKey(this.comboServiceType, "rowDefinition5");
            this.comboServiceType.SelectedIndex = -1;
            this.comboServiceType.ShowOpenButton = false;
            this.comboServiceType.Sort = "Name ASC";
            gridLayoutManager1.SetStretch(this.comboServiceType, Garrotro.Adf.UI.Stretch.Horizontal);
            this.comboServiceType.ValueMember = "ID";
            // 
            // label4
            // 
            gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label4, "label4");
            gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition1");
            this.label4.Name = "label4";
            gridLayoutManager1.SetRowKey(this.label4, "rowDefinition5");
            // 
            // labelDiscount
            // 
            gridLayoutManager1.SetAlignment(this.labelDiscount, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDiscount, "labelDiscount");
            gridLayoutManager1.SetColumnKey(this.labelDiscount, "columnDefinition5");
            gridLayoutManager1.SetMargin(this.labelDiscount, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelDiscount.Name = "labelDiscount";
            gridLayoutManager1.SetRowKey(this.labelDiscount, "rowAllDiscount");
            gridLayoutManager1.SetStretch(this.labelDiscount, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelTotalWithAdvance
            // 
            gridLayoutManager1.SetAlignment(this.labelTotalWithAdvance, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.labelTotalWithAdvance, "columnDefinition5");
            resources.ApplyResources(this.labelTotalWithAdvance, "labelTotalWithAdvance");
            gridLayoutManager1.SetMargin(this.labelTotalWithAdvance, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelTotalWithAdvance.Name = "labelTotalWithAdvance";
            gridLayoutManager1.SetRowKey(this.labelTotalWithAdvance, "rowAllTotalWithAdvance");
            gridLayoutManager1.SetStretch(this.labelTotalWithAdvance, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelVAT
            // 
            gridLayoutManager1.SetAlignment(this.labelVAT, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelVAT, "labelVAT");
            gridLayoutManager1.SetColumnKey(this.labelVAT, "columnDefinition5");
            gridLayoutManager1.SetMargin(this.labelVAT, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelVAT.Name = "labelVAT";
            gridLayoutManager1.SetRowKey(this.labelVAT, "rowAllVAT");
            gridLayoutManager1.SetStretch(this.labelVAT, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelTotalWithVAT
            // 
            gridLayoutManager1.SetAlignment(this.labelTotalWithVAT, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.labelTotalWithVAT, "columnDefinition5");
            resources.ApplyResources(this.labelTotalWithVAT, "labelTotalWithVAT");
            gridLayoutManager1.SetMargin(this.labelTotalWithVAT, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelTotalWithVAT.Name = "labelTotalWithVAT";
            gridLayoutManager1.SetRowKey(this.labelTotalWithVAT, "rowAllTotalWithVAT");
            gridLayoutManager1.SetStretch(this.labelTotalWithVAT, Garrotro.Adf.UI.Stretch.Both);
            // 
            // numericCost
            // 
            gridLayoutManager1.SetAlignment(this.numericCost, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.numericCost, "columnDefinition6");
            this.numericCost.IsNull = false;
            resources.ApplyResources(this.numericCost, "numericCost");
            this.numericCost.Name = "numericCost";
            this.numericCost.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            this.numericCost.ReadOnly = true;
            gridLayoutManager1.SetRowKey(this.numericCost, "rowAllCost");
            gridLayoutManager1.SetStretch(this.numericCost, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // numericTotal
            // 
            gridLayoutManager1.SetAlignment(this.numericTotal, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.numericTotal, "columnDefinition6");
            this.numericTotal.IsNull = false;
            resources.ApplyResources(this.numericTotal, "numericTotal");
            this.numericTotal.Name = "numericTotal";
            this.numericTotal.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            this.numericTotal.ReadOnly = true;
            gridLayoutManager1.SetRowKey(this.numericTotal, "rowAllTotal");
            gridLayoutManager1.SetStretch(this.numericTotal, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // numericTotalWithAdvance
            // 
            gridLayoutManager1.SetAlignment(this.numericTotalWithAdvance, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.numericTotalWithAdvance, "columnDefinition6");
            this.numericTotalWithAdvance.IsNull = false;
            resources.ApplyResources(this.numericTotalWithAdvance, "numericTotalWithAdvance");
            this.numericTotalWithAdvance.Name = "numericTotalWithAdvance";
            this.numericTotalWithAdvance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            this.numericTotalWithAdvance.ReadOnly = true;
            gridLayoutManager1.SetRowKey(this.numericTotalWithAdvance, "rowAllTotalWithAdvance");
            gridLayoutManager1.SetStretch(this.numericTotalWithAdvance, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // numericVAT
            // 
            gridLayoutManager1.SetAlignment(this.numericVAT, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.numericVAT, "columnDefinition6");
            this.numericVAT.IsNull = false;
            resources.ApplyResources(this.numericVAT, "numericVAT");
            this.numericVAT.Name = "numericVAT";
            this.numericVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            this.numericVAT.ReadOnly = true;
            gridLayoutManager1.SetRowKey(this.numericVAT, "rowAllVAT");
            gridLayoutManager1.SetStretch(this.numericVAT, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // numericTotalWithVAT
            // 
            gridLayoutManager1.SetAlignment(this.numericTotalWithVAT, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.numericTotalWithVAT, "columnDefinition6");
            this.numericTotalWithVAT.IsNull = false;
            resources.ApplyResources(this.numericTotalWithVAT, "numericTotalWithVAT");
            this.numericTotalWithVAT.Name = "numericTotalWithVAT";
            this.numericTotalWithVAT.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            this.numericTotalWithVAT.ReadOnly = true;
            gridLayoutManager1.SetRowKey(this.numericTotalWithVAT, "rowAllTotalWithVAT");
            gridLayoutManager1.SetStretch(this.numericTotalWithVAT, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelCurCost
            // 
            gridLayoutManager1.SetAlignment(this.labelCurCost, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurCost, "labelCurCost");
            gridLayoutManager1.SetColumnKey(this.labelCurCost, "columnDefinition11");
            gridLayoutManager1.SetMargin(this.labelCurCost, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCurCost.Name = "labelCurCost";
            gridLayoutManager1.SetRowKey(this.labelCurCost, "rowAllCost");
            gridLayoutManager1.SetStretch(this.labelCurCost, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelCurTotalWithAdvance
            // 
            gridLayoutManager1.SetAlignment(this.labelCurTotalWithAdvance, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurTotalWithAdvance, "labelCurTotalWithAdvance");
            gridLayoutManager1.SetColumnKey(this.labelCurTotalWithAdvance, "columnDefinition11");
            gridLayoutManager1.SetMargin(this.labelCurTotalWithAdvance, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCurTotalWithAdvance.Name = "labelCurTotalWithAdvance";
            gridLayoutManager1.SetRowKey(this.labelCurTotalWithAdvance, "rowAllTotalWithAdvance");
            gridLayoutManager1.SetStretch(this.labelCurTotalWithAdvance, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelCurVAT
            // 
            gridLayoutManager1.SetAlignment(this.labelCurVAT, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurVAT, "labelCurVAT");
            gridLayoutManager1.SetColumnKey(this.labelCurVAT, "columnDefinition11");
            gridLayoutManager1.SetMargin(this.labelCurVAT, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCurVAT.Name = "labelCurVAT";
            gridLayoutManager1.SetRowKey(this.labelCurVAT, "rowAllVAT");
            gridLayoutManager1.SetStretch(this.labelCurVAT, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelCurTotalWithVAT
            // 
            gridLayoutManager1.SetAlignment(this.labelCurTotalWithVAT, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurTotalWithVAT, "labelCurTotalWithVAT");
            gridLayoutManager1.SetColumnKey(this.labelCurTotalWithVAT, "columnDefinition11");
            gridLayoutManager1.SetMargin(this.labelCurTotalWithVAT, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCurTotalWithVAT.Name = "labelCurTotalWithVAT";
            gridLayoutManager1.SetRowKey(this.labelCurTotalWithVAT, "rowAllTotalWithVAT");
            gridLayoutManager1.SetStretch(this.labelCurTotalWithVAT, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelDiscountType
            // 
            gridLayoutManager1.SetAlignment(this.labelDiscountType, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.labelDiscountType, "columnDefinition1");
            resources.ApplyResources(this.labelDiscountType, "labelDiscountType");
            gridLayoutManager1.SetMargin(this.labelDiscountType, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelDiscountType.Name = "labelDiscountType";
            gridLayoutManager1.SetRowKey(this.labelDiscountType, "rowAllCost");
            gridLayoutManager1.SetStretch(this.labelDiscountType, Garrotro.Adf.UI.Stretch.Both);
            // 
            // comboBoxDiscountType
            // 
            this.comboBoxDiscountType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDiscountType.DropDownWidth = 215;
            resources.ApplyResources(this.comboBoxDiscountType, "comboBoxDiscountType");
            this.comboBoxDiscountType.MaxDropDownItems = 20;
            this.comboBoxDiscountType.Name = "comboBoxDiscountType";
            gridLayoutManager1.SetRowKey(this.comboBoxDiscountType, "rowAllCost");
            this.comboBoxDiscountType.SelectedText = null;
            this.comboBoxDiscountType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountType_SelectedIndexChanged);
            // 
            // numericDiscountPercent
            // 
            gridLayoutManager1.SetAlignment(this.numericDiscountPercent, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericDiscountPercent.AllowNegative = false;
            this.numericDiscountPercent.FormatString = "0.##";
            this.numericDiscountPercent.IsNull = false;
            resources.ApplyResources(this.numericDiscountPercent, "numericDiscountPercent");
            this.numericDiscountPercent.Name = "numericDiscountPercent";
            this.numericDiscountPercent.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            gridLayoutManager1.SetRowKey(this.numericDiscountPercent, "rowAllDiscount");
            this.numericDiscountPercent.SimulationPercent = true;
            // 
            // numericDiscountTotal
            // 
            gridLayoutManager1.SetAlignment(this.numericDiscountTotal, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericDiscountTotal.IsNull = false;
            resources.ApplyResources(this.numericDiscountTotal, "numericDiscountTotal");
            this.numericDiscountTotal.Name = "numericDiscountTotal";
            this.numericDiscountTotal.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            gridLayoutManager1.SetRowKey(this.numericDiscountTotal, "rowAllDiscount");
            // 
            // labelCurTotal
            // 
            gridLayoutManager1.SetAlignment(this.labelCurTotal, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurTotal, "labelCurTotal");
            gridLayoutManager1.SetColumnKey(this.labelCurTotal, "columnDefinition11");
            gridLayoutManager1.SetMargin(this.labelCurTotal, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCurTotal.Name = "labelCurTotal";
            gridLayoutManager1.SetRowKey(this.labelCurTotal, "rowAllTotal");
            gridLayoutManager1.SetStretch(this.labelCurTotal, Garrotro.Adf.UI.Stretch.Both);
            // 
            // comboBoxDiscountView
            // 
            gridLayoutManager1.SetColumnKey(this.comboBoxDiscountView, "columnDefinition2");
            this.comboBoxDiscountView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDiscountView.DropDownWidth = 104;
            resources.ApplyResources(this.comboBoxDiscountView, "comboBoxDiscountView");
            this.comboBoxDiscountView.MaxDropDownItems = 20;
            this.comboBoxDiscountView.Name = "comboBoxDiscountView";
            gridLayoutManager1.SetRowKey(this.comboBoxDiscountView, "rowAllDiscount");
            this.comboBoxDiscountView.SelectedText = null;
            gridLayoutManager1.SetStretch(this.comboBoxDiscountView, Garrotro.Adf.UI.Stretch.Both);
            this.comboBoxDiscountView.SelectedIndexChanged += new System.EventHandler(this.comboBoxDiscountView_SelectedIndexChanged);
            // 
            // checkRatesWithVAT
            // 
            gridLayoutManager1.SetAlignment(this.checkRatesWithVAT, System.Drawing.ContentAlignment.MiddleLeft);
            this.checkRatesWithVAT.BackColor = System.Drawing.Color.Transparent;
            gridLayoutManager1.SetColumnKey(this.checkRatesWithVAT, "columnDefinition5");
            gridLayoutManager1.SetColumnSpan(this.checkRatesWithVAT, 2);
            resources.ApplyResources(this.checkRatesWithVAT, "checkRatesWithVAT");
            this.checkRatesWithVAT.Name = "checkRatesWithVAT";
            gridLayoutManager1.SetRowKey(this.checkRatesWithVAT, "rowDefinition4");
            gridLayoutManager1.SetStretch(this.checkRatesWithVAT, Garrotro.Adf.UI.Stretch.Both);
            // 
            // separator1
            // 
            gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.separator1, "separator1");
            gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            gridLayoutManager1.SetColumnSpan(this.separator1, 5);
            this.separator1.Name = "separator1";
            gridLayoutManager1.SetRowKey(this.separator1, "rowSeparator");
            gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelTotal
            // 
            gridLayoutManager1.SetAlignment(this.labelTotal, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.labelTotal, "columnDefinition5");
            resources.ApplyResources(this.labelTotal, "labelTotal");
            gridLayoutManager1.SetMargin(this.labelTotal, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelTotal.Name = "labelTotal";
            gridLayoutManager1.SetRowKey(this.labelTotal, "rowAllTotal");
            gridLayoutManager1.SetStretch(this.labelTotal, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelCurDiscountTotal
            // 
            gridLayoutManager1.SetAlignment(this.labelCurDiscountTotal, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelCurDiscountTotal, "labelCurDiscountTotal");
            gridLayoutManager1.SetMargin(this.labelCurDiscountTotal, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCurDiscountTotal.Name = "labelCurDiscountTotal";
            gridLayoutManager1.SetRowKey(this.labelCurDiscountTotal, "rowAllDiscount");
            // 
            // labelPercentDiscount
            // 
            gridLayoutManager1.SetAlignment(this.labelPercentDiscount, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelPercentDiscount, "labelPercentDiscount");
            gridLayoutManager1.SetMargin(this.labelPercentDiscount, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelPercentDiscount.Name = "labelPercentDiscount";
            gridLayoutManager1.SetRowKey(this.labelPercentDiscount, "rowAllDiscount");
            // 
            // numericDiscountTotalPC
            // 
            gridLayoutManager1.SetAlignment(this.numericDiscountTotalPC, System.Drawing.ContentAlignment.MiddleLeft);
            this.numericDiscountTotalPC.IsNull = false;
            resources.ApplyResources(this.numericDiscountTotalPC, "numericDiscountTotalPC");
            this.numericDiscountTotalPC.Name = "numericDiscountTotalPC";
            this.numericDiscountTotalPC.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            gridLayoutManager1.SetRowKey(this.numericDiscountTotalPC, "rowAllDiscount");
            // 
            // labelDiscountValue
            // 
            gridLayoutManager1.SetAlignment(this.labelDiscountValue, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelDiscountValue, "labelDiscountValue");
            gridLayoutManager1.SetColumnKey(this.labelDiscountValue, "columnDefinition1");
            gridLayoutManager1.SetMargin(this.labelDiscountValue, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelDiscountValue.Name = "labelDiscountValue";
            gridLayoutManager1.SetRowKey(this.labelDiscountValue, "rowAllDiscount");
            gridLayoutManager1.SetStretch(this.labelDiscountValue, Garrotro.Adf.UI.Stretch.Both);
            // 
            // numericDiscountTotalReadOnly
            // 
            gridLayoutManager1.SetAlignment(this.numericDiscountTotalReadOnly, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.numericDiscountTotalReadOnly, "columnDefinition6");
            this.numericDiscountTotalReadOnly.IsNull = false;
            resources.ApplyResources(this.numericDiscountTotalReadOnly, "numericDiscountTotalReadOnly");
            this.numericDiscountTotalReadOnly.Name = "numericDiscountTotalReadOnly";
            this.numericDiscountTotalReadOnly.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            this.numericDiscountTotalReadOnly.ReadOnly = true;
            gridLayoutManager1.SetRowKey(this.numericDiscountTotalReadOnly, "rowAllDiscount");
            gridLayoutManager1.SetStretch(this.numericDiscountTotalReadOnly, Garrotro.Adf.UI.Stretch.Both);
            // 
            // labelCurDiscountTotalReadOnly
            // 
            gridLayoutManager1.SetAlignment(this.labelCurDiscountTotalReadOnly, System.Drawing.ContentAlignment.MiddleLeft);
            gridLayoutManager1.SetColumnKey(this.labelCurDiscountTotalReadOnly, "columnDefinition11");
            resources.ApplyResources(this.labelCurDiscountTotalReadOnly, "labelCurDiscountTotalReadOnly");
            gridLayoutManager1.SetMargin(this.labelCurDiscountTotalReadOnly, new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
            this.labelCurDiscountTotalReadOnly.Name = "labelCurDiscountTotalReadOnly";
            gridLayoutManager1.SetRowKey(this.labelCurDiscountTotalReadOnly, "rowAllDiscount");
            gridLayoutManager1.SetStretch(this.labelCurDiscountTotalReadOnly, Garrotro.Adf.UI.Stretch.Both);
            // 
            // Calculation
            // 
            this.Controls.Add(this.labelCurDiscountTotalReadOnly);
            this.Controls.Add(this.numericDiscountTotalReadOnly);
            this.Controls.Add(this.labelDiscountValue);
            this.Controls.Add(this.numericDiscountTotalPC);
            this.Controls.Add(this.labelCurDiscountTotal);
            this.Controls.Add(this.labelPercentDiscount);
            this.Controls.Add(this.labelTotal);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.checkRatesWithVAT);
            this.Controls.Add(this.comboBoxDiscountView);
            this.Controls.Add(this.labelCurTotal);
            this.Controls.Add(this.numericDiscountTotal);
            this.Controls.Add(this.numericDiscountPercent);
            this.Controls.Add(this.comboBoxDiscountType);
            this.Controls.Add(this.labelDiscountType);
            this.Controls.Add(this.labelCurTotalWithVAT);
            this.Controls.Add(this.labelCurVAT);
            this.Controls.Add(this.labelCurTotalWithAdvance);
            this.Controls.Add(this.labelCurCost);
            this.Controls.Add(this.numericTotalWithVAT);
            this.Controls.Add(this.numericVAT);
            this.Controls.Add(this.numericTotalWithAdvance);
            this.Controls.Add(this.numericTotal);
            this.Controls.Add(this.numericCost);
            this.Controls.Add(this.labelTotalWithVAT);
            this.Controls.Add(this.labelVAT);
            this.Controls.Add(this.labelTotalWithAdvance);
            this.Controls.Add(this.labelDiscount);
            this.Controls.Add(this.labelCost);
            this.Controls.Add(this.separator4);
            this.Controls.Add(this.comboServiceType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textDescription);
            this.Controls.Add(this.separatorAdvance);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.dropDownCurrency);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.calendarStart);
            this.Controls.Add(this.calendarEnd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboClass);
            this.Name = "Calculation";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.comboClass, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.calendarEnd, 0);
            this.Controls.SetChildIndex(this.calendarStart, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.textNumber, 0);
            this.Controls.SetChildIndex(this.buttonCustomer, 0);
            this.Controls.SetChildIndex(this.buttonSupplier, 0);
            this.Controls.SetChildIndex(this.documentCustomer, 0);
            this.Controls.SetChildIndex(this.documentSupplier, 0);
            this.Controls.SetChildIndex(this.dropContract, 0);
            this.Controls.SetChildIndex(this.labelContract, 0);
            this.Controls.SetChildIndex(this.pictureButton2, 0);
            this.Controls.SetChildIndex(this.dropDownCurrency, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.separatorAdvance, 0);
            this.Controls.SetChildIndex(this.textDescription, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.comboServiceType, 0);
            this.Controls.SetChildIndex(this.separator4, 0);
            this.Controls.SetChildIndex(this.labelCost, 0);
            this.Controls.SetChildIndex(this.labelDiscount, 0);
            this.Controls.SetChildIndex(this.labelTotalWithAdvance, 0);
            this.Controls.SetChildIndex(this.labelVAT, 0);
            this.Controls.SetChildIndex(this.labelTotalWithVAT, 0);
            this.Controls.SetChildIndex(this.numericCost, 0);
            this.Controls.SetChildIndex(this.numericTotal, 0);
            this.Controls.SetChildIndex(this.numericTotalWithAdvance, 0);
            this.Controls.SetChildIndex(this.numericVAT, 0);
            this.Controls.SetChildIndex(this.numericTotalWithVAT, 0);
            this.Controls.SetChildIndex(this.labelCurCost, 0);
            this.Controls.SetChildIndex(this.labelCurTotalWithAdvance, 0);
            this.Controls.SetChildIndex(this.labelCurVAT, 0);
            this.Controls.SetChildIndex(this.labelCurTotalWithVAT, 0);
            this.Controls.SetChildIndex(this.labelDiscountType, 0);
            this.Controls.SetChildIndex(this.comboBoxDiscountType, 0);
            this.Controls.SetChildIndex(this.numericDiscountPercent, 0);
            this.Controls.SetChildIndex(this.numericDiscountTotal, 0);
            this.Controls.SetChildIndex(this.labelCurTotal, 0);
            this.Controls.SetChildIndex(this.comboBoxDiscountView, 0);
            this.Controls.SetChildIndex(this.checkRatesWithVAT, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.labelTotal, 0);
            this.Controls.SetChildIndex(this.labelPercentDiscount, 0);
            this.Controls.SetChildIndex(this.labelCurDiscountTotal, 0);
            this.Controls.SetChildIndex(this.numericDiscountTotalPC, 0);
            this.Controls.SetChildIndex(this.labelDiscountValue, 0);
            this.Controls.SetChildIndex(this.numericDiscountTotalReadOnly, 0);
            this.Controls.SetChildIndex(this.labelCurDiscountTotalReadOnly, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorAdvance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Устанавливает значение по умолчанию пользователю
        /// в случае значение равного DBNull.Value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private Decimal IsNull(Object value, Decimal defaultValue) {
            // Both null and DBNull give the default value. Any other value must already be a
            // Decimal.
            if (value == null || value == DBNull.Value) return defaultValue;
            // Any value other than null or DBNull must be a boxed Decimal. An Int32 or a Double
            // here throws InvalidCastException.
            return (Decimal)value;
        }
        #region [++++Валидация+++]
        /// <summary>
        /// Because the exception is thrown before base.OnBeforeValidate, the base checks do not run
        /// while the period is reversed.
        /// </summary>
        protected override void OnBeforeValidate(EventArgs e) {
            // An end before the start is rejected when saving.
            if (calendarStart.Value > calendarEnd.Value)
                throw new Exception(Garrotro.ProjectMate.UI.Properties.Resources.MessageEndTimeHasToBeMoreThanStartTime);

            base.OnBeforeValidate(e);
        }
        #endregion

        /// <summary>
        /// Returns the project's CurrencyCode, or DBNull when no project is attached.
        /// </summary>
        private Object GetContractCurrency() {
            System.Data.DataRow projectRow = ProjectInfo;
            if (projectRow != null)
                return projectRow["CurrencyCode"];

            return DBNull.Value;
        }

        /// <summary>
        /// для всех типов, кроме расходов,
        /// валюта подставляется из контракта
        /// </summary>
        private void SetCurrencyValue() {
            // Index 1 is the expense item added second in RefreshTypeList. It is skipped so that
            // expenses keep their own currency, while every other kind takes the contract
            // currency.
            for (Int32 i = 0; i < comboClass.Items.Count; i++) {
                if (i != 1 && comboClass.Text == ((NamedObject)comboClass.Items[i]).Text) {
                    // When the value actually changes, dropDownCurrency_ValueChanged runs. It
                    // refreshes the labels and, once the form is loaded, clears both amounts and
                    // applies the project defaults again.
                    dropDownCurrency.Value = GetContractCurrency();
                    break;
                }
            }

            //установка текста в валюте
            SetTotalCurrency();
        }

        /// <summary>
        /// All seven currency labels show the same code, so the totals and the discount always read
        /// in one currency.
        /// </summary>
        private void SetTotalCurrency() {
            string curCode = GetCurrency();

            labelCurTotalWithAdvance.Text = curCode;
            labelCurVAT.Text = curCode;
            labelCurTotalWithVAT.Text = curCode;
            labelCurCost.Text = curCode;
            labelCurDiscountTotal.Text = curCode;
            labelCurTotal.Text = curCode;
            labelCurDiscountTotalReadOnly.Text = curCode;
        }

        #region [++++Обработка событий+++]
        /// <summary>
        /// Attached only through WireEvents, so it stays silent while numericDiscount_ValueChanged
        /// recomputes. Visibility comes first because it refreshes RatesWithVAT for the new kind
        /// before the currency is chosen.
        /// </summary>
        private void comboClass_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                SetControlsVisibility();
                SetCurrencyValue();
                // Selection changes made while loading or saving do not mark the document dirty.
                if (isLoaded)
                    Dirty = true;
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void calendarStart_ValueChanged(object sender, EventArgs e) {
            try {
                // The two calendars keep start no later than end. Moving one past the other drags
                // the other along.
                if (calendarStart.Value > calendarEnd.Value) {
                    // Setting the end fires calendarEnd_ValueChanged, which finds the pair equal
                    // and changes nothing, so the two handlers do not loop.
                    calendarEnd.Value = calendarStart.Value;
                }
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void calendarEnd_ValueChanged(object sender, EventArgs e) {
            try {
                if (calendarStart.Value > calendarEnd.Value) {
                    // In the same way, moving the end before the start pulls the start back to it,
                    // and the start handler then finds them equal.
                    calendarStart.Value = calendarEnd.Value;
                }
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void dropContract_ValueChanged(object sender, EventArgs e) {
            try {
                // Raising the flag first makes every project reader below load the project of the
                // newly chosen contract.
                needProjectRefresh = true;
                // Layout is suspended while visibility and currency change. The dates are then set
                // from the newly read project, falling back to the current month.
                this.SuspendLayout();
                // isLoaded is passed as refresh, so the VAT settings reset to project defaults
                // only for a change made after loading.
                UpdateRatesWithVAT(isLoaded);
                GetDiscountDefaultValue();
                SetControlsVisibility();
                SetCurrencyValue();
                this.ResumeLayout(false);
                this.PerformLayout();

                if (!SetCalculationDates()) {
                    // Today minus (Day − 1) days, plus a month, minus a day, is the last day of
                    // the current month. On the 20th of a 30-day month it gives the 30th.
                    calendarEnd.Value = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1).AddDays(-1);
                    // Today minus (Day − 1) days is the first day of the current month.
                    calendarStart.Value = DateTime.Today.AddDays(-(DateTime.Today.Day - 1));
                }
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Attached in InitializeComponent, so it runs even while UnwireEvents is in effect. The
        /// project defaults for the new kind come first, then the period is derived for that kind.
        /// </summary>
        private void comboClass_SelectedValueChanged(object sender, EventArgs e) {
            GetDiscountDefaultValue();

            // The start is first reset to the first day of the current month. SetCalculationDates
            // then replaces it when it can derive dates.
            calendarStart.Value = DateTime.Today.AddDays(-(DateTime.Today.Day - 1));
            if (!SetCalculationDates()) {
                // When no end can be derived, the end falls back to the last day of the current
                // month.
                calendarEnd.Value = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1).AddDays(-1);
            }
        }

        /// <summary>
        /// Row indexes are counted from the positions cached in PreInitialize. Each hidden row
        /// above moves the later rows up by one. Index 0 hides the discount row. Indexes 0, 3 and 4
        /// hide the total row. A hidden advance row moves only the VAT rows. For example, type 0
        /// without an advance moves the VAT row up three places.
        /// </summary>
        private void ReorderRows(Boolean? advanceVisible) {
            // A null argument means the advance row keeps its current visibility.
            advanceVisible = advanceVisible ?? numericTotalWithAdvance.Visible;
            // isPercent is false only for type 0, where the discount row is hidden. isAbsolute is
            // true only for types 1 and 2, where the total row is shown.
            Boolean isPercent = comboBoxDiscountType.SelectedIndex != 0;
            Boolean isAbsolute = comboBoxDiscountType.SelectedIndex != 3 && comboBoxDiscountType.SelectedIndex != 4
                && comboBoxDiscountType.SelectedIndex != 0;
            int totalWithAdvanceRow = TotalWithAdvanceRow;
            int VATRow = this.VATRow;
            int totalWithVATRow = TotalWithVATRow;
            // Type 3 with an advance shown skips this step but takes the next one, so each of the
            // three rows moves up one place from its cached index.
            if (!isPercent) {
                totalWithAdvanceRow--;
                VATRow--;
                totalWithVATRow--;
            }
            if (!isAbsolute) {
                totalWithAdvanceRow--;
                VATRow--;
                totalWithVATRow--;
            }
            // A hidden advance row shifts only the two VAT rows, which sit below it.
            if (!advanceVisible.Value) {
                VATRow--;
                totalWithVATRow--;
            }
            SetRowIndex(labelTotalWithAdvance, totalWithAdvanceRow);
            SetRowIndex(numericTotalWithAdvance, totalWithAdvanceRow);
            SetRowIndex(labelCurTotalWithAdvance, totalWithAdvanceRow);
            SetRowIndex(labelVAT, VATRow);
            SetRowIndex(numericVAT, VATRow);
            SetRowIndex(labelCurVAT, VATRow);
            SetRowIndex(labelTotalWithVAT, totalWithVATRow);
            SetRowIndex(numericTotalWithVAT, totalWithVATRow);
            SetRowIndex(labelCurTotalWithVAT, totalWithVATRow);
        }

        private void SetRowIndex(Control control, int value) {
            // The row is only set when it changes, which avoids needless relayout.
            if (gridLayoutManager1.GetRow(control) != value) {
                gridLayoutManager1.SetRow(control, value);
            }
        }

        /// <summary>
        /// Attached in InitializeComponent, so it also fires while values are loaded. It sets
        /// labels and visibility for the type and reorders the rows. Once the form is loaded, it
        /// resets the amounts and recomputes.
        /// </summary>
        private void comboBoxDiscountType_SelectedIndexChanged(object sender, EventArgs e) {
            this.SuspendLayout();
            if (comboBoxDiscountType.SelectedIndex == 0) {
                // Type 0 leaves labelTotal alone, because the total row is hidden for it below.
                this.labelDiscount.Text = Properties.Resources.CalculationDiscount;
            }

            if (comboBoxDiscountType.SelectedIndex == 1) {
                this.labelTotal.Text = Properties.Resources.CalculationTotalWithDiscount;
                this.labelDiscount.Text = Properties.Resources.CalculationDiscount;
            }

            if (comboBoxDiscountType.SelectedIndex == 2) {
                this.labelTotal.Text = Properties.Resources.CalculationTotalWithMarkUp;
                this.labelDiscount.Text = Properties.Resources.CalculationMarkUp;
            }

            if (comboBoxDiscountType.SelectedIndex == 3) {
                // A cap or a fixed amount is always an absolute amount, so the view is forced to
                // absolute and locked.
                this.comboBoxDiscountView.SelectedIndex = 1;
                this.comboBoxDiscountView.ReadOnly = true;
                // Setting the view above can run comboBoxDiscountView_SelectedIndexChanged. These
                // lines then set the boxes again for a cap.
                this.numericDiscountPercent.Visible = false;
                this.labelCurDiscountTotal.Visible = true;
                this.labelPercentDiscount.Visible = false;
                this.numericDiscountTotal.Visible = !showCalculationProjectCurrency;
                this.numericDiscountTotalPC.Visible = showCalculationProjectCurrency;
                this.labelDiscount.Text = Properties.Resources.CalculationLimt;
            }
            else if (comboBoxDiscountType.SelectedIndex == 4) {
                this.comboBoxDiscountView.SelectedIndex = 1;
                this.comboBoxDiscountView.ReadOnly = true;
                this.numericDiscountPercent.Visible = false;
                this.labelPercentDiscount.Visible = false;
                this.labelCurDiscountTotal.Visible = true;
                this.numericDiscountTotal.Visible = !showCalculationProjectCurrency;
                this.numericDiscountTotalPC.Visible = showCalculationProjectCurrency;
                this.labelDiscount.Text = Properties.Resources.CalculationFix;
            }
            else {
                // For no discount, a discount and a markup, the visible box follows the current
                // view, and the view is editable only when there is a project.
                Boolean state = (comboBoxDiscountView.SelectedIndex == 0);

                this.comboBoxDiscountView.ReadOnly = (ProjectInfo == null);
                this.numericDiscountPercent.Visible = state;
                this.labelPercentDiscount.Visible = state;
                this.labelCurDiscountTotal.Visible = !state;
                this.numericDiscountTotal.Visible = !state && !showCalculationProjectCurrency;
                this.numericDiscountTotalPC.Visible = !state && showCalculationProjectCurrency;
            }

            // With no discount type, the discount inputs are disabled. The total row is shown only
            // for a discount or a markup.
            Boolean vis = (comboBoxDiscountType.SelectedIndex != 0);
            Boolean isAbsolute = comboBoxDiscountType.SelectedIndex != 3 && comboBoxDiscountType.SelectedIndex != 4;
            this.comboBoxDiscountView.Enabled = vis;
            this.numericDiscountPercent.Enabled = vis;
            this.numericDiscountTotal.Enabled = vis;
            this.numericDiscountTotalPC.Enabled = vis;
            this.labelTotal.Visible = vis && isAbsolute;
            this.labelCurTotal.Visible = vis && isAbsolute;
            this.numericTotal.Visible = vis && isAbsolute;
            this.numericDiscountTotalReadOnly.Visible = vis;
            this.labelCurDiscountTotalReadOnly.Visible = vis;
            this.labelDiscount.Visible = vis;

            // Null keeps the advance row as it is, since only the discount and total rows change
            // here.
            ReorderRows(null);
            if (isLoaded) {
                // Switching to a cap or fixed amount prefills it with the current cost in both
                // currencies, so the total starts equal to the cost. Any other type starts from
                // zero.
                if (comboBoxDiscountType.SelectedIndex == 3 || comboBoxDiscountType.SelectedIndex == 4) {
                    // Each box gets the cost in its own currency, so a cap starts equal to the
                    // cost and GetTotal returns the cost.
                    numericDiscountTotalPC.Value = GetCost(true);
                    numericDiscountTotal.Value = GetCost(false);
                }
                else {
                    numericDiscountPercent.Value = 0;
                    numericDiscountTotal.Value = 0;
                    numericDiscountTotalPC.Value = 0;
                }
            }

            if (isLoaded) {
                DiscountTotals();
                Dirty = true;
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Attached in InitializeComponent. View 0 shows the percent box and view 1 the amount box
        /// of the displayed currency. Once the form is loaded, the amounts are recomputed from the
        /// new source and the form is marked dirty.
        /// </summary>
        private void comboBoxDiscountView_SelectedIndexChanged(object sender, EventArgs e) {
            this.SuspendLayout();
            bool state = (comboBoxDiscountView.SelectedIndex == 0);
            this.numericDiscountPercent.Visible = state;
            this.labelPercentDiscount.Visible = state;
            this.labelCurDiscountTotal.Visible = !state;
            this.numericDiscountTotal.Visible = !state && !showCalculationProjectCurrency;
            this.numericDiscountTotalPC.Visible = !state && showCalculationProjectCurrency;

            if (isLoaded) {
                DiscountTotals();
                Dirty = true;
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void numericDiscount_ValueChanged(object sender, EventArgs e) {
            // DiscountTotals writes to the same boxes whose ValueChanged leads here. Detaching the
            // handlers stops that from recursing, and the finally block reattaches them even when
            // the calculation throws.
            UnwireEvents();
            try {
                DiscountTotals();
                // Stores on the row whether the edit was made while the project currency was
                // displayed.
                this.DataSource["EditedInProjectCurrency"] = showCalculationProjectCurrency;
            } catch (Exception ex) {
                if (Common.IsCriticalException(ex)) throw;
                // A cast failure is shown with the ComplexSeparator message, and the original
                // exception is kept as the inner one.
                if (ex is InvalidCastException) {
                    App.ShowError(new Exception(Properties.Resources.ComplexSeparator, ex));
                } else {
                    App.ShowError(ex);
                }
            }
            finally {
                WireEvents();
            }
        }

        private Dictionary<string, Decimal> GetTotalsSum() {
            Dictionary<string, Decimal> sumTotals = new Dictionary<string, Decimal>();

            if (DataSource.State != ActionModes.Insert) {
                // The check box, which UpdateRatesWithVAT keeps in step with the row, decides
                // between the two formulas below.
                Boolean ratesWithVAT = checkRatesWithVAT.Checked;
                Decimal vatRate = GetVATRate();
                // A rate of −1 means neither the document nor the project has one, and it is
                // treated as 0 in the sums.
                vatRate = (vatRate == -1 ? 0 : vatRate);

                // Cost and total come from the displayed currency, so every sum here is in that
                // currency. The advance values are read from the same row columns in either case.
                Decimal cost = GetCost(showCalculationProjectCurrency);
                Decimal total = GetTotal(cost);

                if (ratesWithVAT) {
                    sumTotals.Add("TotalWithAdvance", total + (Decimal)DataSource["AdvanceValue"]);
                    // When rates already include VAT, the VAT is pulled out of the gross amount.
                    // For example, (960 + 240) / 1.2 × 0.2 = 200. No TotalWithVAT is added, so it
                    // falls back to 0 below; its row is hidden in that case.
                    sumTotals.Add("VAT", (total + (Decimal)DataSource["AdvanceValue"]) / (1 + vatRate) * vatRate);
                    sumTotals.Add("Total", total);
                    sumTotals.Add("Cost", cost);
                } else {
                    // The advance that GetCost took off is added back as a net amount before VAT
                    // is applied. For example, 800 + (240 − 40) = 1000, and 1000 × 1.2 = 1200,
                    // which gives a VAT of 200.
                    sumTotals.Add("TotalWithAdvance", total + ((Decimal)DataSource["AdvanceValue"] - (Decimal)DataSource["AdvanceVAT"]));
                    sumTotals.Add("TotalWithVAT", (total + ((Decimal)DataSource["AdvanceValue"] - (Decimal)DataSource["AdvanceVAT"])) * (1 + vatRate));
                    sumTotals.Add("Total", total);
                    // VAT is the difference between the two sums, so at a rate of 0 it is 0 and
                    // TotalWithVAT equals TotalWithAdvance.
                    sumTotals.Add("VAT", sumTotals["TotalWithVAT"] - sumTotals["TotalWithAdvance"]);
                    sumTotals.Add("Cost", cost);
                }
            }
            // Every key is always present, with 0 for anything not computed, so callers can index
            // the result without checks.
            if (!sumTotals.ContainsKey("Cost"))
                sumTotals.Add("Cost", 0);

            if (!sumTotals.ContainsKey("TotalWithAdvance"))
                sumTotals.Add("TotalWithAdvance", 0);

            if (!sumTotals.ContainsKey("VAT"))
                sumTotals.Add("VAT", 0);

            if (!sumTotals.ContainsKey("TotalWithVAT"))
                sumTotals.Add("TotalWithVAT", 0);

            if (!sumTotals.ContainsKey("Total"))
                sumTotals.Add("Total", 0);

            return sumTotals;
        }

        /// <summary>
        /// Prefers the row's rate, then the project's. For example, a DBNull row rate with a
        /// project rate of 0.2 gives 0.2, and no project gives −1.
        /// </summary>
        private decimal GetVATRate()
        {
            if (DataSource["VATRate"] != DBNull.Value)             
                return (decimal)DataSource["VATRate"];            

            if (ProjectInfo != null)
                return (decimal)ProjectInfo["VATRate"];
            return -1;
        }

        /// <summary>
        /// The percent box and both amount boxes are kept consistent here. Whichever one the
        /// discount view makes the source decides the other two.
        /// </summary>
        private void DiscountTotals() {
            if (comboBoxDiscountView.SelectedIndex == 1) { //скидка указана абсолютным значением
                // With an absolute view, the amount in the displayed currency is the source.
                // CalculateDiscountWithTotals turns it into a ratio and writes that ratio into
                // numericDiscountPercent.
                if (showCalculationProjectCurrency) {
                    numericDiscountTotalPC.Value = CalculateDiscountWithTotals(true);
                    // When the document currency equals the project currency, the amount is copied
                    // across. Otherwise the other currency's amount is its own cost times the
                    // ratio just computed. For example, 50 on a cost of 200 gives 0.25, and 0.25
                    // on a cost of 180 gives 45.00.
                    if (ProjectInfo["CurrencyCode"].ToString() == dropDownCurrency.Value.ToString()) {
                        numericDiscountTotal.Value = numericDiscountTotalPC.Value;
                    } else {
                        numericDiscountTotal.Value = MathUtility.Round2(GetCost(!showCalculationProjectCurrency) * (decimal)numericDiscountPercent.Value);
                    }
                }
                else {
                    numericDiscountTotal.Value = CalculateDiscountWithTotals(false);
                    if (ProjectInfo["CurrencyCode"].ToString() == dropDownCurrency.Value.ToString()) {
                        numericDiscountTotalPC.Value = numericDiscountTotal.Value;
                    } else {
                        numericDiscountTotalPC.Value = MathUtility.Round2(GetCost(!showCalculationProjectCurrency) * (decimal)numericDiscountPercent.Value);
                    }
                }
            }
            else { //скидка указана относительным значением
                // A DBNull percent resets all three boxes to 0.
                if (numericDiscountPercent.Value != DBNull.Value) {
                    // A ratio is applied to the cost in each currency and rounded to two places.
                    // For example, 800 × 0.125 = 100.00.
                    numericDiscountPercent.Value = Math.Abs((decimal)numericDiscountPercent.Value);
                    // Each currency uses its own cost. With costs of 800 and 720 and a ratio of
                    // 0.125, the boxes get 100.00 and 90.00.
                    numericDiscountTotalPC.Value = MathUtility.Round2(GetCost(true) * (decimal)numericDiscountPercent.Value);
                    numericDiscountTotal.Value = MathUtility.Round2(GetCost(false) * (decimal)numericDiscountPercent.Value);
                }
                else {
                    numericDiscountPercent.Value = 0;
                    numericDiscountTotalPC.Value = 0;
                    numericDiscountTotal.Value = 0;
                }
            }
            // For a plain discount, an amount above the cost in either currency pins the ratio to
            // 1. GetTotal then yields 0 rather than a negative total.
            if (comboBoxDiscountType.SelectedIndex == 1) { //если скидка
                if ((decimal)numericDiscountTotal.Value > GetCost(false) || (decimal)numericDiscountTotalPC.Value > GetCost(true))
                    numericDiscountPercent.Value = 1;
            }

            // CalculateTotal then refreshes the read-only discount and the totals from the new
            // amounts.
            CalculateTotal();

            if (isLoaded)
                Dirty = true;
        }

        /// <summary>
        /// Turns an absolute amount into a ratio of the cost and writes that ratio into
        /// numericDiscountPercent as a side effect. For example, 50 / 200 = 0.25 and 100 / 300 =
        /// 0.3333 after rounding to four places. A negative amount is made positive. A zero cost
        /// gives a ratio of 0 instead of dividing by zero.
        /// </summary>
        private Object CalculateDiscountWithTotals(Boolean inProjectCurrency) {
            Decimal cost = GetCost(inProjectCurrency);
            // The argument chooses the box, not showCalculationProjectCurrency, though
            // DiscountTotals always passes the displayed currency.
            Object discountTotal = inProjectCurrency ? numericDiscountTotalPC.Value : numericDiscountTotal.Value;

            if (discountTotal != DBNull.Value) {
                // The positive amount is returned, and DiscountTotals writes it back into the
                // source box.
                discountTotal = Math.Abs((decimal)discountTotal);
                if (cost != 0) {
                    numericDiscountPercent.Value = MathUtility.Round4((decimal)discountTotal / cost);                   
                } else {
                    // Zero cost gives a ratio of 0, so the other currency's amount computed from
                    // that ratio is also 0.
                    numericDiscountPercent.Value = 0;
                }
            } else {
                discountTotal = 0;
                numericDiscountPercent.Value = 0;
            }

            return discountTotal;
        }

        private Decimal GetTotal(Decimal cost) {
            // The amount comes from the box of the displayed currency, which matches the cost that
            // GetTotalsSum passes in.
            Decimal discount;
            if (showCalculationProjectCurrency) {
                discount = (Decimal)numericDiscountTotalPC.Value;
            } else {
                discount = (Decimal)numericDiscountTotal.Value;
            }

            // The indexes follow the order of items added to comboBoxDiscountType in
            // RefreshTypeList: 0 none, 1 discount, 2 markup, 3 cap, 4 fixed amount. For a cost of
            // 800: a discount of 100 gives 700, and a discount of 900 gives 0. A markup of 100
            // gives 900. A cap of 500 gives 500, and a cap of 900 gives 800. A fixed amount of 650
            // gives 650 whatever the cost.
            switch (comboBoxDiscountType.SelectedIndex) {
                case 0:
                    return cost;
                case 1:
                    if (cost > discount) {
                        return cost - discount;
                    } else {
                        return 0;
                    }
                case 2:
                    // A markup has no upper limit and is added to the cost as entered.
                    return cost + discount;
                case 3:
                    if (cost > discount) {
                        return discount;
                    } else {
                        return cost;
                    }
                case 4:
                    return discount;
                // Any other index, including −1 when nothing is selected, leaves the cost
                // unchanged.
                default:
                    return cost;
            }
        }

        private Decimal GetCost(Boolean inProjectCurrency) {
            // A calculation still being inserted has no totals to read, so its cost is 0 and every
            // amount derived from it is 0.
            if (DataSource.State != ActionModes.Insert)
            {
                // The check box, not the row, selects the formula. An expense calculation
                // therefore always uses the net formula, because the box is forced off for every
                // kind except time entries.
                Boolean ratesWithVAT = checkRatesWithVAT.Checked;
                String totalWithVAT = "TotalWithVATWithoutDiscount";
                String totalWithoutVAT = "TotalWithoutDiscount";
                Int32 ratesWithVATIndex = ratesWithVAT ? 1 : 0;
                if (inProjectCurrency) {
                    totalWithVAT = totalWithVAT + "PC";
                    totalWithoutVAT = totalWithoutVAT + "PC";
                }
                // Exactly one of the two terms counts, because the index is 0 or 1. Without VAT in
                // the rates, the cost is the net total minus the net advance. For example, 1000 −
                // (240 − 40) = 800. With VAT in the rates, the cost is the gross total minus the
                // gross advance, so 1200 − 240 = 960. The PC suffix reads the same totals in
                // project currency.
                return ((Decimal)DataSource[totalWithoutVAT] - ((Decimal)DataSource["AdvanceValue"] - (Decimal)DataSource["AdvanceVAT"])) * (1 - ratesWithVATIndex)
                        + ((Decimal)DataSource[totalWithVAT] - (Decimal)DataSource["AdvanceValue"]) * ratesWithVATIndex;
            }
            return 0;
        }

        /// <summary>
        /// Attached in InitializeComponent, so it also runs when SetCurrencyValue assigns the
        /// contract currency. The labels are refreshed first and the defaults are applied last,
        /// which GetDiscountDefaultValue does only once the form is loaded.
        /// </summary>
        private void dropDownCurrency_ValueChanged(object sender, EventArgs e) {
            SetTotalCurrency();
            if (isLoaded) {
                // Absolute amounts belong to the old currency, so they are cleared once the form
                // is loaded.
                numericDiscountTotal.Value = 0;
                numericDiscountTotalPC.Value = 0;
            }
            GetDiscountDefaultValue();
        }

        /// <summary>
        /// Relies on the dictionary already existing, which holds only after
        /// GetDiscountDefaultValue has built it on a loaded form.
        /// </summary>
        private void SetDiscountDefaultValues() {
            // Only the defaults for the current entry kind are applied. The dictionary holds all
            // four kinds.
            if (discountDefaultValues.Count > 0) {
                // The type and view are set before the amounts, because the discount type handler
                // resets the amount boxes once the form is loaded. Writing the amounts last keeps
                // the stored defaults.
                if ((Int16)DocumentClass == App.DocumentManager.GetClass("Pjm5.TimeEntry")) {
                    // The stored type is applied only if it is within the items present. The
                    // stored view maps true to absolute (1) and false to percent (0).
                    if (comboBoxDiscountType.Items.Count > (int)discountDefaultValues["DiscountTypeByTime"])
                        comboBoxDiscountType.SelectedIndex = (int)discountDefaultValues["DiscountTypeByTime"];
                    if (comboBoxDiscountView.Items.Count > 0) {
                        comboBoxDiscountView.SelectedIndex = (bool)discountDefaultValues["DiscountViewByTime"] ? 1 : 0;
                    }
                    // For time entries, the same stored amount fills both the project-currency box
                    // and the document-currency box.
                    numericDiscountTotalPC.Value = discountDefaultValues["DiscountByTime"];
                    numericDiscountPercent.Value = discountDefaultValues["DiscountPercentByTime"];
                    numericDiscountTotal.Value = discountDefaultValues["DiscountByTime"];
                }
                if ((Int16)DocumentClass == App.DocumentManager.GetClass("Pjm5.Expense")) {
                    if (comboBoxDiscountType.Items.Count > (int)discountDefaultValues["DiscountTypeByExpense"])
                        comboBoxDiscountType.SelectedIndex = (int)discountDefaultValues["DiscountTypeByExpense"];
                    if (comboBoxDiscountView.Items.Count > 0) {
                        comboBoxDiscountView.SelectedIndex = (bool)discountDefaultValues["DiscountViewByExpense"] ? 1 : 0;
                    }
                    numericDiscountTotalPC.Value = discountDefaultValues["DiscountByExpense"];
                    numericDiscountPercent.Value = discountDefaultValues["DiscountPercentByExpense"];
                    // The project-currency default is copied to the document-currency amount only
                    // when both currencies match; otherwise that amount starts at 0.
                    if (ProjectInfo["CurrencyCode"].ToString() == dropDownCurrency.Value.ToString()) {
                        numericDiscountTotal.Value = discountDefaultValues["DiscountByExpense"];
                    } else {
                        numericDiscountTotal.Value = 0;
                    }
                }
                if ((Int16)DocumentClass == App.DocumentManager.GetClass("Pjm5.PhoneCall")) {
                    if (comboBoxDiscountType.Items.Count > (int)discountDefaultValues["DiscountTypeByPhone"])
                        comboBoxDiscountType.SelectedIndex = (int)discountDefaultValues["DiscountTypeByPhone"];
                    if (comboBoxDiscountView.Items.Count > 0) {
                        comboBoxDiscountView.SelectedIndex = (bool)discountDefaultValues["DiscountViewByPhone"] ? 1 : 0;
                    }
                    numericDiscountTotalPC.Value = discountDefaultValues["DiscountByPhone"];
                    numericDiscountPercent.Value = discountDefaultValues["DiscountPercentByPhone"];
                    // Phone calls and service requests also copy one stored amount into both
                    // currency boxes.
                    numericDiscountTotal.Value = discountDefaultValues["DiscountByPhone"];
                }
                if ((Int16)DocumentClass == App.DocumentManager.GetClass("Pjm5.ServiceRequest")) {
                    if (comboBoxDiscountType.Items.Count > (int)discountDefaultValues["DiscountTypeByServiceRequest"])
                        comboBoxDiscountType.SelectedIndex = (int)discountDefaultValues["DiscountTypeByServiceRequest"];
                    if (comboBoxDiscountView.Items.Count > 0) {
                        comboBoxDiscountView.SelectedIndex = (bool)discountDefaultValues["DiscountViewByServiceRequest"] ? 1 : 0;
                    }
                    numericDiscountTotalPC.Value = discountDefaultValues["DiscountByServiceRequest"];
                    numericDiscountPercent.Value = discountDefaultValues["DiscountPercentByServiceRequest"];
                    numericDiscountTotal.Value = discountDefaultValues["DiscountByServiceRequest"];
                }
            }
        }

        /// <summary>
        /// Runs before a calculation becomes approved and decides whether the billable mark is
        /// cleared on its time entries or expenses. Other entry kinds never take part, so for them
        /// no record list is passed on and approval goes ahead. The returned ProcessData carries
        /// three values that PostTransitionToApproved reads by position: whether there is a record
        /// list, the XML of that list or null, and the entry kind. Keep both methods in step if
        /// that layout changes.
        /// </summary>
        public static Garrotro.Adf.CommandBars.ProcessData PreTransitionToApproved(int id) {
            var calculation = App.DocumentManager.Documents["Pjm5.Calculation"].GetByID(id);
            var documentClass = (Int16)calculation["DocumentClass"];
            Int16 timeClass = App.DocumentManager.GetClass("Pjm5.TimeEntry");
            Int16 expenseClass = App.DocumentManager.GetClass("Pjm5.Expense");
            // Only time entries and expenses take part. For any other kind, data stays null and
            // result stays true.
            var areBillableFlagRequierd = (documentClass == timeClass || documentClass == expenseClass);
            DataSet data = null;
            Boolean result = true;
            if (areBillableFlagRequierd) { 
                // The first table returned lists the entries whose mark may be cleared. No table
                // or no rows means no prompt and no change.
                data = App.DataManager.ExecuteDataSet("pjm7GetDocumentsForChangeBillableFlagOnCalculationApprove", id);
                var haveDocumentsForBillableFlagChange = (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0);
                if (haveDocumentsForBillableFlagChange) {
                    // The "remember my choice" setting is stored per calculation, keyed by its
                    // Guid, so one calculation's answer does not silence the prompt for another.
                    var settingsName = calculation.Guid.ToString() + "RemoveBillableFlagShowOptionalMessage";
                    // A stored value is cast to Boolean below.
                    object dontAsk = App.Settings[settingsName];
                    MessageBoxParameters mParams = new MessageBoxParameters();
                    mParams.Caption = Properties.Resources.DocumentApprove;
                    mParams.Icon = MessageBoxIcon.Asterisk;
                    // Case 0 shows an informational Yes/No prompt. Answering No cancels the
                    // approval. Case 1 approves without touching the billable mark. Case 2 asks
                    // Yes/No/Cancel: No approves but keeps the mark, and Cancel stops the
                    // approval.
                    switch (BillableFlagAction) {
                        case 0:
                            // A missing setting or a stored true shows the prompt. After Yes, the
                            // setting is stored as the negation of the option box, so ticking
                            // "remember" stores false and the prompt is skipped on later approvals
                            // of this calculation.
                            if (dontAsk == null || (bool)dontAsk) {
                                mParams.Text = Properties.Resources.CalculationRemoveBillableFlagOnApproveInfo;
                                mParams.OptionText = Properties.Resources.RememberMyChoice;
                                mParams.Checked = false;
                                mParams.Buttons = MessageBoxButtons.YesNo;
                                mParams.DefaultButton = MessageBoxDefaultButton.Button1;
                                var answer = App.ShowMessage(mParams);
                                switch (answer) {
                                    case DialogResult.Yes:
                                        App.Settings[settingsName] = !mParams.Checked;
                                        break;
                                    case DialogResult.No:
                                        data = null;
                                        result = false;
                                        break;
                                }
                            }
                            break;
                        case 1:
                            data = null;
                            break;
                        case 2:
                            {
                                mParams.Text = Properties.Resources.CalculationRemoveBillableFlagOnApproveQuestion;
                                // This question does not check the remembered choice, so it
                                // appears on every approval that has entries to change.
                                mParams.Buttons = MessageBoxButtons.YesNoCancel;
                                mParams.DefaultButton = MessageBoxDefaultButton.Button2;
                                var answer = App.ShowMessage(mParams);
                                switch (answer) {
                                    case DialogResult.Yes:
                                        break;
                                    case DialogResult.No:
                                        data = null;
                                        break;
                                    case DialogResult.Cancel:
                                        data = null;
                                        result = false;
                                        break;
                                }
                            }
                            break;
                    }
                    if (data != null) {
                        // Both the data set and its first table are renamed, so the XML built
                        // below has its root and its row elements both named Records.
                        data.DataSetName = "Records";
                        data.Tables[0].TableName = "Records";
                    }
                }
                else
                    data = null;
            }
            // data is null on every path that leaves the entries alone, so data != null becomes
            // the flag that PostTransitionToApproved reads, and the XML is built only when there
            // is data.
            return new ProcessData(result, new object[] { (data != null), (data != null ? data.GetXml() : null), documentClass });
        }

        /// <summary>
        /// Reads the session parameter with 1 as the fallback. A stored value must be an Int32 for
        /// the cast to succeed.
        /// </summary>
        private static Int32 BillableFlagAction {
            get {
                // When the session parameter is not set, the default is 1, so the billable mark is
                // left untouched.
                object value = App.Session.GetParameterValue("Pjm7", "CalculationApproveBillableFlagBehaviour", 1);
                return (Int32)value;
            }
        }

        /// <summary>
        /// Unpacks the three values by position from the ProcessData built in
        /// PreTransitionToApproved. When there is a record list, it updates the billable mark on
        /// those entries with one stored procedure call.
        /// </summary>
        public static Garrotro.Adf.CommandBars.ProcessData PostTransitionToApproved(int id, Garrotro.Adf.CommandBars.ProcessData preTransitionResult) {
            object[] preTransitionData = (object[])preTransitionResult.Data; 
            var haveXml = (bool)preTransitionData[0];
            string xml = (string)preTransitionData[1];
            Int16 documentClass = (Int16)preTransitionData[2];
            // Nothing is updated unless the pre-transition step produced a record list. The
            // billable mark is always set to false here.
            if (haveXml && xml != null) {
                using (var command = App.DataManager.GetCommand("pjm7DocumentChangeBillableFlagOnCalculationApprove")) {
                    command.Parameters["@DocumentClass"].Value = documentClass;
                    // @RecordIDs takes the Records XML produced in the pre-transition step, and
                    // @DocumentClass tells the procedure which kind of entry those IDs belong to.
                    command.Parameters["@RecordIDs"].Value = xml;
                    command.Parameters["@BillableFlagNewValue"].Value = false;
                    // A new connection is opened for this one command and closed in finally. A
                    // failure is shown to the user and not rethrown.
                    using (var conn = App.Session.CreateConnection()) {
                        conn.Open();
                        try {
                            command.Connection = conn;
                            command.ExecuteNonQuery();
                        } catch (Exception ex) {
                            App.ShowError(ex);
                        }
                        finally {
                            conn.Close();                            
                        }
                    }
                }
            }            
            // Success is reported whether the update ran, failed or was skipped.
            return new ProcessData(true);
        }

    }
}
