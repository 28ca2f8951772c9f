/*
 * Lets the user choose which grid columns are shown, and in what order, with two list boxes of
 * column wrappers: hidden columns in one and visible columns in the other. The constructor builds
 * the controls, takes the grid from the customizable object and fills both lists from a snapshot
 * of the root table's columns in position order. Add and Remove move one entry across and rebuild
 * the receiving list from that snapshot. Up and Down reorder the visible list, and each selection
 * change decides again which buttons are enabled. The grid's columns change only when Apply writes
 * the new positions and visibility back to them.
 */
namespace Garrotro.Adf.UI.Customize
{
    using Garrotro.Adf.UI.BasicControl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class ShowFieldsDialog : CustomizeDialog
    {
        private ButtonEx buttonCancel;
        private ButtonEx buttonOK;
        private Label Label2;
        private Label Label1;
        private ListBox listVisible;
        private ListBox listAvailable;
        private ButtonEx buttonRemove;
        private ButtonEx buttonAdd;
        private ButtonEx buttonDown;
        private ButtonEx buttonUp;
        private Container components = null;
        private Grid grid;
        /// <summary>
        /// Snapshot of every root-table column, indexed by the position it had when the dialog
        /// opened; Add and Remove rebuild their lists in this order.
        /// </summary>
        private GridColumnInfo[] columns;

        public ShowFieldsDialog(ICustomizable customizable) : base(customizable)
        {
            // The controls must exist before Initialize fills the lists, and the grid must be set
            // before Initialize reads its columns.
            this.InitializeComponent();
            this.grid = (Grid) base.CustomizableObject;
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
                new System.ComponentModel.ComponentResourceManager(typeof (ShowFieldsDialog));
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDown = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonUp = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonRemove = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listVisible = new System.Windows.Forms.ListBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.listAvailable = new System.Windows.Forms.ListBox();
            base.SuspendLayout();
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            manager.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            manager.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            manager.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            manager.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            manager.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            manager.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            manager.ApplyResources(this.listVisible, "listVisible");
            this.listVisible.Name = "listVisible";
            this.listVisible.DoubleClick += new System.EventHandler(this.listVisible_DoubleClick);
            manager.ApplyResources(this.Label2, "Label2");
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Name = "Label2";
            manager.ApplyResources(this.Label1, "Label1");
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Name = "Label1";
            manager.ApplyResources(this.listAvailable, "listAvailable");
            this.listAvailable.Name = "listAvailable";
            this.listAvailable.DoubleClick += new System.EventHandler(this.listAvailable_DoubleClick);
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            manager.ApplyResources(this, "$this");
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonDown);
            base.Controls.Add(this.buttonUp);
            base.Controls.Add(this.buttonRemove);
            base.Controls.Add(this.buttonAdd);
            base.Controls.Add(this.listVisible);
            base.Controls.Add(this.Label2);
            base.Controls.Add(this.Label1);
            base.Controls.Add(this.listAvailable);
            base.Name = "ShowFieldsDialog";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void Initialize()
        {
            // The array is indexed by Position, so the column positions must be distinct and lie
            // within zero to Count minus one; a position outside that range throws.
            this.columns =
                new GridColumnInfo[this.grid.RootTable.Columns.Count];
            foreach (Janus.Windows.GridEX.GridEXColumn column in this.grid.RootTable.Columns)
            {
                this.columns[column.Position] = new GridColumnInfo(column);
            }
            foreach (GridColumnInfo info in this.columns)
            {
                // Columns not offered in the field chooser go into neither list, so Apply never
                // touches them.
                if (info.Column.ShowInFieldChooser)
                {
                    if (!info.Column.Visible)
                    {
                        this.listAvailable.Items.Add(info);
                    }
                    else
                    {
                        this.listVisible.Items.Add(info);
                    }
                }
            }
            this.listAvailable.SelectedIndexChanged += new System.EventHandler(this.list_SelectedIndexChanged);
            this.listVisible.SelectedIndexChanged += new System.EventHandler(this.list_SelectedIndexChanged);
            // No list has a selection yet, so all four buttons start disabled.
            this.SetButtonState();
        }

        protected override void Apply()
        {
            // Visible items are numbered first in list order, and hidden items continue the count.
            // For example, with three visible and two hidden entries, the visible columns get
            // positions 0 to 2 and the hidden ones get 3 and 4.
            int position = 0;
            foreach (GridColumnInfo info in this.listVisible.Items)
            {
                info.Column.Position = position++;
                info.Column.Visible = true;
            }
            foreach (GridColumnInfo columnInfo in this.listAvailable.Items)
            {
                columnInfo.Column.Position = position++;
                columnInfo.Column.Visible = false;
            }
        }

        private void SetButtonState()
        {
            this.buttonAdd.Enabled = this.listAvailable.SelectedIndex >= 0;
            // Remove needs at least two visible entries, so at least one column always stays
            // visible.
            this.buttonRemove.Enabled = (this.listVisible.SelectedIndex >= 0) && (this.listVisible.Items.Count > 1);
            this.buttonUp.Enabled = this.listVisible.SelectedIndex > 0;
            // Down is enabled only when a visible item is selected and it is not the last one.
            this.buttonDown.Enabled = (this.listVisible.SelectedIndex >= 0) &&
                                      (this.listVisible.SelectedIndex < (this.listVisible.Items.Count - 1));
        }

        private void list_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetButtonState();
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            int selectedIndex = this.listAvailable.SelectedIndex;
            GridColumnInfo info = (GridColumnInfo) this.listAvailable.Items[selectedIndex];
            this.listAvailable.Items.Remove(info);
            this.listVisible.BeginUpdate();
            // The visible list is rebuilt in snapshot order, so the added column returns to its
            // original position, and any Up or Down reordering is replaced by that order.
            this.listVisible.Items.Clear();
            foreach (GridColumnInfo columnInfo in this.columns)
            {
                if (columnInfo.Column.ShowInFieldChooser && !this.listAvailable.Items.Contains(columnInfo))
                {
                    this.listVisible.Items.Add(columnInfo);
                }
            }
            this.listVisible.EndUpdate();
            // The selection moves to the entry above the one removed, or to the new first entry.
            // For example, taking index 2 selects index 1.
            if (selectedIndex > 0)
            {
                this.listAvailable.SelectedIndex = selectedIndex - 1;
            }
            else if (this.listAvailable.Items.Count > 0)
            {
                this.listAvailable.SelectedIndex = 0;
            }
            // Selecting the moved column in the visible list raises the selection event, which
            // updates the button states.
            this.listVisible.SelectedIndex = this.listVisible.Items.IndexOf(info);
        }

        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            int selectedIndex = this.listVisible.SelectedIndex;
            GridColumnInfo info = (GridColumnInfo) this.listVisible.Items[selectedIndex];
            this.listVisible.Items.Remove(info);
            this.listAvailable.BeginUpdate();
            // Mirrors Add: the hidden list is rebuilt in snapshot order from every chooser column
            // that is not still visible.
            this.listAvailable.Items.Clear();
            foreach (GridColumnInfo columnInfo in this.columns)
            {
                if (columnInfo.Column.ShowInFieldChooser && !this.listVisible.Items.Contains(columnInfo))
                {
                    this.listAvailable.Items.Add(columnInfo);
                }
            }
            this.listAvailable.EndUpdate();
            if (selectedIndex > 0)
            {
                this.listVisible.SelectedIndex = selectedIndex - 1;
            }
            else if (this.listVisible.Items.Count > 0)
            {
                this.listVisible.SelectedIndex = 0;
            }
            this.listAvailable.SelectedIndex = this.listAvailable.Items.IndexOf(info);
        }

        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            object selectedItem = this.listVisible.SelectedItem;
            // Swaps the selected entry with the one above it, then moves the selection so the same
            // column stays selected.
            this.listVisible.Items[this.listVisible.SelectedIndex] = this.listVisible.Items[this.listVisible.SelectedIndex - 1];
            this.listVisible.Items[this.listVisible.SelectedIndex - 1] = selectedItem;
            this.listVisible.SelectedIndex = this.listVisible.SelectedIndex - 1;
        }

        private void buttonDown_Click(object sender, System.EventArgs e)
        {
            object selectedItem = this.listVisible.SelectedItem;
            // Enabled only when the selection is not the last entry, so the index plus one always
            // exists.
            this.listVisible.Items[this.listVisible.SelectedIndex] = this.listVisible.Items[this.listVisible.SelectedIndex + 1];
            this.listVisible.Items[this.listVisible.SelectedIndex + 1] = selectedItem;
            this.listVisible.SelectedIndex = this.listVisible.SelectedIndex + 1;
        }

        private void listAvailable_DoubleClick(object sender, System.EventArgs e)
        {
            // Checking Enabled first means a double-click runs the handler only when there is a
            // selection, which the handler indexes without checking.
            if (this.buttonAdd.Enabled)
            {
                this.buttonAdd_Click(this.buttonAdd, System.EventArgs.Empty);
            }
        }

        private void listVisible_DoubleClick(object sender, System.EventArgs e)
        {
            // The same check keeps the rule that the last visible column cannot be removed.
            if (this.buttonRemove.Enabled)
            {
                this.buttonRemove_Click(this.buttonRemove, System.EventArgs.Empty);
            }
        }
    }
}
