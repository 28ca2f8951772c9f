using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Garrotro.Adf.Data;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.Admin.UI
{
    /// <summary>
    /// Edits the rows of a document table directly: the table is picked in the list at the top,
    /// its rows are edited in the grid, and Save writes the changed values back by row ID.
    /// </summary>
    public class DirectEditorControl : UserControl
    {
        private ComboBoxEx comboTable;
        private GridEx grid;
        private DataTable table;

        public DirectEditorControl()
        {
            comboTable = new ComboBoxEx();
            grid = new GridEx();
            SuspendLayout();
            comboTable.Name = "comboTable";
            comboTable.Dock = DockStyle.Top;
            comboTable.DropDownStyle = ComboBoxStyle.DropDownList;
            grid.Name = "grid";
            grid.Dock = DockStyle.Fill;
            grid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            grid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            grid.GroupByBoxVisible = false;
            Controls.Add(grid);
            Controls.Add(comboTable);
            ResumeLayout(false);

            foreach (Document document in App.DocumentManager.Documents)
            {
                if (!string.IsNullOrEmpty(document.TableName) && !comboTable.Items.Contains(document.TableName))
                {
                    comboTable.Items.Add(document.TableName);
                }
            }
            comboTable.SelectedIndexChanged += new EventHandler(comboTable_SelectedIndexChanged);
        }

        private string TableName
        {
            get { return (string)comboTable.SelectedItem; }
        }

        /// <summary>
        /// Reads the rows of the chosen table again, dropping unsaved changes.
        /// </summary>
        public void RefreshData()
        {
            if (TableName == null)
            {
                return;
            }
            table = new DataTable(TableName);
            using (AdfCommand command = new AdfCommand("SELECT * FROM " + QuoteIdentifier(TableName), App.Session.CreateConnection()))
            {
                command.CommandType = CommandType.Text;
                using (AdfDataAdapter adapter = new AdfDataAdapter(command))
                {
                    adapter.Fill(table);
                }
            }
            grid.DataSource = table;
        }

        /// <summary>
        /// Writes the added, changed and deleted rows (of a changed row, only its changed values).
        /// </summary>
        public void Save()
        {
            if (table == null)
            {
                return;
            }
            grid.UpdateData();
            using (AdfConnection connection = App.Session.CreateConnection())
            {
                connection.Open();
                foreach (DataRow row in table.Rows)
                {
                    List<DataColumn> columns = new List<DataColumn>();
                    foreach (DataColumn column in table.Columns)
                    {
                        if (row.RowState == DataRowState.Added ? row[column] != DBNull.Value
                            : row.RowState == DataRowState.Modified && !row[column, DataRowVersion.Original].Equals(row[column]))
                        {
                            columns.Add(column);
                        }
                    }
                    string sql;
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                            sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", QuoteIdentifier(TableName),
                                string.Join(", ", columns.ConvertAll(c => QuoteIdentifier(c.ColumnName)).ToArray()),
                                string.Join(", ", columns.ConvertAll(c => "@p" + c.Ordinal).ToArray()));
                            break;
                        case DataRowState.Modified:
                            if (columns.Count == 0)
                            {
                                continue;
                            }
                            sql = string.Format("UPDATE {0} SET {1} WHERE [ID] = @ID", QuoteIdentifier(TableName),
                                string.Join(", ", columns.ConvertAll(c => QuoteIdentifier(c.ColumnName) + " = @p" + c.Ordinal).ToArray()));
                            break;
                        case DataRowState.Deleted:
                            sql = string.Format("DELETE FROM {0} WHERE [ID] = @ID", QuoteIdentifier(TableName));
                            break;
                        default:
                            continue;
                    }
                    using (AdfCommand command = new AdfCommand(sql, connection))
                    {
                        command.CommandType = CommandType.Text;
                        foreach (DataColumn column in columns)
                        {
                            command.Parameters.AddWithValue("@p" + column.Ordinal, row[column]);
                        }
                        if (row.RowState != DataRowState.Added)
                        {
                            command.Parameters.AddWithValue("@ID", row["ID", DataRowVersion.Original]);
                        }
                        command.ExecuteNonQuery();
                    }
                }
            }
            RefreshData();
        }

        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        private void comboTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshData();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
    }
}
