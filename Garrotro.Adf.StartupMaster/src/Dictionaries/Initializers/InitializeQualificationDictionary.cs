/*
 * Builds and refreshes the qualification list page, whose data grid has a qualification column
 * followed by one column per selected currency code. Initialize and Execute obtain the page and
 * make sure its grid customizer has an XML document, either by merging the named dictionaries or
 * by starting with an empty DataGrid root. LoadQualificationList turns each element of that
 * document into a table row. Currency values go into columns matched by header, and every other
 * cell gets its default. RefreshQualificationList reveals hidden columns for the selected
 * currencies and loads the rows. It then reloads the currency selection and moves column data to
 * match the new sorted order. AddItem appends a new qualification with zero rates to the master
 * data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Core;
using System.Xml.Linq;

namespace Garrotro.Adf.StartupMaster.Dictionaries.Initializers
{
    class InitializeQualificationDictionary
    {
        /// <summary>
        /// Returns null when both arguments are null, because Initialize then has no page to
        /// create. If the merge of the named dictionaries fails on a qualification page, the
        /// customizer gets a document holding only an empty DataGrid root, so LoadQualificationList
        /// later finds no elements and adds no rows.
        /// </summary>
        public static FrameworkElement Execute(Page that, MasterSynchronization masterSync)
        {
            that = Initialize(that, masterSync);

            if (that is Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage)
            {
                if (!DictionariesInitialize.MergeDefaultAndCustomDictionaries(that, "Квалификации"))
                {
                    // Создадим пустой файл
                    (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Doc = new XDocument(
                        new XElement("DataGrid"));
                }
            }

            return that;
        }

        /// <summary>
        /// Reveals the first collapsed grid column and gives it the header, and visible columns
        /// keep their own headers. Calling this once per currency fills hidden columns from left to
        /// right. With three collapsed columns and the currencies EUR and USD, the first two become
        /// EUR and USD and the third stays hidden. When no column is collapsed, the header is not
        /// used anywhere.
        /// </summary>
        public static void SetColumn(Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage page, string header)
        {
            foreach (System.Windows.Controls.DataGridColumn column in page.frQualificationDataGrid.Columns)
            {
                if (column.Visibility == Visibility.Collapsed)
                {
                    column.Header = header;
                    column.Visibility = Visibility.Visible;
                    break;
                }
            }
        }

        /// <summary>
        /// Each selected currency is stored in ExtraValues under a key starting with
        /// QualificationCurrencySelected. It is mapped to the code option of the matching row in
        /// the first sheet of the currencies dictionary. Values with no matching row are skipped,
        /// duplicate selections give duplicate codes, and a missing dictionary gives an empty list.
        /// Sorting fixes the order that RefreshQualificationList compares against grid columns 1, 2
        /// and so on.
        /// </summary>
        public static List<String> GetQualificationCurrencies()
        {
            var list = new List<String>();
            if (DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны") != null)
            {
                var element = DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны");
                foreach (var pair in StartupMasterApp.Instance.ExtraValues.Where(x => x.Key.StartsWith("QualificationCurrencySelected")))
                {
                    if (element.FirstSheet.Find(x => x.StringOptions["Валюта"] == pair.Value) != null)
                    {
                        list.Add(element.FirstSheet.Find(x => x.StringOptions["Валюта"] == pair.Value).StringOptions["Код"]);
                    }
                }
            }        
            list.Sort();
            return list;
        }

        /// <summary>
        /// Works only when the page has a grid customizer with a table; otherwise the page is
        /// returned unchanged.
        /// </summary>
        public static FrameworkElement RefreshQualificationList(Page that, MasterSynchronization masterSync)
        {
            that = Initialize(that, masterSync);

            if (that is Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage &&
                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer != null &&
                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table != null)
            {
                // Headers are assigned before rows are loaded, because LoadQualificationList finds
                // currency columns by header and reads stored values only into visible columns.
                var currencies = GetQualificationCurrencies();
                foreach (string header in currencies)
                {
                    SetColumn(that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage, header);
                }
                
                // Execute with a null sync reuses this same page and only makes sure the document
                // exists.
                if ((that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Doc == null)
                {
                    Execute(that, null);
                }
                that = LoadQualificationList(that, masterSync);

                // The snapshot is taken before the currency reload, so values can still be read
                // from their old column positions while the live table is rewritten.
                var table = (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Copy();

                InitializeQualificationCurrency.ExecuteWithExtraReload();
                currencies = GetQualificationCurrencies();

                // Grid column i + 1 should hold currency i, because column 0 is the qualification
                // itself. When the header differs, data for currency i is copied from the snapshot
                // column whose grid header already matches it. If no column matches, it is reset
                // to the default. Grid column indexes are used directly as table column indexes.
                // Example: old headers EUR, USD and new list [USD]. At i = 0 the header EUR
                // differs and USD sits at grid index 2, so snapshot column 2 is copied into table
                // column 1.
                for (int i = 0; i < currencies.Count; i++)
                {
                    // Only cell data is moved in this loop; the grid headers are left as they are.
                    if ((that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).frQualificationDataGrid.Columns[i + 1].Header.ToString() != currencies[i])
                    {
                        var newColumns = (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).frQualificationDataGrid.Columns.Where(x => x.Header.ToString() == currencies[i]);
                        if (newColumns.Count() > 0)
                        {
                            for (int j = 0; j < (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Rows.Count; j++)
                            {
                                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Rows[j][i + 1] = table.Rows[j][(that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).frQualificationDataGrid.Columns.IndexOf(newColumns.ElementAt(0))];
                            }
                        }
                        else
                        {
                            // GetCurrencyValue with a null attribute always returns the column
                            // default, so the whole column is reset.
                            for (int j = 0; j < (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Rows.Count; j++)
                            {
                                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Rows[j][i + 1] = GetCurrencyValue(that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage, null, i + 1);
                            }
                        }
                    }
                }
                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.ReInitializeDataGrid();
            }
            return that;
        }

        /// <summary>
        /// Appends one row for each root child element that has a non-blank attribute named after
        /// the table's first column. Elements without it are skipped, and rows already in the table
        /// are kept. The customizer, its table and its document must all be present, or the page is
        /// returned unchanged.
        /// </summary>
        public static System.Windows.Controls.Page LoadQualificationList(System.Windows.Controls.Page that, MasterSynchronization masterSync)
        {
            if (that is Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage &&
                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer != null &&
                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table != null &&
                (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Doc != null)
            {
                foreach (XElement node in (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Doc.Root.Elements())
                {
                    if (node.Attribute((that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Columns[0].ColumnName) != null
                        && !String.IsNullOrWhiteSpace(node.Attribute((that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Columns[0].ColumnName).Value))
                    {
                        DataRow row = (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.NewRow();
                        row[0] = node.Attribute((that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Columns[0].ColumnName).Value;
                        // Every currency column starts at its default, so currencies that the
                        // element does not mention still get a value.
                        for (int i = 1; i < (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Columns.Count; i++)
                        {
                            row[i] = GetCurrencyValue(that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage, null, i);
                        }
                        foreach (XElement currency in node.Elements())
                        {
                            // Child elements are matched to grid columns by their CurrencyCode
                            // attribute; codes that no column header shows are ignored.
                            int j = GetCurrencyColumnIndex(that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage, currency.Attribute("CurrencyCode"));
                            if (j != -1)
                            {
                                // A matched column that is still collapsed gets its default
                                // instead of the stored Standard value.
                                row[j] = GetCurrencyValue(that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage, currency.Attribute("Standard"), j);
                            }
                        }
                        (that as Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage).dataGridCustomizer.Table.Rows.Add(row);
                    }
                }
            }
            return that;
        }

        /// <summary>
        /// Returns the index of the first grid column whose header text equals the attribute value,
        /// or -1 when the attribute is null or no header matches.
        /// </summary>
        private static int GetCurrencyColumnIndex(Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage page, XAttribute currency)
        {
            if (currency != null)
            {
                for (int i = 0; i < page.frQualificationDataGrid.Columns.Count; i++)
                {
                    if (page.frQualificationDataGrid.Columns[i].Header.ToString() == currency.Value)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// The stored value is used only when column i is visible and the attribute exists.
        /// Otherwise the table column's DefaultValue is returned as text. For a column whose
        /// default was never set, that value is DBNull, which becomes an empty string.
        /// </summary>
        private static String GetCurrencyValue(Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage page, XAttribute currencyValue, int i)
        {
            if (page.frQualificationDataGrid.Columns[i].Visibility != Visibility.Collapsed && currencyValue != null)
            {
                return currencyValue.Value;
            }
            else
            {
                return page.dataGridCustomizer.Table.Columns[i].DefaultValue.ToString();
            }
        }

        /// <summary>
        /// Creates a new qualification page only when none is passed and a sync object is
        /// available, then loads it through that object under the page title. A page that is passed
        /// in is returned as it is, without loading, and a null page with no sync returns null.
        /// </summary>
        private static Page Initialize(Page that, MasterSynchronization masterSync)
        {
            bool load = false;
            if (that == null)
            {
                load = true;
                if (masterSync == null)
                {
                    return that;
                }
                that = new Adf.StartupMaster.Config.Pages.StartUp.QualificationListPage();
            }

            if (masterSync != null)
            {
                if (load)
                {
                    masterSync.LoadPage(that, that.Title);
                }
            }

            return that;
        }

        /// <summary>
        /// Builds a Qualification element described by fileAs, with one QualificationRate child per
        /// currently selected currency code, each starting at Standard 0. It is appended to the
        /// element that AddXElement returns for MasterInfo/QualificationList. The children carry
        /// the CurrencyCode and Standard attributes that LoadQualificationList reads.
        /// </summary>
        public static void AddItem(string fileAs)
        {
            XElement node = new XElement("Qualification");
            node.SetAttributeValue("Description", fileAs);

            var currencies = GetQualificationCurrencies();

            foreach (string currency in currencies)
            {
                XElement rateNode = new XElement("QualificationRate");
                rateNode.SetAttributeValue("Standard", 0);
                rateNode.SetAttributeValue("CurrencyCode", currency);
                node.Add(rateNode);
            }
            StartupMasterApp.Instance.MasterSync.AddXElement("MasterInfo/QualificationList").Add(node);
        }
    }
}
