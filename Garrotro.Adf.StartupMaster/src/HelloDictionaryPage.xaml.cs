/*
 * Shows radio buttons for dictionaries and keeps their checked state in the shared
 * ManageDictionaries key tables. On load, each radio button directly inside a DockPanel of
 * Elements takes its checked state from DictionaryEnabledKeys, and text boxes have their selection
 * cleared. Later check changes are written back to those tables by HandleRadioButton.
 */
using System;
using System.Windows.Controls;
using Garrotro.Adf.StartupMaster.Config.Pages.CompanyDetails;
using System.Windows.Media;
using System.Windows;

namespace Garrotro.Adf.StartupMaster
{
    public partial class HelloDictionaryPage : Page
    {
        public HelloDictionaryPage()
        {
            InitializeComponent();
        }

        #region event handlers

        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InitializeDictionaryEnabledKeys();
        }

        private void HandleRadioButton(object sender, System.Windows.RoutedEventArgs e)
        {
            RadioButton selectedRadioButton = sender as RadioButton;
            // Casting IsChecked throws if the button is in the indeterminate (null) state.
            bool status = (bool)selectedRadioButton.IsChecked;
            string key = "";
            key = selectedRadioButton.Name;

            // On Unchecked the button's name is set to true in DictionaryPrevEnabledKeys and its
            // new, unchecked state is stored in DictionaryEnabledKeys; on Checked the update is
            // left to SetStatusValue.
            if (e.RoutedEvent.Name == "Unchecked")
            {
                // set prev value
                key = selectedRadioButton.Name;
                ManageDictionaries.DictionaryPrevEnabledKeys[key] = true;
                // set new value
                ManageDictionaries.DictionaryEnabledKeys[selectedRadioButton.Name] = status;
            }
            else
                // set new value
                ManageDictionaries.SetStatusValue(selectedRadioButton, status);
        }

        #endregion
        #region Inititalization methods

        private void InitializeDictionaryEnabledKeys()
        {
            foreach (UIElement uiElement in this.Elements.Children)
            {
                if (uiElement is DockPanel)
                {
                    // Only direct visual children of each DockPanel are examined, so radio buttons
                    // nested deeper keep their XAML state.
                    int childrenCount = VisualTreeHelper.GetChildrenCount(uiElement);

                    for (int i = 0; i < childrenCount; i++)
                    {
                        Visual v = VisualTreeHelper.GetChild(uiElement, i) as Visual;

                        RadioButton radioButton = v as RadioButton;
                        if (v is RadioButton)
                        {
                            foreach (string key in ManageDictionaries.DictionaryEnabledKeys.Keys)
                            {
                                // Keys are matched when they contain the button's name as a
                                // substring, but the value is then read by the exact name, so that
                                // exact key must exist or KeyNotFoundException is thrown. The
                                // first match ends the scan.
                                if (key.Contains(radioButton.Name))
                                {
                                    bool status = ManageDictionaries.DictionaryEnabledKeys[radioButton.Name];
                                    radioButton.IsChecked = status;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Text boxes directly in Elements get the caret at the start with nothing
                // selected.
                if (uiElement is TextBox)
                {
                    (uiElement as TextBox).SelectionStart = 0;
                    (uiElement as TextBox).SelectionLength = 0;
                }
            }
        }

        #endregion
    }
}
