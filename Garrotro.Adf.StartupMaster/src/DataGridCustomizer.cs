/*
 * Adds editing behaviour to a WPF DataGrid whose ItemsSource is a DataGridPageSources collection,
 * and moves rows between a DataTable, an XDocument and the grid. The constructor hooks size, key,
 * mouse and text-input events on the grid itself. The public TextBox, CheckBox and ComboBox
 * handlers take typed senders, and callers pass the editor control. Editors are matched to row
 * values by their Name, which serves as the key into GetItem and HasPropertyError. LoadFromXml
 * fills Table from Doc, ReInitializeDataGrid pushes Table into the grid, and ToXml and
 * SynchroniseTable read the grid's items back out, so Table and Doc must be set before the methods
 * that use them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Xml.Linq;

namespace Garrotro.Adf.StartupMaster
{

    public class DataGridCustomizer
    {
        /// <summary>
        /// Raised at the end of ReInitializeDataGrid, after the rows are loaded and the blank row
        /// is ensured.
        /// </summary>
        public event ReInitializeDataGrid OnReInitialize;

        /// <summary>
        /// Set while a combo box dropdown is open; ComboBox_SelectionChanged commits only while it
        /// is true and clears it after committing.
        /// </summary>
        bool comboBoxInEdit = false;

        DataGrid dataGrid = null;
        /// <summary>
        /// The editor text box that has focus, set in TextBox_GotFocus and cleared in
        /// TextBox_LostFocus; the Left, Right and Escape handling does nothing while it is null.
        /// </summary>
        TextBox currentTextBox = null;
        DataTable contentTable = null;
        /// <summary>
        /// Shared by the Doc property, by LoadFromXml, which reads it, and by ToXml, which replaces
        /// it.
        /// </summary>
        XDocument doc = null;

        public DataGridCustomizer(DataGrid _dataGrid)
        {
            dataGrid = _dataGrid;
            // The text-box, check-box and combo-box handlers are not subscribed here.
            DataGridEventHandler();
        }

        public DataTable Table
        {
            get
            {
                return contentTable;
            }
            set
            {
                contentTable = value;
            }
        }

        public XDocument Doc
        {
            get
            {
                return doc;
            }
            set
            {
                doc = value;
            }
        }

        //=====================================================================
        public void ReInitializeDataGrid()
        {
            // Does nothing for other item sources; Table must be set, since its row count is read.
            if (dataGrid.ItemsSource is DataGridPageSources)
            {
                if (Table.Rows.Count > 0)
                {
                    (dataGrid.ItemsSource as DataGridPageSources).Load(Table);
                    // Load copies every table row, blank ones included, so empty items are
                    // stripped before a blank row is added back.
                    DeleteEmptyRows();
                }
                (dataGrid.ItemsSource as DataGridPageSources).AddNewItem(false);
                if (OnReInitialize != null)
                {
                    OnReInitialize();
                }
            }
        }

        private void DataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Pinning MinHeight and MaxHeight to the actual height fixes the grid at the height it
            // had when this fired, so adding rows does not grow it.
            if (sender is DataGrid)
            {
                (sender as DataGrid).MinHeight = (sender as DataGrid).ActualHeight;
                (sender as DataGrid).MaxHeight = (sender as DataGrid).ActualHeight;
            }
        }

        //=====================================================================
        private void DataGridEventHandler()
        {
            dataGrid.SizeChanged += new SizeChangedEventHandler(DataGrid_SizeChanged);
            dataGrid.PreviewKeyDown += new KeyEventHandler(DataGrid_PreviewKeyDown);
            dataGrid.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(DataGrid_PreviewMouseLeftButtonDown);
            dataGrid.PreviewTextInput += new TextCompositionEventHandler(DataGrid_PreviewTextInput);

        }

        //=====================================================================
        public void TextBox_GotFocus(TextBox sender, RoutedEventArgs e)
        {
            // Shows the helper controls named DaySelector and ButtonSelector that sit in the same
            // Grid as the text box; LostFocus hides them again.
            if (sender.Parent is Grid && (sender.Parent as Grid).FindName("DaySelector") is DatePicker)
            {
                ((sender.Parent as Grid).FindName("DaySelector") as DatePicker).Visibility = Visibility.Visible;
            }

            if (sender.Parent is Grid && (sender.Parent as Grid).FindName("ButtonSelector") is Button)
            {
                ((sender.Parent as Grid).FindName("ButtonSelector") as Button).Visibility = System.Windows.Visibility.Visible;
            }

            currentTextBox = sender;
            currentTextBox.SelectAll();
            // The count is taken first and the first non-current item is removed on each pass,
            // because removing from SelectedItems while enumerating a query over it would throw.
            // Example: three rows selected with the second one current gives a count of 2, and two
            // passes leave only the second selected.
            int count = dataGrid.SelectedItems.OfType<object>().Where(item => item != dataGrid.CurrentItem).Count();
            for (int i = 0; i < count; i++)
            {
                dataGrid.SelectedItems.Remove(dataGrid.SelectedItems.OfType<object>().Where(item => item != dataGrid.CurrentItem).First());
            }
        }

        //=====================================================================
        public void TextBox_LostFocus(TextBox sender, RoutedEventArgs e)
        {
            // CommitEdit pushes the editor values into the row item; the red border appears only
            // when the commit fails and the item reports an error for this editor's Name.
            if (sender.BindingGroup.CommitEdit() == false
                && sender.BindingGroup.Items[0] is IDataGridItemSource
                && (sender.BindingGroup.Items[0] as IDataGridItemSource).HasPropertyError(sender.Name))
            {
                // In error the box gets margin 0 with a 0.5 red border, otherwise margin 1 and no
                // border; TextBox_TextChanged restores the normal look once the value is valid
                // again.
                sender.Margin = new Thickness(0);
                sender.BorderThickness = new Thickness(0.5);
                sender.BorderBrush = Brushes.Red;
            }
            else
            {
                sender.Margin = new Thickness(1);
                sender.BorderThickness = new Thickness(0);
                sender.BorderBrush = Brushes.Transparent;
            }

            if (sender.Parent is Grid && (sender.Parent as Grid).FindName("DaySelector") is DatePicker)
            {
                ((sender.Parent as Grid).FindName("DaySelector") as DatePicker).Visibility = System.Windows.Visibility.Hidden;
            }

            if (sender.Parent is Grid && (sender.Parent as Grid).FindName("ButtonSelector") is Button)
            {
                ((sender.Parent as Grid).FindName("ButtonSelector") as Button).Visibility = System.Windows.Visibility.Hidden;
            }

            // Clearing it turns off the caret-based Left and Right moves and the Escape undo until
            // another editor gets focus.
            currentTextBox = null;
        }

        //=====================================================================
        public void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is DataGrid)
            {
                DataGrid currentDataGrid = sender as DataGrid;

                if (currentDataGrid.CurrentItem != null)
                {
                    // Up and Down are swallowed whenever a current item exists, so at the first or
                    // last row the key does nothing instead of reaching the editor. Setting both
                    // SelectedItem and CurrentItem keeps the selection on the row that becomes
                    // current.
                    if (e.Key == Key.Up)
                    {
                        e.Handled = true;
                        int i = currentDataGrid.Items.IndexOf(currentDataGrid.CurrentItem);

                        if (i - 1 >= 0)
                        {
                            currentDataGrid.SelectedItem = currentDataGrid.Items[i - 1];
                            currentDataGrid.CurrentItem = currentDataGrid.Items[i - 1];
                        }
                    }
                    else if (e.Key == Key.Down)
                    {
                        e.Handled = true;
                        int i = currentDataGrid.Items.IndexOf(currentDataGrid.CurrentItem);
                        if (i + 1 < currentDataGrid.Items.Count)
                        {
                            currentDataGrid.SelectedItem = currentDataGrid.Items[i + 1];
                            currentDataGrid.CurrentItem = currentDataGrid.Items[i + 1];
                        }
                    }
                    else if (e.Key == Key.Left)
                    {
                        // The cell changes only when the caret is already at the start of the
                        // text; otherwise the key moves the caret inside the text box as usual.
                        if (currentDataGrid.CurrentCell.IsValid
                            && currentTextBox != null && currentTextBox.CaretIndex == 0)
                        {
                            if (currentDataGrid.CurrentCell.Column.DisplayIndex - 1 >= 0)
                            {
                                // Picks the neighbouring cell from SelectedCells by display index,
                                // which assumes SelectedCells holds the current row's cells in
                                // display order.
                                currentDataGrid.CurrentCell = currentDataGrid.SelectedCells[currentDataGrid.CurrentCell.Column.DisplayIndex - 1];

                                e.Handled = true;
                            }
                        }
                    }
                    else if (e.Key == Key.Right)
                    {
                        // Right leaves the cell when the caret is at the end or the whole text is
                        // selected, as it is right after TextBox_GotFocus calls SelectAll.
                        if (currentDataGrid.CurrentCell.IsValid
                            && currentTextBox != null && (currentTextBox.CaretIndex == currentTextBox.Text.Length ||
                            currentTextBox.SelectionLength == currentTextBox.Text.Length))
                        {
                            if (currentDataGrid.CurrentCell.Column.DisplayIndex + 1 < currentDataGrid.Columns.Count)
                            {
                                currentDataGrid.CurrentCell = currentDataGrid.SelectedCells[currentDataGrid.CurrentCell.Column.DisplayIndex + 1];
                                e.Handled = true;
                            }
                        }
                    }
                    else if (e.Key == Key.Escape)
                    {
                        // Escape is consumed only when there is something to undo; otherwise it
                        // goes on to the grid's own handling.
                        if (currentTextBox != null && currentTextBox.CanUndo)
                        {
                            currentTextBox.Undo();
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        //=====================================================================
        public void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DataGrid)
            {
                DataGrid currentDataGrid = sender as DataGrid;
                // A press inside the row header strip, with one pixel of slack, moves focus to the
                // grid itself and away from any cell editor.
                if (Mouse.GetPosition(currentDataGrid).X < currentDataGrid.RowHeaderWidth + 1)
                {
                    currentDataGrid.Focus();
                }
            }
        }

        //=====================================================================
        public void TextBox_PreviewTextInput(TextBox sender, TextCompositionEventArgs e)
        {
            // Typing into the last row's editor is what grows the grid by a new blank row.
            AddNewRow(sender);
        }

        /// <summary>
        /// Открытие списка (комбо-бокса)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ComboBox_DropDownOpen(ComboBox sender, EventArgs e)
        {
            comboBoxInEdit = true;
        }

        /// <summary>
        /// Закрытие списка
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ComboBox_DropDownClosed(ComboBox sender, EventArgs e)
        {
            comboBoxInEdit = false;
        }

        public void DataGrid_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender is DataGrid)
            {
                DataGrid dgSender = sender as DataGrid;
                DataGridCellInfo currentCell = dgSender.CurrentCell;
                if (currentCell.IsValid)
                {
                    if (dgSender.ItemsSource is DataGridPageSources)
                    {
                        // Indexes the source by the item's position in Items, so grid order must
                        // match collection order. When that row is not in edit, focus is moved
                        // with a Next traversal from the cell's content before the text is
                        // handled.
                        if ((dgSender.ItemsSource as DataGridPageSources)[dgSender.Items.IndexOf(dgSender.CurrentItem)].InEdit == false)
                        {
                            dgSender.CurrentCell.Column.GetCellContent(dgSender.CurrentItem).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                    }
                }
            }
        }

        public void TextBox_TextChanged(TextBox sender, TextChangedEventArgs e)
        {
            if (sender.BindingGroup.Items[0] is IDataGridItemSource)
            {
                // Comparing the stored value with the text skips the commit when nothing changed,
                // for instance when the binding itself sets the text.
                if ((sender.BindingGroup.Items[0] as IDataGridItemSource).GetItem()[sender.Name] != sender.Text)
                {
                    sender.BindingGroup.CommitEdit();
                    if ((sender.BindingGroup.Items[0] as IDataGridItemSource).HasPropertyError(sender.Name) == false)
                    {
                        // This only clears an error border; new errors are shown on LostFocus, not
                        // while typing.
                        if (sender.BorderBrush != Brushes.Transparent)
                        {
                            sender.Margin = new Thickness(1);
                            sender.BorderThickness = new Thickness(0);
                            sender.BorderBrush = Brushes.Transparent;
                        }
                    }
                }
            }
        }

        public void CheckBox_Checked(CheckBox sender, RoutedEventArgs e)
        {
            if (sender.BindingGroup.Items[0] is IDataGridItemSource)
            {
                // The stored value is compared with IsChecked as text, "True" or "False", so a
                // commit happens only on a real change.
                if ((sender.BindingGroup.Items[0] as IDataGridItemSource).GetItem()[sender.Name] != sender.IsChecked.ToString())
                {
                    sender.BindingGroup.CommitEdit();
                }
            }
        }

        public void ComboBox_SelectionChanged(ComboBox sender, RoutedEventArgs e)
        {
            if (sender.BindingGroup.Items[0] is IDataGridItemSource)
            {
                // Combo values are stored as the selected index in text form, for example "2" for
                // the third entry. A change is committed only while a dropdown is open, so a
                // selection set from code does not write back.
                if ((sender.BindingGroup.Items[0] as IDataGridItemSource).GetItem()[sender.Name] != sender.SelectedIndex.ToString())
                {
                    if (comboBoxInEdit == true)
                    {
                        sender.BindingGroup.CommitEdit();
                        comboBoxInEdit = false;
                    }
                }
            }
        }

        //=====================================================================
        private void AddNewRow(object sender)
        {
            object currentItem = null;

            if (sender is TextBox)
            {
                currentItem = (sender as TextBox).BindingGroup.Items[0];
            }

            IDataGridItemSource gridRow = dataGrid.Items[0] as IDataGridItemSource;
            // The current item must be the grid's last item, and the empty check reads IsEmptyRow
            // of the grid's first item; a new row is forced when that flag is false or unset.
            if (currentItem != null &&
                dataGrid.Items.IndexOf(currentItem) == dataGrid.Items.Count - 1 &&
                dataGrid.ItemsSource is DataGridPageSources && gridRow != null)
            {
                if (gridRow.IsEmptyRow == false || gridRow.IsEmptyRow == null)
                {
                    (dataGrid.ItemsSource as DataGridPageSources).AddNewItem(true);
                }

            }
        }

        //=====================================================================
        public DataTable MergeDataTables(DataTable majorTable, DataTable minorTable, List<string> uniqueFields)
        {
            int count = 0;
            bool isEquals = true;
            if (minorTable != null)
            {
                // Both tables are changed in place: the minor table gains missing columns and is
                // reordered, and rows from it are appended to the major table, which is also the
                // return value.
                foreach (var column in majorTable.Columns.OfType<DataColumn>())
                {
                    // A major column is added to the minor table when its name is missing there.
                    // Existing rows get the column's default value.
                    if (minorTable.Columns.Contains(column.ColumnName) == false)
                    {
                        minorTable.Columns.Add(column.ColumnName, column.DataType, column.Expression);
                        for (int i = 0; i < minorTable.Rows.Count; i++)
                        {
                            minorTable.Rows[i][column.ColumnName] = column.DefaultValue;
                        }
                    }
                }

                // Ordering the minor columns like the major ones lines up the positional
                // comparison below; the major columns take the first positions, so any extra minor
                // columns end up after them.
                foreach (var column in majorTable.Columns.OfType<DataColumn>())
                {
                    if (minorTable.Columns.Contains(column.ColumnName) == true)
                    {
                        minorTable.Columns[column.ColumnName].SetOrdinal(column.Ordinal);
                    }
                }

                // Empty rows are dropped first so they can neither block an incoming row as a
                // duplicate nor stay in the result.
                DeleteEmptyRows(majorTable);

                foreach (var minorRow in minorTable.Rows.OfType<DataRow>())
                {
                    DataRow newRow = majorTable.NewRow();

                    isEquals = true;
                    // A row is rejected if any unique field already has the same text in some
                    // major row. The match is exact and case-sensitive, and fields missing from
                    // either table are ignored. Because added rows join majorTable, duplicates
                    // within the minor table are dropped too. Example: with uniqueFields ["Login"]
                    // and "sa" present, another "sa" is skipped but "SA" is not.
                    foreach (string field in uniqueFields)
                    {
                        if (majorTable.Columns.Contains(field) == true
                            && minorTable.Columns.Contains(field) == true)
                        {
                            foreach (var majorRow in majorTable.Rows.OfType<DataRow>())
                            {
                                if (minorRow[field].ToString() == majorRow[field].ToString())
                                {
                                    isEquals = false;
                                    break;
                                }
                            }
                            if (isEquals == false)
                            {
                                break;
                            }
                        }
                    }

                    if (isEquals == true)
                    {
                        foreach (var majorRow in majorTable.Rows.OfType<DataRow>())
                        {
                            count = 0;
                            isEquals = true;
                            // Values are compared by position, trimmed and lowercased, up to the
                            // shorter column count. The row counts as a duplicate only when the
                            // matches equal the minor column count, which needs the minor table to
                            // have no extra columns. Example: with 3 columns each, rows "a, b, 1"
                            // and " A, b, 1" give a count of 3 and the minor row is skipped.
                            for (int i = 0;
                                i < majorTable.Columns.Count
                                    && i < minorTable.Columns.Count; i++)
                            {
                                if (majorRow[i].ToString().Trim().ToLower() == minorRow[i].ToString().Trim().ToLower())
                                {
                                    count++;
                                }
                            }
                            if (count == minorTable.Columns.Count)
                            {
                                isEquals = false;
                                break;
                            }
                        }

                        if (isEquals == true)
                        {
                            foreach (var column in majorTable.Columns.OfType<DataColumn>())
                            {
                                if (minorTable.Columns.Contains(column.ColumnName) == true)
                                {
                                    // Values are copied by column name, so columns that exist only
                                    // in the minor table are left out of the new row.
                                    newRow[column.ColumnName] = minorRow[column.ColumnName];
                                }
                            }
                            majorTable.Rows.Add(newRow);
                        }
                    }
                }
                // Removes incoming rows that were blank; with a null minorTable nothing is changed
                // at all.
                DeleteEmptyRows(majorTable);
            }
            return majorTable;
        }

        private void DeleteEmptyRows(DataTable majorTable)
        {
            // Counting first and removing the first match on each pass avoids changing Rows while
            // it is being enumerated.
            int count = majorTable.Rows.OfType<DataRow>().Where(item => IsEmptyRow(item.ItemArray)).Count();
            for (int i = 0; i < count; i++)
            {
                majorTable.Rows.Remove(majorTable.Rows.OfType<DataRow>().Where(item => IsEmptyRow(item.ItemArray)).First());
            }
        }

        private void DeleteEmptyRows()
        {
            // Removing through the source calls its RemoveItem, which adds a fresh blank item when
            // no empty one is left, and the loop stops after the counted removals, so that new
            // item stays. Example: with two empty rows, the first removal adds nothing, and the
            // second leaves none, so a new blank item is added.
            int count = dataGrid.Items.OfType<IDataGridItemSource>().Where(item => IsEmptyRow(item)).Count();
            for (int i = 0; i < count; i++)
            {
                (dataGrid.ItemsSource as DataGridPageSources).RemoveAt(dataGrid.Items.IndexOf(
                    dataGrid.Items.OfType<IDataGridItemSource>().Where(item => IsEmptyRow(item)).First()));
            }
        }

        //=====================================================================
        public static bool IsEmptyRow(object[] row)
        {
            bool isBool = false;
            int count = 0;
            for (int i = 0; i < row.Length; i++)
            {
                // A cell that parses as boolean "False" counts as empty, along with blank cells.
                // So a row of only unchecked boxes is empty, while a checked box is data.
                bool parsedValue;
                // bool.TryParse ignores case, so "false" also counts, while "True" makes the row
                // non-empty.
                isBool = bool.TryParse(row[i].ToString(), out parsedValue) && parsedValue == false;
                if (string.IsNullOrWhiteSpace(row[i].ToString()) || isBool == true)
                {
                    count++;
                }
            }

            // A zero-length row counts as empty. Example: {"", "False", " "} gives 3 of 3 and is
            // empty, while {"", "True"} gives 1 of 2 and is not.
            if (count == row.Length)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //=====================================================================
        public static bool IsEmptyRow(IDataGridItemSource item)
        {
            // The item's own flag wins when it is set; only a null flag falls back to inspecting
            // its values.
            if (item.IsEmptyRow != null)
            {
                return (bool)item.IsEmptyRow;
            }
            else
            {
                return IsEmptyRow(item.GetItem().Values.ToArray());
            }
        }

        //=====================================================================
        public XDocument ToXml()
        {
            // Each call starts a new document and replaces Doc, so earlier results are not kept in
            // this object.
            doc = new XDocument(new XElement("DataGrid"));
            string tagName = ViewManager.GetDataGridName(dataGrid.Name);
            bool isAdd = true;
            XElement element = null;
            foreach (var item in dataGrid.Items.OfType<IDataGridItemSource>())
            {
                // Items with validation errors are left out of the output entirely.
                if (item.HasError == false)
                {
                    isAdd = true;
                    // An element the item builds itself is written whenever it has content;
                    // otherwise one attribute is added per value, and the element is written only
                    // if at least one value is not blank.
                    element = item.ToXml();

                    if (element == null)
                    {
                        isAdd = false;
                        element = new XElement(tagName);
                        Dictionary<string, string> values = item.GetItem();

                        foreach (var itemValue in values)
                        {
                            isAdd |= !string.IsNullOrWhiteSpace(itemValue.Value);
                            element.Add(new XAttribute(itemValue.Key, itemValue.Value));
                        }
                    }
                    if (isAdd == true)
                    {
                        // Prevents writing a bare element with no attributes, children or text.
                        if (element.HasElements || element.HasAttributes || !element.IsEmpty)
                        {
                            doc.Root.Add(element);
                        }
                    }
                }
            }
            return doc;
        }

        public DataTable SynchroniseTable()
        {
            // Clears the rows but keeps the columns; every grid item, blank ones included, then
            // becomes a row, and each of its keys must name a Table column.
            Table.Clear();

            foreach (var item in dataGrid.Items.OfType<IDataGridItemSource>())
            {
                DataRow row = Table.NewRow();
                Dictionary<string, string> values = item.GetItem();
                foreach (var value in values)
                {
                    row[value.Key] = value.Value;
                }
                Table.Rows.Add(row);
            }
            return Table;
        }

        public void LoadFromXml()
        {
            if (Doc != null)
            {
                // Rows are appended to what Table already holds, and Doc must have a root element.
                foreach (var item in Doc.Root.Elements())
                {
                    DataRow row = Table.NewRow();
                    foreach (var attribute in item.Attributes())
                    {
                        // Attributes with no matching column or a blank value are skipped, so an
                        // element with none of them still adds an all-empty row.
                        if (Table.Columns.Contains(attribute.Name.ToString())
                            && string.IsNullOrWhiteSpace(attribute.Value) == false)
                        {
                            row[attribute.Name.ToString()] = attribute.Value;
                        }
                    }
                    Table.Rows.Add(row);
                }
            }
        }

        public void SetColumnVisible(string columnName, Visibility visible)
        {
            foreach (var item in dataGrid.Columns)
            {
                // Matches the header text exactly and stops at the first match.
                if (item.Header.ToString() == columnName)
                {
                    item.Visibility = visible;
                    break;
                }
            }
        }
    }
}
