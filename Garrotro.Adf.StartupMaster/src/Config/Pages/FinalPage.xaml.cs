/*
 * Fills a read-only summary of the company setup held in the master data, on each Loaded event of
 * the page. Each value is read by path through
 * StartupMasterApp.Instance.MasterSync.GetMasterInfoNode, and a control is filled only when its
 * node exists; otherwise it keeps its XAML default or the value set on an earlier load. Legal and
 * actual addresses are assembled from five parts each into one comma-separated line, list nodes
 * are shown as element counts, and the two authentication flags are merged into one text. The page
 * only reads master data and writes nothing back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

using Garrotro.Adf.StartupMaster.Core;

namespace Garrotro.Adf.StartupMaster.Config.Pages
{
    /// <summary>
    /// Interaction logic for FinalPage.xaml
    /// </summary>
    public partial class FinalPage : Page
    {
        public FinalPage()
        {
            // Builds the XAML tree; the fr* controls filled in Page_Loaded exist only after this
            // call.
            InitializeComponent();
        }

        /// <summary>
        /// Загрузка страницы.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Argument.</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Each lookup is done twice: the first call guards against a missing node, so the
            // second can read Value without a null check.
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/LegalName") != null)
                frLegalNameMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/LegalName").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/IndustryBranch") != null)
                frIndustryBranchMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/IndustryBranch").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/LegalCode") != null)
                frLegalCodeMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/LegalCode").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/KPP") != null)
                frKPPMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/KPP").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/BIN") != null)
                frBINMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/BIN").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/Manager") != null)
                frManagerMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/Manager").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/ChiefAccountant") != null)
                frChiefAccountantMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/ChiefAccountant").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/Administrator") != null)
                frAdministratorMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Company/Administrator").Value;

            // Address parts start empty so that a missing node adds nothing to the formatted line.
            string PostalCode = string.Empty;
            string Country = string.Empty;
            string Region = string.Empty;
            string City = string.Empty;
            string Street = string.Empty;
            string Result = string.Empty;

            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/Street") != null)
                Street = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/Street").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/City") != null)
                City = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/City").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/Region") != null)
                Region = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/Region").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/PostalCode") != null)
                PostalCode = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/PostalCode").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/Country") != null)
                Country = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("LegalAddress/Country").Value;
            // Each non-empty part gets a trailing comma, and region and city gain the "обл."
            // suffix and "г." prefix; empty parts stay empty, so no stray comma is left for a
            // missing part.
            if (PostalCode.Length > 0) PostalCode = string.Format("{0},", PostalCode);
            if (Country.Length > 0) Country = string.Format("{0},", Country);
            if (Region.Length > 0) Region = string.Format("{0} обл.,", Region);
            if (City.Length > 0) City = string.Format("г. {0},", City);
            if (Street.Length > 0) Street = string.Format("{0},", Street);

            // Parts are joined in the order postal code, country, region, city, street, with one
            // space between slots, so an empty part leaves a double space. For example, postal
            // code "101000", country "Russia", city "Moscow" and street "Main 1" with no region
            // give "101000, Russia,  г. Moscow, Main 1,".
            Result = string.Format("{0} {1} {2} {3} {4}", PostalCode, Country, Region, City, Street);
            // Only the last comma is dropped, the one after the last non-empty part, so the
            // example ends with "Main 1". If every part is empty there is no comma and four spaces
            // are shown as is.
            int lastComma = Result.LastIndexOf(",");
            frCompanyAddress1MasterInfo.Text = lastComma >= 0 ? Result.Remove(lastComma, 1) : Result;

            // The parts are reset before the actual address is read, so a value from the legal
            // address never leaks into the second line when an actual-address node is missing.
            PostalCode = string.Empty;
            Country = string.Empty;
            Region = string.Empty;
            City = string.Empty;
            Street = string.Empty;

            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/Street") != null)
                Street = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/Street").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/City") != null)
                City = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/City").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/Region") != null)
                Region = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/Region").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/PostalCode") != null)
                PostalCode = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/PostalCode").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/Country") != null)
                Country = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("ActualAddress/Country").Value;
            if (PostalCode.Length > 0) PostalCode = string.Format("{0},", PostalCode);
            if (Country.Length > 0) Country = string.Format("{0},", Country);
            if (Region.Length > 0) Region = string.Format("{0} обл.,", Region);
            if (City.Length > 0) City = string.Format("г. {0},", City);
            if (Street.Length > 0) Street = string.Format("{0},", Street);

            // The same format and last-comma trimming as the legal address, written to the second
            // address control.
            Result = string.Format("{0} {1} {2} {3} {4}", PostalCode, Country, Region, City, Street);
            lastComma = Result.LastIndexOf(",");
            frCompanyAddress2MasterInfo.Text = lastComma >= 0 ? Result.Remove(lastComma, 1) : Result;

            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Phone") != null)
                frPhoneMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Phone").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Fax") != null)
                frFaxMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Fax").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Web") != null)
                frWebMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Web").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Email") != null)
                frEmailMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("CompanyContact/Email").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/Country") != null)
                frCountryMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/Country").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/NationalCurrency") != null)
                frNationalCurrencyMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/NationalCurrency").Value;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/BaseCurrency") != null)
                frBaseCurrencyMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/BaseCurrency").Value;
            // Only the exact string "1" checks the box; any other value, including "true", leaves
            // it unchecked.
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/ApplyVAT") != null)
                frApplyVATMasterInfo.IsChecked = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/ApplyVAT").Value.Equals("1");
            // The stored rate gets a percent sign appended, so "20" is shown as "20%"; no numeric
            // check is made.
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/VATRate") != null)
                frVATRateMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/VATRate").Value + "%";
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/AutofillingLanguage") != null)
                frAutofillingLanguageMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("Parameters/AutofillingLanguage").Value;
            // List nodes are shown as the number of their direct child elements, so a present but
            // empty list shows 0, while a missing list leaves the control unchanged.
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("DivisionList") != null)
                frDivisionMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("DivisionList").Elements().Count();
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("PositionList") != null)
                frPositionMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("PositionList").Elements().Count();
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("QualificationList") != null)
                frQualificationMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("QualificationList").Elements().Count();
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("EmployeeList") != null)
                frEmployeeMasterInfo.Content = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("EmployeeList").Elements().Count();
            // Both flags default to false when their nodes are missing, and only the string "1"
            // turns a flag on.
            bool SqlAuthentication = false;
            bool WindowsAuthentication = false;
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("UserIdentification/SQLAuthentication") != null)
                SqlAuthentication = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("UserIdentification/SQLAuthentication").Value.Equals("1");
            if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("UserIdentification/WindowsAuthentication") != null)
                WindowsAuthentication = StartupMasterApp.Instance.MasterSync.GetMasterInfoNode("UserIdentification/WindowsAuthentication").Value.Equals("1");
            // Both flags on gives the combined SQL Server and Windows text, and SQL alone gives
            // the SQL Server text. Every other case, including both flags off, falls through to
            // the Windows-only text.
            if (SqlAuthentication && WindowsAuthentication)
                frUserIdentificationMasterInfo.Content = "Средствами SQL Server и Windows";
            else if (SqlAuthentication)
                frUserIdentificationMasterInfo.Content = "Средствами SQL Server";
            else
                frUserIdentificationMasterInfo.Content = "Средствами Windows";
        }
    }
}
