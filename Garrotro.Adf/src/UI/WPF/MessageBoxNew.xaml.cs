/*
 * WPF dialog that stands in for a Windows Forms message box: it takes MessageBoxParameters, binds
 * to a MessageBoxNewViewModel and hands back a Windows Forms DialogResult. The parameterised
 * constructor collapses all three XAML buttons, then reveals and labels one per result of the
 * chosen MessageBoxButtons set, in a fixed order. Every path that ends the dialog in this class,
 * whether a button, Escape or sending an error report, goes through CloseDialog, which stores the
 * result that ShowDialog later returns. The other handlers pass error-details actions to the view
 * model and keep the details box width in step with the grid columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Garrotro.Adf.UI.WPF
{
  public partial class MessageBoxNew : IDisposable
  {
    private const string CloseButtonInternalName = "PART_CloseButton";

    /// <summary>
    /// Value returned by ShowDialog; set by CloseDialog, and left at the enum default None if the
    /// window closes some other way.
    /// </summary>
    private DialogResult winFormsDialogResult;

    private readonly MessageBoxNewViewModel viewModel;

    /// <summary>
    /// Buttons not yet given a result; ConfigureButton takes the first and removes it, so results
    /// are assigned in the order listed here.
    /// </summary>
    private readonly List<SimpleButton> unconfiguredButtons;

    public MessageBoxNew(MessageBoxParameters parameters)
    {
      InitializeComponent();

      viewModel = new MessageBoxNewViewModel(parameters);
      DataContext = viewModel;

      unconfiguredButtons = new List<SimpleButton> { ButtonOptionOne, ButtonOptionTwo, ButtonOptionThree };

      // Order matters: every button must be collapsed and wired before ConfigureButtons makes the
      // needed ones visible, or unused buttons would not be collapsed by this code.
      PrepareButtons();
      FocusDefaultButton(parameters.DefaultButton);
      ConfigureButtons(parameters.Buttons);
      ConfigureWindowAppearance();
    }

    /// <summary>
    /// Uses the view model's own sample parameters and skips all button setup, so the three buttons
    /// keep their XAML state and get no click handlers.
    /// </summary>
    public MessageBoxNew()
    {
      InitializeComponent();
      viewModel = new MessageBoxNewViewModel();
      DataContext = viewModel;
    }

    private void ConfigureWindowAppearance()
    {
      // A wider minimum text width is used while Common.LastError is set, leaving room for error
      // details.
      TextBlockErrorText.MinWidth = viewModel.HasError ? 450 : 300;
    }

    /// <summary>
    /// Runs once the visual tree exists, which both the column widths and the close-button search
    /// need.
    /// </summary>
    private void MessageBoxNew_OnLoaded(object sender, RoutedEventArgs e)
    {
      SetErrorDetailsBoxWidth();
      HideCloseButton(sender);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
      "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private static void HideCloseButton(object sender)
    {
      // Searches the visual tree under the window for the element named PART_CloseButton; if none
      // is found, nothing changes.
      var closeButton =
        LayoutHelper.FindElement(sender as FrameworkElement, f => f != null && f.Name == CloseButtonInternalName)
          as System.Windows.Controls.Button;
      if (closeButton != null)
      {
        closeButton.Opacity = 0;
        closeButton.IsEnabled = false;
      }
    }

    private void PrepareButtons()
    {
      foreach (var button in unconfiguredButtons)
      {
        button.Visibility = Visibility.Collapsed;

        // The handler is shared by all buttons: it reads the DialogResult that ConfigureButton
        // stored in the clicked button's Tag.
        button.Click += (sender, args) =>
        {
          var result = (DialogResult)((SimpleButton)sender).Tag;
          CloseDialog(result);
        };
      }
    }

    /// <summary>
    /// Values other than Button1 to Button3 leave focus unchanged.
    /// </summary>
    private void FocusDefaultButton(System.Windows.Forms.MessageBoxDefaultButton defaultButton)
    {
      switch (defaultButton)
      {
        case System.Windows.Forms.MessageBoxDefaultButton.Button1:
          ButtonOptionOne.Focus();
          break;
        case System.Windows.Forms.MessageBoxDefaultButton.Button2:
          ButtonOptionTwo.Focus();
          break;
        case System.Windows.Forms.MessageBoxDefaultButton.Button3:
          ButtonOptionThree.Focus();
          break;
      }
    }

    private void ConfigureButtons(System.Windows.Forms.MessageBoxButtons buttons)
    {
      // Example: YesNoCancel fills all three buttons with Yes, No, Cancel; OK fills only the first
      // and leaves the other two collapsed. An unlisted value configures nothing, so no button is
      // shown.
      switch (buttons)
      {
        case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
          ConfigureButton(System.Windows.Forms.DialogResult.Abort);
          ConfigureButton(System.Windows.Forms.DialogResult.Retry);
          ConfigureButton(System.Windows.Forms.DialogResult.Ignore);
          break;
        case System.Windows.Forms.MessageBoxButtons.OK:
          ConfigureButton(System.Windows.Forms.DialogResult.OK);
          break;
        case System.Windows.Forms.MessageBoxButtons.OKCancel:
          ConfigureButton(System.Windows.Forms.DialogResult.OK);
          ConfigureButton(System.Windows.Forms.DialogResult.Cancel);
          break;
        case System.Windows.Forms.MessageBoxButtons.RetryCancel:
          ConfigureButton(System.Windows.Forms.DialogResult.Retry);
          ConfigureButton(System.Windows.Forms.DialogResult.Cancel);
          break;
        case System.Windows.Forms.MessageBoxButtons.YesNo:
          ConfigureButton(System.Windows.Forms.DialogResult.Yes);
          ConfigureButton(System.Windows.Forms.DialogResult.No);
          break;
        case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
          ConfigureButton(System.Windows.Forms.DialogResult.Yes);
          ConfigureButton(System.Windows.Forms.DialogResult.No);
          ConfigureButton(System.Windows.Forms.DialogResult.Cancel);
          break;
      }
    }

    private void ConfigureButton(System.Windows.Forms.DialogResult dialogResult)
    {
      // The pool is never empty here, because no case in ConfigureButtons asks for more than three
      // buttons.
      var button = unconfiguredButtons.First();

      button.Tag = dialogResult;
      // The label is looked up in the resources by the enum name, e.g. DialogResult.Retry reads
      // the key "Retry".
      button.Content = Properties.Resources.ResourceManager.GetString(dialogResult.ToString());
      button.Visibility = Visibility.Visible;

      unconfiguredButtons.Remove(button);
    }

    private void MessageBoxNew_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Escape closes with Cancel whichever buttons are shown.
      if (e.Key == Key.Escape)
      {
        CloseDialog(System.Windows.Forms.DialogResult.Cancel);
      }
    }

    /// <summary>
    /// Hides Window.ShowDialog to return the Windows Forms result recorded by CloseDialog instead
    /// of a nullable bool; a call through a Window reference reaches the base method instead.
    /// </summary>
    public new DialogResult ShowDialog()
    {
      base.ShowDialog();
      return winFormsDialogResult;
    }

    /// <summary>
    /// The result is recorded first; setting Window.DialogResult then ends the modal ShowDialog
    /// loop and closes the window, and WPF throws if the window was not shown with ShowDialog.
    /// </summary>
    public void CloseDialog(DialogResult dialogResult)
    {
      winFormsDialogResult = dialogResult;
      DialogResult = true;
    }

    /// <summary>
    /// Keeps the details box width in step with the columns as the window is resized.
    /// </summary>
    private void MessageBoxNew_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
      SetErrorDetailsBoxWidth();
    }

    private void SetErrorDetailsBoxWidth()
    {
      // Spans the icon, offset and content columns, e.g. widths 32, 10 and 400 give 442.
      viewModel.ErrorDetailsTextBoxWidth = ColumnIcon.ActualWidth + ColumnIconOffset.ActualWidth + ColumnContent.ActualWidth;
    }

    private void CopyErrorDetails_OnClick(object sender, RoutedEventArgs e)
    {
      Clipboard.SetText(viewModel.ErrorDetails);
    }

    private void DetailsUrl_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
      viewModel.OpenDetailsUrl();
    }

    private void supportEmailRun_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
      // Only a left-button press sends the report.
      if (e.LeftButton == MouseButtonState.Pressed)
      {
        viewModel.SendErrorReportViaEmail();
      }
    }

    private void SendErrorReport_OnClick(object sender, RoutedEventArgs e)
    {
      // The report is sent before the dialog closes with OK.
      viewModel.SendErrorReportViaEmail();
      CloseDialog(System.Windows.Forms.DialogResult.OK);
    }

    private void RectangleDetailsToggle_MouseDown(object sender, MouseButtonEventArgs e)
    {
      viewModel.ToggleErrorDetailsVisibility();

      // Rotates the toggle glyph 180 degrees while the details are open and back to 0 when they
      // close.
      var y = viewModel.ErrorDetailsOpened ? 180 : 0;

      GridErrorDetailsToggle.RenderTransform = new RotateTransform(y);
    }

    private void CopySupportEmailItem_OnClick(object sender, RoutedEventArgs e)
    {
      Clipboard.SetText(Common.SupportEmail);
    }

    public void Dispose()
    {
    }
  }
}
