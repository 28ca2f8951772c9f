/*
 * Hosts a page in a modal WPF dialog with header text and OK and Close buttons, and turns the
 * dialog's outcome into a DataTable for the caller. The tag dictionary can override the title, the
 * header and the button captions. ShowAndGetResult shows the dialog and returns the page's Result
 * only when the hosted page is verifiable, valid and an IModalPage. The OK button validates the
 * page first; for pages with SaveAndCreate it refreshes the page instead of closing the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.ComponentModel;
using System.Windows.Interop;
using Garrotro.Adf.StartupMaster.Core;
using System.Data;
using System.Collections.Generic;
using Garrotro.Adf.StartupMaster.Interfaces;
namespace Garrotro.Adf.StartupMaster
{
	/// <summary>
	/// Interaction logic for ModalPage.xaml
	/// </summary>
	public partial class ModalPage : Window
	{
        FrameworkElement _framePage;
        private readonly bool cyclicWindow;

        public ModalPage(Page frame_page, Dictionary<string, string> tag)
        {
            this.InitializeComponent();
            // Texts loaded from the page content are applied first, so the tag values below take
            // precedence; this call requires MasterSync to be assigned.
            StartupMasterApp.Instance.MasterSync.LoadPageContent(this, this.Title);
            if (tag.ContainsKey("WindowTitle"))
            {
                this.Title = tag["WindowTitle"];
            }
            else
            {
                this.Title = StartupMasterApp.Instance.WindowTitle;
            }
            if (tag.ContainsKey("HeaderText"))
            {
                modalHeaderName.Text = tag["HeaderText"];
            }
            if (tag.ContainsKey("OKButtonText"))
            {
                frOKButton.Content = tag["OKButtonText"];
            }
            if (tag.ContainsKey("CloseButtonText"))
            {
                frCloseButton.Content = tag["CloseButtonText"];
            }
            _framePage = frame_page;
            ModalFrame.NavigationService.Content = this._framePage;
        }
        /// <summary>
        /// Same as the other constructor, but it also records whether the window is cyclic, which
        /// changes what a cancelled dialog returns.
        /// </summary>
        public ModalPage(Page frame_page, Dictionary<string, string> tag, bool cyclic)
        {
            this.InitializeComponent();
            this.cyclicWindow = cyclic;
            StartupMasterApp.Instance.MasterSync.LoadPageContent(this, this.Title);
            if (tag.ContainsKey("WindowTitle"))
            {
                this.Title = tag["WindowTitle"];
            }
            else
            {
                this.Title = StartupMasterApp.Instance.WindowTitle;
            }
            if (tag.ContainsKey("HeaderText"))
            {
                modalHeaderName.Text = tag["HeaderText"];
            }
            if (tag.ContainsKey("OKButtonText"))
            {
                frOKButton.Content = tag["OKButtonText"];
            }
            if (tag.ContainsKey("CloseButtonText"))
            {
                frCloseButton.Content = tag["CloseButtonText"];
            }
            _framePage = frame_page;
            ModalFrame.NavigationService.Content = this._framePage;
        }
        /// <summary>
        /// Основной метод, который показывает модальное окно, и в случае успеха возвращает его значение
        /// При этом выполняется проверка на валидацию, запрошенная в модальном окне
        /// В случае, если в модальном окне задана кось window="cyclic"
        /// результат обрезается на 1 строку
        /// </summary>
        /// <returns></returns>
        public DataTable ShowAndGetResult()
        {
            string message;
            try
            {
                // The minimum height is the hosted page's minimum plus a fixed 148, so a page
                // minimum of 300 gives 448.
                this.MinHeight = _framePage.MinHeight + 32 + 64 + 44 + 8;
                bool? modalResult = this.ShowDialog();

                // The page is checked again after the dialog closes; if it is not an
                // IVerifiablenPage, is invalid, or the frame does not hold an IModalPage, null is
                // returned.
                if ((_framePage is IVerifiablenPage) && (_framePage as IVerifiablenPage).IsValid(out message) && (this.ModalFrame.NavigationService.Content is IModalPage))
                {
                    if (modalResult == true)
                    {
                        return (this.ModalFrame.NavigationService.Content as IModalPage).Result;
                    }
                    else
                    {
                        // A cancelled cyclic window still returns the page's rows without the last
                        // one; a cancelled non-cyclic window returns null.
                        if (cyclicWindow)
                        {
                            DataTable table = (this.ModalFrame.NavigationService.Content as IModalPage).Result;
                            //одна запись в таблице фиктивная
                            table.Rows.RemoveAt(table.Rows.Count - 1);
                            return table;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown while building the page's Result, is shown
                // and null is returned.
                StartupMasterApp.Instance.ShowError(ex);
            }
            return null;
        }//ShowAndGetResult

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Both buttons take the width stored in NavigationButtonMaxWidth.
            this.frCloseButton.Width = StartupMasterApp.Instance.NavigationButtonMaxWidth;
            this.frOKButton.Width = StartupMasterApp.Instance.NavigationButtonMaxWidth;
            this.frOKButton.Focus();
        }//Window_Loaded

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ModalFrame.NavigationService.Content is IModalPage)
            {
                // If validation fails, the dialog stays open.
                if (!ViewManager.ValidateContent((FrameworkElement)this.ModalFrame.NavigationService.Content, this, this.Title, true))
                {
                    return;
                }
                // With SaveAndCreate the page is refreshed and the dialog stays open for another
                // entry.
                if ((this.ModalFrame.NavigationService.Content as IModalPage).SaveAndCreate)
                {
                    (this.ModalFrame.NavigationService.Content as IModalPage).Refresh();
                    return;
                }
            }
            // Content that is not an IModalPage closes with true without any validation.
            this.DialogResult = true;
            this.Close();
        }//OKButton_Click

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }//CloseButton_Click

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing through the window frame leaves DialogResult null; this sets it to false so
            // the close counts as a cancel.
            this.DialogResult = this.DialogResult ?? false;
        }//Window_Closing

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (_framePage is ImportFromExcel)
            {
                // Only the import page is recentred vertically: Top is half the primary screen
                // height minus half the window height (the variable named width holds Height), so
                // 1080 and 600 give 240.
                var height = SystemParameters.PrimaryScreenHeight;
                var width = this.Height;

                Top = (height / 2) - (width / 2);
            }
        }
	}//class ModalPage
}//namespace Garrotro.Adf.StartupMaster
