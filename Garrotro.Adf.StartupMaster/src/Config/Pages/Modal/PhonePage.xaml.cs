/*
 * Lets the user edit a phone number as three parts, a country picked from a combo box, a city code
 * and a local number, and shows the composed number in a label. The constructor fills the combo
 * box from the Country data view. It then either preselects the country for the current region or
 * splits an existing number into the three fields. The selection and text change handlers rebuild
 * the label through PhoneNumber, and Result returns that label's text as a one-row table.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Helpers;
using Garrotro.Adf.UI;
using System.Globalization;
using System.Collections.Generic;
using Garrotro.Adf.StartupMaster.Core;

namespace Garrotro.Adf.StartupMaster.Config.Pages.Modal
{
    /// <summary>
    /// Interaction page for PhonePage.xaml
    /// </summary>
    public partial class PhonePage : Page, Interfaces.IModalPage, Interfaces.IVerifiablenPage
    {
        /// <summary>
        /// Countries that have a phone code, filled lazily by the Countries getter and then reused
        /// for the life of the page.
        /// </summary>
        private List<CountryInfo> countries;

        /// <summary>
        /// Creates object.
        /// </summary>
        public PhonePage(string fullPhone)
        {
            InitializeComponent();
            // Created before LoadDictionaries because the Countries getter reads this list's
            // Count, which would throw on a null list.
            countries = new List<CountryInfo>();
            LoadDictionaries();
            if (string.IsNullOrWhiteSpace(fullPhone))
            {
                // With no number to edit, the default country comes from the machine's region; -1
                // from the lookup leaves the combo box with nothing selected.
                int countryIndex = FindCountryByISOCode(RegionInfo.CurrentRegion.TwoLetterISORegionName);
                frCountryMasterInfo.SelectedIndex = countryIndex;
            }
            else
            {
                ParseValue(fullPhone);
            }
        }

        #region Page members
        
        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Focus moves to the city code only when a country is already selected, so with no
            // default the user starts at the country.
            if (frCountryMasterInfo.SelectedIndex != -1)
                frCityCodeMasterInfo.Focus();
        }
        #endregion
        #region IModalPage members

        /// <summary>
        /// Method for loading dictionaries.
        /// </summary>
        private void LoadDictionaries()
        {
            // Items are CountryInfo objects in the name order of the query, and their ToString
            // makes the box display names.
            foreach (CountryInfo country in this.Countries)
            {
                frCountryMasterInfo.Items.Add(country);
            }
        }

        /// <summary>
        /// Results of editing.
        /// </summary>
        public DataTable Result
        {
            get
            {
                DataTable result = new DataTable("resultTable");
                result.Columns.Add("Phone");

                string phoneString = string.Empty;

                // The number is kept only when the local part is non-blank, so a country and city
                // code alone give an empty string in the single "Phone" row.
                if (!string.IsNullOrWhiteSpace(frPhoneMasterInfo.Text))
                    phoneString = frFullPhoneMasterInfo.Content.ToString();
                result.Rows.Add(new object[] { phoneString });

                return result;
            }
        }
        #endregion
        #region IVerifiablenPage members

        /// <summary>
        /// Validates input.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <returns>True if input is valid otherwise returns false.</returns>
        public bool IsValid(out string message)
        {
            message = string.Empty;
            return true;
        }
        #endregion
        #region ISaveAndCreatePage Members

        public bool SaveAndCreate
        {
            get { return false; }
        }
        #endregion
        #region IRefreshablePage Members

        public void Refresh()
        {
            return;
        }
        #endregion
       
        #region Private members

        /// <summary>
        /// Method for forming phone number.
        /// </summary>
        private void UpdatePhoneNumber()
        {
            string country = string.Empty;
            // With no selected country the country part is passed as an empty string, and every
            // part is trimmed before composing.
            CountryInfo countryInfo = frCountryMasterInfo.SelectedItem as CountryInfo;
            if (countryInfo != null)
                country = countryInfo.PhoneCode.Trim();

            string city = frCityCodeMasterInfo.Text.Trim();

            string phone = frPhoneMasterInfo.Text.Trim();

            PhoneNumber pn = new PhoneNumber(country, city, phone);
            frFullPhoneMasterInfo.Content = pn.ToString();
        }

        private void ParseValue(string value)
        {
            // The parsed country part is matched by phone code, so an unknown code leaves no
            // selection (-1) while the city and phone fields are still filled.
            PhoneNumber pn = PhoneNumber.Parse(value);
            frCountryMasterInfo.SelectedIndex = FindCountry(pn.Country);
            frCityCodeMasterInfo.Text = pn.City;
            frPhoneMasterInfo.Text = pn.Phone;
        }
        #endregion

        #region Event handlers

        private void frCountryMasterInfo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UpdatePhoneNumber();
        }

        private void frMasterInfo_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            UpdatePhoneNumber();
        }
        private void frCountryMasterInfo_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // A typed name selects an item only on an exact, case-sensitive match with Name; when
            // names repeat, the first such item wins.
            if (frCountryMasterInfo.Items.OfType<CountryInfo>().Any(x => x.Name == frCountryMasterInfo.Text))
                frCountryMasterInfo.SelectedIndex = frCountryMasterInfo.Items.IndexOf(frCountryMasterInfo.Items.OfType<CountryInfo>().First(x => x.Name == frCountryMasterInfo.Text));
        }
        #endregion

        #region Country combo box members

        /// <summary>
        /// Combo box item pairing a display name with a phone code; ToString returns the name so
        /// the box shows names.
        /// </summary>
        private class CountryInfo
        {
            private string name;
            private string phoneCode;

            public CountryInfo(string name, string phoneCode)
            {
                this.name = name;
                this.phoneCode = phoneCode;
            }

            public string Name
            {
                get { return name; }
            }

            public string PhoneCode
            {
                get { return phoneCode; }
            }

            public override string ToString()
            {
                return Name;
            }
        }

        private List<CountryInfo> Countries
        {
            get
            {
                // Loads once: while the list is empty the Country view is queried with rows
                // lacking a phone code filtered out and sorted by name, and a non-empty list is
                // returned unchanged.
                if (this.countries.Count == 0)
                {
                    using (DataView countriesView = StartupMasterApp.Instance.lmDataSources.GetDataView(
                    "Country",
                    "[PhoneCode] IS NOT NULL",
                    "Name ASC"))
                    {
                        // A null view leaves the list empty, so the next access queries again.
                        if (countriesView == null)
                        {
                            return this.countries;
                        }

                        DataTable countriesTable = countriesView.Table;
                        DataColumn nameColumn = countriesTable.Columns["Name"];
                        DataColumn phoneCodeColumn = countriesTable.Columns["PhoneCode"];
                        int count = countriesView.Count;
                        for (int i = 0; i < count; i++)
                        {
                            DataRow countryRow = countriesView[i].Row;
                            // The name is cast directly, so a DBNull name throws
                            // InvalidCastException, while the phone code goes through ToString.
                            CountryInfo countryInfo = new CountryInfo((string)countryRow[nameColumn], countryRow[phoneCodeColumn].ToString());
                            this.countries.Add(countryInfo);
                        }
                    }
                }
                return this.countries;
            }
        }

        /// <summary>
        /// Finds a country with the specified code.
        /// </summary>
        /// <param name="countryCode">Phone code of the country to be found.</param>
        /// <returns>Index of the combo box item representing the country.</returns>
        private int FindCountry(string countryCode)
        {
            // Codes are compared after trimming both sides, so " 7" matches "7". The first
            // matching item wins when countries share a code, and -1 means none matched. A null
            // countryCode throws on Trim.
            if (frCountryMasterInfo.Items.OfType<CountryInfo>().Any(x => x.PhoneCode.Trim() == countryCode.Trim()))
            {
                return frCountryMasterInfo.Items.IndexOf(
                    frCountryMasterInfo.Items.OfType<CountryInfo>().First(x => x.PhoneCode.Trim() == countryCode.Trim()));
            }
            else
                return -1;
        }

        private int FindCountryByISOCode(string twoLetterISOCode)
        {
            // The Country table is filtered by its Code column equal to the region's two-letter
            // code, with no sort, so only the first row's Name is used.
            using (DataView countriesPhoneView = StartupMasterApp.Instance.lmDataSources.GetDataView(
                "Country",
                string.Format("[Code]='{0}'", twoLetterISOCode),
                null))
            {
                // The ISO lookup finds the region's country; the item chosen is the one whose name
                // equals that country's name.
                if (countriesPhoneView != null && countriesPhoneView.Count > 0
                    && frCountryMasterInfo.Items.OfType<CountryInfo>().Any(x => x.Name == (countriesPhoneView[0]["Name"] as string)))
                {
                    return frCountryMasterInfo.Items.IndexOf(
                            frCountryMasterInfo.Items.OfType<CountryInfo>().First(x => x.Name == (countriesPhoneView[0]["Name"] as string)));
                }

                // Fallback when the region gives no listed country: the value of the
                // "Parameters/Country" master info node is matched against item names, and -1 is
                // returned when that also fails.
                if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/Country") != null)
                {
                    if (frCountryMasterInfo.Items.OfType<CountryInfo>().Any(x => x.Name == StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/Country").Value))
                    {
                        return frCountryMasterInfo.Items.IndexOf(
                            frCountryMasterInfo.Items.OfType<CountryInfo>().First(x => x.Name == StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/Country").Value));
                    }
                }

                return -1;
            }
        }

        #endregion
    }
}
