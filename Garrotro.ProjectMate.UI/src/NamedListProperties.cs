/*
 * Edits one named list row in a modal dialog: its name, its sort order, and up to four field
 * bindings, each pairing a field with a caption. The four field combos form a cascade: choosing a
 * field in one enables its caption box and the next combo, and each combo's items are rebuilt by
 * RefreshCombo so that fields picked in earlier combos or bound to other lists are left out.
 * OnLoad replays the stored bindings through this cascade. buttonOK_Click rejects duplicate fields
 * and then updates, adds or deletes rows in the NamedListBinding table of the same DataSet. The
 * Idle handler keeps OK disabled while the name is blank.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    public partial class NamedListProperties : ModalDialog
    {
		/// <summary>
		/// The field combos and caption boxes in cascade order. Index i of one array pairs with
		/// index i of the other, so the combo at position i supplies the field for the caption in
		/// the same position.
		/// </summary>
		private  Garrotro.Adf.UI.BasicControl.ComboBoxEx[] combos;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx[] textBoxes;

        /// <summary>
        /// Must be set before the dialog loads, because OnLoad reads it without a null check.
        /// </summary>
        private NamedListDataSet.NamedListRow selectedRow = null;

        /// <summary>
        /// The order maps each caption to its field index: position 0 is field 1, up to position 3
        /// for field 4. OnLoad and GetFieldIndex both rely on this order.
        /// </summary>
        private string[] fieldCaptions = new string[]{
                                                         Resources.NL_Field1,
                                                         Resources.NL_Field2, 
                                                         Resources.NL_Field3,
                                                         Resources.NL_Field4
                                                     };

        public NamedListProperties()
        {
            InitializeComponent();
            this.combos = new ComboBoxEx[]{this.comboField1, this.comboField2, this.comboField3, this.comboField4};
            this.textBoxes = new TextBoxEx[]{this.textField1, this.textField2, this.textField3, this.textField4};

        }

        public NamedListDataSet.NamedListRow SelectedRow
        {
            get 
            { 
                return this.selectedRow; 
            }
            set 
            { 
                selectedRow = value; 
            }
        }

        /// <summary>
        /// Performs tasks associated with the <see cref="E:OnLoad"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:EventArgs"/> that contains the event data.</param>
        /// <remarks>
        /// This processor handles dialog initialization and fills the controls from the selected named list.
        /// </remarks>
        protected override void OnLoad(EventArgs e)
        {
            // The Dispose method unsubscribes this handler. Without that, the static Idle event
            // would keep the dialog alive.
            Application.Idle += new EventHandler(this.Application_Idle);
            
            this.textName.Text = selectedRow["Name"].ToString();
            // Index 0 of the sort combo means ascending; buttonOK_Click uses the same mapping.
            this.comboSortOrder.SelectedIndex = selectedRow.SortOrderAscending ? 0 : 1;
            RefreshCombo(comboField1);
            
            // The handlers are attached only after the first combo is filled. From here on, every
            // index change cascades to the next combo.
            this.comboField1.SelectedIndexChanged += new EventHandler(this.comboField1_SelectedIndexChanged);
            this.comboField2.SelectedIndexChanged += new EventHandler(this.comboField2_SelectedIndexChanged);
            this.comboField3.SelectedIndexChanged += new EventHandler(this.comboField3_SelectedIndexChanged);
            this.comboField4.SelectedIndexChanged += new EventHandler(this.comboField4_SelectedIndexChanged);

            // Resetting all four combos to index 0 leaves only the first one active before the
            // stored bindings are replayed.
            comboField1.SelectedIndex = 0;
            comboField2.SelectedIndex = 0;
            comboField3.SelectedIndex = 0;
            comboField4.SelectedIndex = 0;

            NamedListDataSet.NamedListBindingRow[] bindings = selectedRow.GetNamedListBindingRows();
            for(int i = 0; i < bindings.Length; i++)
            {
                NamedListDataSet.NamedListBindingRow binding = bindings[i];
                // Setting SelectedItem fires SelectedIndexChanged, which enables and refills the
                // next combo before the next pass of the loop. For example, a binding with
                // UDFIndex 3 selects fieldCaptions[2], that is NL_Field3. The loop indexes the
                // four-element arrays by binding position.
                combos[i].SelectedItem = fieldCaptions[binding.UDFIndex - 1];
                textBoxes[i].Text = binding.UDFCaption.ToString();
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Disabled combos are skipped. An enabled combo whose text is already in the list throws,
        /// and the OK handler turns that into an error message.
        /// </summary>
        private void CheckField(ComboBoxEx combo, ArrayList fields)
        {
            if(combo.Enabled)
            {
                if(!fields.Contains(combo.Text))
                {
                    fields.Add(combo.Text);
                }
                else
                {
                    throw new InvalidOperationException(Resources.NL_Error);
                }
            }
        }

        /// <summary>
        /// The binding table is found by name in the DataSet that holds the selected row.
        /// </summary>
        internal NamedListDataSet.NamedListBindingDataTable Table
        {
            get{return (NamedListDataSet.NamedListBindingDataTable)selectedRow.Table.DataSet.Tables["NamedListBinding"];}
        }

        /// <summary>
        /// Handles the <see cref="E:buttonOK_Click"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        /// <remarks>
        /// This processor updates instant named list according to new selected parameters.
        /// </remarks>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // A failed check sets DialogResult to None so that the dialog stays open, and the
            // method returns before any data changes.
            try
            {
                ArrayList fields = new ArrayList();
                CheckField(comboField1, fields);
                CheckField(comboField2, fields);
                CheckField(comboField3, fields);
                CheckField(comboField4, fields);
            }
            catch (Exception error)
            {
                App.ShowError(error);
                this.DialogResult = DialogResult.None;
                return;
            }

            this.selectedRow.Name = this.textName.Text.Trim();
            this.selectedRow.SortOrderAscending = this.comboSortOrder.SelectedIndex == 0;
            // The binding table is looked up again here, the same way the Table property does it.
            NamedListDataSet.NamedListBindingDataTable table = (NamedListDataSet.NamedListBindingDataTable)this.selectedRow.Table.DataSet.Tables["NamedListBinding"];

            try
            {
                ComboBoxEx[] combos = new ComboBoxEx[]{this.comboField1, this.comboField2, this.comboField3, this.comboField4};
                ArrayList keptFields = new ArrayList();

                for(int i = 0; i < 4; i++)
                {
                    // Index 0 is the "none" entry, so only combos with a chosen field produce a
                    // binding.
                    if(combos[i].SelectedIndex > 0)
                    {
                        int field = GetFieldIndex(combos[i]);
                        keptFields.Add(field);
                        // FindByUDFIndex searches by the typed table's key, so each field index
                        // has at most one binding row. If the row belongs to another list, a new
                        // row is added instead, and its key can clash and raise
                        // ConstraintException.
                        NamedListDataSet.NamedListBindingRow binding = table.FindByUDFIndex(field);
                        if(binding != null && selectedRow.ID == binding.NamedListID)
                        {
                            binding.UDFCaption = textBoxes[i].Text.Trim();
                        }
                        else
                        {
                            table.AddNamedListBindingRow(selectedRow, field, textBoxes[i].Text.Trim());
                        }
                    }
                }

                // Bindings of this list whose field is no longer chosen in any combo are removed.
                foreach(NamedListDataSet.NamedListBindingRow oldBinding in selectedRow.GetNamedListBindingRows())
                {
                    if(!keptFields.Contains(oldBinding.UDFIndex))
                    {
                        oldBinding.Delete();
                    }
                }

                // Changes are committed only after every add, update and delete has succeeded.
                table.AcceptChanges();
            }
            catch (ConstraintException)
            {
                App.ShowError(Resources.NL_Error);
                this.DialogResult = DialogResult.None;
                // RejectChanges rolls back only the binding table. The Name and SortOrderAscending
                // values written to the selected row above stay changed.
                table.RejectChanges();
            }
            catch (Exception error)
            {
                if(Common.IsCriticalException(error))
                {
                    throw;
                }
                App.ShowError(error);
                this.DialogResult = DialogResult.None;
                table.RejectChanges();
            }
        }

        private int GetFieldIndex(ComboBoxEx combo)
        {
            // Returns the 1-based field index for the combo's text, for example 2 for NL_Field2.
            // Text found nowhere in fieldCaptions gives 0.
            return Array.IndexOf(fieldCaptions, combo.Text) + 1;
        }

        private void comboField1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Choosing "none" disables the caption box and the next combo. Disabling that
                // combo resets it through OnComboFieldEnbaledChanged, which carries the reset down
                // the rest of the cascade.
                bool enabled = comboField1.SelectedIndex != 0;
                this.textField1.Enabled = enabled;
                this.comboField2.Enabled = enabled;

                // The next combo is reset so that its earlier choice cannot clash with the new
                // selection here.
                this.comboField2.SelectedIndex = 0;
                if(enabled) RefreshCombo(comboField2);
            }
            catch(Exception ex)
            {
                if(Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void comboField2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                bool enabled = comboField2.SelectedIndex != 0;
                this.textField2.Enabled = enabled;
                this.comboField3.Enabled = enabled;

                this.comboField3.SelectedIndex = 0;

                if(enabled) RefreshCombo(comboField3);
            }
            catch(Exception ex)
            {
                if(Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void comboField3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                bool enabled = comboField3.SelectedIndex != 0;
                this.textField3.Enabled = enabled;
                this.comboField4.Enabled = enabled;

                this.comboField4.SelectedIndex = 0;
                if(enabled) RefreshCombo(comboField4);
            }
            catch(Exception ex)
            {
                if(Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void comboField4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The last combo has no next combo, so only its caption box follows it.
                bool enabled = comboField4.SelectedIndex != 0;
                this.textField4.Enabled = enabled;
            }
            catch(Exception ex)
            {
                if(Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                // Runs on every idle pass, so OK follows the name box without a TextChanged
                // handler. Non-critical errors are ignored silently here, because a message box
                // would reappear on every idle pass.
                this.buttonOK.Enabled = this.textName.Text.Trim().Length > 0;
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }
            }

        }

        /// <summary>
        /// Shared EnabledChanged handler for the four field combos. A combo that becomes enabled
        /// gets its items rebuilt, and every change of state returns it to "none".
        /// </summary>
        private void OnComboFieldEnbaledChanged(object sender, EventArgs e)
        {
            try
            {
                ComboBoxEx combo = (ComboBoxEx)sender;
                if(combo.Enabled)
                {
                    RefreshCombo(combo);
                }
                combo.SelectedIndex = 0;
            }
            catch(Exception ex)
            {
                if(Common.IsCriticalException(ex))
                {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Rebuilds the item list only while the combo is enabled. In every case it ends by
        /// selecting index 0.
        /// </summary>
        private void RefreshCombo(ComboBoxEx combo)
        {
            if(combo.Enabled)
            {
                StringCollection fields = new StringCollection();
                fields.AddRange(new string[]{Resources.NL_None, Resources.NL_Field1, Resources.NL_Field2, Resources.NL_Field3, Resources.NL_Field4});
                combo.Items.Clear();

                // Removes the texts chosen in the combos before this one in the cascade. For the
                // third combo, with Field2 and Field4 chosen in the first two, NL_None, NL_Field1
                // and NL_Field3 remain.
                for(int i = 0; i < Array.IndexOf(combos, combo) ; i++  )
                {
                    fields.Remove(combos[i].Text);
                }

                // Fields bound to other named lists are also removed, matched by formatting the
                // binding's UDFIndex with NL_FieldMask.
                foreach(NamedListDataSet.NamedListBindingRow row in Table.Rows)
                {
                    if(row.NamedListID != SelectedRow.ID)
                    {
                        fields.Remove(string.Format(Resources.NL_FieldMask, row.UDFIndex));
                    }
                }
                for(int i = 0; i < fields.Count; i++)
                {
                    combo.Items.Add(fields[i]);
                }
                
                // A combo left with only the "none" entry is disabled. That change raises
                // EnabledChanged again, which resets it to index 0.
                combo.Enabled = combo.Items.Count > 1;
            }
            combo.SelectedIndex = 0;
        }

    }
}
