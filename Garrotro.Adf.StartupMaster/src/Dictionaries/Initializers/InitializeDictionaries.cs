/*
 * Builds page content for three dictionaries from data held by DictionariesManager. The calendar
 * and position initializers follow the same pattern. When no page is given and a synchronizer
 * exists, they create the page and load it through the synchronizer, and only in that case. A page
 * of the wrong type is returned untouched; otherwise they fill the page's grid customizer.
 * InitializeQualificationCurrency keeps a static currency list that Execute rebuilds from the
 * stored currency indexes and from the RUB, EUR and USD rows. ExecuteWithExtraReload uses that
 * list to renumber the selected-currency extra values and copy them into the changed keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;


using Garrotro.Adf.StartupMaster.Config.Pages;
using Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo;

namespace Garrotro.Adf.StartupMaster.Dictionaries.Initializers
{
    /// <summary>
    /// Класс создан для инициализации справочника Календарь. 
    /// </summary>
    class InitializeCalendarDictionary
    {
        /// <summary>
        /// Метод, выполняющий инициализацию справочника.
        /// </summary>
        /// <param name="that">Страница для инициализации, в которой это окно будет использоваться.</param>
        public static FrameworkElement Execute(Page that, MasterSynchronization masterSync)
        {
            // isLoaded marks a page created here, and only such a page is passed to
            // masterSync.LoadPage. With no page and no synchronizer, null is returned.
            Boolean isLoaded = false;
            if (that == null)
            {
                isLoaded = true;
                if (masterSync == null)
                    return that;
                that = new Config.Pages.CompanyInfo.CalendarPage();
            }

            // A page of any other type is returned unchanged, with nothing loaded into it.
            if (!(that is Config.Pages.CompanyInfo.CalendarPage))
                return that;

            if (masterSync != null)
            {
                if (isLoaded)
                {
                    masterSync.LoadPage(that, that.Title);
                }
            }

            // The grid is always loaded from this document. When the country, either dictionary or
            // the country's holiday sheet is missing, the document holds only the empty DataGrid
            // root.
            XDocument doc = new XDocument(new XElement("DataGrid"));

            if (Core.StartupMasterApp.Instance.ExtraValues.ContainsKey("CountryID") &&
                DictionariesManager.Instance.GetDictionaryByName("Праздничные_дни") != null &&
                DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны") != null)
            {
                DictionaryElement holidaysDictionary = DictionariesManager.Instance.GetDictionaryByName("Праздничные_дни");
                DictionaryElement countryDictionary = DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны");

                // The stored country index selects the country row whose "Страна" value names the
                // holiday sheet (spaces written as "_", as in the sheet names).
                int countryId = Core.StartupMasterApp.Instance.ParseIntExtra("CountryID", countryDictionary.FirstSheet.Count);
                if (countryDictionary.FirstSheet[countryId].StringOptions.ContainsKey("Страна"))
                {

                    List<DictionaryItem> holidaysByCountry = holidaysDictionary.GetSheetByName
                        (countryDictionary.FirstSheet[countryId].StringOptions["Страна"].Replace(" ", "_"));

                    if (holidaysByCountry != null)
                    {
                        // Only the first DataGrid among the page's logical children is used. Its
                        // name, passed through ViewManager.GetDataGridName, becomes the element
                        // name of every holiday row.
                        DataGrid dataGrid = ViewManager.FindLogicalChildren<DataGrid>(that as CalendarPage).ElementAtOrDefault(0); //столбцы датагрида
                        if (dataGrid != null && (that as CalendarPage).dataGridCustomizer.Table != null)
                        {
                            string dataGridName = ViewManager.GetDataGridName(dataGrid.Name);
                            foreach (DictionaryItem item in holidaysByCountry)
                            {
                                XElement element = new XElement(dataGridName);
                                if (item.DateTimeOptions.ContainsKey("Дата") && item.StringOptions.ContainsKey("Описание"))
                                {
                                    if (!String.IsNullOrWhiteSpace(item.StringOptions["Описание"]))
                                    {
                                        // The date goes into the table's first column as a
                                        // two-digit day plus the full month name in the current
                                        // culture; for example, day 7 gives 07 followed by the
                                        // month. The description goes into the second column.
                                        element.Add(new XAttribute((that as CalendarPage).dataGridCustomizer.Table.Columns[0].ColumnName,
                                            item.DateTimeOptions["Дата"].ToString("dd MMMM")));
                                        element.Add(new XAttribute((that as CalendarPage).dataGridCustomizer.Table.Columns[1].ColumnName,
                                            item.StringOptions["Описание"]));
                                    }
                                }

                                // The element is appended even when the item lacks a date or a
                                // non-blank description. In that case it has no attributes.
                                doc.Root.Add(element);
                            }
                        }
                    }
                }
            }
            (that as CalendarPage).dataGridCustomizer.Doc = doc;
            (that as CalendarPage).dataGridCustomizer.LoadFromXml();
            (that as CalendarPage).dataGridCustomizer.ReInitializeDataGrid();
            return that;
        }
    }

    /// <summary>
    /// Класс создан для инициализации справочника Должности. 
    /// </summary>
    class InitializePositionDictionary
    {
        /// <summary>
        /// Метод, выполняющий инициализацию справочника.
        /// </summary>
        /// <param name="that">Страница для инициализации, в которой это окно будет использоваться.</param>
        /// 
        public static FrameworkElement Execute(Page that, MasterSynchronization masterSync)
        {
            // Uses the same page creation and loading rules as the calendar initializer.
            Boolean isLoaded = false;
            if (that == null)
            {
                isLoaded = true;
                if (masterSync == null)
                    return that;
                that = new Config.Pages.PositionListPage();
            }

            if (!(that is Config.Pages.PositionListPage))
                return that;

            if (masterSync != null)
            {
                if (isLoaded)
                {
                    masterSync.LoadPage(that, that.Title);
                }
            }

            // When the industry branch has its own Должности sheet, the merged rows are already in
            // the grid and the page is returned as it is.
            if (DictionariesInitialize.MergeDefaultAndCustomDictionaries(that, "Должности"))
                return that;


            // Otherwise the customizer gets an empty DataGrid document. This path does not call
            // LoadFromXml or ReInitializeDataGrid.
            XDocument doc = new XDocument(new XElement("DataGrid"));
            (that as PositionListPage).dataGridCustomizer.Doc = doc;
            return that;
        }
    }


    /// <summary>
    /// Класс создан для инициализации множества валют в справочнике Квалификации.
    /// </summary>
    class InitializeQualificationCurrency
    {
        /// <summary>
        /// Shared by every method of this class and replaced on each Execute call.
        /// ExecuteWithExtraReload reads it immediately after calling Execute.
        /// </summary>
        private static List<String> currencyList;
        /// <summary>
        /// Дергаем внешнее расширение для обновления списка валют
        /// </summary>
        public static FrameworkElement ExecuteWithExtraReload()
        {
            // Rebuilds currencyList first, so the filtering below works on current dictionary
            // data.
            InitializeQualificationCurrency.Execute();
            List<String> newCurrencyList = new List<string>();

            // The first entry of the rebuilt list is always kept. Each later entry is kept only if
            // some QualificationCurrencySelected extra value equals it. Example: the list EUR,
            // RUB, USD with one selected value USD gives EUR, USD.
            if (currencyList.Count > 0)
            {
                newCurrencyList.Add(currencyList[0]);
            }

            for (int i = 1; i < currencyList.Count; i++)
            {
                if (Core.StartupMasterApp.Instance.ExtraValues.Any(x => x.Key.StartsWith("QualificationCurrencySelected") && x.Value == currencyList[i]))
                {
                    newCurrencyList.Add(currencyList[i]);
                }
            }

            // The count is taken once from a snapshot, and each pass removes the first matching
            // key. So every old QualificationCurrencySelected key is gone before the new ones are
            // written.
            for (int i = 0, count = Core.StartupMasterApp.Instance.ExtraValues.ToList().Where(x => x.Key.StartsWith("QualificationCurrencySelected")).Count(); i < count; i++)
            {
                Core.StartupMasterApp.Instance.ExtraValues.Remove(Core.StartupMasterApp.Instance.ExtraValues.First(x => x.Key.StartsWith("QualificationCurrencySelected")).Key);
            }

            // Keys are renumbered from 0 with no gaps. The EUR, USD example is saved as
            // QualificationCurrencySelected0 = EUR and QualificationCurrencySelected1 = USD.
            for (int i = 0; i < newCurrencyList.Count; i++)
            {
                Core.StartupMasterApp.Instance.SaveExtraValue("QualificationCurrencySelected" + i.ToString(), newCurrencyList[i]);
            }

            // The changed-key cache is brought in line with the renumbered values before the
            // method returns null.
            RefreshChangedKey();
            // Ничего не возвращаем.
            return null;
        }

        /// <summary>
        /// Метод, выполняющий инициализацию справочника.
        /// </summary>
        public static List<String> Execute()
        {
            // Currencies are added in this order: the one selected by BaseCurrencyID, then
            // NationalCurrencyID, then RUB, EUR and USD by their Валюта names. AddUniqueElement
            // drops repeats. For example, base EUR and national RUB give EUR, RUB, USD.
            currencyList = new List<String>();
            if (DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны") != null)
            {
                DictionaryElement countryDictionary = DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны");

                ParseAndAddCurrencyName(countryDictionary, "BaseCurrencyID");
                ParseAndAddCurrencyName(countryDictionary, "NationalCurrencyID");

                // Find reads StringOptions["Код"] on each row it checks. Any row it reaches
                // without a Код string option throws KeyNotFoundException.
                if (countryDictionary.FirstSheet.Find(x => x.StringOptions["Код"] == "RUB") != null)
                {
                    ParseAndAddCurrencyName(countryDictionary, countryDictionary.FirstSheet.Find(x => x.StringOptions["Код"] == "RUB").StringOptions["Валюта"]);
                }
                if (countryDictionary.FirstSheet.Find(x => x.StringOptions["Код"] == "EUR") != null)
                {
                    ParseAndAddCurrencyName(countryDictionary, countryDictionary.FirstSheet.Find(x => x.StringOptions["Код"] == "EUR").StringOptions["Валюта"]);
                }
                if (countryDictionary.FirstSheet.Find(x => x.StringOptions["Код"] == "USD") != null)
                {
                    ParseAndAddCurrencyName(countryDictionary, countryDictionary.FirstSheet.Find(x => x.StringOptions["Код"] == "USD").StringOptions["Валюта"]);
                }
            }
            return currencyList;
        }

        /// <summary>
        /// currencyType takes one of two forms. If it is an ExtraValues key, that key holds a row
        /// index, and the Валюта of that row is added. If no such key exists, currencyType is
        /// treated as the currency name itself and is added unless it is blank. Execute uses the
        /// second form for RUB, EUR and USD.
        /// </summary>
        private static void ParseAndAddCurrencyName(DictionaryElement countryDictionary, String currencyType)
        {
            if (Core.StartupMasterApp.Instance.ExtraValues.ContainsKey(currencyType))
            {
                int currencyId = Core.StartupMasterApp.Instance.
                    ParseIntExtra(currencyType, countryDictionary.FirstSheet.Count);
                AddUniqueElement(countryDictionary.FirstSheet[currencyId].StringOptions["Валюта"]);
            }
            else
            {
                if (!String.IsNullOrWhiteSpace(currencyType))
                {
                    AddUniqueElement(currencyType);
                }
            }
        }

        /// <summary>
        /// Keeps the list free of duplicates using List.Contains, which compares strings ordinally
        /// and case-sensitively.
        /// </summary>
        private static void AddUniqueElement(String content)
        {
            if (!currencyList.Contains(content))
                currencyList.Add(content);
        }

        /// <summary>
        /// Метод используемый для того чтобы сохранить ключ списка валюты в кешируемые ключи.
        /// На случай ее удаления или изменения.
        /// </summary>
        public static void RefreshChangedKey()
        {
            // Removes every QualificationCurrencySelected entry from ChangedKeys with the same
            // snapshot-count loop used above. It then copies each current matching extra value
            // into ChangedKeys, so the changed keys match the stored selection.
            for (int i = 0, count = Core.StartupMasterApp.Instance.ChangedKeys.ToList().Where(x => x.Key.StartsWith("QualificationCurrencySelected")).Count(); i < count; i++)
            {
                Core.StartupMasterApp.Instance.ChangedKeys.Remove(Core.StartupMasterApp.Instance.ChangedKeys.First(x => x.Key.StartsWith("QualificationCurrencySelected")).Key);
            }
            foreach (KeyValuePair<string, string> extraValue in Core.StartupMasterApp.Instance.ExtraValues.Where(x => x.Key.StartsWith("QualificationCurrencySelected")))
            {
                Core.StartupMasterApp.Instance.SaveChangedKey(extraValue.Key, extraValue.Value);

            }
        }
    }
}
