/*
 * Prepares the expense-code dictionary page and turns dictionary items into a DataTable shaped
 * like its grid. Execute gets a page via Initialize, which creates one and loads it through the
 * synchronizer only when none was passed. It then snapshots the grid as XML, optionally merges
 * default and custom dictionary data, and stores the snapshot as the grid document.
 * LoadDictionaryTable fills only the code and name columns by position, and AddItem appends an
 * ExpenseCode element to the synchronized master data.
 */
using Garrotro.Adf.StartupMaster.Config.Pages.StartUp;
using Garrotro.Adf.StartupMaster.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Garrotro.Adf.StartupMaster.Dictionaries;

namespace Garrotro.Adf.StartupMaster.Dictionaries.Initializers
{
    class InitializeExpenseCodeDictionary
    {          
        public static FrameworkElement Execute(Page that, MasterSynchronization masterSync, bool needLoadDictionaryToForm, out XDocument etalonDictionary)
        {
            etalonDictionary = new XDocument();
            // When both arguments are null, Initialize returns null, and the type check below
            // passes that null back.
            that = Initialize(that, masterSync);

            if (!(that is ExpenseCodeListPage))
                return that;

            new XDocument(new object[]{new XElement("DataGrid")});

            // Taken before the merge, so the out value reflects the grid before dictionary data
            // was added.
            etalonDictionary = (that as IDataGridPage).dataGridCustomizer.ToXml();

            if (needLoadDictionaryToForm)
            {
                DictionariesInitialize.MergeDefaultAndCustomDictionaries(that, "Типы_затрат");
                (that as ExpenseCodeListPage).dataGridCustomizer.Doc = etalonDictionary;
            }

            return that;
        }

        public static FrameworkElement Execute(Page that, MasterSynchronization masterSync)
        {
            XDocument xdoc;
            // Always merges and discards the snapshot.
            return Execute(that, masterSync, true, out xdoc);
        }

        public static DataTable LoadDictionaryTable(string tableName, List<DictionaryItem> sheet, IDataGridPage page)
        {
            DataTable dt = new DataTable(tableName);
            // Copies each grid column's name, type and expression. The writes below assume column
            // 0 holds the code and column 1 the name.
            foreach (DataColumn col in page.dataGridCustomizer.Table.Columns)
            {
                dt.Columns.Add(col.ColumnName, col.DataType, col.Expression);
            }

            if (sheet != null)
            {
                int i = 0;
                foreach (var item in sheet)
                {
                    var r = dt.NewRow();
                    // An integer code takes precedence over a string code under the same key.
                    if (item.IntOptions.ContainsKey("Код"))
                        r[0] = item.IntOptions["Код"];
                    else if (item.StringOptions.ContainsKey("Код"))
                        r[0] = item.StringOptions["Код"];

                    // A row is kept only with both a code and a non-blank name; an item with code
                    // 5 and name "  " is skipped.
                    if (!(r[0] is DBNull) && item.StringOptions.ContainsKey("Наименование") && !String.IsNullOrWhiteSpace(item.StringOptions["Наименование"]))
                    {
                        r[1] = item.StringOptions["Наименование"];

                        // i equals the number of rows already added, so inserts append in sheet
                        // order.
                        dt.Rows.InsertAt(r, i);
                        i++;
                    }
                }
            }

            return dt;
        }

        public static Page LoadExpenseCodeList(Page that, MasterSynchronization masterSync)
        {
            var p = that as ExpenseCodeListPage;
            // Reloads from XML only when the grid, its table and its document all exist.
            if (p != null && p.dataGridCustomizer != null && p.dataGridCustomizer.Table != null && p.dataGridCustomizer.Doc != null)
            {
                p.dataGridCustomizer.LoadFromXml();
            }
            return that;
        }

        private static Page Initialize(Page that, MasterSynchronization masterSync)
        {
            bool needLoadDictionaryToForm = false;

            // An existing page is returned untouched. Only a newly created one is loaded through
            // the synchronizer under its title.
            if (that == null)
            {
                needLoadDictionaryToForm = true;
                if (masterSync == null)
                    return that;

                // если страница не была показана пользователю
                that = new ExpenseCodeListPage();
            }

            if (masterSync != null)
            {
                if (needLoadDictionaryToForm)
                    masterSync.LoadPage(that, that.Title);
            }
            return that;
        }

		public static void AddItem(string fileAs, string code)
		{
            XElement elementDB = new XElement("ExpenseCode");
            elementDB.SetAttributeValue("Description", fileAs);
			elementDB.SetAttributeValue("Code", code);
            
			// Appended under the element returned for the MasterInfo/ExpenseCodeList path, with
			// the description and code as attributes.
			StartupMasterApp.Instance.MasterSync.AddXElement("MasterInfo/ExpenseCodeList").Add(elementDB);
		}
    }
}
