/*
 * A one-way XAML converter that turns an int binding into whether it exceeds CompareValue. Being a
 * markup extension that returns itself, it can be created inline in XAML with CompareValue set
 * there.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Конвертация для условий Trigger
    /// </summary>
    [ValueConversion(typeof(int), typeof(bool))]
    class IntGreaterThanConverter : System.Windows.Markup.MarkupExtension, IValueConverter
    {
        public IntGreaterThanConverter()
        {
        }

        public int CompareValue { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Strictly greater: with CompareValue 0, the value 3 gives true and 0 gives false.
            // Null or a non-int value gives false.
            if (value is int)
                return (int)value > CompareValue;
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }
}
