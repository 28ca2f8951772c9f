/*
 * Edits the autocorrect table, pairs of text to replace and its replacement, on a working copy of
 * the application's entries, and hands the copy back only when Apply is called. OnLoad clones the
 * application's sorted list into the list field and fills the list view from it, so row indices
 * match key indices in the sorted list. Add and Replace rely on that match when they insert or
 * update a row at IndexOfKey. The two text boxes, the row selection and the buttons keep each
 * other in step through UpdateButtonState. A ListView subclass repaints itself after vertical
 * scrolling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace Garrotro.Adf.UI {
    #region AutoCorrect

    public class AutoCorrect : System.Windows.Forms.UserControl {
        /// <summary>
        /// Working copy of the entries, kept sorted by key. It stays null unless OnLoad runs while
        /// App.IsCreated is true, and in that case Apply does nothing.
        /// </summary>
        private System.Collections.SortedList list;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkActive;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textReplace;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textWith;
        private System.Windows.Forms.ColumnHeader columnReplace;
        private System.Windows.Forms.ColumnHeader columnWith;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDelete;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
        private AutoCorrectListView listView;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonReplace;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonImport;
        private System.ComponentModel.Container components = null;

        public AutoCorrect() {
            InitializeComponent();

            // These anchors make the replacement box and the list stretch, and the buttons stay at
            // the bottom edges, when the control is resized.
            textWith.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            buttonAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonReplace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.buttonImport = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDelete = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listView = new Garrotro.Adf.UI.AutoCorrectListView();
            this.columnReplace = new System.Windows.Forms.ColumnHeader();
            this.columnWith = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.textWith = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.textReplace = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.checkActive = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.buttonReplace = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonImport);
            this.groupBox1.Controls.Add(this.buttonDelete);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Controls.Add(this.listView);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textWith);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textReplace);
            this.groupBox1.Controls.Add(this.checkActive);
            this.groupBox1.Controls.Add(this.buttonReplace);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 332);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(8, 300);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(132, 24);
            this.buttonImport.TabIndex = 9;
            this.buttonImport.TabStop = false;
            this.buttonImport.Text = "&Импорт из MS Word";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(440, 300);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(80, 24);
            this.buttonDelete.TabIndex = 8;
            this.buttonDelete.Text = "&Удалить";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(352, 300);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(80, 24);
            this.buttonAdd.TabIndex = 6;
            this.buttonAdd.Text = "&Добавить";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.columnReplace,
                                                                                        this.columnWith});
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(8, 68);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(512, 224);
            this.listView.TabIndex = 5;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.Enter += new System.EventHandler(this.listView_Enter);
            // 
            // columnReplace
            // 
            this.columnReplace.Text = "Replace";
            this.columnReplace.Width = 93;
            // 
            // columnWith
            // 
            this.columnWith.Text = "With";
            this.columnWith.Width = 398;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(108, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "&на:";
            // 
            // textWith
            // 
            this.textWith.Location = new System.Drawing.Point(108, 40);
            this.textWith.Name = "textWith";
            this.textWith.Size = new System.Drawing.Size(412, 21);
            this.textWith.TabIndex = 4;
            this.textWith.Text = "";
            this.textWith.TextChanged += new System.EventHandler(this.textWith_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "&заменять:";
            // 
            // textReplace
            // 
            this.textReplace.Location = new System.Drawing.Point(8, 40);
            this.textReplace.Name = "textReplace";
            this.textReplace.Size = new System.Drawing.Size(96, 21);
            this.textReplace.TabIndex = 2;
            this.textReplace.Text = "";
            this.textReplace.TextChanged += new System.EventHandler(this.textReplace_TextChanged);
            // 
            // checkActive
            // 
            this.checkActive.Checked = true;
            this.checkActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkActive.Location = new System.Drawing.Point(8, 0);
            this.checkActive.Name = "checkActive";
            this.checkActive.Size = new System.Drawing.Size(124, 20);
            this.checkActive.TabIndex = 0;
            this.checkActive.Text = "Заменять при вводе";
            // 
            // buttonReplace
            // 
            this.buttonReplace.Location = new System.Drawing.Point(352, 300);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new System.Drawing.Size(80, 24);
            this.buttonReplace.TabIndex = 7;
            this.buttonReplace.Text = "&Заменить";
            this.buttonReplace.Visible = false;
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // AutoCorrect
            // 
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Name = "AutoCorrect";
            this.Size = new System.Drawing.Size(528, 332);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        protected override void OnResize(EventArgs e) {
            base.OnResize (e);
            AdjustColumnSize();
        }

        internal void AdjustColumnSize() {
            // The replace column takes the width of the replace text box so that the two line up,
            // and the other column takes the rest of the client width less 2. With a client width
            // of 508 and a box width of 96, that gives 410.
            columnReplace.Width = textReplace.Width;
            columnWith.Width = listView.ClientSize.Width - columnReplace.Width - 2;
        }

        protected override void OnLoad(EventArgs e) {
            try {
                if(App.IsCreated) {
                    // Cloning keeps edits out of App.AutoCorrect.Entries until Apply hands the
                    // copy back.
                    list = (SortedList)App.AutoCorrect.Entries.Clone();
                    checkActive.Checked = App.Settings.UseAutoCorrect;
                    RefetchListView();
                    AdjustColumnSize();
                }
            } catch (Exception ex) {
                App.ShowError(ex);
            } finally {
                base.OnLoad (e);
            }
        }

        private void UpdateButtonState()
        {
            // Delete needs a selected row.
            buttonDelete.Enabled = listView.SelectedItems.Count > 0;
            bool enabled, replace;
            // Add and Replace share one position and only one is visible: Replace when the typed
            // key already exists, Add otherwise. The sorted list's indexer returns null for a
            // missing key. Either button is enabled only when both boxes hold text.
            enabled = list[textReplace.Text] != null;
            replace = textReplace.Text.Length != 0 &&
                textWith.Text.Length != 0;
            buttonReplace.Visible = enabled;
            buttonReplace.Enabled = replace;
            buttonAdd.Visible = !enabled;
            buttonAdd.Enabled = replace;
        }

        private void RefetchListView() {
            // The list view is hidden while it is refilled, and its rows follow the sorted list's
            // key order.
            listView.Visible = false;
            listView.Items.Clear();
            foreach (DictionaryEntry e in list) {
                listView.Items.Add(new ListViewItem(
                    new string[] { (string)e.Key, (string)e.Value }));
            }
            listView.Visible = true;
        }

        private void textReplace_TextChanged(object sender, EventArgs e) {
            // Selects the row nearest the typed text, and fills the replacement only on an exact,
            // case-sensitive match with that row's text, so partial typing moves the selection
            // without overwriting the replacement box.
            int n = FindText(textReplace.Text);
            if(n >= 0 && n < listView.Items.Count) {
                listView.Items[n].Selected = true;
                if(textReplace.Text == listView.Items[n].Text) {
                    textWith.Text = (string)list[textReplace.Text];
                }
            }
            UpdateButtonState();
        }

        private void textWith_TextChanged(object sender, EventArgs e) {
            UpdateButtonState();
        }

        /// <summary>
        /// Scans the rows in order with a case-insensitive comparison. It returns the matching
        /// index, the index before the first larger row, or the row count when every row is
        /// smaller. With rows "abc" and "def", "b" gives 0 and "a" gives -1, which the caller
        /// treats as no row.
        /// </summary>
        private int FindText(string value) {
            foreach(ListViewItem item in listView.Items) {
                string text = item.Text;
                int cmp = string.Compare(text, value, true);
                if(cmp == 0) {
                    return item.Index;
                } else if(cmp > 0) {
                    return item.Index - 1;
                }
            }
            return listView.Items.Count;
        }

        private void listView_Enter(object sender, EventArgs e) {
            UpdateButtonState();
        }

        private void buttonDelete_Click(object sender, EventArgs e) {
            try {
                // Delete is enabled only while a row is selected. The removed pair is put back
                // into the boxes so it can be edited and added again.
                ListViewItem item = listView.SelectedItems[0];
                list.Remove(item.Text);
                item.Remove();
                textReplace.Text = item.Text;
                textWith.Text = item.SubItems[1].Text;
            } catch (Exception ex) {
                App.ShowError(ex);
            } finally {
                UpdateButtonState();
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e) {
            list[textReplace.Text] = textWith.Text;
            // IndexOfKey gives the new key's sorted position, and the row is inserted at that same
            // index so rows stay aligned with the sorted list; a key past all the others is
            // appended.
            int n = list.IndexOfKey(textReplace.Text);
            if(n < listView.Items.Count) {
                listView.Items.Insert(n, new ListViewItem(
                    new string[] { textReplace.Text, textWith.Text}));
            } else {
                listView.Items.Add(new ListViewItem(
                    new string[] { textReplace.Text, textWith.Text }));
            }
            textReplace.Text = string.Empty;
            textWith.Text = string.Empty;
            UpdateButtonState();
        }

        private void buttonReplace_Click(object sender, EventArgs e) {
            list[textReplace.Text] = textWith.Text;
            // Replace is visible only when the key exists, so IndexOfKey finds it and the row at
            // the same index is updated in place.
            int n = list.IndexOfKey(textReplace.Text);
            listView.Items[n].Text = textReplace.Text;
            listView.Items[n].SubItems[1].Text = textWith.Text;
            textReplace.Text = string.Empty;
            textWith.Text = string.Empty;
            UpdateButtonState();
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e) {
            // Text is copied only while the list has focus, so a selection made by
            // textReplace_TextChanged does not overwrite what the user is typing.
            if(listView.Focused && listView.SelectedItems.Count > 0) {
                textReplace.Text = listView.SelectedItems[0].Text;
            }
            UpdateButtonState();
        }

        /// <summary>
        /// Entries read through Shell are merged straight into App.AutoCorrect.Entries, and
        /// imported values overwrite existing ones with the same key. The working copy is then
        /// replaced by a fresh clone, so pairs edited here but not yet applied are dropped. Errors
        /// are shown with a message, and the columns and buttons are refreshed either way.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e) {
            try {
                using(new WaitCursor()) {
                    SortedList shellList = Shell.GetAutoCorrectEntries();
                    SortedList appList = App.AutoCorrect.Entries;
                    foreach (DictionaryEntry de in shellList) {
                        appList[de.Key] = de.Value;
                    }
                    list = (SortedList)appList.Clone();
                    RefetchListView();
                    if (listView.Items.Count > 0) {
                        listView.Items[0].Selected = true;
                    }
                }
            } catch (Exception ex) {
                App.ShowError("Произошла ошибка при импорте данных из MS Word.\r\n\r\n", ex);
            }
            finally {
                AdjustColumnSize();
                UpdateButtonState();
            }
        }

        /// <summary>
        /// Hands the working copy to the application dictionary and stores the check box state as
        /// the setting.
        /// </summary>
        public void Apply() {
            if(list != null) {
                App.AutoCorrect.ReplaceAutoCorrectDictionary(list);
                App.Settings.UseAutoCorrect = checkActive.Checked;
            }
        }
    }
    #endregion

    #region AutoCorrectListView

    public class AutoCorrectListView : ListView {
        [DllImport("user32.dll")] static extern IntPtr SendMessage(
            HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private const int WM_STYLECHANGED = 0x007D;
        private const int SB_HORZ = 0;
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int SB_PAGERIGHT = 3;

        public AutoCorrectListView() {
        }

        protected override void WndProc(ref Message m) {
            // The control is fully repainted right after each vertical scroll.
            if(m.Msg == WM_VSCROLL) {
                base.WndProc(ref m);
                // Invalidate marks the whole client area, and Update paints it before WndProc
                // returns instead of waiting for a later paint message.
                Invalidate();
                Update();
            } else {
                base.WndProc(ref m);
            }
        }
    }
    #endregion
}
