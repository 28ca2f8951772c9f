/*
 * A WPF page that collects one company's master data, either blank for a new company or prefilled
 * to edit a row of an existing table. Controls named "fr" + key + "MasterInfo" tie the parts
 * together: the edit constructor fills them from a key/value map, and PrepareResultTable reads
 * them back into a DataTable row whose column names are those keys. After load the company name is
 * mirrored into the FileAs field, and star markers show whether either name is filled. IsValid
 * rejects a FileAs that another row of the supplied table already uses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Interfaces;
using Garrotro.Adf.StartupMaster.Dictionaries;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Interaction logic for CreateCompanyPage.xaml
    /// </summary>
    public partial class CreateCompanyPage : Page, IModalPage, IVerifiablenPage
    {
        /// <summary>
        /// Field values keyed by the middle part of a control name, e.g. "Country" for
        /// frCountryMasterInfo; empty unless the edit constructor supplies a map.
        /// </summary>
        private Dictionary<string, string> _elementsMasterInfo = new Dictionary<string, string>();
        /// <summary>
        /// Built on the first PrepareResultTable call and reused afterwards, so rows accumulate
        /// across calls.
        /// </summary>
        private DataTable _resultTable;
        /// <summary>
        /// Existing company table in edit mode. It is null for a new company, which turns off the
        /// uniqueness check in IsValid and makes the result columns come from control names.
        /// </summary>
        private DataTable _table;
        private List<string> _positionList;
        /// <summary>
        /// Row of _table being edited. IsValid skips it so a company may keep its own FileAs; -1
        /// matches no row.
        /// </summary>
        private int _selectedIndex = -1;

        public CreateCompanyPage(List<string> positionList)
        {
            InitializeComponent();
            _positionList = positionList;
            LoadDictionaries();
        }

        public CreateCompanyPage(Dictionary<string, string> elementsMasterInfo, DataTable table, int selectedIndex, List<string> positionList)
        {
            InitializeComponent();
            _elementsMasterInfo = elementsMasterInfo;
            _selectedIndex = selectedIndex;
            _table = table;
            frSaveAndCreate.IsChecked = false;
            frSaveAndCreate.Visibility = Visibility.Collapsed;
            _positionList = positionList;
            LoadDictionaries();
            object field;
            foreach (var item in _elementsMasterInfo)
            {
                // Keys with no matching control are ignored. Setting Text here fires TextChanged,
                // but the page is not loaded yet, so UpdateFileAs leaves the stored FileAs alone.
                field = FindName("fr" + item.Key + "MasterInfo");
                if (field != null)
                {
                    if (field is TextBox)
                        (field as TextBox).Text = item.Value;
                    else if (field is ComboBox)
                    {
                        // An editable combo box takes any text. A non-editable one changes only
                        // when the value is among its items; otherwise it keeps its current
                        // selection.
                        if ((field as ComboBox).IsEditable)
                            (field as ComboBox).Text = item.Value;
                        else if ((field as ComboBox).Items.Contains(item.Value))
                            (field as ComboBox).SelectedIndex = (field as ComboBox).Items.IndexOf(item.Value);
                    }
                }
            }
        }

        private void LoadDictionaries()
        {
            // Sorts the caller's list in place, because that same list instance becomes the combo
            // box source.
            _positionList.Sort();
            frManagerPositionMasterInfo.ItemsSource = _positionList;

            var countryList = DictionariesManager.Instance.GetStringCollection("Валюты_и_страны", "Страна");
            frCountryMasterInfo.ItemsSource = countryList;

            // Preselects the user's country. IndexOf gives -1 when the resource name is absent
            // from the dictionary list, which leaves no selection, while a country outside the
            // switch falls back to the first entry.
            int index;
            switch (GeoParameters.GetUserGeoCountry())
            {
                case Country.Belarus:
                    index = countryList.IndexOf(Properties.Resources.CountryBelarus);
                    break;
                case Country.Kazakhstan:
                    index = countryList.IndexOf(Properties.Resources.CountryKazakhstan);
                    break;
                case Country.Kyrgyzstan:
                    index = countryList.IndexOf(Properties.Resources.CountryKyrgyzstan);
                    break;
                case Country.Azerbaijan:
                    index = countryList.IndexOf(Properties.Resources.CountryAzerbaijan);
                    break;
                case Country.Latvia:
                    index = countryList.IndexOf(Properties.Resources.CountryLatvia);
                    break;
                case Country.Ukraine:
                    index = countryList.IndexOf(Properties.Resources.CountryUkraine);
                    break;
                case Country.Russia:
                    index = countryList.IndexOf(Properties.Resources.CountryRussia);
                    break;
                default:
                    index = 0;
                    break;
            }
            frCountryMasterInfo.SelectedIndex = index;
        }
        #region Interface abilities

        /// <summary>
        /// Each read appends a fresh row of the current field values to the same table, so reading
        /// it twice yields two rows.
        /// </summary>
        public DataTable Result
        {
            get
            {
                PrepareResultTable();
                return _resultTable;
            }
        }

        private DataTable PrepareResultTable()
        {
            if (_resultTable == null)
            {
                _resultTable = new DataTable("resultTable");
                // In edit mode the schema is copied from the existing table, columns only and no
                // rows. Columns without a matching control stay DBNull in the new row.
                if (_table != null)
                    _resultTable = _table.Clone();
                else
                {
                    foreach (var column in ViewManager.FindLogicalChildren<Control>(this))
                    {
                        // Strips the 2-character "fr" prefix and the 10-character "MasterInfo"
                        // suffix: "frCountryMasterInfo" has length 19, and Substring(2, 7) gives
                        // "Country".
                        if (column.Name.StartsWith("fr") && column.Name.EndsWith("MasterInfo"))
                            _resultTable.Columns.Add(column.Name.Substring(2, column.Name.Length - 12));
                    }
                }
            }
            object element;
            var data = _resultTable.NewRow();
            foreach (DataColumn item in _resultTable.Columns)
            {
                element = FindName("fr" + item.ColumnName + "MasterInfo");
                if (element != null)
                {
                    // For a ComboBox the Text is stored, so an editable box yields whatever was
                    // typed.
                    if (element is TextBox)
                        data[item.ColumnName] = (element as TextBox).Text;
                    else if (element is ComboBox)
                        data[item.ColumnName] = (element as ComboBox).Text;
                }
            }
            _resultTable.Rows.Add(data);
            return _resultTable;
        }

        public bool IsValid(out string message)
        {
            message = string.Empty;
            // Before the page is loaded nothing is checked, so validation passes.
            if (!IsLoaded)
                return true;
            if (_table != null && _table.Columns.Contains("FileAs"))
            {
                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    if (i != _selectedIndex)
                    {
                        // Exact, case-sensitive comparison. With rows "Alpha" and "Beta" and
                        // _selectedIndex 1, typing "Beta" passes while "Alpha" fails.
                        if (_table.Rows[i]["FileAs"].ToString() == frFileAsMasterInfo.Text)
                        {
                            message = "Для каждой компании поле \"Краткое наименование\" должно быть уникальным";
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public bool SaveAndCreate
        {
            get
            {
                // An indeterminate (null) check state counts as true. The edit constructor
                // unchecks and hides the box, so this reports false in edit mode.
                return frSaveAndCreate.IsChecked ?? true;
            }
        }
        #endregion
        #region Other function

        public void Refresh()
        {
            // Appends the current values as a row before clearing, so the entered company stays in
            // Result when the page is reused for the next one.
            PrepareResultTable();
            ClearValues();
            ViewManager.SetFocusOnFirstElement(this);
        }

        private void ClearValues()
        {
            foreach (var tb in ViewManager.FindLogicalChildren<TextBox>(this))
            {
                if (tb.Name.EndsWith("MasterInfo"))
                    tb.Text = "";
            }
            foreach (var tb in ViewManager.FindLogicalChildren<ComboBox>(this))
            {
                if (tb.Name.EndsWith("MasterInfo"))
                    tb.Text = "";
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ViewManager.SetFocusOnFirstElement(this);
            // Each name field shows its star if it is empty when the page appears; later edits
            // switch to the combined rule in FieldsCheck.
            ViewManager.SetErrorStarVisibility((FrameworkElement)sender, frCompanyNameMasterInfo, frCompanyNameMasterInfo.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible);
            ViewManager.SetErrorStarVisibility((FrameworkElement)sender, frFileAsMasterInfo, frFileAsMasterInfo.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible);
        }

        private void UpdateFileAs()
        {
            // Copies only after load, so values prefilled by the edit constructor are not
            // overwritten. After load, every company name edit replaces any FileAs text typed by
            // hand.
            if (IsLoaded)
                frFileAsMasterInfo.Text = frCompanyNameMasterInfo.Text;
        }

        private void frCompanyNameMasterInfo_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateFileAs();
            FieldsCheck(sender);
        }

        private void frFileAsMasterInfo_TextChanged(object sender, TextChangedEventArgs e)
        {
            FieldsCheck(sender);
        }

        private void FieldsCheck(object sender)
        {
            // Both stars share one condition: they hide as soon as either field has text and
            // reappear only when both are empty.
            ViewManager.SetErrorStarVisibility((FrameworkElement)sender, frFileAsMasterInfo, frFileAsMasterInfo.Text != string.Empty || frCompanyNameMasterInfo.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible);
            ViewManager.SetErrorStarVisibility((FrameworkElement)sender, frCompanyNameMasterInfo, frFileAsMasterInfo.Text != string.Empty || frCompanyNameMasterInfo.Text != string.Empty  ? Visibility.Collapsed : Visibility.Visible);
        }
        #endregion
    }
}
