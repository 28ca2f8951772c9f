/*
 * Binding converter that turns a value into a decimal and formats it with the binding's string
 * parameter as the pattern. If conversion fails, the original value is shown unchanged, and
 * converting back yields null.
 */
namespace Garrotro.ProjectMate.UI.Controls
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class NumberFormatter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A non-string parameter becomes a null format, which gives the default decimal
                // text.
                return System.Convert.ToDecimal(value).ToString(parameter as string);
            }
            catch (Exception)
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
