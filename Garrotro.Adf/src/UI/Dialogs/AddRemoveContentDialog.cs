/*
 * Lets the user show, hide and reorder the gadgets of the first two dashboard columns by editing a
 * Dashboard.PersistState snapshot. The caller assigns PersistState before the dialog is shown.
 * OnLoad then fills the left list with column 0 entries and the right list with column 1 entries,
 * and tags each item with its Gadget.PersistState object. The check boxes write Visible straight
 * to those objects, and the up and down buttons swap the Row values of neighboring items and
 * rebuild both lists from the re-sorted snapshot. The edits exist only in the shared objects, so
 * the caller decides whether to apply them once the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
#region using

using Garrotro.Adf.UI.Layout;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.Data;

#endregion

namespace Garrotro.Adf.UI.Dialogs
{
	/// <summary>
	/// Dialog to show, hide and reorder the gadgets of a dashboard.
	/// </summary>
	public class AddRemoveContentDialog : DialogBase
	{
        /// <summary>
        /// Shared with the caller, so every edit made here changes the caller's objects.
        /// </summary>
        private Dashboard.PersistState persistState;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Left list, holding column 0 entries.
        /// </summary>
        private ListView listView1;
        private BasicControl.ButtonEx buttonDownLeft;
        private BasicControl.ButtonEx buttonUpLeft;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// Right list, holding column 1 entries.
        /// </summary>
        private ListView listView2;
        private ColumnHeader columnHeader2;
        private BasicControl.ButtonEx buttonUpRight;
        private BasicControl.ButtonEx buttonDownRight;
        private Label label1;
        private Label label2;
        private System.Windows.Forms.Panel panel1;
        private IconBox pictureBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;


        public AddRemoveContentDialog()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or Sets Dashboard persiststate.
        /// </summary>
        internal Dashboard.PersistState PersistState
        {
            get
            {
                return persistState;
            }
            set
            {
                persistState = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (persistState != null)
            {
                // Without a snapshot, both lists stay empty.
                RefreshLists();
            }
        }

        private void RefreshLists()
        {
            // Re-sorting before the rebuild makes list order follow snapshot order after Row
            // values change. Entries whose Column is neither 0 nor 1 appear in neither list.
            persistState.GadgetStateList.Sort();
            listView1.Items.Clear();
            listView2.Items.Clear();

            foreach (Gadget.PersistState gs in persistState.GadgetStateList)
            {
                ListViewItem lvi = new ListViewItem(gs.Caption);
                lvi.Checked = gs.Visible;
                // The Tag links each item to its state object, and every handler reads it back
                // from there.
                lvi.Tag = gs;
                
                if (gs.Column == 0)
                {
                    this.listView1.Items.Add(lvi);
                }
                else if (gs.Column == 1)
                {
                    this.listView2.Items.Add(lvi);
                }
            }

        }

        protected override void OnOK()
        {
            base.OnOK();

            // Copies each item's check state into its state object, so Visible matches the boxes
            // at the moment OK is pressed.
            foreach (ListViewItem lvi in listView1.Items)
            {
                Gadget.PersistState gs = (Gadget.PersistState)lvi.Tag;
                gs.Visible = lvi.Checked;
            }

            foreach (ListViewItem lvi in listView2.Items)
            {
                Gadget.PersistState gs = (Gadget.PersistState)lvi.Tag;
                gs.Visible = lvi.Checked;
            }
        }

        protected override void OnUpdateUI(EventArgs e)
        {
            int loc = -1;
            // For example, with four items maxLoc is 3. A selection at index 3 disables Down, a
            // selection at index 0 disables Up, and no single selection (loc -1) disables both.
            int maxLoc = listView1.Items.Count - 1;

            if (listView1.SelectedIndices.Count == 1)
                loc = listView1.SelectedIndices[0];

            int loc2 = -1;
            int maxLoc2 = listView2.Items.Count - 1;

            if (listView2.SelectedIndices.Count == 1)
                loc2 = listView2.SelectedIndices[0];


            this.buttonDownLeft.Enabled = loc >= 0 && loc < maxLoc;
            this.buttonUpLeft.Enabled = loc > 0;

            this.buttonDownRight.Enabled = loc2 >= 0 && loc2 < maxLoc2;
            this.buttonUpRight.Enabled = loc2 > 0;

            base.OnUpdateUI(e);
        }

        /// <summary>
        /// Swaps the selected left item with the one below it. With index 2 selected, its state
        /// gets Row 3 and the item at index 3 gets Row 2; both lists are then rebuilt and index 3
        /// is selected. Row values become list positions, not the earlier Row values. Any
        /// exception, such as having no selection, is shown through App.ShowError.
        /// </summary>
        private void buttonDownLeft_Click(object sender, EventArgs e)
        {
            try
            {
                int loc = listView1.SelectedIndices[0];
                ListViewItem lvi = listView1.Items[loc];
                Gadget.PersistState ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc + 1;

                lvi = listView1.Items[loc + 1];
                ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc;
                RefreshLists();
                listView1.Items[loc + 1].Selected = true;


            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Mirror of the down move. With index 2 selected, its state gets Row 1 and the item at
        /// index 1 gets Row 2; after the rebuild, index 1 is selected.
        /// </summary>
        private void buttonUpLeft_Click(object sender, EventArgs e)
        {
            try
            {
                int loc = listView1.SelectedIndices[0];
                ListViewItem lvi = listView1.Items[loc];
                Gadget.PersistState ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc - 1;

                lvi = listView1.Items[loc - 1];
                ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc;
                RefreshLists();
                listView1.Items[loc - 1].Selected = true;


            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// The same swap as the left Down button, applied to the right list.
        /// </summary>
        private void buttonDownRight_Click(object sender, EventArgs e)
        {
            try
            {
                int loc = listView2.SelectedIndices[0];
                ListViewItem lvi = listView2.Items[loc];
                Gadget.PersistState ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc + 1;

                lvi = listView2.Items[loc + 1];
                ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc;
                RefreshLists();
                listView2.Items[loc + 1].Selected = true;


            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// The same swap as the left Up button, applied to the right list.
        /// </summary>
        private void buttonUpRight_Click(object sender, EventArgs e)
        {
            try
            {
                int loc = listView2.SelectedIndices[0];
                ListViewItem lvi = listView2.Items[loc];
                Gadget.PersistState ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc - 1;

                lvi = listView2.Items[loc - 1];
                ps = (Gadget.PersistState)lvi.Tag;

                ps.Row = loc;
                RefreshLists();
                listView2.Items[loc - 1].Selected = true;


            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Keeps Visible in step with the box as soon as it changes, so the snapshot is current
        /// before OK.
        /// </summary>
        private void listView2_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                Gadget.PersistState gs = (Gadget.PersistState)e.Item.Tag;
                gs.Visible = e.Item.Checked;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Same as the right list's handler, for items in the left list.
        /// </summary>
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                Gadget.PersistState gs = (Gadget.PersistState)e.Item.Tag;
                gs.Visible = e.Item.Checked;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Gadget Editor Designer generated code


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRemoveContentDialog));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.buttonDownLeft = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonUpLeft = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listView2 = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.buttonUpRight = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDownRight = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox = new Garrotro.Adf.UI.IconBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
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
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.HideSelection = false;
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // buttonDownLeft
            // 
            resources.ApplyResources(this.buttonDownLeft, "buttonDownLeft");
            this.buttonDownLeft.Name = "buttonDownLeft";
            this.buttonDownLeft.UseVisualStyleBackColor = true;
            this.buttonDownLeft.Click += new System.EventHandler(this.buttonDownLeft_Click);
            // 
            // buttonUpLeft
            // 
            resources.ApplyResources(this.buttonUpLeft, "buttonUpLeft");
            this.buttonUpLeft.Name = "buttonUpLeft";
            this.buttonUpLeft.UseVisualStyleBackColor = true;
            this.buttonUpLeft.Click += new System.EventHandler(this.buttonUpLeft_Click);
            // 
            // listView2
            // 
            this.listView2.CheckBoxes = true;
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView2.HideSelection = false;
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView2_ItemChecked);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // buttonUpRight
            // 
            resources.ApplyResources(this.buttonUpRight, "buttonUpRight");
            this.buttonUpRight.Name = "buttonUpRight";
            this.buttonUpRight.UseVisualStyleBackColor = true;
            this.buttonUpRight.Click += new System.EventHandler(this.buttonUpRight_Click);
            // 
            // buttonDownRight
            // 
            resources.ApplyResources(this.buttonDownRight, "buttonDownRight");
            this.buttonDownRight.Name = "buttonDownRight";
            this.buttonDownRight.UseVisualStyleBackColor = true;
            this.buttonDownRight.Click += new System.EventHandler(this.buttonDownRight_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pictureBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pictureBox
            // 
            this.pictureBox.Icon = ((System.Drawing.Icon)(resources.GetObject("pictureBox.Icon")));
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // AddRemoveContentDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.buttonUpRight);
            this.Controls.Add(this.buttonDownRight);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.buttonUpLeft);
            this.Controls.Add(this.buttonDownLeft);
            this.Name = "AddRemoveContentDialog";
            this.Controls.SetChildIndex(this.buttonDownLeft, 0);
            this.Controls.SetChildIndex(this.buttonUpLeft, 0);
            this.Controls.SetChildIndex(this.listView1, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonDownRight, 0);
            this.Controls.SetChildIndex(this.buttonUpRight, 0);
            this.Controls.SetChildIndex(this.listView2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion




	}
}
