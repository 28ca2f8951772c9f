/*
 * Keeps the system-user identification page consistent: the Windows-group controls are enabled
 * only while Windows authentication is checked, the handlers stop both authentication modes from
 * being switched off together, and a button fills the Windows group box from an ObjectPicker
 * dialog. The Checked handlers act only after the page has loaded, and Page_Loaded syncs the Off
 * controls and the enabled state once.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Garrotro.Adf.StartupMaster.Core;
using Garrotro.Adf.DirectoryServices.UI;
using System.Windows.Forms;

namespace Garrotro.Adf.StartupMaster.Config.Pages.SystemUsers
{
    /// <summary>
    /// Interaction logic for UserIdentificationPage.xaml
    /// </summary>
    public partial class UserIdentificationPage : Page
    {
        public UserIdentificationPage()
        {
            InitializeComponent();
        }

        private void frIsWinOn_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can fire while the XAML is being applied, before Page_Loaded has synced the
            // controls, so those early events are ignored.
            if (this.IsLoaded == true)
            {
                SetControlVisibility();
            }
        }

        private void frIsWinOff_Checked(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded == true)
            {
                SetControlVisibility();
                // A null IsChecked counts as off here, so switching Windows authentication off
                // forces SQL authentication on.
                if (frSQLAuthenticationOff.IsChecked ?? true)
                {
                    frSQLAuthenticationMasterInfo.IsChecked = true;
                }
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Negating a bool? keeps null as null, so an indeterminate MasterInfo leaves its Off
            // control indeterminate too.
            frWindowsAuthenticationOff.IsChecked = !frWindowsAuthenticationMasterInfo.IsChecked;
            frSQLAuthenticationOff.IsChecked = !frSQLAuthenticationMasterInfo.IsChecked;
            SetControlVisibility();
        }

        private void SetControlVisibility()
        {
            // Null is treated as checked, so the group controls stay enabled when the state is
            // indeterminate.
            bool isEnabled = frWindowsAuthenticationMasterInfo.IsChecked ?? true;
            frWindowsGroup.IsEnabled = isEnabled;
            frWindowsGroupMasterInfo.IsEnabled = isEnabled;
            frAddWindowsGroup.IsEnabled = isEnabled;

        }

        private void frSQLAuthenticationOff_Checked(object sender, RoutedEventArgs e)
        {
            if (this.IsLoaded == true)
            {
                if (frWindowsAuthenticationOff.IsChecked ?? true)
                {
                    frWindowsAuthenticationMasterInfo.IsChecked = true;
                }
            }
        }

        private void frAddWindowsGroup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ObjectPicker objectPicker = new ObjectPicker();
                objectPicker.GroupsOnly = true;
                if (objectPicker.ShowDialog(StartupMasterApp.Instance.MainWindowHandler) == DialogResult.OK)
                {
                    // The picked name is written only when the click came from a WPF control.
                    if (sender is System.Windows.Controls.Control)
                    {
                        frWindowsGroupMasterInfo.Text = objectPicker.NtName;
                    }
                }

            }
            catch (Exception ex)
            {
                StartupMasterApp.Instance.ShowError(ex);
            }
        }
    }
}
