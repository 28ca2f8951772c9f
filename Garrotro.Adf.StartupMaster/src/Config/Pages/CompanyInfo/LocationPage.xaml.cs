/*
 * Lets the user choose a country, national and base currency, autofilling language and VAT rate,
 * all filled from one countries-and-currencies dictionary whose country, currency code and
 * language columns are read by the same row position. The constructor either restores stored
 * selections or, on first use, picks a country from the user's location. While code sets
 * selections, the isForceMode flag stays true so the selection-changed handlers skip their cascade
 * from country to national currency to base currency and language. Page_Loaded records the
 * starting indexes for UndoToPreviousState, and Dispose stores the final indexes that the next
 * constructor reads back.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Garrotro.Adf.StartupMaster.Dictionaries;
using Garrotro.Adf.StartupMaster.Core;
using Garrotro.Adf.StartupMaster.Properties;

#endregion Using

namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo
{
    /// <summary>
    /// Interaction logic for RegionalPage.xaml
    /// </summary>
    public partial class LocationPage : Page, IPageMaster
    {
        #region PublicFields

        /// <summary>
        /// Applicated when force mode enabled.
        /// </summary>
        public bool isForceMode;

        #endregion PublicFields

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the data should be checked for changes during the program operation.
        /// </summary>
        public bool NeedCheckChanges { get { return true; } }

        #endregion Properties

        #region Constructor

        public LocationPage()
        {
            InitializeComponent();

            // Set before any selection is made, so that filling the boxes and restoring stored
            // indexes below do not start the country and currency cascades in the handlers; the
            // end of the constructor clears it again.
            this.isForceMode = true;

            // fill countries box
            foreach (object iterator in DictionariesManager.Instance.GetStringCollection("Валюты_и_страны", "Страна"))
            {
                this.frCountryMasterInfo.Items.Add(iterator);
            }
            // fill financial boxes
            foreach (object iterator in DictionariesManager.Instance.GetStringCollection("Валюты_и_страны", "Код"))
            {
                // Both currency boxes get the same code list, so an index means the same code in
                // either box; frNationalCurrencyMasterInfo_SelectionChanged relies on this when it
                // copies the index across.
                this.frNationalCurrencyMasterInfo.Items.Add(iterator);
                this.frBaseCurrencyMasterInfo.Items.Add(iterator);
            }
            // fill language box
            foreach (object iterator in DictionariesManager.Instance.GetStringCollection("Валюты_и_страны", "Язык"))
                if (frAutofillingLanguageMasterInfo.Items.IndexOf(iterator) < 0)
                    this.frAutofillingLanguageMasterInfo.Items.Add(iterator);
            // Set default chose by variorum methods
            {
                // When ParseNumberExtra finds a CountryID other than -1, all four boxes are
                // restored from the extra values that Dispose saved, with each box's item count
                // passed along with its key; otherwise a country is picked from the user's
                // location.
                if (StartupMasterApp.Instance.ParseNumberExtra("CountryID", this.frCountryMasterInfo.Items.Count) != -1)
                {
                    this.frCountryMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntExtra("CountryID", this.frCountryMasterInfo.Items.Count);
                    this.frNationalCurrencyMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntExtra("NationalCurrencyID", frNationalCurrencyMasterInfo.Items.Count);
                    this.frBaseCurrencyMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntExtra("BaseCurrencyID", frBaseCurrencyMasterInfo.Items.Count);
                    this.frAutofillingLanguageMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntExtra("AutoFillingLanguageID", frAutofillingLanguageMasterInfo.Items.Count);
                }
                else
                {
                    int countryChanged;

                    List<object> countries = DictionariesManager.Instance.GetStringCollection("Валюты_и_страны", "Страна");
                    // Only the listed countries are matched by name; any other location, or a name
                    // missing from the list, gives index 0 here.
                    switch (GeoParameters.GetUserGeoCountry ())
                    {
                        case Country.Russia:
                            countryChanged = countries.IndexOf (Properties.Resources.CountryRussia);
                            break;
                        case Country.Ukraine:
                            countryChanged = countries.IndexOf(Properties.Resources.CountryUkraine);
                            break;
                        case Country.Belarus:
                            countryChanged = countries.IndexOf(Properties.Resources.CountryBelarus);
                            break;
                        case Country.Kazakhstan:
                            countryChanged = countries.IndexOf(Properties.Resources.CountryKazakhstan);
                            break;
                        case Country.Kyrgyzstan:
                            countryChanged = countries.IndexOf (Properties.Resources.CountryKyrgyzstan);
                            break;
                        case Country.Azerbaijan:
                            countryChanged = countries.IndexOf(Properties.Resources.CountryAzerbaijan);
                            break;
                        case Country.Latvia:
                            countryChanged = countries.IndexOf(Properties.Resources.CountryLatvia);
                            break;
                        default:
                            countryChanged = 0;
                            break;
                    }
                    if (countryChanged < 0)
                        countryChanged = 0;
                    
                    // Cleared so that selecting the guessed country lets
                    // frCountryMasterInfo_SelectionChanged set the national currency to the same
                    // row, which the currency handler passes on to the base currency, and fill the
                    // VAT rate. Example: a guessed index of 5 leaves both currency boxes at index
                    // 5.
                    isForceMode = false;

                    this.frCountryMasterInfo.SelectedIndex = countryChanged;
                    // The combo index is used directly as a row index into FirstSheet, which holds
                    // only while the country list keeps the sheet's row order.
                    String countryName = DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны").FirstSheet[countryChanged].StringOptions["Страна"];
                    // Kazakhstan and Belarus get the first language in the box rather than the
                    // language stored in their row.
                    if (countryName.Equals(Properties.Resources.CountryKazakhstan) || countryName.Equals(Properties.Resources.CountryBelarus))
                        this.frAutofillingLanguageMasterInfo.SelectedIndex = 0;
                    else
                    {
                        // The language box holds each distinct language once, so its indexes do
                        // not match sheet rows; the row's language is therefore looked up by
                        // value, and an absent value falls back to index 0.
                        var selactiveIndex = this.frAutofillingLanguageMasterInfo.Items.IndexOf(DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны").FirstSheet[countryChanged].StringOptions["Язык"]);
                        this.frAutofillingLanguageMasterInfo.SelectedIndex = selactiveIndex >= 0 ? selactiveIndex : 0;
                    }

                    this.isForceMode = true;
                }
                // When DictionariesManager reports IsDepartment, the base currency and all VAT
                // controls are disabled; otherwise they are enabled explicitly. Country, national
                // currency and language stay editable in both cases.
                if (DictionariesManager.Instance.IsDepartment == true)
                {
                    this.frBaseCurrency.IsEnabled = false;
                    this.frBaseCurrencyMasterInfo.IsEnabled = false;
                    this.frVATRate.IsEnabled = false;
                    this.frVATRateMasterInfo.IsEnabled = false;
                    this.frVATRateDescription.IsEnabled = false;
                    this.frApplyVATMasterInfo.IsEnabled = false;
                }
                else
                {
                    frBaseCurrency.IsEnabled = true;
                    this.frBaseCurrencyMasterInfo.IsEnabled = true;
                    this.frVATRate.IsEnabled = true;
                    this.frVATRateMasterInfo.IsEnabled = true;
                    this.frVATRateDescription.IsEnabled = true;
                    this.frApplyVATMasterInfo.IsEnabled = true;
                }
            }
            // From here on, user changes in the boxes run the cascades in the handlers.
            isForceMode = false;
        }

        #endregion Constructor

        #region Handlers

        /// <summary>
        /// Outside force mode, the national currency follows the country row and the language is
        /// chosen the same way as in the constructor. The VAT rate is refilled on every user
        /// change, but on forced changes only when its box is empty, so a rate already entered
        /// survives restoring and undo.
        /// </summary>
        private void frCountryMasterInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isForceMode == false)
            {
                // Changing of country follows to changing of National Currency on Combo Boxes.
                this.frNationalCurrencyMasterInfo.SelectedIndex = this.frCountryMasterInfo.SelectedIndex;
                String countryName = DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны").FirstSheet[frCountryMasterInfo.SelectedIndex].StringOptions["Страна"];
                if (countryName.Equals(Properties.Resources.CountryKazakhstan) || countryName.Equals(Properties.Resources.CountryBelarus))
                    this.frAutofillingLanguageMasterInfo.SelectedIndex = 0;
                else
                {
                    var autofillingLanguageIndex = this.frAutofillingLanguageMasterInfo.Items.IndexOf(DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны").FirstSheet[frCountryMasterInfo.SelectedIndex].StringOptions["Язык"]);
                    this.frAutofillingLanguageMasterInfo.SelectedIndex = autofillingLanguageIndex >= 0 ? autofillingLanguageIndex : 0;
                }
            }
            if (string.IsNullOrWhiteSpace(frVATRateMasterInfo.Text) || isForceMode == false)
            {
                // The row's VAT value is multiplied by 100 for display, so 0.18 gives 18. The
                // checks skip the fill when the dictionary is missing, the index is out of range
                // or the row has no VAT value, and the written text then passes through
                // frVATRateMasterInfo_TextChanged.
                if (DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны") != null &&
                    DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны").FirstSheet.Count > frCountryMasterInfo.SelectedIndex &&
                    frCountryMasterInfo.SelectedIndex > -1 &&
                    DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны").FirstSheet[frCountryMasterInfo.SelectedIndex].DoubleOptions.ContainsKey("НДС"))
                    frVATRateMasterInfo.Text = (DictionariesManager.Instance.GetDictionaryByName("Валюты_и_страны").FirstSheet[frCountryMasterInfo.SelectedIndex].DoubleOptions["НДС"] * 100).ToString();
            }
        }

        private void frNationalCurrencyMasterInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The base currency follows the national currency by index, which works because both
            // boxes hold the same code list.
            if (isForceMode == false)
                frBaseCurrencyMasterInfo.SelectedIndex = frNationalCurrencyMasterInfo.SelectedIndex;
        }

        private void frVATRateMasterInfo_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Turns the VAT text into a whole percentage from 0 to 100. Example: "250%" loses the
            // sign and is capped at "100", and "12,5" is cut at the comma to "12". Text that fails
            // the final integer parse, such as an empty box, is left unchanged.
            if (sender is TextBox)
            {
                int temp;
                string text = (sender as TextBox).Text;
                foreach (char item in (sender as TextBox).Text)
                {
                    // Drops every character that is not a single digit, '.' or ','; the Contains
                    // check skips characters already removed by an earlier Replace.
                    if (!int.TryParse(item.ToString(), out temp) && item != '.' && item != ',' && text.Contains(item.ToString()))
                        text = text.Replace(item.ToString(), "");
                }
                {
                    double tempDoubleValue;
                    // A value strictly between 0 and 1 is read as a fraction and turned into a
                    // truncated percentage, so 0.185 gives 18. The parse follows the current
                    // culture's separators, so "0.18" becomes 18 only where '.' is the decimal
                    // separator.
                    if (double.TryParse(text, out tempDoubleValue))
                        if (Math.Abs(tempDoubleValue) < 1 && Math.Abs(tempDoubleValue) > 0)
                            text = ((int)(Math.Abs(tempDoubleValue) * 100)).ToString();
                }
                // Everything from the first '.' onward, and then from the first ',' onward, is cut
                // off, leaving the integer part.
                if (text.Contains("."))
                    text = text.Remove(text.IndexOf('.'), text.Length - text.IndexOf('.'));
                if (text.Contains(","))
                    text = text.Remove(text.IndexOf(','), text.Length - text.IndexOf(','));
                // The written value is only digits up to 100, which another pass through this
                // handler leaves as it is, so rewriting Text from inside its own change handler
                // settles.
                if (int.TryParse(text, out temp))
                    (sender as TextBox).Text = Math.Abs(temp) > 100 ? "100" : Math.Abs(temp).ToString();
            }
        }

        private void frVATRateMasterInfo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            int temp;
            // Typed input that int.TryParse rejects, such as letters, '.' or ',', is marked
            // handled and never reaches the box, so typed rates are whole numbers; the TextChanged
            // cleaning covers text that arrives by other means.
            if(!int.TryParse(e.Text, out temp))
                e.Handled=true;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Records the selections as shown at load time, under the keys that
            // UndoToPreviousState reads back with ParseIntChanged.
            StartupMasterApp.Instance.SaveChangedKey("CountryID", this.frCountryMasterInfo.SelectedIndex.ToString());
            StartupMasterApp.Instance.SaveChangedKey("BaseCurrencyID", this.frBaseCurrencyMasterInfo.SelectedIndex.ToString());
            StartupMasterApp.Instance.SaveChangedKey("NationalCurrencyID", this.frNationalCurrencyMasterInfo.SelectedIndex.ToString());
            StartupMasterApp.Instance.SaveChangedKey("AutoFillingLanguageID", this.frAutofillingLanguageMasterInfo.SelectedIndex.ToString());
        }

        #endregion Handlers

        #region Methods

        /// <summary>
        /// <see cref="IDisposable.Dispose()"/>
        /// </summary>
        public void Dispose()
        {
            // Stores the final indexes as extra values, which the constructor reads back with
            // ParseIntExtra when the page is built again; a box with nothing selected stores -1.
            StartupMasterApp.Instance.SaveExtraValue("BaseCurrencyID", this.frBaseCurrencyMasterInfo.SelectedIndex.ToString());
            StartupMasterApp.Instance.SaveExtraValue("NationalCurrencyID", this.frNationalCurrencyMasterInfo.SelectedIndex.ToString());
            StartupMasterApp.Instance.SaveExtraValue("CountryID", this.frCountryMasterInfo.SelectedIndex.ToString());
            StartupMasterApp.Instance.SaveExtraValue("AutoFillingLanguageID", this.frAutofillingLanguageMasterInfo.SelectedIndex.ToString());
        }
        /// <summary>
        /// <see cref="IPageMaster.UndoToPreviousState()"/>
        /// </summary>
        public void UndoToPreviousState()
        {
            // Force mode stops the restored country from overwriting the currencies and language
            // that are restored next, and leaves a non-empty VAT rate alone.
            isForceMode = true;
            this.frCountryMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntChanged("CountryID", this.frCountryMasterInfo.Items.Count);
            this.frBaseCurrencyMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntChanged("BaseCurrencyID", this.frBaseCurrencyMasterInfo.Items.Count);
            this.frNationalCurrencyMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntChanged("NationalCurrencyID", this.frNationalCurrencyMasterInfo.Items.Count);
            this.frAutofillingLanguageMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntChanged("AutoFillingLanguageID", this.frNationalCurrencyMasterInfo.Items.Count);
            isForceMode = false;
        }


        #endregion Methods
    } // class LocationPage
} // namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo
