/*
 * Prepares the activity-type dictionary page and turns dictionary items into a DataTable shaped
 * like that page's grid. Execute gets a page through Initialize, which creates one and registers
 * it only when none was passed. It then snapshots the grid as XML, optionally merges default and
 * custom dictionary data, and stores the snapshot as the grid document. LoadDictionaryTable maps
 * item options to the first four grid columns by position, and AddItem appends an ActivityType
 * element to the synchronized master data.
 */
using Garrotro.Adf.StartupMaster.Config.Pages.StartUp;
using Garrotro.Adf.StartupMaster.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Garrotro.Adf.StartupMaster.Dictionaries.Initializers
{
    static class InitializeActivityTypeDictionary
    {          
        public static FrameworkElement Execute(Page that, MasterSynchronization masterSync, bool needLoadDictionaryToForm, out XDocument etalonDictionary)
        {
            etalonDictionary = new XDocument();
            // When both the page and the synchronizer are null, Initialize returns null and the
            // type check below returns null as well.
            that = Initialize(that, masterSync);

            if (!(that is ActivityTypeListPage))
                return that;

            new XDocument(new object[]{new XElement("DataGrid")});

            // The snapshot is taken before the merge, so the out value holds the grid as it was
            // before dictionary data was added.
            etalonDictionary = (that as IDataGridPage).dataGridCustomizer.ToXml();

            if (needLoadDictionaryToForm)
            {
                DictionariesInitialize.MergeDefaultAndCustomDictionaries(that, "Виды_деятельности");
                (that as ActivityTypeListPage).dataGridCustomizer.Doc = etalonDictionary;
            }

            return that;
        }

        public static FrameworkElement Execute(Page that, MasterSynchronization masterSync)
        {
            XDocument xdoc;
            // This overload always merges and discards the snapshot.
            return Execute(that, masterSync, true, out xdoc);
        }

        public static DataTable LoadDictionaryTable(string tableName, List<DictionaryItem> sheet, IDataGridPage page)
        {
            DataTable dt = new DataTable(tableName);
            // Copies each grid column's name, type and expression. The positional writes below
            // assume at least four columns: code, name, project type and billable.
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
                    // An integer code takes precedence over a string code stored under the same
                    // key.
                    if (item.IntOptions.ContainsKey("Код"))
                        r[0] = item.IntOptions["Код"];
                    else if (item.StringOptions.ContainsKey("Код"))
                        r[0] = item.StringOptions["Код"];

                    if (item.StringOptions.ContainsKey("Наименование") && !String.IsNullOrWhiteSpace(item.StringOptions["Наименование"]))
                        r[1] = item.StringOptions["Наименование"];

                    // Rows lacking a code or a non-blank name are dropped; project type and
                    // billable are filled only for rows that are kept.
                    if (!(r[0] is DBNull) && !(r[1] is DBNull))
                    {
                        if (item.IntOptions.ContainsKey("Тип_проекта"))
                            r[2] = item.IntOptions["Тип_проекта"];

                        var billable = false;
                        if (item.StringOptions.ContainsKey("Оплачивается") && !String.IsNullOrWhiteSpace(item.StringOptions["Оплачивается"]))
                        {
                            // A value that does not parse leaves billable false, e.g. "True" gives
                            // true but "yes" gives false.
                            bool.TryParse(item.StringOptions["Оплачивается"], out billable);
                        }
                        r[3] = billable;
                        billable = false;

                        // i counts the rows added so far, so each insert lands at the end and the
                        // sheet order is kept.
                        dt.Rows.InsertAt(r, i);
                        i++;
                    }                    
                }
            }

            return dt;
        }

        public static Page LoadActivityTypeList(Page that, MasterSynchronization masterSync)
        {
            var page = that as ActivityTypeListPage;
            // Reloads from XML only when the grid, its table and its document all exist; otherwise
            // the page is returned unchanged.
            if (page != null && (page.dataGridCustomizer != null && page.dataGridCustomizer.Table != null 
                && page.dataGridCustomizer.Doc != null))
            {
                page.dataGridCustomizer.LoadFromXml();
            }
            return that;
        }

        private static Page Initialize(Page that, MasterSynchronization masterSync)
        {
            bool needLoadDictionaryToForm = false;

            // A page that was already shown is returned as is. Only a newly created page is passed
            // to LoadPage with its title.
            if (that == null)
            {
                needLoadDictionaryToForm = true;
                if (masterSync == null)
                    return that;

                // если страница не была показана пользователю
                that = new ActivityTypeListPage();
            }

            if (masterSync != null)
            {
                if (needLoadDictionaryToForm)
                    masterSync.LoadPage(that, that.Title);
            }
            return that;
        }

		public static void AddItem(string fileAs, string code, string subject, bool billable)
		{
            XElement elementDB = new XElement("ActivityType");
            elementDB.SetAttributeValue("Description", fileAs);
			elementDB.SetAttributeValue("ProjectTypeID", subject);
			elementDB.SetAttributeValue("Billable", billable);

			// Appended under the element returned for the MasterInfo/ActivityTypeList path;
			// subject is stored as ProjectTypeID.
			StartupMasterApp.Instance.MasterSync.AddXElement("MasterInfo/ActivityTypeList").Add(elementDB);
        }
    }
}
