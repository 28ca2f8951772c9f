using System.Globalization;

namespace Garrotro.Adf.StartupMaster.Utility
{
    /// <summary>
    /// Amounts as the user sees them (the format and culture given) and as stored (invariant culture), within
    /// -max..max.
    /// </summary>
    public class NumericFormatter
    {
        private readonly string format;
        private readonly CultureInfo culture;
        private readonly decimal max;

        public NumericFormatter(string format, CultureInfo culture, decimal max)
        {
            this.format = format;
            this.culture = culture;
            this.max = max;
        }

        public string Format(decimal value)
        {
            return value.ToString(format, culture);
        }

        public string SystemFormat(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public bool ToDecimal(string text, out decimal value)
        {
            return Parse(text, culture, out value);
        }

        public bool ToSystemDecimal(string text, out decimal value)
        {
            return Parse(text, CultureInfo.InvariantCulture, out value);
        }

        private bool Parse(string text, CultureInfo parseCulture, out decimal value)
        {
            return decimal.TryParse(text, NumberStyles.Number, parseCulture, out value) && value <= max && value >= -max;
        }
    }
}
