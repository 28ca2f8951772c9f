/*
 * Registers this control's own type as its default style key, so WPF applies the theme style
 * defined for it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Garrotro.Adf.UI.WPF
{
    public class CustomControl1 : Control
    {
        static CustomControl1()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomControl1), new FrameworkPropertyMetadata(typeof(CustomControl1)));
        }
    }
}
