/*
 * Adds an attached MaxLength property that limits typed text in an editable ComboBox by passing
 * the value to the TextBox named PART_EditableTextBox inside its template. The change callback
 * waits for the Loaded event, when the template's visual tree exists, before looking up that part.
 * FindChild performs the depth-first search for it.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;

namespace Garrotro.Adf.StartupMaster
{
    static class EditableComboBox
    {
        public static readonly DependencyProperty MaxLengthProperty =
                DependencyProperty.RegisterAttached("MaxLength",
                                                    typeof(int),
                                                    typeof(EditableComboBox),
                                                    new UIPropertyMetadata(OnMaxLenghtChanged));

        public static int GetMaxLength(DependencyObject obj)
        {
            return (int)obj.GetValue(MaxLengthProperty);
        }

        public static void SetMaxLength(DependencyObject obj, int value)
        {
            obj.SetValue(MaxLengthProperty, value);
        }

        /// <summary>
        /// Targets that are not a ComboBox are ignored. Each change subscribes one more Loaded
        /// handler that applies that change's new value. A combo box that is already loaded
        /// receives the value only the next time Loaded is raised.
        /// </summary>
        private static void OnMaxLenghtChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var comboBox = obj as ComboBox;

            if (comboBox == null)
            {
                return;
            }

            comboBox.Loaded += (s, e) =>
             {
                 var textBox = comboBox.FindChild(typeof(TextBox), "PART_EditableTextBox");

                 if (textBox == null)
                 {
                     return;
                 }

                 textBox.SetValue(TextBox.MaxLengthProperty, args.NewValue);
             };
        }

        /// <summary>
        /// Searches the visual tree depth first for a descendant whose runtime type is exactly
        /// childType, so subclasses do not match. If a name is given, its Name must also equal that
        /// name, and the first such descendant is returned. Returns null for a null reference or
        /// when nothing matches.
        /// </summary>
        public static DependencyObject FindChild(this DependencyObject reference, Type childType, string childName)
        {
            DependencyObject child = null;

            if (reference != null)
            {
                int childrenCount = VisualTreeHelper.GetChildrenCount(reference);

                for (int i = 0; i < childrenCount; i++)
                {
                    var lookChild = VisualTreeHelper.GetChild(reference, i);
                    // A child of another type is searched recursively. A child of the right type
                    // but the wrong name is neither returned nor searched further.
                    if (lookChild.GetType() != childType)
                    {
                        child = lookChild.FindChild(childType, childName);
                        if (child != null)
                        {
                            break;
                        }
                    }
                    else if (!String.IsNullOrEmpty(childName))
                    {
                        var frameworkElement = lookChild as FrameworkElement;

                        if (frameworkElement != null && frameworkElement.Name == childName)
                        {
                            child = lookChild;
                            break;
                        }
                    }
                    else
                    {
                        child = lookChild;
                        break;
                    }
                }
            }
            return child;
        }
    }
}
