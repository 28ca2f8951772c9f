/*
 * Lets the user set up to four sort levels on the grid's root table and writes them back as sort
 * keys when Apply runs. Each level is a combo plus an ascending and a descending radio, tied
 * together by a shared index. Initialize fills every combo with a no-column entry and all root
 * columns, clears the levels, then loads the current sort keys. The combo handler enables the next
 * level when a column is picked and clears all later levels when one is emptied, so the chosen
 * levels form a run from the first. Apply reads that run in order.
 */
namespace Garrotro.Adf.UI.Customize
{
    using Garrotro.Adf.UI.BasicControl;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog for up to four sort levels, each with an ascending/descending choice. Sort keys are
    /// built from the combos in order.
    /// </summary>
    internal class SortByDialog : CustomizeDialog
    {
        private GroupBoxEx GroupBox1;
        private GroupBoxEx groupBox2;
        private GroupBoxEx groupBox3;
        private GroupBoxEx groupBox4;
        private ButtonEx buttonOK;
        private ButtonEx buttonCancel;
        private Container components = null;
        private RadioButtonEx[] radioAscending;
        private ComboBoxEx comboColumn0;
        private ComboBoxEx comboColumn1;
        private ComboBoxEx comboColumn2;
        private ComboBoxEx comboColumn3;
        private RadioButtonEx radioAscending0;
        private RadioButtonEx radioAscending1;
        private RadioButtonEx radioAscending2;
        private RadioButtonEx radioAscending3;
        private ButtonEx buttonClear;
        private RadioButtonEx radioDescending0;
        private RadioButtonEx radioDescending1;
        private RadioButtonEx radioDescending2;
        private RadioButtonEx radioDescending3;
        private RadioButtonEx[] radioDescending;
        private Grid grid;
        private ArrayList comboColumn = new ArrayList();

        public SortByDialog(ICustomizable customizable) : base(customizable)
        {
            this.InitializeComponent();
            // The cast requires the customizable object to be a Grid; any other type throws
            // InvalidCastException here.
            this.grid = (Grid) base.CustomizableObject;
            // Combo, ascending and descending arrays share an index per sort level. Handlers rely
            // on IndexOf into comboColumn to find the matching radios.
            this.comboColumn.AddRange(new ComboBoxEx[] {this.comboColumn0, this.comboColumn1, this.comboColumn2, this.comboColumn3});
            this.radioAscending = new RadioButtonEx[] {this.radioAscending0, this.radioAscending1, this.radioAscending2, this.radioAscending3};
            this.radioDescending = new RadioButtonEx[] {this.radioDescending0, this.radioDescending1, this.radioDescending2, this.radioDescending3};
            this.Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager manager =
                new System.ComponentModel.ComponentResourceManager(typeof (SortByDialog));
            this.buttonClear = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.GroupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioDescending0 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioAscending0 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.comboColumn0 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.groupBox2 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioDescending1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioAscending1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.comboColumn1 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.groupBox3 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioDescending2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioAscending2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.comboColumn2 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.groupBox4 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioDescending3 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioAscending3 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.comboColumn3 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.GroupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            manager.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            manager.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.GroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.GroupBox1.Controls.Add(this.radioDescending0);
            this.GroupBox1.Controls.Add(this.radioAscending0);
            this.GroupBox1.Controls.Add(this.comboColumn0);
            manager.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            manager.ApplyResources(this.radioDescending0, "radioDescending0");
            this.radioDescending0.Name = "radioDescending0";
            manager.ApplyResources(this.radioAscending0, "radioAscending0");
            this.radioAscending0.Checked = true;
            this.radioAscending0.Name = "radioAscending0";
            this.radioAscending0.TabStop = true;
            this.comboColumn0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboColumn0.Items.AddRange(new object[] {manager.GetString("comboColumn0.Items")});
            manager.ApplyResources(this.comboColumn0, "comboColumn0");
            this.comboColumn0.Name = "comboColumn0";
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.radioDescending1);
            this.groupBox2.Controls.Add(this.radioAscending1);
            this.groupBox2.Controls.Add(this.comboColumn1);
            manager.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            manager.ApplyResources(this.radioDescending1, "radioDescending1");
            this.radioDescending1.Name = "radioDescending1";
            manager.ApplyResources(this.radioAscending1, "radioAscending1");
            this.radioAscending1.Checked = true;
            this.radioAscending1.Name = "radioAscending1";
            this.radioAscending1.TabStop = true;
            this.comboColumn1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            manager.ApplyResources(this.comboColumn1, "comboColumn1");
            this.comboColumn1.Name = "comboColumn1";
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.radioDescending2);
            this.groupBox3.Controls.Add(this.radioAscending2);
            this.groupBox3.Controls.Add(this.comboColumn2);
            manager.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            manager.ApplyResources(this.radioDescending2, "radioDescending2");
            this.radioDescending2.Name = "radioDescending2";
            manager.ApplyResources(this.radioAscending2, "radioAscending2");
            this.radioAscending2.Checked = true;
            this.radioAscending2.Name = "radioAscending2";
            this.radioAscending2.TabStop = true;
            this.comboColumn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            manager.ApplyResources(this.comboColumn2, "comboColumn2");
            this.comboColumn2.Name = "comboColumn2";
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.radioDescending3);
            this.groupBox4.Controls.Add(this.radioAscending3);
            this.groupBox4.Controls.Add(this.comboColumn3);
            manager.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            manager.ApplyResources(this.radioDescending3, "radioDescending3");
            this.radioDescending3.Name = "radioDescending3";
            manager.ApplyResources(this.radioAscending3, "radioAscending3");
            this.radioAscending3.Checked = true;
            this.radioAscending3.Name = "radioAscending3";
            this.radioAscending3.TabStop = true;
            this.comboColumn3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            manager.ApplyResources(this.comboColumn3, "comboColumn3");
            this.comboColumn3.Name = "comboColumn3";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            manager.ApplyResources(this, "$this");
            base.Controls.Add(this.groupBox4);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.buttonClear);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.GroupBox1);
            base.Name = "SortByDialog";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            base.ResumeLayout(false);
        }

        private void Initialize()
        {
            foreach (ComboBoxEx combo in this.comboColumn)
            {
                combo.Items.Clear();
                // Entry 0 holds no column and means "no sort" for this level.
                combo.Items.Add(new GridColumnInfo(null));
                // Every root column is offered, hidden or not, and each combo gets its own
                // GridColumnInfo objects in column collection order.
                foreach (Janus.Windows.GridEX.GridEXColumn column in this.grid.RootTable.Columns)
                {
                    combo.Items.Add(new GridColumnInfo(column));
                }
                combo.SelectedIndex = 0;
                // The handler is attached after SelectedIndex is set to 0, so this reset does not
                // trigger it.
                combo.SelectedIndexChanged += new System.EventHandler(this.comboColumn_SelectedIndexChanged);
            }
            // Every level starts cleared: the levels after the first and each level's direction stay off until the
            // level above has a column, as loading the sort keys below gives them.
            this.buttonClear_Click(this, System.EventArgs.Empty);
            // Existing sort keys fill the levels in order, with their direction.
            int index = 0;
            foreach (Janus.Windows.GridEX.GridEXSortKey key in this.grid.RootTable.SortKeys)
            {
                // Sort keys beyond the fourth have no level to go into and are dropped.
                if (index >= this.comboColumn.Count)
                {
                    break;
                }
                ComboBoxEx combo = (ComboBoxEx) this.comboColumn[index];
                // Setting Text on the drop-down list selects the entry whose displayed text
                // matches the caption, which raises the handler attached above and enables this
                // level's radios and the next combo. Loading must go in level order, because level
                // n+1 stays disabled until level n has a column.
                combo.Text = key.Column.Caption;
                if (key.SortOrder == Janus.Windows.GridEX.SortOrder.Descending)
                {
                    this.radioDescending[index].Checked = true;
                }
                else
                {
                    this.radioAscending[index].Checked = true;
                }
                index++;
            }
        }

        protected override void Apply()
        {
            int level = 0;
            ArrayList list = new ArrayList();
            foreach (ComboBoxEx combo in this.comboColumn)
            {
                // Stops at the first disabled or empty level, so only a contiguous run from level
                // 0 becomes sort keys.
                if (!combo.Enabled || (combo.SelectedIndex == 0))
                {
                    break;
                }
                GridColumnInfo selectedItem = (GridColumnInfo) combo.SelectedItem;
                // Because the loop breaks at the first gap, level equals the combo's index and so
                // picks the matching radio. Example: Name ascending, Date descending and an empty
                // third level give two keys, Name ascending then Date descending.
                Janus.Windows.GridEX.GridEXSortKey item = new Janus.Windows.GridEX.GridEXSortKey(selectedItem.Column, this.radioAscending[level].Checked ? Janus.Windows.GridEX.SortOrder.Ascending : Janus.Windows.GridEX.SortOrder.Descending);
                list.Add(item);
                level++;
            }
            // The old keys are replaced in one go, so an empty selection clears all sorting.
            this.grid.RootTable.SortKeys.Clear();
            // ToArray with the element type yields the typed array AddRange needs; when no level
            // is chosen it is empty.
            this.grid.RootTable.SortKeys.AddRange((Janus.Windows.GridEX.GridEXSortKey[])
                                                  list.ToArray(typeof (Janus.Windows.GridEX.GridEXSortKey)));
        }

        private void comboColumn_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBoxEx combo = sender as ComboBoxEx;
            if (combo != null)
            {
                // Level is 0 to 3, the index shared with the radio arrays; the fixed 3 below
                // matches the four combos.
                int level = this.comboColumn.IndexOf(combo);
                // Entry 0 is the no-column placeholder, so any other index means a column is
                // chosen.
                bool columnChosen = combo.SelectedIndex != 0;
                if (combo.SelectedIndex == 0)
                {
                    // Only levels 0–2 have a following level. Resetting the next combo raises this
                    // handler again for it, so the clearing cascades down the chain.
                    if (level < 3)
                    {
                        ComboBoxEx nextCombo = (ComboBoxEx) this.comboColumn[level + 1];
                        nextCombo.SelectedIndex = 0;
                        nextCombo.Enabled = false;
                    }
                    // A cleared level goes back to ascending, so picking a column again starts
                    // from the default direction.
                    this.radioAscending[level].Checked = true;
                    this.radioDescending[level].Checked = false;
                }
                else if (level < 3)
                {
                    ComboBoxEx nextCombo = (ComboBoxEx) this.comboColumn[level + 1];
                    // Picking a column only unlocks the next level; that level's selection is left
                    // as it is and still needs its own pick.
                    nextCombo.Enabled = true;
                }
                // Direction radios are usable only while a column is chosen.
                this.radioAscending[level].Enabled = columnChosen;
                this.radioDescending[level].Enabled = columnChosen;
            }
        }

        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            // Also run by Initialize before the sort keys load, so opening the dialog and pressing
            // Clear start from the same state.
            foreach (ComboBoxEx combo in this.comboColumn)
            {
                // Detached so the cascade in comboColumn_SelectedIndexChanged does not run. This
                // loop sets the same state directly.
                combo.SelectedIndexChanged -= new System.EventHandler(this.comboColumn_SelectedIndexChanged);
                combo.SelectedIndex = 0;
                combo.SelectedIndexChanged += new System.EventHandler(this.comboColumn_SelectedIndexChanged);
                // IndexOf gives the level whose radios belong to this combo.
                int index = this.comboColumn.IndexOf(combo);
                // The first level stays enabled so a new sort can still be picked. Its radios are
                // disabled like the rest.
                if (index > 0)
                {
                    combo.Enabled = false;
                }
                // Ascending becomes the default again for every level, matching the checks set in
                // InitializeComponent.
                this.radioAscending[index].Checked = true;
                this.radioAscending[index].Enabled = false;
                this.radioDescending[index].Enabled = false;
            }
        }
    }
}
