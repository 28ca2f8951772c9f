/*
 * Lets the user pick an Excel file and map its columns onto the fields named in a supplied
 * dictionary, then builds a table of the mapped values. The constructor asks for the file, creates
 * the progress page that reads the workbook, and fills each combo box with the sheet's column
 * names. On load, the numbered labels receive the field captions, and a footer lists whichever
 * required fields are present. Reading Result reads the sheet through the progress page. It copies
 * each row into a table whose columns are the dictionary keys, taking each cell from the column
 * chosen in the matching combo box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Garrotro.Adf.StartupMaster.Core;
using Garrotro.Adf.StartupMaster.Interfaces;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Логика взаимодействия для ImportFromExcel.xaml
    /// </summary>
    public partial class ImportFromExcel : Page, IModalPage, IVerifiablenPage
    {
        private Garrotro.Adf.StartupMaster.Config.Pages.ImportProgressBarPage importProgressBarPage;
        private string fileName;
        /// <summary>
        /// Maps field key to caption; the order of the entries decides which numbered label and
        /// combo box belong to each field.
        /// </summary>
        private Dictionary<string, string> columnNameForModalWindow;
        /// <summary>
        /// Dictionary keys are lowercased and compared with these names to build the footer text.
        /// </summary>
        private string[] requiredFields = {"companyname", "code", "description", "fileas", "lastname"};

        public ImportFromExcel(Dictionary<string, string> _columnNameForModalWindow)
        {
            InitializeComponent();
            this.columnNameForModalWindow = _columnNameForModalWindow;
            // The file dialog opens during construction; a blank file name makes IsValid return
            // false.
            this.fileName = FileDialog.DialogGetFileName("Файлы Excel (*.xls,*.xlsx)|*.xls;*.xlsx");
            // Only the initial state of the header checkbox is passed here; later changes arrive
            // through IsContentHeaderInFirstRow_Click.
            this.importProgressBarPage = new Config.Pages.ImportProgressBarPage(this.fileName,IsContentHeaderInFirstRow.IsChecked);
            this.UpdateWindow(false);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //берем количество названий полей из Dictionary
            //делаем видимыми заголовки у modalLabel00-modalLabel17 
            //и вносим названия полей
            int i = 0;

            string requriredFieldCaption = string.Empty;

            foreach (Label label in GetLabelCollection())
            {
                // Labels are paired with dictionary entries by their position in the returned
                // list, so captions line up only while every modalLabel from 00 upward exists.
                var columnNameForModalWindowUnit = columnNameForModalWindow.ElementAt(i);

                if (requiredFields.Contains(columnNameForModalWindowUnit.Key.ToLower()))
                {
                    // Required captions are joined with " или ", so two required fields A and B
                    // give "A или B".
                    if (!string.IsNullOrEmpty(requriredFieldCaption)) requriredFieldCaption += " или ";
                    requriredFieldCaption += columnNameForModalWindowUnit.Value;
                }

                label.Content += "\"" + columnNameForModalWindow.ElementAt(i).Value + "\"";
                label.Visibility = Visibility.Visible;
                i++;
            }
            //делаем видимыми поля выбора полей для отображения
            foreach (ComboBox comboBox in GetComboBoxCollection())
            {
                comboBox.Visibility = Visibility.Visible;
            }

            // The footer content is a format string whose first placeholder receives the joined
            // captions; it is shown only when that text is not blank and at least one required
            // field is present.
            if (!string.IsNullOrWhiteSpace(frFooter.Content.ToString()) && !string.IsNullOrEmpty(requriredFieldCaption))
            {
                frFooter.Content = string.Format(frFooter.Content.ToString(), requriredFieldCaption);
                frFooter.Visibility = Visibility.Visible;
            }
        }//Page_Loaded

        public DataTable Result
        {
            get { return this.PrepareResultTable(); }
        }
        
        #region IVerifiablenPage Members
        public bool IsValid(out string message)
        {
            message = string.Empty;
            // Only checks that a file was chosen; message is always empty.
            return !string.IsNullOrWhiteSpace(this.fileName);
        }
        #endregion

        #region IModalPage Members
        public bool SaveAndCreate
        {
            // Always false, so ModalPage's OK button closes the dialog instead of calling Refresh.
            get { return false; }
        }
        #endregion

        #region IModalPage Members

        public void Refresh()
        {
        }

        #endregion

        //метод возвращает коллекцию меток
        private List<Label> GetLabelCollection()
        {
            List<Label> labelCollection = new List<Label>();
            string paddedIndex;
            for(int i = 0; i < this.columnNameForModalWindow.Count; i++)
            {
                // Indexes are padded to two digits, so 3 looks up modalLabel03 and 12 looks up
                // modalLabel12; names not found are skipped.
                paddedIndex = (i < 10) ? "0" + i.ToString() : i.ToString();

                if ( this.FindName("modalLabel"+paddedIndex) is System.Windows.Controls.Label)
                {
                    labelCollection.Add(this.FindName("modalLabel"+paddedIndex) as Label);
                }
            }
            return labelCollection;
        }
        
        //метод возвращает коллекцию листов выбора полей
        private List<ComboBox> GetComboBoxCollection()
        {
            string paddedIndex;
            List<ComboBox> comboBoxCollection = new List<ComboBox>();
            for (int i = 0; i < this.columnNameForModalWindow.Count; i++)
            {
                // Same two-digit lookup as GetLabelCollection, using modalComboBox names.
                paddedIndex = (i < 10) ? "0" + i.ToString() : i.ToString();
                if ((this.FindName("modalComboBox" + paddedIndex) is System.Windows.Controls.ComboBox))
                {
                    comboBoxCollection.Add(this.FindName("modalComboBox"+paddedIndex) as ComboBox);
                }
            }
            return comboBoxCollection;
        }
        //метод создает таблицу с названиями заголовков, равному количеству выбранных значений брать из comboBoxа,
        //и заполняет значениями из таблицы, созданной при чтении из экселя
        private DataTable PrepareResultTable()
        {
            //создаем заголовки таблицы
            DataTable resultTable = new DataTable("resultTable");
            // Without a progress page the table is returned with no columns.
            if (this.importProgressBarPage != null)
            {
                foreach (var key in this.columnNameForModalWindow.Keys)
                {
                    resultTable.Columns.Add(key);
                }
                // заполняем результирующую таблицу
                DataRow copyRow;
                // Combo box i supplies the source column for result column i, so there must be at
                // least as many combo boxes as dictionary keys.
                List<ComboBox> comboBoxCollection = GetComboBoxCollection();
                DataTable excelTable = null;
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    importProgressBarPage.Show();
                    importProgressBarPage.ReadSheet();
                    // Pumps the dispatcher until the progress page reports IsDone, so the window
                    // keeps rendering while the sheet is read.
                    while (!importProgressBarPage.IsDone)
                    {
                        DispatcherHelper.DoEvents();
                    }
                    excelTable = importProgressBarPage.resultTable;
                    importProgressBarPage.Hide();
                }
                catch (Exception ex)
                {
                    // After a read failure the error is shown and excelTable stays null, so the
                    // table has columns but no rows.
                    StartupMasterApp.Instance.ShowError(ex);
                } finally {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

                if (excelTable != null)
                {
                    foreach (DataRow rowXLSSource in excelTable.Rows)
                    {
                        copyRow = resultTable.NewRow();
                        for (int i = 0; i < resultTable.Columns.Count; i++)
                        {
                            // A blank selection (the " " entry that MappingComboBox adds) or no
                            // selection leaves the cell as DBNull.
                            if (comboBoxCollection[i].SelectedValue != null && comboBoxCollection[i].SelectedValue.ToString() != " ")
                            {
                                var incomingValue = rowXLSSource[comboBoxCollection[i].SelectedValue.ToString()].ToString().Trim();
                                // For the source column headed "Полное имя", a comma is inserted
                                // before the first space of the trimmed value: "aaa bbb ccc"
                                // becomes "aaa, bbb ccc".
                                if (comboBoxCollection[i].SelectedValue.ToString().Equals("Полное имя") && incomingValue.Contains(" "))
                                {
                                    copyRow[i] =
                                        incomingValue.Insert(
                                            incomingValue.IndexOf(" "), ",");
                                }
                                else
                                {
                                    copyRow[i] = incomingValue;
                                }
                            }
                        }
                        resultTable.Rows.Add(copyRow);
                    }
                }
            }
            return resultTable;
        }//PrepareResultTable

        //метод заключает заданную коллекцию colunms в коллекцию comboBoxCollection 
        private void MappingComboBox(List<string> columns)
        {
            //если столбцы есть в таблице
            if (columns != null && columns.Count > 0)
            {
                // Inserting the blank entry at index 0 changes the caller's list and lets a combo
                // box be left without a source column.
                columns.Insert(0, " ");
                List<ComboBox> comboBoxCollection = GetComboBoxCollection();
                int firstFieldNumber = 1;
                foreach (ComboBox comboBox in comboBoxCollection)
                {
                    comboBox.ItemsSource = columns;
                    //вариант, при котором в выбранных значениях не будут повторяться значения столбцов
                    //если колонки заканчиваются, и еще остались не заполненные комбобокса,
                    //то заполняются значениями, отличными от тех, что в них были вначале цикла 
                    //(на 2, на 1, с конца, либо значением, индекс которого на 1 больше, чем заполненные с индекса 0) 
                    //для случая, когда у не заполненного значения индекс границах всей коллекции, 
                    //заполняем собственный номер.
                    comboBox.SelectedIndex = firstFieldNumber % columns.Count;
                    comboBox.IsEnabled = true;
                    // Index 0, the blank entry, is skipped when the numbering wraps: with three
                    // items (blank, A, B) the boxes get indexes 1, 2, 1, 2 and so on, that is A,
                    // B, A, B.
                    firstFieldNumber = ((firstFieldNumber + 1) % columns.Count == 0)? firstFieldNumber + 2 : firstFieldNumber + 1;
                }
            }
        }//MapingComboBox

        private void UpdateWindow(bool needRefresh)
        {
            if (this.importProgressBarPage != null)
            {
                // Columns are mapped only when CheckManager returns an object; needRefresh is
                // passed to GetColumns so that a change to the header setting re-reads the column
                // list.
                if (this.importProgressBarPage.CheckManager() != null)
                {
                    MappingComboBox(this.importProgressBarPage.GetColumns(needRefresh));
                }
            }
        }//UpdateWindow
        
        private void IsContentHeaderInFirstRow_Click(object sender, RoutedEventArgs e)
        {
            if (this.importProgressBarPage != null)
            {
                // The new header setting is stored before the refresh so that the column names are
                // read with it.
                this.importProgressBarPage.IsContentHeaderInFirstRow = IsContentHeaderInFirstRow.IsChecked;
                this.UpdateWindow(true);
            }
        }//IsContentHeaderInFirstRow_Click
    } 
}
