#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Dictionaries;
using Garrotro.Adf.StartupMaster.Core;

#endregion Using

namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo
{
    /// <summary>
    /// Interaction logic for LegalAddressPage.xaml
    /// </summary>
    public partial class LegalAddressPage : Page
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether the data should be checked for changes during the program operation.
        /// </summary>
        public bool NeedCheckChanges { get { return false; } }

        #endregion Properties

        #region Constructor

        public LegalAddressPage()
        {
            InitializeComponent();

            // The country list comes from the same dictionary column as on the location page, so a
            // stored CountryID index points at the same entry on both pages.
            foreach (object iterator in DictionariesManager.Instance.GetStringCollection("Валюты_и_страны", "Страна"))
            {
                this.frCountryMasterInfo.Items.Add(iterator);
            }
        }

        #endregion Constructor

        #region Handlers

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Only fills in the stored country when nothing has been chosen or typed yet, so
            // returning to the page keeps the user's choice.
            if (this.frCountryMasterInfo.SelectedIndex == -1 && string.IsNullOrWhiteSpace(this.frCountryMasterInfo.Text))
                this.frCountryMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntExtra("CountryID", frCountryMasterInfo.Items.Count);
        }

        #endregion Handlers
    } // class LegalAddressPage
} // namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo
