/*
 * A grid editor that loads one localization table, lets the user add, edit and delete its rows,
 * and writes the whole table back on save. PostInitialize loads the rows through a stored
 * procedure named for TableName, builds one text column per data column, binds the table's default
 * view and applies RowFilter. Key columns recorded while RowFilter is set are hidden in the grid
 * and copied into newly added rows. So RowFilter must be set before PostInitialize runs. Saving
 * deletes every stored row, reinserts the current rows in one transaction, then clears Dirty and
 * reloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using Garrotro.Adf;
using Garrotro.Adf.Admin;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.CommandBars;
using Janus.Windows.GridEX;

namespace Garrotro.Adf.Admin.UI
{
    public class LocalizationObject : EditorControl
    {
        private GridLayoutManager gridLayoutManager1;
        private ColumnDefinition columnDefinition1;
        private RowDefinition rowDefinition1;
        private GridEx gridEx1;
        private IContainer components;

        private DataSet ds;
        /// <summary>
        /// The setter rebuilds keyColumns on every assignment. A filter with a {0} placeholder has
        /// each AND part filled from DataSource, e.g. "[ClassID] = {0} AND [ID] = {0}" becomes
        /// "[ClassID] = 12 AND [ID] = 7" when DataSource holds those values.
        /// </summary>
        public string RowFilter
        {
            get
            {
                return rowFilter;
            }
            set
            {
                keyColumns.Clear();
                rowFilter = value;
                if (rowFilter.Contains("{0}"))
                {
                    if (rowFilter.Contains("AND"))
                    {
                        string[] expressions = rowFilter.Split(new string[] { "AND" }, StringSplitOptions.RemoveEmptyEntries);
                        string exp1 = CalculateExpression(expressions[0].Trim());
                        string exp2 = CalculateExpression(expressions[1].Trim());
                        rowFilter = String.Format("{0} AND {1}", exp1, exp2);
                    }
                    else
                    {
                        rowFilter = CalculateExpression(rowFilter);
                    }
                }
            }
        }
        private string rowFilter;
        public string TableName
        {
            get
            {
                // The class comes from the DataSource "Class" field when present, otherwise from
                // the document's own class.
                Int16 classID = (DataSource.Contains("Class"))
                    ? (Int16)DataSource["Class"]
                    : DataSource.Document.Class;
                // A document of class Adf.LocalizationObject names its table directly in its Name
                // field.
                if (App.DocumentManager.GetClass("Adf.LocalizationObject") == classID)
                {
                    return (string)DataSource["Name"];
                }
                // Other classes use the second dot-separated part of the class name, e.g.
                // "Adf.Role" gives "Role", then "Trustee", then "TrusteeGlobal". A class name
                // without a dot throws here.
                string name = App.DocumentManager.GetClassName(classID);
                name = name.Split('.')[1];
                name = AdjustTableName(name);
                name += "Global"; 
                return name;
            }
        }

        /// <summary>
        /// Filled only by CalculateExpression: each entry pairs a grid column name with the
        /// DataSource value that new rows receive.
        /// </summary>
        private List<KeyColumnData> keyColumns = new List<KeyColumnData>();
        public LocalizationObject()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridEx1_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.gridEx1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // gridEx1
            // 
            this.gridLayoutManager1.SetAlignment(this.gridEx1, System.Drawing.ContentAlignment.TopLeft);
            this.gridEx1.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridEx1.AllowColumnDrag = false;
            this.gridEx1.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridEx1.CardBorders = false;
            this.gridEx1.ColumnAutoResize = true;
            this.gridLayoutManager1.SetColumnKey(this.gridEx1, "columnDefinition1");
            gridEx1_Layout_0.LayoutString = @"<GridEXLayoutData><RootTable><GroupCondition /></RootTable></GridEXLayoutData>";
            this.gridEx1.DesignTimeLayout = gridEx1_Layout_0;
            this.gridEx1.GroupByBoxVisible = false;
            this.gridEx1.Location = new System.Drawing.Point(2, 2);
            this.gridEx1.Name = "gridEx1";
            this.gridEx1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.gridLayoutManager1.SetRowKey(this.gridEx1, "rowDefinition1");
            this.gridEx1.Size = new System.Drawing.Size(524, 404);
            this.gridLayoutManager1.SetStretch(this.gridEx1, Garrotro.Adf.UI.Stretch.Fill);
            this.gridEx1.TabIndex = 0;
            this.gridEx1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridEx1.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEx1_CellEdited);
            this.gridEx1.RecordsDeleted += new System.EventHandler(this.gridEx1_RecordsDeleted);
            this.gridEx1.RecordAdded += new System.EventHandler(this.gridEx1_RecordAdded);
            // 
            // LocalizationObject
            // 
            this.Controls.Add(this.gridEx1);
            this.Name = "LocalizationObject";
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEx1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected override void PostInitialize()
        {
            base.PostInitialize();
            // The data must load first, because HideKeyColumns looks its columns up by name in the
            // grid that LoadGridData builds.
            LoadGridData();
            HideKeyColumns();
        }

        protected override void OnSaving(System.ComponentModel.CancelEventArgs e)
        {
            base.OnSaving(e);
            
            // The rows are written here directly. The save is then marked cancelled, and the
            // reload gives the grid fresh row states that match the database.
            SaveData(); 
            e.Cancel = true;
            Dirty = false;
            LoadGridData();
        }

        private string CalculateExpression(string expression)
        {
            // The column name is the text before '=' with spaces and brackets stripped, e.g. "
            // [ClassID] = {0}" gives "ClassID". It is stored under its grid name "Class".
            string columnName = expression.Split('=')[0];
            columnName = columnName.Trim(' ');
            columnName = columnName.Trim('[', ']');
            keyColumns.Add(new KeyColumnData(AdjustKeyColumnName(columnName), DataSource[columnName]));
            return String.Format(expression, DataSource[columnName]);
        }

        private void LoadGridData()
        {
            ds = App.DataManager.ExecuteDataSet("adfLocalizationObjectGetData", TableName);
            ds.DataSetName = "LocalizationObject";
            // Renaming the table makes TableName the name used both in the grid source and in the
            // script SaveData builds.
            ds.Tables[0].TableName = TableName;
            CreateGridColumns(ds.Tables[0].Columns);
            gridEx1.DataSource = ds.Tables[0].DefaultView;
            // The filter goes on the bound view, so the grid shows only the rows that match it,
            // while SaveData still walks every row.
            ApplyRowFilter();
        }

        private void ApplyRowFilter()
        {
            if (ds != null && ds.Tables.Count > 0 && !String.IsNullOrEmpty(RowFilter))
            {
                ds.Tables[0].DefaultView.RowFilter = AdjustRowFilter();
            }
        }
        private string AdjustRowFilter()
        {
            return AdjustKeyColumnName(RowFilter);
        }

        /// <summary>
        /// The rename applies anywhere in the string, so it serves both single column names and
        /// whole filter expressions.
        /// </summary>
        private string AdjustKeyColumnName(string name)
        {
            string str = name;
            if (str.Contains("ClassID"))
            {
                str = str.Replace("ClassID", "Class");
            }
            if (str.Contains("ClassState"))
            {
                str = str.Replace("ClassState", "State");
            }
            return str;
        }

        private string AdjustTableName(string tableName)
        {
            string adjustedName = tableName;
            switch (tableName)
            {
                case "Role":
                    adjustedName = "Trustee";
                    break;
                case "Command":
                    adjustedName = "UICommand";
                    break;

            }
            return adjustedName;
        }

        private void CreateGridColumns(DataColumnCollection tableColumns)
        {
            gridEx1.RootTable.Columns.Clear();
            foreach (DataColumn column in tableColumns)
            {
                // Every column is shown as editable text, whatever its data type.
                gridEx1.RootTable.Columns.Add(column.ColumnName, ColumnType.Text, EditType.TextBox);
            }
        }

        private void SaveData()
        {
            /*delete and insert transaction*/
            using (AdfConnection con = App.Session.CreateConnection())
            {
                con.Open();
                // XACT_ABORT ON makes any runtime error roll back the whole transaction, so the
                // delete and the inserts take effect together or not at all. If every row is
                // deleted, the script only empties the table.
                string script = string.Format("SET XACT_ABORT ON\nBEGIN TRANSACTION\nDELETE FROM {0}\n\n", QuoteIdentifier(TableName));
               bool first = true;
                // The Rows collection still holds rows marked Deleted, so they are skipped here.
                // The first kept row opens INSERT INTO and SELECT, and each later row adds a UNION
                // SELECT. Under UNION, identical rows collapse into one.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        if (first)
                        {
                            script += string.Format("INSERT INTO {0}\n", QuoteIdentifier(TableName));
                        }

                        string selectStatement = (first == true) ? "SELECT\n" : "\nUNION SELECT\n";
                        // Values follow ItemArray order, because the INSERT gives no column list.
                        // Int32 and null values go in bare, and all others are quoted as N'...'.
                        // For example (5, "It's", null) yields 5, N'It''s', NULL.
                        for (int i = 0; i < row.ItemArray.Length; i++)
                        {
                            bool isInteger = (row.ItemArray[i] is Int32);
                            bool isNull = (row.ItemArray[i] == DBNull.Value);
                            // Dates use a fixed invariant format with milliseconds, so the text
                            // does not depend on the user's culture.
                            string valueText = (row.ItemArray[i] is DateTime)
                                ? ((DateTime)row.ItemArray[i]).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture)
                                : Convert.ToString(row.ItemArray[i], CultureInfo.InvariantCulture);
                            valueText = EscapeChars(valueText);
                            selectStatement +=
                                ((isInteger||isNull) ? "" : "N'") + (isNull ? "NULL" : valueText) + ((isInteger ||isNull) ?  "" : "'") +
                                ((i == row.ItemArray.Length - 1) ? "" : "," + "\n");
                                
                        }
                        script += selectStatement;
                        first = false;
                    }
                }
                script += "\n\n\nCOMMIT TRANSACTION";
               
               using (AdfCommand com = new AdfCommand(script, con))
                {

                    // The script runs as one batch, and its result is not used.
                    com.ExecuteScalar();
                }
            }
           
        }

        private static string QuoteIdentifier(string name)
        {
            // Closing brackets are doubled, e.g. "a]b" becomes "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }

        private string EscapeChars(string input)
        {
            string str = input;
            if (input.Contains("'"))
            {
                str = str.Replace("'", "''");
            }
            return str;
        }

        private void HideKeyColumns()
        {
            if (keyColumns.Count > 0)
            {
                GridEXColumn col;
                foreach (KeyColumnData curr in keyColumns)
                {
                    // Each key column name must exist in the grid, which CreateGridColumns built
                    // from the loaded table.
                    col = gridEx1.RootTable.Columns[curr.Name];
                    col.Visible = false;
                }
            }
        }

        private void gridEx1_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            Dirty = true;
        }

        private void gridEx1_RecordAdded(object sender, EventArgs e)
        {
            // Every non-deleted row that is missing a key value gets the value from the filter, so
            // new rows match RowFilter and stay visible. Refetch then redraws the grid with the
            // filled values.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                foreach (KeyColumnData currKeyColumn in keyColumns)
                {
                    if (row[currKeyColumn.Name] == DBNull.Value || row[currKeyColumn.Name] == null)
                    {
                        row[currKeyColumn.Name] = currKeyColumn.Value;
                    }
                }
            }
            gridEx1.Refetch();
        }

        private void gridEx1_RecordsDeleted(object sender, EventArgs e)
        {
            Dirty = true;
        }
    }
}
