/*
 * A WPF wizard window that builds a tree menu from page descriptions, hosts the current page in a
 * navigation frame, and hands every navigation and closing decision to static events handled
 * elsewhere. The Next and Back buttons, menu clicks and window load all raise OnNavigateTo with a
 * relative step of 1, -1 or 0. Frame events are relayed through OnNavigated and
 * OnNavigationFailed. The button handlers set _closeType and Result, then call Close.
 * Window_Closing reads them, may ask the user to confirm, raises the matching close event, resets
 * _closeType and, when the window is modal, sets DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Garrotro.Adf.UI;
using Garrotro.Adf.StartupMaster.Core;

namespace Garrotro.Adf.StartupMaster
{
  /// <summary>
  /// Логика взаимодействия для MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    /// <summary>
    /// Becomes the window's DialogResult on a modal close; the Finish branch of Window_Closing
    /// forces it back to false.
    /// </summary>
    bool Result = false;
    /// <summary>
    /// Tells Window_Closing which branch to take. The default SaveAndClose also covers closing from
    /// the title bar, so that path asks for confirmation too.
    /// </summary>
    masterCloseType _closeType = masterCloseType.SaveAndClose;

    #region Events

    /// <summary>
    /// Raised with a relative step: 0 re-opens or opens the selected page, 1 goes forward, -1 goes
    /// back. It is raised without a null check, so a handler must be attached before the window
    /// loads.
    /// </summary>
    public static event NavigationHandler OnNavigateTo;

    public static event NavigatedHandler OnNavigated;

    public static event NavigationFailedHandler OnNavigationFailed;

    public static event SaveAndCloseHandler OnSaveAndClose;

    public static event ExitHandler OnExit;

    public static event FinishHandler OnFinish;

    #endregion

    #region конструктор

    public MainWindow(List<PageInfo> pages, int indexStartPage)
    {
      InitializeComponent();

      this.CreateMenu(pages, indexStartPage);

      // In import mode the side menu is hidden and only the buttons drive navigation.
      MenuContent.Visibility = StartupMasterApp.Instance.ImportMode ? Visibility.Collapsed : Visibility.Visible;
    }

    #endregion

    #region события windows

    /// <summary>
    /// The handle and button width are stored on the application instance before the first
    /// navigation, so the start page can use them.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // получаем хендлер главной формы
      StartupMasterApp.Instance.MainWindowHandler = StartupMasterApp.Instance.GetIWin32Window(this);
      // определяет максимальный размер кнопки
      StartupMasterApp.Instance.NavigationButtonMaxWidth = ViewManager.RangeButtonSize(this.Action.Children);
      // открыть стартовую страницу
      OnNavigateTo(0);
    }

    #endregion

    #region Публичные свойства и реализация

    public string HeaderText
    {
      set
      {
        this.HeaderName.Text = value;
      }
    }

    public string CurrentPageTitle
    {
      get
      {
        // Returns the Name that CreateMenu copied from PageInfo.Title. Menu selection is cleared
        // right after it raises OnNavigateTo(0), so a handler sees a title only during that call.
        return (this.MenuTreeView.SelectedItem as TreeViewItem) != null ? (this.MenuTreeView.SelectedItem as TreeViewItem).Name : string.Empty;
      }
    }

    public FrameworkElement NavigationServiceContent
    {
      get { return (FrameworkElement)this.FrameEL.NavigationService.Content; }
      set { this.FrameEL.NavigationService.Content = value; }
    }

    #endregion

    #region Процедурный слой (методы, обработчики)

    /// <summary>
    /// Items start disabled and are enabled later through SetMenuItemEnabled. A page with a
    /// ContainerTitle is nested under the item of that name, so the container must come earlier in
    /// the list; if it is not found, the page gets no menu item.
    /// </summary>
    private void CreateMenu(List<PageInfo> pages, int indexStartPage)
    {
      foreach (PageInfo p in pages)
      {
        TreeViewItem item = new TreeViewItem();
        item.Header = p.MenuHeader;
        item.Name = p.Title;
        item.IsEnabled = false;
        if (!string.IsNullOrWhiteSpace(p.ContainerTitle))
        {
          TreeViewItem findItem = ViewManager.FindTreeViewItemByName(MenuTreeView.Items, p.ContainerTitle);
          if (findItem != null)
            findItem.Items.Add(item);
        }
        else
          MenuTreeView.Items.Add(item);
      }

      // Guards an index past the end, e.g. 3 pages with index 3 skips expansion; otherwise the
      // start page's ancestors are expanded.
      if (pages.Count > indexStartPage)
        ExpandingMenu(ViewManager.FindTreeViewItemByName(MenuTreeView.Items, pages[indexStartPage].Title), true);
    }

    public void SetMenuItemEnabled(string title, bool enable)
    {
      // The title must match a menu item, otherwise the lookup yields null and this assignment
      // throws.
      ViewManager.FindTreeViewItemByName(MenuTreeView.Items, title).IsEnabled = enable;
    }

    private void Next_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // An exception from navigating forward is shown to the user instead of escaping the click
        // handler.
        OnNavigateTo(1);
      }
      catch (Exception ex)
      {
        StartupMasterApp.Instance.ShowError(ex);
      }
    }

    private void Back_Click(object sender, RoutedEventArgs e)
    {
      OnNavigateTo(-1);
    }

    private void FrameEL_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
    {
      OnNavigated();
      // Scrolls back to the top so each newly shown page starts at its beginning.
      this.FrameContent.ScrollToVerticalOffset(0);
    }

    private void FrameEL_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
    {
      OnNavigationFailed(e);
      // Marking the failure handled stops WPF from rethrowing it once the subscribers have dealt
      // with it.
      e.Handled = true;
    }

    public void Navigate(Uri uri) { this.FrameEL.Navigate(uri); }

    private void MenuTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      // Only leaf items navigate; clicking a container item just selects it, and the selection is
      // then cleared.
      if (MenuTreeView.SelectedItem is TreeViewItem)
      {
        //если выбранный итем не имеет дочернего объекта (не является папкой) то считаем что выбран лист и переходим на страницу
        if (!(MenuTreeView.SelectedItem as TreeViewItem).HasItems)
          OnNavigateTo(0);

        //Снимаем выделение с текущего итема - для того чтобы избежать раскраски надписи цветом выделения
        (MenuTreeView.SelectedItem as TreeViewItem).IsSelected = false;
      }
    }

    private void Exit_Click(object sender, RoutedEventArgs e)
    {
      // Exit skips the confirmation prompt and goes straight to OnExit in Window_Closing.
      _closeType = masterCloseType.Exit;
      Result = true;
      this.Close();
    }

    private void Finish_Click(object sender, RoutedEventArgs e)
    {
      Result = true;

      // Result is already true, so if the user cancels here the window stays open with Result true
      // and _closeType unchanged.
      MessageBoxParameters messageBoxParameters = new MessageBoxParameters(StartupMasterApp.Instance.ImportMode ? StartupMasterApp.Instance.MasterSync.GetMainFormString("ImportFinish") : StartupMasterApp.Instance.MasterSync.GetMainFormString("Finish"), Title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
      if (UI.MessageBox.Show(messageBoxParameters) == System.Windows.Forms.DialogResult.OK)
      {
        _closeType = masterCloseType.Finish;
        this.Close();
      }
    }

    private void SaveClose_Click(object sender, RoutedEventArgs e)
    {
      Result = true;
      this.Close();
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      // Summary of the SaveAndClose branch: in normal mode, Yes saves and closes, No exits without
      // saving, and Cancel keeps the window open. In import mode only Yes and No are offered: Yes
      // exits and No keeps the window open.
      switch (_closeType)
      {
        case masterCloseType.SaveAndClose:
          MessageBoxParameters messageBoxParameters = new MessageBoxParameters(StartupMasterApp.Instance.ImportMode ? StartupMasterApp.Instance.MasterSync.GetMainFormString("ImportClose") : StartupMasterApp.Instance.MasterSync.GetMainFormString("SaveAndClose"), Title, StartupMasterApp.Instance.ImportMode ? System.Windows.Forms.MessageBoxButtons.YesNo : System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);

          switch (UI.MessageBox.Show(messageBoxParameters))
          {
            case System.Windows.Forms.DialogResult.Yes:
              if (StartupMasterApp.Instance.ImportMode)
              {
                _closeType = masterCloseType.Exit;
                e.Cancel = false;
                OnExit(e);
              }
              else
              {
                _closeType = masterCloseType.SaveAndClose;
                e.Cancel = false;
                OnSaveAndClose(e);
              }
              break;
            case System.Windows.Forms.DialogResult.No:
            case System.Windows.Forms.DialogResult.OK:
              if (StartupMasterApp.Instance.ImportMode)
                e.Cancel = true;
              else
              {
                _closeType = masterCloseType.Exit;
                e.Cancel = false;
                OnExit(e);
              }
              break;
            case System.Windows.Forms.DialogResult.Cancel:
              e.Cancel = true;
              break;
          }
          Result = true;
          break;
        case masterCloseType.Exit:
          OnExit(e);
          break;
        case masterCloseType.Finish:
          // A confirmed Finish always closes with DialogResult false.
          Result = false;
          OnFinish(e);
          break;
      }

      // Reset so that a cancelled close, or the next one, goes through the confirmation branch
      // again.
      _closeType = masterCloseType.SaveAndClose;
      // DialogResult may only be set on a window shown with ShowDialog, hence the modal check; it
      // is skipped when closing was cancelled.
      if (!e.Cancel && System.Windows.Interop.ComponentDispatcher.IsThreadModal)
        this.DialogResult = Result;
    }

    public void UpdateButtonState(bool? isEnableNext, bool? isEnableBack, bool isFinish)
    {
      // A null argument leaves the button as it is, while the Finish state is always overwritten.
      this.ButtonBack.IsEnabled = isEnableBack.HasValue ? isEnableBack.Value : this.ButtonBack.IsEnabled;
      this.ButtonNext.IsEnabled = isEnableNext.HasValue ? isEnableNext.Value : this.ButtonNext.IsEnabled;
      this.ButtonFinish.IsEnabled = isFinish;
    }

    public void RefreshMainPage()
    {
      this.ButtonFinish.IsEnabled = false;
    }

    public void RefreshMenu(bool isSelect, string windowTitle)
    {
      TreeViewItem findItem = ViewManager.FindTreeViewItemByName(MenuTreeView.Items, windowTitle);
      if (findItem == null)
        return;

      //изменяем жирность шрифта в заголовке меню страницы
      findItem.FontWeight = isSelect ? FontWeights.Bold : FontWeights.Normal;
      if (isSelect)
        ExpandingMenu(findItem, true);
    }


    /// <summary>
    /// Walks up the Parent chain and expands every ancestor TreeViewItem, stopping at the TreeView
    /// itself. The item passed in is not expanded.
    /// </summary>
    private void ExpandingMenu(TreeViewItem menu, bool isExpanded)
    {
      if (menu.Parent != null && menu.Parent is TreeViewItem)
      {
        (menu.Parent as TreeViewItem).IsExpanded = isExpanded;
        this.ExpandingMenu(menu.Parent as TreeViewItem, isExpanded);
      }
    }

    #endregion
  }
}
