/*
 * Shows and edits the lines of a calculation document in a grid that sits inside a parent frame,
 * whose DataItem holds the calculation header. When the grid is parented it reads State and
 * DocumentClass from that item, and these two values decide captions, which cells and menu items
 * are editable, which stored command adds lines and which layout file is used. Menu clicks,
 * commands, double-clicks, keystrokes and cell edits lead to methods that run named database
 * commands (add lines, update one line, delete one line), each on its own new connection. After
 * these commands the code refreshes the frame and regroups the rows by project. Spell checking
 * packs every description into one marked-up string and parses the checked text back by line ID.
 * Grid layout is kept in a per-user, per-culture XML file rather than in the stream the framework
 * passes in.
 */
namespace Garrotro.ProjectMate.UI
{
    using Garrotro.Adf;
    using Garrotro.Adf.CommandBars;
    using Garrotro.Adf.Data;
    using Garrotro.Adf.UI;
    using Garrotro.Adf.UI.Layout;
    using Garrotro.ProjectMate.UI.Properties;
    using Garrotro.ProjectMate.UI.Word;
    using Janus.Data;
    using Janus.Windows.GridEX;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Grid for calculation lines. It depends on base.ParentFrame and its DataItem for nearly every
    /// action, so most members assume the control is already parented.
    /// </summary>
    public class CalculationGridLines : Garrotro.Adf.UI.Grid
    {
        /// <summary>
        /// Set to the cell of the current row that is entering edit mode, and cleared whenever the
        /// selection changes.
        /// </summary>
        private GridEXCell currCellSelected;
        private IContainer components;
        /// <summary>
        /// Holds the value that MenuItems.Add returned for the field chooser item. OnUpdateUI uses
        /// it to keep that item's check mark in step with FieldChooserVisible.
        /// </summary>
        private int menuItemFieldChooserId;
        /// <summary>
        /// Document class of the lines this calculation holds, read in OnParentChanged, or -1 until
        /// then. It is compared with DocumentManager.GetClass results to choose captions, commands
        /// and layout names.
        /// </summary>
        private short documentClass = -1;
        /// <summary>
        /// Calculation state read in OnParentChanged, or -1 until then. Value 1 turns on editing,
        /// and value 0 allows only appending lines (see OnUpdateUI).
        /// </summary>
        private int state = -1;

        public CalculationGridLines()
        {
            // Designer setup comes first, so the group row styles exist before the handlers are
            // attached.
            this.InitializeComponent();
            this.EditingCell += new EditingCellEventHandler(this.CalculationGridLines_EditingCell);
            this.SelectionChanged += new EventHandler(this.CalculationGridLines_SelectionChanged);
        }

        /// <summary>
        /// Lets the user pick source records and adds them as lines. On OK with at least one pick,
        /// it sends the new lines to the server through UpdateLines and only then copies them into
        /// the frame's live CalculationLine table. It returns true whenever the dialog ended with
        /// OK and something was picked, whatever UpdateLines returned, and false otherwise.
        /// </summary>
        private bool AppendGridRows()
        {
            // The second constructor argument is true only for service request calculations.
            using (CalculationSelectorDialog dialog = new CalculationSelectorDialog(false, this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.ServiceRequest")))
            {
                dialog.ParentDocumentClass = base.ParentFrame.DataItem["Class"];
                // The int cast would throw on DBNull, so the customer is set only when one is
                // present.
                if (base.ParentFrame.DataItem["CustomerCompanyID"] != DBNull.Value)
                {
                    dialog.CustomerCompanyID = (int)base.ParentFrame.DataItem["CustomerCompanyID"];
                }
                dialog.ProjectID = base.ParentFrame.DataItem["ProjectID"];
                dialog.DocumentID = base.ParentFrame.DataItem["ID"];
                dialog.VATRate = (decimal?)base.ParentFrame.DataItem["VATRate"];
                // If the class matches none of these four, DocumentClass is left unset on the
                // dialog.
                if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry"))
                {
                    dialog.DocumentClass = new NamedObject(this.documentClass, Resources.Pjm5TimeEntry);
                }
                else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.Expense"))
                {
                    dialog.DocumentClass = new NamedObject(this.documentClass, Resources.Pjm5Expense);
                }
                else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.PhoneCall"))
                {
                    dialog.DocumentClass = new NamedObject(this.documentClass, Resources.Pjm5PhoneCall);
                }
                else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
                {
                    dialog.DocumentClass = new NamedObject(this.documentClass, Resources.Pjm5ServiceRequest);
                }
                // These casts need the header fields to hold values. A DBNull in any of them
                // throws InvalidCastException before the dialog opens.
                dialog.PeriodStart = (DateTime)base.ParentFrame.DataItem["PeriodStart"];
                dialog.PeriodEnd = (DateTime)base.ParentFrame.DataItem["PeriodEnd"];
                dialog.CurrencyCode = base.ParentFrame.DataItem["CurrencyCode"];
                dialog.ProjectCurrencyCode = (string)base.ParentFrame.DataItem["ProjectCurrencyCode"];
                dialog.ProjectApplyVAT = (bool)base.ParentFrame.DataItem["ProjectApplyVAT"];
                dialog.ProjectRatesWithVAT = (bool)base.ParentFrame.DataItem["ProjectRatesWithVAT"];
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The copy keeps the Calculation table, which UpdateLines reads for
                    // @CalculationID. Its CalculationLine table is cleared so that it holds only
                    // the new lines.
                    DataSet dataCopy = base.ParentFrame.DataItem.DataSet.Copy();
                    DataTable newLines = dataCopy.Tables["CalculationLine"];
                    newLines.Clear();
                    DataTable lines = base.ParentFrame.DataItem.DataSet.Tables["CalculationLine"];
                    if (dialog.Selected.Count > 0)
                    {
                        foreach (DataRowView selected in dialog.Selected)
                        {
                            // The values are given by position, so their order must match the
                            // column order of CalculationLine. The first column is left DBNull.
                            newLines.Rows.Add(new object[] { DBNull.Value, selected["State"], selected["Class"], selected["ID"], selected["Date"], selected["EmployeeID"], selected["Employee"], selected["Description"], selected["Amount"], selected["Price"], selected["PriceWithVAT"], selected["Sum"], selected["VATIsIncluded"], selected["VAT"], selected["SumWithoutVAT"], selected["SumWithVAT"], selected["ProjectCode"] });
                        }
                        // The live table is changed only after the server accepted the lines, so a
                        // failed add leaves the grid showing only what was already stored.
                        if (this.UpdateLines(dataCopy, dialog.GetStateUseVariousCurrency()))
                        {
                            foreach (DataRowView selected in dialog.Selected)
                            {
                                lines.Rows.Add(new object[] { DBNull.Value, selected["State"], selected["Class"], selected["ID"], selected["Date"], selected["EmployeeID"], selected["Employee"], selected["Description"], selected["Amount"], selected["Price"], selected["PriceWithVAT"], selected["Sum"], selected["VATIsIncluded"], selected["VAT"], selected["SumWithoutVAT"], selected["SumWithVAT"], selected["ProjectCode"] });
                            }
                            this.AutoGroupByProjects();
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Groups the grid by ProjectNumber when the lines come from more than one project, and
        /// removes that grouping when they do not. Example: rows with projects A, A and B give 2
        /// distinct numbers, so the group is added if missing. A single row with an existing group
        /// gives 1 distinct number, so the group is removed. An empty table with no group is left
        /// as it is.
        /// </summary>
        private void AutoGroupByProjects()
        {
            DataTable dataTable = base.ParentFrame.DataItem.DataSet.Tables["CalculationLine"];
            string columnCaption = "ProjectNumber";
            bool spansProjects = false;
            // This is a deferred LINQ query, so it is evaluated again at each Count and First call
            // against the current Groups collection.
            var projectGroups = from g in this.RootTable.Groups.Cast<GridEXGroup>()
                             where g.Column.DataMember == columnCaption
                             select g;
            int groupCount = projectGroups.Count<GridEXGroup>();
            // With at most one row and no existing group there is nothing to add or remove.
            if ((dataTable.Rows.Count > 1) || (groupCount > 0))
            {
                var projectNumbers = (from row in dataTable.Rows.Cast<DataRow>()
                                   select row[columnCaption]).Distinct();
                if (projectNumbers.Count<object>() > 1)
                {
                    spansProjects = true;
                    if (groupCount == 0)
                    {
                        this.RootTable.Groups.Add(this.RootTable.Columns[columnCaption]);
                    }
                }
            }
            if (!spansProjects && (groupCount > 0))
            {
                // Removes only the first matching group, found by its data member name.
                int groupIndex = this.RootTable.Groups.IndexOf(projectGroups.First<GridEXGroup>().Column.DataMember);
                this.RootTable.Groups.RemoveAt(groupIndex);
            }
        }

        /// <summary>
        /// Remembers which cell of the current row is being edited.
        /// </summary>
        private void CalculationGridLines_EditingCell(object sender, EditingCellEventArgs e)
        {
            GridEXColumn column = e.Column;
            GridEXRow row = base.GetRow();
            this.currCellSelected = row.Cells[column];
        }

        private void CalculationGridLines_SelectionChanged(object sender, EventArgs e)
        {
            this.currCellSelected = null;
        }

        /// <summary>
        /// Asks for confirmation according to the billable-flag setting, then deletes the line on
        /// the server. If that succeeds, it also removes the line from the grid and from the
        /// frame's CalculationLine table. It returns true only when the server delete and the local
        /// removal both succeed.
        /// </summary>
        private bool DeleteLine(GridEXRow row)
        {
            short timeEntryClass = Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry");
            short expenseClass = Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.Expense");
            // Only time entries and expenses follow the configured billable-flag behaviour. Every
            // other class is forced below to 1, a plain confirmation that keeps the flag.
            bool isTimeEntryOrExpense = (this.documentClass == timeEntryClass) || (this.documentClass == expenseClass);
            bool shouldDelete = false;
            bool removeBillableFlag = false;
            MessageBoxParameters parameters = new MessageBoxParameters();
            parameters.Caption = Resources.EditDocument;
            parameters.Icon = MessageBoxIcon.Asterisk;
            // The opt-out is stored per presentation GUID. A missing setting counts as true, so
            // the prompt is shown until the user opts out.
            string settingName = base.ParentFrame.ActivePresentation.Guid.ToString() + "DeleteRowShowOptionalMessage";
            object showMessageSetting = Garrotro.Adf.App.Settings[settingName];
            bool askConfirmation = (showMessageSetting == null) || ((bool)showMessageSetting);
            int billableFlagAction = this.BillableFlagAction;
            if (!isTimeEntryOrExpense)
            {
                billableFlagAction = 1;
            }
            // 0 asks Yes/No and removes the billable flag, and 1 asks and keeps it. 2 always asks
            // Yes/No/Cancel with no opt-out, and Yes removes the flag. Any other value leaves
            // shouldDelete false, so nothing is deleted.
            switch (billableFlagAction)
            {
                case 0:
                    if (askConfirmation)
                    {
                        parameters.Text = Resources.CalculationConfirmLineDeleteFlagRemoved;
                        parameters.Buttons = MessageBoxButtons.YesNo;
                        parameters.DefaultButton = MessageBoxDefaultButton.Button1;
                        parameters.OptionText = Resources.AlwaysDeleteWithoutConfirmation;
                        parameters.Checked = false;
                        DialogResult result = Garrotro.Adf.App.ShowMessage(parameters);
                        if (result == DialogResult.Yes)
                        {
                            // Stores the negation of the check box: ticking always-delete writes
                            // false, so later deletions in cases 0 and 1 skip the prompt.
                            // Answering No stores nothing.
                            Garrotro.Adf.App.Settings[settingName] = !parameters.Checked;
                            shouldDelete = true;
                        }
                        else
                        {
                            shouldDelete = false;
                        }
                    }
                    else
                    {
                        shouldDelete = true;
                    }
                    removeBillableFlag = true;
                    break;

                case 1:
                    if (askConfirmation)
                    {
                        parameters.Text = Resources.CalculationConfirmLineDelete;
                        parameters.Buttons = MessageBoxButtons.YesNo;
                        parameters.DefaultButton = MessageBoxDefaultButton.Button1;
                        parameters.OptionText = Resources.AlwaysDeleteWithoutConfirmation;
                        parameters.Checked = false;
                        DialogResult result2 = Garrotro.Adf.App.ShowMessage(parameters);
                        if (result2 == DialogResult.Yes)
                        {
                            // Same opt-out handling as case 0, but this path sends false for
                            // @RemoveBillableFlag.
                            Garrotro.Adf.App.Settings[settingName] = !parameters.Checked;
                            shouldDelete = true;
                        }
                        else
                        {
                            shouldDelete = false;
                        }
                    }
                    else
                    {
                        shouldDelete = true;
                    }
                    removeBillableFlag = false;
                    break;

                case 2:
                    // This case ignores the stored opt-out and shows no option box, so it always
                    // prompts.
                    parameters.Text = Resources.CalculationConfirmLineDeleteFlagUser;
                    parameters.Buttons = MessageBoxButtons.YesNoCancel;
                    parameters.DefaultButton = MessageBoxDefaultButton.Button2;
                    switch (Garrotro.Adf.App.ShowMessage(parameters))
                    {
                        case DialogResult.Yes:
                            removeBillableFlag = true;
                            shouldDelete = true;
                            break;

                        case DialogResult.No:
                            removeBillableFlag = false;
                            shouldDelete = true;
                            break;

                        case DialogResult.Cancel:
                            shouldDelete = false;
                            break;
                    }
                    break;
            }
            if (shouldDelete)
            {
                AdfCommand command;
                using (command = Garrotro.Adf.App.DataManager.GetCommand("pjm5CalculationDeleteLine"))
                {
                    // The server command is keyed by the line's ID. The local row is then matched
                    // by DocumentClass and DocumentID.
                    command.Parameters["@ID"].Value = ((DataRowView)row.DataRow)["ID"];
                    command.Parameters["@RemoveBillableFlag"].Value = removeBillableFlag;
                    using (AdfConnection connection = Garrotro.Adf.App.Session.CreateConnection())
                    {
                        connection.Open();
                        try
                        {
                            command.Connection = connection;
                            command.ExecuteNonQuery();
                            // Both keys are read before Delete, because once the row is deleted
                            // its current values may no longer be readable.
                            object[] keyValues = new object[] { ((DataRowView)row.DataRow)["DocumentClass"], ((DataRowView)row.DataRow)["DocumentID"] };
                            ((DataRowView)row.DataRow).Delete();
                            // Rows.Find with two values needs the frame table's primary key to be
                            // DocumentClass and DocumentID, in that order.
                            base.ParentFrame.DataItem.DataSet.Tables["CalculationLine"].Rows.Find(keyValues).Delete();
                            // Commits the pending delete, so the row is removed from the table
                            // instead of being kept in the Deleted state.
                            base.ParentFrame.DataItem.DataSet.Tables["CalculationLine"].AcceptChanges();
                            this.AutoGroupByProjects();
                            return true;
                        }
                        catch (Exception exception)
                        {
                            Garrotro.Adf.App.ShowError(exception);
                            return false;
                        }
                        finally
                        {
                            // Runs on success and on failure alike, so the frame is refreshed even
                            // after an error is shown.
                            connection.Close();
                            base.ParentFrame.DoRefresh();
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Standard designer dispose: releases the components container, then the base grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Spell checks every line description in one pass. GetDescriptions builds a single
        /// marked-up text, SpellChecker checks it in the project's language, and UpdateDescriptions
        /// writes back and saves only the lines that changed. It works on this.dataSet, the grid's
        /// own data.
        /// </summary>
        private void DoCheckGridSpelling()
        {
            string languageCode;
            // The language code comes from the first row only, and is read only when that column
            // exists and there is at least one row.
            if (this.dataSet.Tables["CalculationLine"].Columns.Contains("ProjectLanguageCode") && (this.dataSet.Tables["CalculationLine"].Rows.Count > 0))
            {
                languageCode = this.dataSet.Tables["CalculationLine"].Rows[0]["ProjectLanguageCode"].ToString();
            }
            else
            {
                languageCode = "";
            }
            string descriptions = this.GetDescriptions();
            string correctedText = SpellChecker.SpellChecking(descriptions, languageCode);
            this.UpdateDescriptions(correctedText);
        }

        /// <summary>
        /// Opens CalculationLineForm on the current record row and refreshes the frame when the
        /// form closes with OK. Group rows and the case of no current row return false without
        /// opening anything.
        /// </summary>
        private bool EditGridRow()
        {
            GridEXRow row = base.GetRow();
            if ((row == null) || (row.RowType != RowType.Record))
            {
                return false;
            }
            DataRowView dataRowView = row.DataRow as DataRowView;
            if (dataRowView != null)
            {
                using (CalculationLineForm form = new CalculationLineForm(dataRowView, base.ParentFrame.DataItem, base.ParentFrame.DataItem["CurrencyCode"].ToString()))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        base.ParentFrame.DoRefresh();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the editor only while the EDIT menu item (index 1) is enabled, which OnUpdateUI
        /// allows only in state 1 on a record row. The &amp;&amp; short-circuit keeps the form
        /// closed otherwise, including on double-click.
        /// </summary>
        protected bool EditRow()
        {
            return (base.ContextMenu.MenuItems[1].Enabled && this.EditGridRow());
        }

        /// <summary>
        /// Builds the context menu at fixed positions: 0 ADD, 1 EDIT, 3 OPEN, 5 ResetCurrentView, 7
        /// FieldChooser, 9 Refresh and 11 DELETE, with separators at 2, 4, 6, 8 and 10. EditRow,
        /// OnDoubleClick and OnUpdateUI use positions 0, 1, 3 and 11 directly, so adding or moving
        /// an item means changing them too. menuItem_Click dispatches on each item's Tag.
        /// </summary>
        private void GenerateMenu()
        {
            base.ContextMenu = new Garrotro.Adf.CommandBars.ContextMenu();
            Garrotro.Adf.CommandBars.MenuItem item = new Garrotro.Adf.CommandBars.MenuItem(Resources.AppendMenuButton);
            item.Click += new EventHandler(this.menuItem_Click);
            item.Tag = "ADD";
            base.ContextMenu.MenuItems.Add(item);
            item = new Garrotro.Adf.CommandBars.MenuItem(Resources.ChangeMenuButton);
            item.Click += new EventHandler(this.menuItem_Click);
            item.Tag = "EDIT";
            base.ContextMenu.MenuItems.Add(item);
            base.ContextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
            item = new Garrotro.Adf.CommandBars.MenuItem(Resources.OpenDocumentMenuButton);
            item.Click += new EventHandler(this.menuItem_Click);
            item.Tag = "OPEN";
            base.ContextMenu.MenuItems.Add(item);
            base.ContextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
            item = new Garrotro.Adf.CommandBars.MenuItem(Garrotro.Adf.CommandBars.Command.GetCommandID("ResetCurrentView"));
            item.Click += new EventHandler(this.menuItem_Click);
            item.Tag = "ResetCurrentView";
            base.ContextMenu.MenuItems.Add(item);
            base.ContextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
            item = new Garrotro.Adf.CommandBars.MenuItem(Garrotro.Adf.CommandBars.Command.GetCommandID("FieldChooser"));
            item.Click += new EventHandler(this.menuItem_Click);
            item.Tag = "FieldChooser";
            this.menuItemFieldChooserId = base.ContextMenu.MenuItems.Add(item);
            base.ContextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
            item = new Garrotro.Adf.CommandBars.MenuItem(Garrotro.Adf.CommandBars.Command.GetCommandID("Refresh"));
            item.Click += new EventHandler(this.menuItem_Click);
            item.Tag = "Refresh";
            base.ContextMenu.MenuItems.Add(item);
            base.ContextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
            item = new Garrotro.Adf.CommandBars.MenuItem(Garrotro.Adf.CommandBars.Command.GetCommandID("Delete"));
            item.Click += new EventHandler(this.menuItem_Click);
            item.Tag = "DELETE";
            base.ContextMenu.MenuItems.Add(item);
        }

        /// <summary>
        /// Joins all lines into one text, one block per row in the form ▲ID▼, newline, description,
        /// newline, ¶↕. For example, ID 7 with description "Design" becomes "▲7▼\nDesign\n¶↕".
        /// UpdateDescriptions parses exactly this shape, so the two methods must change together.
        /// </summary>
        private string GetDescriptions()
        {
            string descriptions = string.Empty;
            foreach (DataRow row in this.dataSet.Tables[0].Rows)
            {
                if (row != null)
                {
                    descriptions += string.Format("▲{0}▼\n{1}\n¶↕", row["ID"], row["Description"]);
                }
            }
            return descriptions;
        }

        /// <summary>
        /// Base initialization runs first, possibly loading the saved layout, so the menu, captions
        /// and number formats set here are applied on top of it. Captions and editability depend on
        /// state and documentClass as read in OnParentChanged.
        /// </summary>
        protected override void Initialize(bool loadLayout)
        {
            base.Initialize(loadLayout);
            base.RootTable.AllowEdit = InheritableBoolean.True;
            this.GenerateMenu();
            this.InitializeGridCaptions();
            this.SetScale(base.ParentFrame.DataItem["Scale"]);
        }

        /// <summary>
        /// Designer setup: group rows and group total rows are shown in bold.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.GroupRowFormatStyle.FontBold = Janus.Windows.GridEX.TriState.True;
            this.GroupTotalRowFormatStyle.FontBold = Janus.Windows.GridEX.TriState.True;
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets number masks, wrapping, captions and visibility according to document class, state
        /// and the header's VAT fields. Every column is first made read-only and shown in the field
        /// chooser. Description is then made editable in state 1, and Amount and Price are made
        /// editable only for time entries in state 1.
        /// </summary>
        private void InitializeGridCaptions()
        {
            this.ResumeLayout(true);
            base.RootTable.Columns["Amount"].InputMask = "Number";
            base.RootTable.Columns["Price"].InputMask = "Number";
            base.RootTable.RowHeight = -1;
            base.EnterKeyBehavior = EnterKeyBehavior.None;
            // Descriptions wrap and may use up to 10 lines in a row.
            base.RootTable.Columns["Description"].MaxLines = 10;
            base.RootTable.Columns["Description"].WordWrap = true;
            base.RootTable.Columns["SumWithoutVAT"].Caption = Resources.SumWithoutVAT;
            foreach (GridEXColumn column in base.RootTable.Columns)
            {
                column.LineAlignment = TextAlignment.Near;
                column.EditType = EditType.NoEdit;
                column.ShowInFieldChooser = true;
            }
            if (this.state == 1)
            {
                base.RootTable.Columns["Description"].EditType = EditType.TextBox;
            }
            bool isTimeEntry = false;
            // Time entries show Amount as hours and Price as rate, phone calls show Amount as
            // minutes, and every other class gets the generic captions.
            if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry"))
            {
                isTimeEntry = true;
                base.RootTable.Columns["Amount"].Caption = Resources.TimeHours;
                base.RootTable.Columns["Price"].Caption = Resources.Rate;
                if (this.state == 1)
                {
                    base.RootTable.Columns["Amount"].EditType = EditType.TextBox;
                    base.RootTable.Columns["Price"].EditType = EditType.TextBox;
                }
            }
            else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.Expense"))
            {
                base.RootTable.Columns["Amount"].Caption = Resources.Amount;
                base.RootTable.Columns["Price"].Caption = Resources.Price;
            }
            else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.PhoneCall"))
            {
                base.RootTable.Columns["Amount"].Caption = Resources.TimeMinutes;
                base.RootTable.Columns["Price"].Caption = Resources.Price;
            }
            else
            {
                base.RootTable.Columns["Amount"].Caption = Resources.Amount;
                base.RootTable.Columns["Price"].Caption = Resources.Price;
            }
            // The VAT columns are adjusted only when the header has a RatesWithVAT entry. Without
            // one, the layout's own VAT column settings stay as they are.
            if (base.ParentFrame.DataItem["RatesWithVAT"] != null)
            {
                decimal vatRate = 0m;
                if (base.ParentFrame.DataItem["VATRate"] != null)
                {
                    vatRate = (decimal)base.ParentFrame.DataItem["VATRate"];
                }
                bool ratesWithVAT = (bool)base.ParentFrame.DataItem["RatesWithVAT"];
                // A time entry shows exactly one sum column, the one that matches RatesWithVAT,
                // and always hides VAT. When rates exclude VAT, that column is titled simply Sum.
                if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry"))
                {
                    base.RootTable.Columns["SumWithoutVAT"].Visible = !ratesWithVAT;
                    base.RootTable.Columns["SumWithVAT"].Visible = ratesWithVAT;
                    base.RootTable.Columns["SumWithoutVAT"].ShowInFieldChooser = !ratesWithVAT;
                    base.RootTable.Columns["SumWithVAT"].ShowInFieldChooser = ratesWithVAT;
                    base.RootTable.Columns["VAT"].Visible = false;
                    base.RootTable.Columns["VAT"].ShowInFieldChooser = false;
                    if (!ratesWithVAT)
                    {
                        base.RootTable.Columns["SumWithoutVAT"].Caption = Resources.Sum;
                    }
                }
                else if (vatRate == 0m)
                {
                    base.RootTable.Columns["VAT"].Visible = false;
                    base.RootTable.Columns["VAT"].ShowInFieldChooser = false;
                    base.RootTable.Columns["SumWithoutVAT"].Visible = false;
                    base.RootTable.Columns["SumWithoutVAT"].ShowInFieldChooser = false;
                }
            }
            // Service requests return here, so the RoundedDurationHour handling below does not
            // apply to them.
            if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
            {
                base.RootTable.Columns["Amount"].ShowInFieldChooser = true;
                this.Refresh();
                return;
            }
            base.RootTable.Columns["Amount"].ShowInFieldChooser = true;
            // The column may be absent, hence the null check. When present, it is shown and
            // offered in the field chooser only for time entries.
            if (base.RootTable.Columns["RoundedDurationHour"] != null)
            {
                base.RootTable.Columns["RoundedDurationHour"].Visible = isTimeEntry;
                base.RootTable.Columns["RoundedDurationHour"].ShowInFieldChooser = isTimeEntry;
            }
            this.Refresh();
        }

        /// <summary>
        /// Ignores the incoming stream apart from closing it, and loads the layout from
        /// LayoutFileName, but only when layout persistence is on. It returns false when
        /// persistence is off, when the file is missing or when any exception occurs.
        /// </summary>
        public override bool Load(Stream stream)
        {
            if (stream != null)
            {
                stream.Close();
            }
            if (Garrotro.Adf.App.Context.PersistLayout)
            {
                try
                {
                    if (File.Exists(this.LayoutFileName))
                    {
                        StreamReader reader = new StreamReader(this.LayoutFileName, Encoding.Default);
                        try
                        {
                            return base.Load(reader.BaseStream);
                        }
                        finally
                        {
                            // Runs even when base.Load throws, so the grid always ends up with the
                            // Office2007 Silver style and the saved layout does not decide the
                            // look.
                            reader.Close();
                            base.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
                            base.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Silver;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles every context menu item by its Tag. It ends any open cell edit first, so the
        /// pending value is written through OnUpdatingCell before the action runs. Non-critical
        /// exceptions are shown to the user and critical ones are rethrown.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Garrotro.Adf.CommandBars.MenuItem item = (Garrotro.Adf.CommandBars.MenuItem)sender;
                if (base.EditTextBox != null)
                {
                    base.EndEdit();
                }
                switch ((string)item.Tag)
                {
                    case "ADD":
                        // Add, edit and delete notify the application of an Update on the document
                        // only when they report success.
                        if (this.AppendGridRows())
                        {
                            Garrotro.Adf.App.OnDocumentOperationCompleted(base.ParentFrame, base.ParentFrame.DataItem, Operation.Update);
                        }
                        break;

                    case "EDIT":
                        if (this.EditRow())
                        {
                            Garrotro.Adf.App.OnDocumentOperationCompleted(base.ParentFrame, base.ParentFrame.DataItem, Operation.Update);
                        }
                        break;

                    case "OPEN":
                        this.OpenRow();
                        break;

                    case "DELETE":
                        if (this.RemoveGridRow())
                        {
                            Garrotro.Adf.App.OnDocumentOperationCompleted(base.ParentFrame, base.ParentFrame.DataItem, Operation.Update);
                        }
                        break;

                    case "ResetCurrentView":
                        base.ResetCurrentView();
                        // Resetting the view drops the grouping, so project grouping is worked out
                        // again right away.
                        this.AutoGroupByProjects();
                        break;

                    case "FieldChooser":
                        // Toggles the field chooser and mirrors its state on the frame's
                        // FieldChooser command.
                        base.FieldChooserVisible = !base.FieldChooserVisible;
                        base.ParentFrame.CommandManager.Commands["FieldChooser"].Checked = base.FieldChooserVisible;
                        break;

                    case "Refresh":
                        this.Refresh();
                        break;
                }
            }
            catch (Exception exception)
            {
                if (Garrotro.Adf.Common.IsCriticalException(exception))
                {
                    throw;
                }
                Garrotro.Adf.App.ShowError(exception);
            }
        }

        /// <summary>
        /// The value has already been written to the server in OnUpdatingCell, so the frame is
        /// refreshed before the base handler runs.
        /// </summary>
        protected override void OnCellEdited(ColumnActionEventArgs e)
        {
            base.ParentFrame.DoRefresh();
            base.OnCellEdited(e);
        }

        /// <summary>
        /// Handles the frame commands this grid owns and marks them as handled. The base
        /// implementation is still called afterwards for every command, whether handled here or
        /// not.
        /// </summary>
        public override void OnCommandExecuted(CommandEventArgs e)
        {
            if (e.Command.Name == "Adf.CheckSpelling")
            {
                if (base.EditTextBox != null)
                {
                    base.EndEdit();
                }
                this.DoCheckGridSpelling();
                e.Handled = true;
            }
            else if (e.Command.Name == "Pjm6.CalculationMarkUp")
            {
                if (base.EditTextBox != null)
                {
                    base.EndEdit();
                }
                // Mark-up needs saved data. ReadyToOperation may save first, and it stops the
                // command when the user declines or the save fails.
                if (!this.ReadyToOperation(Resources.ConfirmSaveBeforeMarkUp, Resources.AlwaysSaveBeforeMarkUp, "MarkUp"))
                {
                    return;
                }
                using (CalculationMarkUpDialog dialog = new CalculationMarkUpDialog(base.ParentFrame.DataItem))
                {
                    dialog.ShowDialog();
                    // When the dialog changed something, the data item is loaded again by its ID
                    // through the document manager and set on the frame, so the header and lines
                    // show the new values.
                    if (dialog.Changed)
                    {
                        base.ParentFrame.DoRefresh();
                        base.ParentFrame.SetDataItem(Garrotro.Adf.App.DocumentManager.Documents[base.ParentFrame.DataItem.Guid].GetByID((object[])base.ParentFrame.DataItem.ID));
                    }
                }
                e.Handled = true;
            }
            else if (e.Command.Name == "Pjm5.CreateWordDocumentByTemplate")
            {
                // Every row is expected to carry the same CalculationID. The loop keeps the last
                // row's value, and -1 is passed on when there are no rows.
                int calculationId = -1;
                foreach (DataRow row in this.dataSet.Tables[0].Rows)
                {
                    calculationId = (int)row["CalculationID"];
                }
                TemplateManager.Instance.ExecuteTemplateFromCalculationGridLines(calculationId, e);
                e.Handled = true;
            }
            else if ((e.Command.Name == "Close") && (base.EditTextBox != null))
            {
                base.CancelEdit();
                e.Handled = true;
            }
            else if (e.Command.Name == "Delete")
            {
                this.RemoveGridRow();
                e.Handled = true;
            }
            else if (e.Command.Name == "ResetCurrentView")
            {
                base.ResetCurrentView();
                this.AutoGroupByProjects();
                e.Handled = true;
            }
            base.OnCommandExecuted(e);
        }

        /// <summary>
        /// Double-clicking on a row edits that row. Double-clicking on empty background appends
        /// lines, as long as the ADD menu item (index 0) is enabled.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            try
            {
                GridArea area = base.HitTest();
                if ((area == GridArea.Cell) || (area == GridArea.Background))
                {
                    GridEXColumn column = base.ColumnFromPoint();
                    // Each column's Tag is cast to ViewColumn. Double-clicks on checkbox columns
                    // do nothing here.
                    if ((column != null) && (((ViewColumn)column.Tag).Style == ViewColumnStyle.CheckBox))
                    {
                        return;
                    }
                    Point point = this.PointToClient(Control.MousePosition);
                    // The position is negative when the mouse is not over a row, which sends the
                    // click to the append branch.
                    int position = base.RowPositionFromPoint(point.X, point.Y);
                    if (position >= 0)
                    {
                        this.EditRow();
                    }
                    else if (base.ContextMenu.MenuItems[0].Enabled)
                    {
                        this.AppendGridRows();
                    }
                }
            }
            catch (Exception exception)
            {
                if (Garrotro.Adf.Common.IsCriticalException(exception))
                {
                    throw;
                }
                Garrotro.Adf.App.ShowError(exception);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.BaseOnMouseDown(e);
        }

        /// <summary>
        /// Takes the calculation state and line document class from the new parent's data item,
        /// falling back to -1 when the item lacks the field. The casts need State to be an int and
        /// DocumentClass to be a short.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (base.ParentFrame != null)
            {
                this.state = base.ParentFrame.DataItem.Contains("State") ? (int)base.ParentFrame.DataItem["State"] : -1;
                this.documentClass = base.ParentFrame.DataItem.Contains("DocumentClass") ? (short)base.ParentFrame.DataItem["DocumentClass"] : (short)-1;
            }
        }

        /// <summary>
        /// Makes Tab and Shift+Tab move across cells and wrap across rows, and handles Ctrl+V and
        /// Ctrl+C for Description cells. The key is always passed on to the base handler
        /// afterwards.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if ((e.KeyCode == Keys.Tab) && e.Shift)
            {
                if (base.Col == -1)
                {
                    base.Col = 0;
                }
                else
                {
                    // If setting Col leaves it unchanged, the cursor is already in the first
                    // column, so it moves to the previous row. Only if the row really changed does
                    // it jump to the end by setting Col to the column count.
                    int previousCol = base.Col;
                    base.Col -= 1;
                    if (previousCol == base.Col)
                    {
                        int previousRow = base.Row;
                        base.MovePrevious();
                        if (previousRow != base.Row)
                        {
                            base.Col = base.RootTable.Columns.Count;
                        }
                    }
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
                if (base.Col == -1)
                {
                    base.Col = 0;
                }
                else
                {
                    // Example: with 5 columns and Col at 4, adding 1 leaves Col at 4 if the grid
                    // refuses it. The cursor then moves to the next row and, if the row changed,
                    // to column 0. On the last row it stays where it is.
                    int previousCol = base.Col;
                    base.Col += 1;
                    if (previousCol == base.Col)
                    {
                        int previousRow = base.Row;
                        base.MoveNext();
                        if (previousRow != base.Row)
                        {
                            base.Col = 0;
                        }
                    }
                }
            }
            else if ((e.KeyCode == Keys.V) && e.Control)
            {
                // Pasting is accepted only in the editable state, with exactly one selected row
                // and the cursor on Description. The text goes to the bound row, to the displayed
                // cell and to the server.
                if ((this.state == 1) && (base.SelectedItems.Count == 1) && (base.CurrentRow != null) && (base.CurrentColumn != null) && (base.CurrentColumn.Key == "Description"))
                {
                    (base.SelectedItems[0].GetRow().DataRow as DataRowView)["description"] = Clipboard.GetText();
                    base.SelectedItems[0].GetRow().Cells["Description"].Text = Clipboard.GetText();
                    // Only the description is sent. Amount and price are passed as DBNull.
                    this.UpdateLine((base.SelectedItems[0].GetRow().DataRow as DataRowView)["id"], DBNull.Value, DBNull.Value, (base.SelectedItems[0].GetRow().DataRow as DataRowView)["description"]);
                }
            }
            else if ((e.KeyCode == Keys.C) && e.Control && (base.SelectedItems.Count == 1) && (base.CurrentRow != null) && (base.CurrentColumn != null) && (base.CurrentColumn.Key == "Description"))
            {
                // Copies the Description text of the single selected row.
                Clipboard.SetText(base.SelectedItems[0].GetRow().Cells["Description"].Text);
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Enables menu items and frame commands from the state and the current row. ADD needs
        /// state 0 or 1, EDIT and DELETE need state 1 and a record row, and OPEN needs only a
        /// record row. Mark-up and spell check need state 1, and five workflow commands are always
        /// hidden while this grid is active.
        /// </summary>
        protected override void OnUpdateUI(CommandManager cm)
        {
            base.OnUpdateUI(cm);
            bool editable = this.state == 1;
            base.ContextMenu.MenuItems[0].Enabled = editable || (this.state == 0);
            GridEXRow row = base.GetRow();
            if ((row != null) && (row.RowType == RowType.Record))
            {
                base.ContextMenu.MenuItems[1].Enabled = editable;
                base.ContextMenu.MenuItems[3].Enabled = true;
                // Index 11 is the DELETE item, which GenerateMenu adds last.
                base.ContextMenu.MenuItems[11].Enabled = editable;
            }
            else
            {
                base.ContextMenu.MenuItems[1].Enabled = false;
                base.ContextMenu.MenuItems[3].Enabled = false;
                base.ContextMenu.MenuItems[11].Enabled = false;
            }
            cm.EnableCommand("Pjm6.CalculationMarkUp", editable);
            cm.EnableCommand("Adf.CheckSpelling", editable);
            cm.VisibleCommand("Pjm5.GenerateInvoiceFromStatement", false);
            cm.VisibleCommand("Pjm5.GenerateStatementFromInvoice", false);
            cm.VisibleCommand("Pjm5.Recommit", false);
            cm.VisibleCommand("Adf.CancelDocument", false);
            cm.VisibleCommand("Pjm5.Approve", false);
            base.ContextMenu.MenuItems[this.menuItemFieldChooserId].Checked = base.FieldChooserVisible;
        }

        /// <summary>
        /// Writes each edited cell to the server before the grid accepts it, sending only that
        /// column's value and DBNull for the other two. If the write throws, the edit is cancelled
        /// so the cell keeps its old value, and the error is shown unless it is critical.
        /// </summary>
        protected override void OnUpdatingCell(UpdatingCellEventArgs e)
        {
            try
            {
                if (e.Column.Key == "Amount")
                {
                    this.UpdateLine(((DataRowView)base.GetRow().DataRow)["ID"], e.Value, DBNull.Value, DBNull.Value);
                }
                else if (e.Column.Key == "Price")
                {
                    object amount = DBNull.Value;
                    // Clearing Price does not clear it. The old price from the cell is kept and
                    // the amount is sent as 0. Example: clearing a price of 50 sends amount 0 and
                    // price 50.
                    if (e.Value == DBNull.Value)
                    {
                        e.Value = base.GetRow().Cells["Price"].Value;
                        amount = 0m;
                    }
                    this.UpdateLine(((DataRowView)base.GetRow().DataRow)["ID"], amount, e.Value, DBNull.Value);
                }
                else if (e.Column.Key == "Description")
                {
                    this.UpdateLine(((DataRowView)base.GetRow().DataRow)["ID"], DBNull.Value, DBNull.Value, e.Value);
                }
            }
            catch (Exception exception)
            {
                e.Cancel = true;
                if (Garrotro.Adf.Common.IsCriticalException(exception))
                {
                    throw;
                }
                Garrotro.Adf.App.ShowError(exception);
            }
        }

        /// <summary>
        /// Does not call the base implementation. Changes to a line reach the server cell by cell
        /// through OnUpdatingCell.
        /// </summary>
        protected override void OnUpdatingRecord(CancelEventArgs e)
        {
        }

        /// <summary>
        /// Opens the source document of the current record line, found by its DocumentClass and
        /// DocumentID, in the frame's context. Group rows and the case of no current row are
        /// ignored.
        /// </summary>
        protected void OpenRow()
        {
            GridEXRow row = base.GetRow();
            if ((row == null) || (row.RowType != RowType.Record))
            {
                return;
            }
            DataRowView dataRowView = (DataRowView)row.DataRow;
            Garrotro.Adf.App.WindowManager.Open(Garrotro.Adf.App.DataManager.GetDocumentRecord((short)dataRowView["DocumentClass"], (int)dataRowView["DocumentID"]), base.ParentFrame.Context);
        }

        /// <summary>
        /// Makes sure the document is saved before an operation that needs stored data. It returns
        /// true at once when the grid is clean and the document is not new. Otherwise it may ask
        /// first, then returns the result of the frame's Save command. It returns false when the
        /// user answers No.
        /// </summary>
        private bool ReadyToOperation(string messageText, string optionText, string buttonText)
        {
            if (base.Dirty || (base.ParentFrame.DataItem.State == DocumentState.New))
            {
                // The opt-out is stored per presentation and per operation name, so each operation
                // remembers its own choice.
                string settingName = base.ParentFrame.ActivePresentation.Guid.ToString() + buttonText + "ShowOptionalMessage";
                object setting = Garrotro.Adf.App.Settings[settingName];
                bool showMessage = true;
                if (setting != null)
                {
                    showMessage = (bool)setting;
                }
                if (showMessage)
                {
                    MessageBoxParameters parameters = new MessageBoxParameters(messageText, Garrotro.Adf.App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    parameters.OptionText = optionText;
                    parameters.Checked = false;
                    if (Garrotro.Adf.App.ShowMessage(parameters) == DialogResult.No)
                    {
                        return false;
                    }
                    // Stores the negation of the check box: ticking the option writes false, so
                    // later calls save without asking.
                    Garrotro.Adf.App.Settings[settingName] = !parameters.Checked;
                }
                return base.ParentFrame.ExecuteCommand(Commands.SaveID);
            }
            return true;
        }

        /// <summary>
        /// Deletes the current line through DeleteLine, but only when the current row is a record
        /// row.
        /// </summary>
        private bool RemoveGridRow()
        {
            GridEXRow row = base.GetRow();
            if ((row == null) || (row.RowType != RowType.Record))
            {
                return false;
            }
            return this.DeleteLine(row);
        }

        /// <summary>
        /// Mirrors Load: closes the incoming stream and, when persistence is on, writes the layout
        /// to LayoutFileName. It creates the folder if needed and overwrites any existing file.
        /// </summary>
        public override void Save(Stream stream)
        {
            if (stream != null)
            {
                stream.Close();
            }
            if (Garrotro.Adf.App.Context.PersistLayout)
            {
                string fileName = this.LayoutFileName;
                if (!Directory.Exists(Path.GetDirectoryName(fileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                }
                FileStream fileStream = new FileStream(fileName, FileMode.Create);
                try
                {
                    base.Save(fileStream);
                }
                finally
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Sets the display and total formats of the four numeric columns from the calculation's
        /// Scale. DBNull counts as 2. A scale of 2 gives two decimals, and any other scale gives
        /// four. Example: a scale of 3 or 4 shows 1234.5 as 1,234.5000.
        /// </summary>
        private void SetScale(object scale)
        {
            int value = (scale == DBNull.Value) ? 2 : (int)scale;
            string format = "#,##0.00";
            if (value != 2)
            {
                format += "00";
            }
            base.RootTable.Columns["Amount"].FormatString = format;
            base.RootTable.Columns["Amount"].TotalFormatString = format;
            base.RootTable.Columns["Price"].FormatString = format;
            base.RootTable.Columns["Price"].TotalFormatString = format;
            base.RootTable.Columns["SumWithVAT"].FormatString = format;
            base.RootTable.Columns["SumWithVAT"].TotalFormatString = format;
            base.RootTable.Columns["SumWithoutVAT"].FormatString = format;
            base.RootTable.Columns["SumWithoutVAT"].TotalFormatString = format;
        }

        /// <summary>
        /// Parses the checked text built by GetDescriptions back into a map from ID to description,
        /// then saves every row whose description differs. Example: "▲7▼\nDesign\n¶↕" gives idStart
        /// 0, idEnd 2 and textEnd 11. The ID is Substring(1, 1) = "7" and the description is
        /// Substring(4, 6) = "Design", which skips the ▼, the newline after it and the newline
        /// before ¶↕.
        /// </summary>
        private void UpdateDescriptions(string correctedText)
        {
            Dictionary<int, string> descriptions = new Dictionary<int, string>();
            while (correctedText.Contains("▲"))
            {
                int idStart = correctedText.IndexOf("▲");
                int idEnd = correctedText.IndexOf("▼");
                int textEnd = correctedText.IndexOf("¶↕");
                // Parsing stops at the first block whose markers are missing or out of order,
                // since IndexOf then returns -1 or the positions are reversed. Any later blocks
                // are not used.
                if ((idStart < idEnd) && (idEnd < textEnd))
                {
                    int id = 0;
                    string idText = correctedText.Substring(idStart + 1, idEnd - idStart - 1);
                    string description = correctedText.Substring(idEnd + 2, textEnd - idEnd - 3);
                    // A block whose ID is not a number is skipped but still consumed. A repeated
                    // ID makes Dictionary.Add throw.
                    if (int.TryParse(idText, out id))
                    {
                        descriptions.Add(id, description);
                    }
                    correctedText = correctedText.Substring(textEnd + 2);
                }
                else
                {
                    break;
                }
            }
            foreach (DataRow row in this.dataSet.Tables[0].Rows)
            {
                // Only changed descriptions are written, each through a full UpdateLine call that
                // also sends the row's current Amount and Price.
                if ((row != null) && descriptions.ContainsKey((int)row["ID"]) && (row["Description"].ToString() != descriptions[(int)row["ID"]]))
                {
                    row["Description"] = descriptions[(int)row["ID"]];
                    this.UpdateLine(row);
                }
            }
        }

        /// <summary>
        /// Runs pjm5CalculationUpdateLine for one line on a new connection. Exceptions from the
        /// command reach the caller, and only closing the connection is guaranteed here.
        /// </summary>
        private void UpdateLine(object id, object amount, object price, object description)
        {
            // When all three values are DBNull, amount is sent as 0 so that the command always
            // receives at least one value.
            if ((amount == DBNull.Value) && (price == DBNull.Value) && (description == DBNull.Value))
            {
                amount = 0m;
            }
            using (AdfCommand command = Garrotro.Adf.App.DataManager.GetCommand("pjm5CalculationUpdateLine"))
            {
                command.Parameters["@ID"].Value = id;
                command.Parameters["@Amount"].Value = amount;
                command.Parameters["@Price"].Value = price;
                command.Parameters["@Description"].Value = description;
                using (AdfConnection connection = Garrotro.Adf.App.Session.CreateConnection())
                {
                    connection.Open();
                    try
                    {
                        command.Connection = connection;
                        command.ExecuteNonQuery();
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Sends all three current values of the row.
        /// </summary>
        private void UpdateLine(DataRow line)
        {
            this.UpdateLine(line["ID"], line["Amount"], line["Price"], line["Description"]);
        }

        /// <summary>
        /// Sends new lines to the server, using the add command that matches the calculation's line
        /// class. It refreshes the frame and returns true on success. A non-critical error is shown
        /// and false is returned, while critical errors are rethrown.
        /// </summary>
        private bool UpdateLines(DataSet data, bool useVariousCurrency = false)
        {
            string commandName = string.Empty;
            if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry"))
            {
                commandName = "pjm5CalculationAddTimeEntryLines";
            }
            else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.Expense"))
            {
                commandName = "pjm5CalculationAddExpenseLines";
            }
            else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.PhoneCall"))
            {
                commandName = "pjm5CalculationAddPhoneCallLines";
            }
            else if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
            {
                commandName = "pjm5CalculationAddServiceRequestLines";
            }
            using (AdfCommand command = Garrotro.Adf.App.DataManager.GetCommand(commandName))
            {
                // The XML schema holds only DocumentID and Description. Merging with
                // MissingSchemaAction.Ignore drops every other column and table, so the XML
                // carries just those two fields of each new line.
                DataTable lineTable = new DataTable("CalculationLine");
                lineTable.Columns.Add("DocumentID", typeof(int));
                lineTable.Columns.Add("Description", typeof(string));
                DataSet xmlData = new DataSet("pjm5CalculationGet");
                xmlData.Tables.Add(lineTable);
                xmlData.Merge(data, true, MissingSchemaAction.Ignore);
                // The calculation ID comes from the first row of the Calculation table in the data
                // passed in, which AppendGridRows keeps in its copy.
                command.Parameters["@CalculationID"].Value = data.Tables["Calculation"].Rows[0]["ID"];
                command.Parameters["@Xml"].Value = xmlData.GetXml();
                bool result = false;
                // Only the expense command takes the various-currency flag.
                if (commandName == "pjm5CalculationAddExpenseLines")
                {
                    command.Parameters["@UseVariousCurrency"].Value = useVariousCurrency;
                }
                using (AdfConnection connection = Garrotro.Adf.App.Session.CreateConnection())
                {
                    connection.Open();
                    try
                    {
                        command.Connection = connection;
                        command.ExecuteNonQuery();
                        base.ParentFrame.DoRefresh();
                        result = true;
                    }
                    catch (Exception exception)
                    {
                        if (Garrotro.Adf.Common.IsCriticalException(exception))
                        {
                            throw;
                        }
                        Garrotro.Adf.App.ShowError(exception);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Builds the layout path as the user's app data folder, the UI culture's IETF tag, the
        /// presentation GUID in braces, a suffix for the line class, and .grid-layout.xml. Example:
        /// en-US with time entries gives …\en-US\{guid}byTimeEntry.grid-layout.xml. Each line class
        /// therefore keeps its own layout, and other classes get no suffix.
        /// </summary>
        private string LayoutFileName
        {
            get
            {
                string classSuffix = "";
                if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry"))
                {
                    classSuffix = "byTimeEntry";
                }
                if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.Expense"))
                {
                    classSuffix = "byExpense";
                }
                if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.PhoneCall"))
                {
                    classSuffix = "byPhoneCall";
                }
                if (this.documentClass == Garrotro.Adf.App.DocumentManager.GetClass("Pjm5.ServiceRequest"))
                {
                    classSuffix = "byServiceRequest";
                }
                string path = Path.Combine(Garrotro.Adf.App.UserAppDataPath, Garrotro.Adf.App.CurrentUICulture.IetfLanguageTag);
                return (path + @"\" + "{" + base.Presentation.Guid.ToString() + "}" + classSuffix + ".grid-layout.xml");
            }
        }

        /// <summary>
        /// Reads the session parameter that decides how DeleteLine treats the billable flag,
        /// passing 1 as the third argument. The value is cast to int, and DeleteLine acts on 0, 1
        /// and 2.
        /// </summary>
        private int BillableFlagAction
        {
            get
            {
                return (int)Garrotro.Adf.App.Session.GetParameterValue("Pjm7", "CalculationLineDeleteBillableFlagBehaviour", 1);
            }
        }
    }
}
