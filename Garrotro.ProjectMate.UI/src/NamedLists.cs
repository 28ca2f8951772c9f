/*
 * Edits a project's named lists and their entries in a modal dialog, working on an in-memory
 * NamedListDataSet that is written back as one XML document only when OK is pressed. OnLoad fills
 * the dataset for the owning project, and Initialize puts a create-new item first in the combo box
 * followed by one item per list, so combo index i maps to NamedList row i - 1. Edits call
 * AcceptChanges at once, so deleted rows leave the row collection and that mapping stays aligned.
 * An Application.Idle handler keeps the buttons' enabled states in step with the current
 * selections.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Garrotro.Adf.UI;
using System.Windows.Forms;
using System.Data;
using Garrotro.Adf;
using System.Drawing;

namespace Garrotro.ProjectMate.UI
{
    public class NamedLists : ModalDialog
    {
        /// <summary>
        /// Shows the entries of the selected list; each item's text is the entry's Code and its Tag
        /// holds the NamedListEntryRow.
        /// </summary>
        ListView listView2;
        private Label label2;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDeleteEntry;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddEntry;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboList;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDelete;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonProperties;
        IContext context;
        /// <summary>
        /// Created in OnLoad, so every handler that uses it depends on the form having loaded.
        /// </summary>
        NamedListDataSet dataset;

        public NamedLists()
        {
            InitializeComponent();
        }
        public NamedLists(IContext context)
        {
            this.context = context;

            InitializeComponent();
        }
        /// <summary>
        /// Unhooks the Idle handler added in OnLoad; Application.Idle is a static event, so a
        /// handler left attached would keep this form referenced after it closes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Application.Idle -= new EventHandler(Application_Idle);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// OK and Cancel carry a DialogResult, so clicking them closes the dialog with that result
        /// after any Click handler has run.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NamedLists));
            this.listView2 = new System.Windows.Forms.ListView();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonAddEntry = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDeleteEntry = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.comboList = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonDelete = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonProperties = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.SuspendLayout();
            // 
            // listView2
            // 
            this.listView2.LabelEdit = true;
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.List;
            this.listView2.Enter += new System.EventHandler(this.listView2_Enter);
            this.listView2.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView2_AfterLabelEdit);
            this.listView2.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView2_BeforeLabelEdit);
            this.listView2.Leave += new System.EventHandler(this.listView2_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // buttonAddEntry
            // 
            resources.ApplyResources(this.buttonAddEntry, "buttonAddEntry");
            this.buttonAddEntry.Name = "buttonAddEntry";
            this.buttonAddEntry.Click += new System.EventHandler(this.buttonAddEntry_Click);
            // 
            // buttonDeleteEntry
            // 
            resources.ApplyResources(this.buttonDeleteEntry, "buttonDeleteEntry");
            this.buttonDeleteEntry.Name = "buttonDeleteEntry";
            this.buttonDeleteEntry.Click += new System.EventHandler(this.buttonDeleteEntry_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboList
            // 
            this.comboList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboList.Items.AddRange(new object[] {
            resources.GetString("comboList.Items")});
            resources.ApplyResources(this.comboList, "comboList");
            this.comboList.Name = "comboList";
            this.comboList.Leave += new System.EventHandler(this.comboList_Leave);
            this.comboList.Enter += new System.EventHandler(this.comboList_Enter);
            this.comboList.SelectedIndexChanged += new System.EventHandler(this.comboList_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonProperties
            // 
            resources.ApplyResources(this.buttonProperties, "buttonProperties");
            this.buttonProperties.Name = "buttonProperties";
            this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
            // 
            // NamedLists
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonProperties);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboList);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonDeleteEntry);
            this.Controls.Add(this.buttonAddEntry);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listView2);
            this.Name = "NamedLists";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Reads the ID value from the owner's data item, which must be an IValueMap holding an int
        /// under "ID".
        /// </summary>
        public int ProjectID
        {
            get { return (int)((Garrotro.Adf.IValueMap)context.Owner.DataItem)["ID"]; }
        }
        /// <summary>
        /// Rejects a negative project ID before loading anything, then loads that project's lists
        /// with NamedListBrowse and builds the combo.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (ProjectID < 0)
                throw new InvalidOperationException("Необходимо указать идентификатор проекта.");
            dataset = new NamedListDataSet();
            App.DataManager.FillDataSet(dataset, "NamedListBrowse", ProjectID);
            Initialize();
            Application.Idle += new EventHandler(Application_Idle);
            base.OnLoad(e);
        }
        /// <summary>
        /// With at least one saved list the first list (index 1) is selected, which fills the entry
        /// view through SelectedIndexChanged; index 0 is avoided because selecting it opens the
        /// new-list prompt.
        /// </summary>
        private void Initialize()
        {
            comboList.Items.Clear();
            comboList.Items.Add( Properties.Resources.NL_New );
            foreach (DataRow dr in dataset.Tables[0].Rows)
            {
                comboList.Items.Add(dr["Name"]);
            }
            if (comboList.Items.Count >= 2)
                comboList.SelectedIndex = 1;
            else
                comboList.SelectedIndex = -1;
        }

        private void buttonProperties_Click(object sender, EventArgs e)
        {
            try
            {
                dataset.AcceptChanges();
                using (NamedListProperties dialog = new NamedListProperties())
                {
                    // Subtracting one skips the create-new item; on OK the combo text is refreshed
                    // from the name now held in the row.
                    dialog.SelectedRow = (NamedListDataSet.NamedListRow)dataset.NamedList.Rows[comboList.SelectedIndex - 1];
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        comboList.Items[comboList.SelectedIndex] = dialog.SelectedRow.Name;
                    }
                }
            }
            catch (Exception err)
            {
                // Critical exceptions are rethrown; any other failure is shown and the dialog
                // stays open.
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (App.Question(Properties.Resources.NL_DeleteList) == DialogResult.Yes)
                {
                    int index = comboList.SelectedIndex;
                    NamedListDataSet.NamedListRow row = (NamedListDataSet.NamedListRow)dataset.NamedList.Rows[index - 1];
                    // Delete followed by AcceptChanges removes the row from NamedList.Rows, so
                    // removing the combo item at the same index keeps later items mapped to index
                    // - 1.
                    row.Delete();
                    dataset.AcceptChanges();
                    // Deselecting raises SelectedIndexChanged with -1, which only clears the entry
                    // view.
                    comboList.SelectedIndex = -1;
                    comboList.Items.RemoveAt(index);
                }
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }

        private void comboList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                listView2.Items.Clear();
                // Index 0 starts a new list: a blank row is appended and committed before the
                // properties dialog edits it, and is deleted again if the dialog is not confirmed;
                // an index of 1 or more shows that list's entries.
                if (comboList.SelectedIndex == 0)
                {
                    using (NamedListProperties dialog = new NamedListProperties())
                    {
                        NamedListDataSet.NamedListRow row = dataset.NamedList.NewNamedListRow();
                        dataset.NamedList.Rows.Add(row);
                        dataset.AcceptChanges();
                        dialog.SelectedRow = row;
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                        {
                            row.Delete();
                            dataset.AcceptChanges();
                            // Setting -1 re-enters this handler, which then just clears the view.
                            comboList.SelectedIndex = -1;
                        }
                        else
                        {
                            // The new row is last in NamedList.Rows, so appending its name keeps
                            // the mapping; setting SelectedIndex re-enters this handler, which
                            // then loads the entries, and IndexOf picks the first item with that
                            // text.
                            comboList.Items.Add(row.Name);
                            comboList.SelectedIndex = comboList.Items.IndexOf(row.Name);
                        }
                    }
                }
                else if (comboList.SelectedIndex >= 1)
                {
                    RefreshListView();
                }
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }
        /// <summary>
        /// Rebuilds the view from the entry rows of the list at combo index minus one, so callers
        /// need an index of 1 or more.
        /// </summary>
        private void RefreshListView()
        {
            listView2.Items.Clear();
            int index = comboList.SelectedIndex;
            NamedListDataSet.NamedListRow row = (NamedListDataSet.NamedListRow)dataset.NamedList.Rows[index - 1];
            NamedListDataSet.NamedListEntryRow[] list = row.GetNamedListEntryRows();
            for (int i = 0; i < list.Length; i++)
            {
                ListViewItem item = new ListViewItem(list[i].Code);
                item.Tag = list[i];
                listView2.Items.Add(item);
            }
        }

        private void buttonAddEntry_Click(object sender, EventArgs e)
        {
            try
            {
                int index = comboList.SelectedIndex;
                NamedListDataSet.NamedListRow row = (NamedListDataSet.NamedListRow)dataset.NamedList.Rows[index - 1];

                string suggestedName = Properties.Resources.NL_NewElement;
                // Picks the first default name not already shown, compared case-insensitively:
                // with the base name and "base - 1" taken, i = 0 and 1 fail and i = 2 gives "base
                // - 2".
                for (int i = 0; ; i++)
                {
                    if (i > 0) suggestedName = string.Format("{1} - {0}", i, Properties.Resources.NL_NewElement);
                    bool exists = false;
                    foreach (ListViewItem item in listView2.Items)
                    {
                        if (string.Compare(item.Text, suggestedName, true) == 0)
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists) break;
                }

                // The entry is committed before its item is added and put into label edit, so
                // AfterLabelEdit only renames an existing row.
                NamedListDataSet.NamedListEntryRow erow = dataset.NamedListEntry.AddNamedListEntryRow( row, suggestedName );
                dataset.AcceptChanges();

                ListViewItem newItem = new ListViewItem(erow.Code);
                newItem.Tag = erow;
                listView2.Items.Add(newItem);
                newItem.BeginEdit();

            }
            catch (System.Data.ConstraintException er)
            {
                // The dataset raises ConstraintException for the duplicate; pending changes are
                // rolled back.
                App.ShowError(Properties.Resources.NL_ItemAlreadyExists, er);
                dataset.RejectChanges();
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }

        private void listView2_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
        }

        /// <summary>
        /// A null label means the edit ended with no new text, so nothing changes. An empty label
        /// is thrown as an error, so both failure paths cancel the edit and rebuild the view from
        /// the dataset.
        /// </summary>
        private void listView2_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null)
                return;
            ListViewItem item = listView2.Items[e.Item];
            NamedListDataSet.NamedListEntryRow row = (NamedListDataSet.NamedListEntryRow)item.Tag;
            try
            {
                if (e.Label.Length != 0)
                {
                    row.Code = e.Label.Trim();
                    dataset.AcceptChanges();
                }
                else
                {
                    throw new InvalidOperationException(Properties.Resources.NL_NameCannotBeEmpty);
                }
            }
            catch (System.Data.ConstraintException er)
            {
                // The dataset rejects the code as a duplicate; the change is rolled back before
                // the view is rebuilt.
                App.ShowError(Properties.Resources.NL_ItemAlreadyExists, er);
                e.CancelEdit = true;
                dataset.RejectChanges();
                RefreshListView();
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
                e.CancelEdit = true;
                RefreshListView();
            }
        }

        private void buttonDeleteEntry_Click(object sender, EventArgs e)
        {
            // Application_Idle enables this button only while an entry is selected.
            ListViewItem item = listView2.SelectedItems[0];
            System.Data.DataRow row = (System.Data.DataRow)item.Tag;
            try
            {
                row.Delete();
                item.Remove();
                dataset.AcceptChanges();
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                dataset.RejectChanges();
                App.ShowError(err);
            }
        }

        /// <summary>
        /// List-level buttons need a real list selected (index above 0, not the create-new item),
        /// and entry deletion needs a selected entry; non-critical errors are swallowed without a
        /// message.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                bool sel = comboList.SelectedIndex > 0;
                buttonProperties.Enabled = sel;
                buttonDelete.Enabled = sel;
                buttonAddEntry.Enabled = sel;
                buttonDeleteEntry.Enabled = listView2.SelectedItems.Count > 0;
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
            }
        }

        /// <summary>
        /// Sends the whole dataset as XML with the project ID to NamedListUpdate over a new session
        /// connection; on failure DialogResult is reset to None so the dialog stays open with the
        /// edits intact.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                using (Garrotro.Adf.Data.AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    using (Garrotro.Adf.Data.AdfCommand cmd = App.DataManager.GetCommand("NamedListUpdate"))
                    {
                        cmd.Connection = conn;
                        cmd.Parameters["@ProjectID"].Value = ProjectID;
                        cmd.Parameters["@Xml"].Value = dataset.GetXml();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception err)
            {
                this.DialogResult = DialogResult.None;
                App.ShowError(err);
            }
        }

        /// <summary>
        /// These four focus handlers change which button Enter triggers: Properties while the combo
        /// has focus, OK after it loses focus or when the entry view gains focus, Add entry after
        /// the entry view loses focus.
        /// </summary>
        private void comboList_Enter(object sender, EventArgs e)
        {
            try
            {
                this.AcceptButton = buttonProperties;
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }

        private void comboList_Leave(object sender, EventArgs e)
        {
            try
            {
                this.AcceptButton = buttonOK;
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }

        private void listView2_Leave(object sender, EventArgs e)
        {
            try
            {
                this.AcceptButton = buttonAddEntry;
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }

        private void listView2_Enter(object sender, EventArgs e)
        {
            try
            {
                this.AcceptButton = buttonOK;
            }
            catch (Exception err)
            {
                if (Common.IsCriticalException(err))
                    throw;
                App.ShowError(err);
            }
        }
    }
}
