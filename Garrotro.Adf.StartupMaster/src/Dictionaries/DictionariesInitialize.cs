/*
 * Connects the dictionaries loaded by DictionariesManager to the configuration pages.
 * InitializeDictionary picks the initializer for a DictionaryClass value. Page initializers such
 * as the position one call MergeDefaultAndCustomDictionaries. It reads the selected industry
 * branch and loads two sheets, the branch's custom sheet and the ALL sheet, into DataTables shaped
 * like the page's grid table. It then merges them and appends the result to that table.
 * ChoiceOfLoadingDictionaryTable chooses the table loader by dictionary name.
 * AddItemToCustomDictionary writes a Description entry under a MasterInfo "<name>List" path, the
 * same naming that DictionariesManager.LoadDictionary reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;


using Garrotro.Adf.StartupMaster.Core;
using Garrotro.Adf.StartupMaster.Config.Pages;
using Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo;
using System.Data;

namespace Garrotro.Adf.StartupMaster.Dictionaries
{
    /// <summary>
    /// Класс для инициализации. 
    /// </summary>
    static class DictionariesInitialize
    {
        /// <summary>
        /// Each case passes the page and the synchronizer to one initializer and returns the page
        /// it gives back. A DictionaryClass value with no case returns null, so callers must handle
        /// a null element.
        /// </summary>
        public static FrameworkElement InitializeDictionary(Page that, 
            MasterSynchronization masterSync, DictionaryClass dictionary)
        {
            // Выбор и вызов нужного метода инициализации 
            // в зависимости от переданного параметра класса для конструкции switch
            switch (dictionary)
            {
                case DictionaryClass.Calendar:
                    return Adf.StartupMaster.Dictionaries.Initializers.InitializeCalendarDictionary.Execute(that, masterSync);
                case DictionaryClass.Position:
                    return Adf.StartupMaster.Dictionaries.Initializers.InitializePositionDictionary.Execute(that, masterSync);
                case DictionaryClass.Qualification:
                    return Adf.StartupMaster.Dictionaries.Initializers.InitializeQualificationDictionary.Execute(that, masterSync);
                case DictionaryClass.QualificationCurrency:
                    // QualificationCurrency does not use an Execute method; it goes to the
                    // qualification initializer's RefreshQualificationList instead.
                    return Adf.StartupMaster.Dictionaries.Initializers.InitializeQualificationDictionary.RefreshQualificationList(that, masterSync);
                case DictionaryClass.ExpenseCode:
                        return Adf.StartupMaster.Dictionaries.Initializers.InitializeExpenseCodeDictionary.Execute(that, masterSync);
                case DictionaryClass.ActivityType:
                        return Adf.StartupMaster.Dictionaries.Initializers.InitializeActivityTypeDictionary.Execute(that, masterSync);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns true only after the merged rows have been added to the page's grid table and the
        /// grid has been rebuilt. False means no rows were added, and a caller such as
        /// InitializePositionDictionary.Execute then falls back to its own empty setup. This
        /// requires four things: that must be an IDataGridPage, an IndustryBranchID extra value
        /// must exist, and both the requested dictionary and the Сферы_деятельности dictionary must
        /// be loaded.
        /// </summary>
        public static bool MergeDefaultAndCustomDictionaries(FrameworkElement that, String dictionaryName)
        {
            if (that is IDataGridPage && 
                StartupMasterApp.Instance.ExtraValues.ContainsKey("IndustryBranchID") &&
                DictionariesManager.Instance.GetDictionaryByName(dictionaryName) != null &&
                DictionariesManager.Instance.GetDictionaryByName("Сферы_деятельности") != null)
            {
                DictionaryElement IndustryBranchDictionary = DictionariesManager.Instance.GetDictionaryByName("Сферы_деятельности");
                DictionaryElement currentDictionary = DictionariesManager.Instance.GetDictionaryByName(dictionaryName);

                int industryBranchId = StartupMasterApp.Instance.
                    ParseIntExtra("IndustryBranchID", IndustryBranchDictionary.FirstSheet.Count);

                // The selected branch row must have a Код_РМ string option that names the custom
                // sheet. The page must already have a grid table, because the loaded tables copy
                // its columns.
                if (IndustryBranchDictionary.FirstSheet[industryBranchId].StringOptions.ContainsKey("Код_РМ")
                    && (that as IDataGridPage).dataGridCustomizer.Table != null)
                {
                    // если conthain то делаем merge
                    List<DictionaryItem> customDitionaryList = currentDictionary.GetSheetByName
                        (IndustryBranchDictionary.FirstSheet[industryBranchId].StringOptions["Код_РМ"]);

                    // GetSheetByName returns null when no sheet has the Код_РМ name. For
                    // dictionaries that fall to the local loader, this produces a table with the
                    // page's columns and no rows.
                    DataTable customTable = ChoiceOfLoadingDictionaryTable(dictionaryName, "customTable", customDitionaryList, that);

                    // The sheet named ALL supplies the default rows, loaded the same way as the
                    // custom sheet.
                    List<DictionaryItem> defaultDitionaryList = currentDictionary.GetSheetByName("ALL");
                    DataTable defaultTable = ChoiceOfLoadingDictionaryTable(dictionaryName, "allTable", defaultDitionaryList, that);

                    (that as IDataGridPage).dataGridCustomizer.MergeDataTables(customTable, defaultTable, new List<string>());

                    //Добавляем все строки из сформированной таблицы в общий с кастомными модулями документ обобщенных настроек
                    foreach (var row in customTable.Select("", customTable.Columns.Contains("Code") ? "Code" : "Description"))
                    {
                        // Rows are read from customTable after the merge. They are sorted by Code
                        // when that column exists and by Description otherwise. Each row is copied
                        // by column name into a new row of the page table. This works because the
                        // loaded tables were built from that table's column names.
                        DataRow newrow = (that as IDataGridPage).dataGridCustomizer.Table.NewRow();
                        foreach (DataColumn col in customTable.Columns)
                        {
                            newrow[col.ColumnName] = row[col.ColumnName];
                        }
                        (that as IDataGridPage).dataGridCustomizer.Table.Rows.Add(newrow);
                    }
                    (that as IDataGridPage).dataGridCustomizer.ReInitializeDataGrid();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Метод, возвращающий выбраную (по первому/второму параметрам) таблицу данных
        /// </summary>
        /// <param name="dictionaryName">Название искомого справочника</param>
        /// <param name="tableName">Название создаваемой таблицы</param>
        /// <param name="sheet">Выбранный лист в справочнике</param>
        /// <param name="that">Указатель на страницу, с которой вызывается функция</param>
        private static DataTable ChoiceOfLoadingDictionaryTable(string dictionaryName, string tableName, 
            List<DictionaryItem> sheet, FrameworkElement that) 
        {
            // The match is by substring. Any name containing Типы_затрат or Виды_деятельности uses
            // that dictionary's own loader. Every other name, such as Должности, uses the local
            // LoadDictionaryTable.
            if (dictionaryName.Contains("Типы_затрат"))
            {
                return Adf.StartupMaster.Dictionaries.Initializers.InitializeExpenseCodeDictionary.
                    LoadDictionaryTable(tableName, sheet, that as IDataGridPage);
            }
            else if (dictionaryName.Contains("Виды_деятельности"))
            {
                return Adf.StartupMaster.Dictionaries.Initializers.InitializeActivityTypeDictionary.
                    LoadDictionaryTable(tableName, sheet, that as IDataGridPage);
            }
            else
            {
                return LoadDictionaryTable("customTable", sheet, that as IDataGridPage);
            }
        }

        /// <summary>
        /// Builds a table with the same column names, types and expressions as the page's grid
        /// table, so the page must already have that table. Only the first column is filled, with
        /// each item's non-blank Наименование. Items without that key are skipped, the same as
        /// blank ones. A null sheet gives an empty table that has only the columns. Example: items
        /// named Engineer, a blank value, and Manager give two rows, Engineer then Manager.
        /// </summary>
        private static DataTable LoadDictionaryTable(string tableName, List<DictionaryItem> sheet, IDataGridPage page)
        {
            DataTable newTable = new DataTable(tableName);

            foreach (DataColumn col in page.dataGridCustomizer.Table.Columns)
            {
                newTable.Columns.Add(col.ColumnName, col.DataType, col.Expression);
            }

            if (sheet != null)
            {
                int index = 0;
                foreach (DictionaryItem Item in sheet)
                {
                    if (Item.StringOptions.ContainsKey("Наименование"))
                    {
                        if (!String.IsNullOrWhiteSpace(Item.StringOptions["Наименование"]))
                        {
                            DataRow newRow = newTable.NewRow();
                            newRow[0] = Item.StringOptions["Наименование"]; // записываем в первую колонку
                            // index counts only the rows actually inserted, so each InsertAt
                            // places the new row at the end and sheet order is kept.
                            newTable.Rows.InsertAt(newRow, index);
                            index++;
                        }
                    }
                }
            }
            return newTable;
        }

        //метод для добавления записей в кастомный словарь
        public static void AddItemToCustomDictionary(string dictionaryName, string fileAs)
        {
            // Adds one child element named after the dictionary, with the text in a Description
            // attribute, under the node returned by AddXElement for MasterInfo/<name>List. For
            // example, name Position and text Engineer give a Position element with Description
            // Engineer under MasterInfo/PositionList.
            XElement position = new XElement(dictionaryName);
            position.SetAttributeValue("Description", fileAs);
            StartupMasterApp.Instance.MasterSync.AddXElement("MasterInfo/" + dictionaryName + "List").Add(position);
        }
    }
}
