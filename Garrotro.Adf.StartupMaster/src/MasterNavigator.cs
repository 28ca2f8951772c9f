/*
 * Drives a multi-page setup wizard. It loads the ordered page list and the saved position from a
 * MasterSynchronization object, shows a MainWindow, and reacts to that window's navigation, save,
 * finish and exit events. A navigation request is turned into a target index, passing over
 * disabled pages and menu items, and the pending offset kept in _increment is committed only in
 * Navigated, once the window reports the page loaded. Before a page is left its content is saved,
 * and if tracked settings changed on a page the user had already passed, a confirmation is asked
 * and dependent dictionaries are rebuilt. ChangedKeys holds a baseline copy of ExtraValues that
 * changes are measured against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Markup;
using System.Xml;
using System.IO;
using Garrotro.Adf.UI;
using Garrotro.Adf.StartupMaster.Core;
using static Garrotro.Adf.StartupMaster.Config.Pages.CompanyDetails.ManageDictionaries;
using Garrotro.Adf.StartupMaster.Config.Pages;
using Garrotro.Adf.StartupMaster.Dictionaries;
using MessageBox = Garrotro.Adf.UI.MessageBox;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Owns the wizard window and the page list; page enabled and passed flags are kept in step
    /// with the window's menu items through SetPageEnabled and SetPagePassed.
    /// </summary>
    public class MasterNavigator
    {
        /// <summary>
        /// Pending step from _indexPage to the page being navigated to; pages[_indexPage +
        /// _increment] is the target until Navigated adds it to _indexPage.
        /// </summary>
        private int _increment;
        private MainWindow mainWindow;
        private List<PageInfo> pages;
        /// <summary>
        /// Index of the page currently shown.
        /// </summary>
        private int _indexPage;
        /// <summary>
        /// Furthest page index reached so far; pages up to _lastIndexPage + 1 can be chosen from
        /// the menu, and it is stored by WriteXml.
        /// </summary>
        private int _lastIndexPage;
        /// <summary>
        /// Last seen department flag, so department-dependent pages are re-toggled only when the
        /// flag changes; it starts false, so nothing is toggled while IsDepartment stays false.
        /// </summary>
        private bool _isDepartment;

        public MasterNavigator()
        {
            // MasterSync must exist before the page list is loaded, because every later step reads
            // and writes through it.
            StartupMasterApp.Instance.MasterSync = new MasterSynchronization();
            pages = StartupMasterApp.Instance.MasterSync.LoadNavigationList(out _indexPage, out _lastIndexPage);
            mainWindow = new MainWindow(pages, _indexPage);
            // Marks every page up to _lastIndexPage as passed so the menu lets the user jump back
            // to any of them.
            SetPreviousPagesEnabled();
            DisablePages();
            mainWindow.Title = StartupMasterApp.Instance.ImportMode
                ? StartupMasterApp.Instance.MasterSync.GetMainFormString("ImportTitle")
                : StartupMasterApp.Instance.MasterSync.GetMainFormString("Title");
            // Baseline snapshot: IsKeyChanged compares the live ExtraValues against this copy.
            StartupMasterApp.Instance.ChangedKeys = new Dictionary<string, string>(StartupMasterApp.Instance.ExtraValues);
        }

        /* Событейшн реализейшн */

        public object ShowDialog()
        {
            // Stays null if showing the window throws; the error is reported instead of rethrown.
            object returnValue = null;
            try
            {
                // The events are static on MainWindow, so these handlers are attached to the type
                // and not to this window instance.
                MainWindow.OnNavigateTo += NavigateTo;
                MainWindow.OnNavigated += Navigated;
                MainWindow.OnNavigationFailed += NavigationFailed;
                MainWindow.OnSaveAndClose += SaveAndClose;
                MainWindow.OnFinish += Finish;
                MainWindow.OnExit += Exit;
                returnValue = mainWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                StartupMasterApp.Instance.ShowError(ex);
            }
            return returnValue;
        }

        /* Делегаты */

        private void NavigateTo(int inc)
        {
            // Department and skip flags may have changed on the page being left, so enabled states
            // are refreshed before the target is chosen.
            DisableNotDepartmentPages();
            SetVisibilityForPages();
            // An inc of 0 with a current menu title is a menu click; it becomes a relative step to
            // that title's index. Example: _indexPage 2 and the clicked page at 5 give inc 3, but
            // only when _lastIndexPage is at least 4.
            if (inc == 0 && !string.IsNullOrWhiteSpace(mainWindow.CurrentPageTitle))
            {
                int newPageIndex = pages.FindIndex(result => result.Title == mainWindow.CurrentPageTitle);
                if (_lastIndexPage + 1 < newPageIndex || newPageIndex == _indexPage) return;
                inc = newPageIndex - _indexPage;
            }

            // Leaving the page requires its content to validate; a zero step skips this check.
            if (Math.Abs(inc) > 0 && 
                !ViewManager.ValidateContent(mainWindow.NavigationServiceContent, mainWindow, mainWindow.Title, true))
            {
                return;
            }
            _increment = inc;

            // An out-of-range target falls to the else branch, which only refreshes the buttons.
            if (_indexPage + _increment >= 0 && pages.Count > _indexPage + _increment)
            {
                try
                {
                    // Marks the target as passed when its predecessors allow it, which also
                    // enables its menu item.
                    ValidForNavigate(_indexPage + _increment);
                    if (pages[_indexPage + _increment].IsEnabled)
                    {
                        MessageBoxParameters mbp = new MessageBoxParameters();

                        switch (pages[_indexPage + _increment].Type)
                        {
                            // Compiled pages are loaded from a component URI built from the page's
                            // Path and Title; the current page is saved first, and navigation
                            // stops if the user rejects pending changes.
                            case "xaml":
                                if (!UpdateRelatedPages())
                                {
                                    return;
                                }
                                mainWindow.Navigate(new Uri("/Garrotro.Adf.StartupMaster;component/Config/Pages/" +
                                                            pages[_indexPage + _increment].Path + pages[_indexPage + _increment].Title + ".xaml", UriKind.Relative));
                                break;
                            case "xml":
                                if (!UpdateRelatedPages())
                                {
                                    return;
                                }
                                // The page's XAML markup is obtained from MasterSync.ReadXml and
                                // parsed into the content directly, with no URI navigation.
                                StringReader sr = new StringReader(
                                    StartupMasterApp.Instance.MasterSync.ReadXml(
                                        pages[_indexPage + _increment].Title).ToString());
                                XmlReader xmlReader = XmlReader.Create(sr);
                                mainWindow.NavigationServiceContent = (FrameworkElement) XamlReader.Load(xmlReader);
                                break;
                            // Menu items are headers and not real pages, so the step grows by one
                            // in its own direction and the method recurses. Example: from page 3,
                            // inc 1 hits a menu item at 4 and retries with inc 2.
                            case "menuItem":
                                NavigateTo(inc >= 0 ? ++inc : --inc);
                                break;
                        }
                    }
                    else
                    {
                        // Disabled pages are passed over the same way; at the end of the list the
                        // range check stops the recursion.
                        NavigateTo(inc >= 0 ? ++inc : --inc);
                    }
                }
                catch (Exception ex)
                {
                    UpdateButtonState(true, false);
                    StartupMasterApp.Instance.ShowError(ex);
                }
            }
            else
            {
                // At either end of the list only the button for that direction is recomputed; the
                // other stays untouched through the null argument.
                if (inc < 0)
                {
                    UpdateButtonState(null, true);
                }
                else
                    UpdateButtonState(true, null);
            }
            // Validates the content once more without the extra flag used in the pre-navigation
            // check.
            ViewManager.ValidateContent(mainWindow.NavigationServiceContent, mainWindow, mainWindow.Title);
        }

        /// <summary>
        /// Runs after the window finishes loading a page. The header and page data are taken from
        /// the target index before _indexPage is advanced, and the menu highlight moves from the
        /// old title to the new one.
        /// </summary>
        private void Navigated()
        {
            mainWindow.RefreshMainPage();
            mainWindow.HeaderText = pages[_indexPage + _increment].PageHeader;
            // Fills the new page from the data MasterSync holds under the page title.
            StartupMasterApp.Instance.MasterSync.LoadPage(mainWindow.NavigationServiceContent, pages[_indexPage + _increment].Title);
            
            if (StartupMasterApp.Instance.ImportMode)
            {
                UpdateButtonState(false, false);
            }
            else
            {
                UpdateButtonState(false, false);
            }

            mainWindow.RefreshMenu(false, pages[_indexPage].Title);
            // The pending step is committed only here, so a failed navigation leaves _indexPage on
            // the old page.
            _indexPage += _increment;
            if (_lastIndexPage < _indexPage)
                _lastIndexPage = _indexPage;
            mainWindow.RefreshMenu(true, pages[_indexPage].Title);

            ViewManager.SetFocusOnFirstElement(mainWindow.NavigationServiceContent);
        }

        /// <summary>
        /// Marks the failure handled so it is not raised further, then recomputes both buttons from
        /// the unchanged index.
        /// </summary>
        private void NavigationFailed(NavigationFailedEventArgs e)
        {
            e.Handled = true;
            StartupMasterApp.Instance.ShowError(e.Exception);
            UpdateButtonState(true, false);
        }

        /// <summary>
        /// Both steps always run; a rejected page change or a failed write each cancel the close.
        /// </summary>
        private void SaveAndClose(CancelEventArgs e)
        {
            if (!UpdateRelatedPages())
            {
                e.Cancel = true;
            }
            // Stores the current and furthest page indexes so the wizard can later resume from
            // them.
            if (!StartupMasterApp.Instance.MasterSync.WriteXml(_indexPage, _lastIndexPage))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Leaving never asks anything; closing is always allowed.
        /// </summary>
        private void Exit(CancelEventArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Saves the page and the wizard state first and stops at the first failure, so no database
        /// is created from unsaved data.
        /// </summary>
        private void Finish(CancelEventArgs e)
        {
            if (!UpdateRelatedPages())
            {
                e.Cancel = true;
                return;
            }
            if (!StartupMasterApp.Instance.MasterSync.WriteXml(_indexPage, _lastIndexPage))
            {
                e.Cancel = true;
                return;
            }

            bool showText = true;

            // проверяем права на сервере 
            bool hasRightCreateUserOnServer = StartupMasterApp.Instance.MasterSync.HasRightCreateUserOnServer();
            // Without the right the user may still continue with OK, which goes on to create the
            // database; Cancel stops the finish and the creation.
            if (!hasRightCreateUserOnServer)
            {
                string notHasRightsOnServerText = StartupMasterApp.Instance.MasterSync.GetMainFormString("HasNotRightsOnServer");
                MessageBoxParameters funcRightsMbp = new MessageBoxParameters(notHasRightsOnServerText, mainWindow.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                var funcRightsRes = MessageBox.Show(funcRightsMbp);
                if (funcRightsRes == DialogResult.Cancel)
                {
                    showText = false;
                    e.Cancel = true;
                }
            }
            else
            {
                // если право есть, операции с SQL-логинами выполняем
                if (StartupMasterApp.Instance.MasterSync.IsAzureSQLServer())
                {
                    StartupMasterApp.Instance.MasterSync.OperationsWithSQLLogins();
                }
                // Path relative to MasterInfo; the node is created when missing so that setting
                // Value below cannot hit a null node.
                var hasRightCreateUser = "ExtraValues/HasRightCreateUser";
                if (StartupMasterApp.Instance.MasterSync.GetMasterInfoNode(hasRightCreateUser) == null)
                    StartupMasterApp.Instance.MasterSync.AddXElement(string.Format("{0}/{1}", "MasterInfo", hasRightCreateUser));
                StartupMasterApp.Instance.MasterSync.GetMasterInfoNode(hasRightCreateUser).Value = "True";
            }
            
            // showText is false only when the user cancelled above.
            if (showText && !StartupMasterApp.Instance.MasterSync.CreateContentDB())
            {
                e.Cancel = true;
            }
        }

        /* Private */

        protected void UpdateButtonState(bool? needDisableNext, bool? needDisableBack)
        {
            // Each nullable argument stays null when null. Otherwise the result is true when
            // another page follows the target and the argument was false. Example: 5 pages, target
            // 3, false gives true, while target 4 gives false.
            needDisableNext = needDisableNext == null ? null : (bool?)(_indexPage + _increment + 1 < pages.Count && !needDisableNext.Value);
            // The first page is index 1 in import mode and 0 otherwise; the result is false on
            // that page.
            needDisableBack = needDisableBack == null ? null : (bool?)(_indexPage + _increment != (StartupMasterApp.Instance.ImportMode ? 1 : 0) && !needDisableBack.Value);

            // The save button follows the target page's IsFinish and is true past the list; in
            // import mode the last page also counts as past the list.
            bool needEnableSaveButton = StartupMasterApp.Instance.ImportMode
                ? (pages.Count > _indexPage + _increment + 1
                    ? pages[_indexPage + _increment].IsFinish : true)
                : (pages.Count > _indexPage + _increment
                    ? pages[_indexPage + _increment].IsFinish : true);

            mainWindow.UpdateButtonState(needDisableNext, needDisableBack, needEnableSaveButton);
        }

        /// <summary>
        /// Returns false only when the user rejects the changes; the current page is then left
        /// unsaved.
        /// </summary>
        private bool UpdateRelatedPages()
        {
            bool returnValue = UpdateMasterLogicalTree();
            if (returnValue && pages.Count > _indexPage)
            {
                StartupMasterApp.Instance.MasterSync.SavePage(mainWindow.NavigationServiceContent,
                                                              pages[_indexPage].Title);

            }
            return returnValue;
        }

        /// <summary>
        /// Returns false when the user declines the change confirmation; on true the baseline
        /// ChangedKeys is rebuilt from ExtraValues.
        /// </summary>
        private bool UpdateMasterLogicalTree()
        {
            bool returnValue = true;

            // Dispose is called before NeedCheckChanges is read, on the same content object.
            if (mainWindow.NavigationServiceContent is IPageMaster)
            {
                (mainWindow.NavigationServiceContent as IPageMaster).Dispose();
                // Checks run only on pages the user has already moved past, where later pages may
                // depend on these values.
                if ((mainWindow.NavigationServiceContent as IPageMaster).NeedCheckChanges &&
                    _lastIndexPage > _indexPage)
                {
                    // Shared through ref so that at most one confirmation is shown for all five
                    // keys.
                    bool showQuestion = true;
                    SetDictionaryContentByDefault("IndustryBranchID", ref showQuestion, ref returnValue);
                    SetDictionaryContentByDefault("QualificationCurrencySelected", ref showQuestion, ref returnValue);
                    SetDictionaryContentByDefault("CountryID", ref showQuestion, ref returnValue);
                    SetDictionaryContentByDefault("BaseCurrencyID", ref showQuestion, ref returnValue);
                    SetDictionaryContentByDefault("NationalCurrencyID", ref showQuestion, ref returnValue);
                }
            }
            if (returnValue)
            {
                // The accepted values become the new baseline, so the same change is not reported
                // again.
                StartupMasterApp.Instance.ChangedKeys.Clear();
                foreach (var item in StartupMasterApp.Instance.ExtraValues)
                {
                    StartupMasterApp.Instance.ChangedKeys.Add(item.Key, item.Value);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// For a changed key, the first call asks once; a decline undoes the page and leaves
        /// response false, so later calls do nothing. On acceptance the dictionaries tied to the
        /// key are rebuilt and the key's new value is pushed on.
        /// </summary>
        private void SetDictionaryContentByDefault(string changedKey, 
                                                   ref bool showQuestion,
                                                   ref bool response)
        {
            if (IsKeyChanged(changedKey))
            {
                if (showQuestion)
                {
                    // Button2 is the default, so pressing Enter cancels the change.
                    MessageBoxParameters mbp = new MessageBoxParameters("Вы уверены, что хотите внести данные изменения?", mainWindow.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    showQuestion = false;
                    response &=  MessageBox.Show(mbp) == DialogResult.OK;
                    if (!response)
                    {
                        if (mainWindow.NavigationServiceContent is IPageMaster)
                        {
                            (mainWindow.NavigationServiceContent as IPageMaster).UndoToPreviousState();
                        }
                        return;
                    }
                }
                if (response)
                {
                    switch (changedKey)
                    {
                        case "IndustryBranchID":
                            InitializeDictionary(DictionaryClass.Position);
                            InitializeDictionary(DictionaryClass.Qualification);
                            InitializeDictionary(DictionaryClass.ActivityType);
                            break;
                        case "CountryID":
                            InitializeDictionary(DictionaryClass.Calendar);
                            break;
                        case "QualificationCurrencySelected":
                            InitializeDictionary(DictionaryClass.QualificationCurrency);
                            break;
                        // Both currency keys rebuild the same dictionary as the selected-currency
                        // key.
                        case "BaseCurrencyID":
                        case "NationalCurrencyID":
                            InitializeDictionary(DictionaryClass.QualificationCurrency);
                            break;
                    }
                    RefreshChangedKey(changedKey);
                }
            }
        }

        private bool IsKeyChanged(string changedKey)
        {
            // Selected currencies are spread over several keys sharing this prefix, so the whole
            // group is compared. Example: current has two such keys and the baseline has one, so
            // the counts differ and the result is true.
            if (changedKey == "QualificationCurrencySelected")
            {
                bool result = false;
                var currentCurrencies = StartupMasterApp.Instance.ExtraValues
                    .Where(x => x.Key.StartsWith("QualificationCurrencySelected")).ToDictionary(x => x.Key, x => x.Value);
                var baselineCurrencies = StartupMasterApp.Instance.ChangedKeys
                    .Where(x => x.Key.StartsWith("QualificationCurrencySelected")).ToDictionary(x => x.Key, x => x.Value);
                if (currentCurrencies.Count != baselineCurrencies.Count)
                {
                    result = true;
                }
                else
                {
                    foreach (var key in currentCurrencies.Keys)
                    {
                        
                        if (!baselineCurrencies.ContainsKey(key) || currentCurrencies[key] != baselineCurrencies[key])
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
            // Other keys count as changed only when GetChangedValue is not "-1", ExtraValues holds
            // the key, and the two values differ.
            return
                StartupMasterApp.Instance.GetChangedValue(changedKey) != "-1" &&
                StartupMasterApp.Instance.ExtraValues.ContainsKey(changedKey) &&
                StartupMasterApp.Instance.GetChangedValue(changedKey) !=
                StartupMasterApp.Instance.ExtraValues[changedKey];
        }

        /// <summary>
        /// Builds the dictionary page with no existing page and, when the result is a Page, saves
        /// it through MasterSync under its title.
        /// </summary>
        private void InitializeDictionary(DictionaryClass dictionaryClass)
        {
            FrameworkElement fe = DictionariesInitialize.InitializeDictionary(null,
                                                       StartupMasterApp.Instance.MasterSync,
                                                       dictionaryClass
                );
            if (fe is Page)
            {
                StartupMasterApp.Instance.MasterSync.SavePage(fe, (fe as Page).Title);
            }
        }

        private void RefreshChangedKey(string changedKey)
        {
            // A page that can refresh itself handles the key; otherwise the new value from
            // ExtraValues is saved directly.
            if (mainWindow.NavigationServiceContent is IRefreshablePage)
            {
                    (mainWindow.NavigationServiceContent as IRefreshablePage).RefreshChangedKey();
            }
            else
            {
                if (StartupMasterApp.Instance.ExtraValues.ContainsKey(changedKey))
                {
                    StartupMasterApp.Instance.SaveChangedKey(changedKey,
                                                             StartupMasterApp.Instance.ExtraValues[changedKey]);
                }
            }
        }
        private void DisableNotDepartmentPages()
        {
            if (_isDepartment != DictionariesManager.Instance.IsDepartment)
            {
                // Pages marked NotForDepartment are enabled only when the current setting is not a
                // department.
                pages.FindAll(x => x.AdditionalOptions.Contains("NotForDepartment"))
                    .ForEach((x) => { SetPageEnabled(x, !DictionariesManager.Instance.IsDepartment); });
            }
            _isDepartment = DictionariesManager.Instance.IsDepartment;
        }

        private void DisableDomainPages()
        {
            // Domain-only pages are disabled outside a domain and never re-enabled here.
            if (!StartupMasterApp.Instance.Domain.InDomain)
            {
                pages.FindAll(x => x.AdditionalOptions.Contains("ForDomain"))
                    .ForEach((x) => { SetPageEnabled(x, false); });
            }
        }

        /// <summary>
        /// Outside import mode, a page matches every DictionaryEnabledKeys key that contains its
        /// title without "Description"; any such key that also contains "Skip" disables the page
        /// when its value is true and enables it when false.
        /// </summary>
        public void SetVisibilityForPages()
        {
            if (!StartupMasterApp.Instance.ImportMode)
            {

                foreach (PageInfo page in pages)
                {
                    foreach (var item in DictionaryEnabledKeys.Keys)
                    {
                        if (item.Contains(page.Title.Replace("Description", "")))
                        {
                            var keyEnabled = DictionaryEnabledKeys[item];
                            if (item.Contains("Skip")) SetPageEnabled(page, !keyEnabled);
                        }
                    }
                }
            }
        }

        private void DisablePages()
        {
            DisableDomainPages();
            DisableNotDepartmentPages();
        }

        /// <summary>
        /// Index 0 and pages already passed and enabled are always reachable. Otherwise the page
        /// before must not be a menu item, or must itself be reachable; an enabled page is then
        /// marked passed.
        /// </summary>
        private bool ValidForNavigate(int navigateTo)
        {
            if (navigateTo < 0 || navigateTo > pages.Count - 1)
            {
                return false;
            }
            if ((pages[navigateTo].IsPassed && pages[navigateTo].IsEnabled) || navigateTo == 0)
            {
                return true;
            }
            // Index 0 returned above, so navigateTo - 1 is at least 0 here and indexing the
            // previous page stays in range.
            if ((pages[navigateTo - 1].Type == "menuItem" && navigateTo - 1 >= 0 && ValidForNavigate(navigateTo - 1)) ||
                pages[navigateTo - 1].Type != "menuItem" || navigateTo - 1 < 0)
            {
                if (!pages[navigateTo].IsEnabled)
                {
                    return false;
                }
                SetPagePassed(pages[navigateTo], true);
                return true;
            }
            return false;
        }

        private void SetPreviousPagesEnabled()
        {
            for (int i = 0; i <= _lastIndexPage && i < pages.Count; i++)
            {
                SetPagePassed(pages[i], true);
            }
            // Later pages keep their stored flag; the call only brings their menu items in step
            // with it.
            for (int i = _lastIndexPage + 1; i < pages.Count; i++)
            {
                SetPagePassed(pages[i], pages[i].IsPassed);
            }
        }

        private void SetPageEnabled(PageInfo page, bool enable)
        {
            page.IsEnabled = enable;
            // Enabling updates the menu only for pages up to _lastIndexPage; later pages stay
            // locked in the menu until passed, while disabling always locks the item.
            if (pages.IndexOf(page) <= _lastIndexPage || !enable)
            {
                mainWindow.SetMenuItemEnabled(page.Title, enable);
            }
        }

        private void SetPagePassed(PageInfo page, bool pass)
        {
            // The menu item's enabled state follows the passed flag, so passing a page unlocks it
            // in the menu.
            page.IsPassed = pass;
            mainWindow.SetMenuItemEnabled(page.Title, pass);
        }

        public bool IsMasterInfoEmpty { get; set; }
    }
}
