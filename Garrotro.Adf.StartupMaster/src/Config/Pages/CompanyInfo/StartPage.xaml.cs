/*
 * Collects the company's legal name, the name to file it under and its industry branch, and
 * enables the frLegalCode, frKPP and frBIN fields depending on IsDepartment. The industry index is
 * read from a stored extra value in the constructor, saved again on every selection change and in
 * Dispose, and recorded at load as the baseline that UndoToPreviousState returns to. Each edit of
 * the legal name rebuilds the file-as choices, and the fileAsManuallyChanged flag decides whether
 * the first choice is selected again.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garrotro.Adf.StartupMaster.Dictionaries;
using Garrotro.Adf.StartupMaster.Core;

#endregion Using

namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo
{
    /// <summary>
    /// Interaction logic for StartPage.xaml
    /// </summary>
    public partial class StartPage : Page, IPageMaster
    {
        #region Fields

        /// <summary>
        /// True if user manually change content of frFileAsMasterInfo.
        /// </summary>
        private bool fileAsManuallyChanged;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the data should be checked for changes during the program operation.
        /// </summary>
        public bool NeedCheckChanges { get { return true; } }

        #endregion Properties

        #region Constructor

        public StartPage()
        {
            InitializeComponent();

            foreach (object iterator in DictionariesManager.Instance.GetStringCollection("Сферы_деятельности", "Наименование"))
            {
                this.frIndustryBranchMasterInfo.Items.Add(iterator);
            }
            // Reads back the index that the previous Dispose or selection change stored, passing
            // the box's item count along with the key.
            this.frIndustryBranchMasterInfo.SelectedIndex=StartupMasterApp.Instance.ParseIntExtra("IndustryBranchID", frIndustryBranchMasterInfo.Items.Count);
        }

        #endregion Constructor

        #region Handlers

        private void frIndustryBranchMasterInfo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StartupMasterApp.Instance.SaveExtraValue("IndustryBranchID", this.frIndustryBranchMasterInfo.SelectedIndex.ToString());
            // The labels and inputs of frLegalCode, frKPP and frBIN are switched together; they
            // are enabled only when IsDepartment is not true.
            this.frLegalCode.IsEnabled = frLegalCodeMasterInfo.IsEnabled = this.frKPP.IsEnabled = frKPPMasterInfo.IsEnabled = this.frBIN.IsEnabled = frBINMasterInfo.IsEnabled = DictionariesManager.Instance.IsDepartment==true?false:true;
        }

        /// <summary>
        /// Lock file as to legal name changed.
        /// </summary>
        private void UpdateFileAs()
        {
            // GenerateNames always adds at least the full legal name, so the count check passes.
            // The full name is selected again unless the user has picked or typed a file-as value
            // that is still non-empty.
            GenerateNames ();
            if (frFileAsMasterInfo.Items.Count > 0)
                if (fileAsManuallyChanged == false || frFileAsMasterInfo.Text.Length == 0)
                    frFileAsMasterInfo.SelectedIndex = 0;
        }

        /// <summary>
        /// Generate list of available names.
        /// </summary>
        private void GenerateNames ()
        {
            string fullName = frLegalNameMasterInfo.Text.Trim ();
            frFileAsMasterInfo.Items.Clear ();
            // Splitting on double quotes takes the text after the first quote as the short name.
            // Example: LLC "Sunrise" splits into "LLC ", "Sunrise" and "", giving the choices LLC
            // "Sunrise", Sunrise and Sunrise (LLC). Without a quote, only the full name is
            // offered, even when it is empty.
            string[] splitted = fullName.Trim().Split (new char[] {'"'});
            if (splitted.Length > 1)
            {
                frFileAsMasterInfo.Items.Add (fullName);
                frFileAsMasterInfo.Items.Add (splitted [1]);
                frFileAsMasterInfo.Items.Add (splitted [1] + " (" + splitted[0].Trim() + ")"); 
            }
            else
            {
                frFileAsMasterInfo.Items.Add (fullName);
            }
        }

        /// <summary>
        /// After opening of combo box mark field as user changed.
        /// </summary>
        private void frFileAsMasterInfo_DropDownOpened(object sender, EventArgs e)
        {
            // The flag is set here and on typing, and nothing in this class clears it, so later
            // edits of the legal name keep the chosen file-as value unless it is empty.
            this.fileAsManuallyChanged = true;
        }

        private void frLegalNameMasterInfo_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateFileAs ();
        }

        private void frFileAsMasterInfo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            this.fileAsManuallyChanged = true;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Records the industry index as loaded, for UndoToPreviousState. Empty legal name or
            // file-as fields get an error star on the page, which is the event sender.
            StartupMasterApp.Instance.SaveChangedKey("IndustryBranchID", this.frIndustryBranchMasterInfo.SelectedIndex.ToString());
            if (string.IsNullOrEmpty(this.frLegalNameMasterInfo.Text))
                ViewManager.SetErrorStarVisibility((FrameworkElement)sender, this.frLegalNameMasterInfo, Visibility.Visible);
            if (string.IsNullOrEmpty(this.frFileAsMasterInfo.Text))
                ViewManager.SetErrorStarVisibility((FrameworkElement)sender, this.frFileAsMasterInfo, Visibility.Visible);
        }
        #endregion Handlers
        #region Methods

        /// <summary>
        /// <see cref="IDisposable.Dispose()"/>
        /// </summary>
        public void Dispose()
        {
            // Saved under the same key that the constructor reads with ParseIntExtra.
            StartupMasterApp.Instance.SaveExtraValue("IndustryBranchID", this.frIndustryBranchMasterInfo.SelectedIndex.ToString());
        }
        /// <summary>
        /// <see cref="IPageMaster.UndoToPreviousState()"/>
        /// </summary>
        public void UndoToPreviousState()
        {
            // Returns the industry box to the index recorded in Page_Loaded; the resulting
            // selection change also saves it as the extra value.
            this.frIndustryBranchMasterInfo.SelectedIndex = StartupMasterApp.Instance.ParseIntChanged("IndustryBranchID", frIndustryBranchMasterInfo.Items.Count);
        }

        #endregion Methods
    } // class StartPage
} // namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyInfo
