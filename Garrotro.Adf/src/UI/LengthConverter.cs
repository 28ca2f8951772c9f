using System;
using System.ComponentModel;
using System.Globalization;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Converts a <see cref="Length"/> to and from text: "Auto", "Star" or a number of pixels.
	/// </summary>
	public class LengthConverter : TypeConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			string text = value as string;
			if (text == null)
				return base.ConvertFrom(context, culture, value);
			text = text.Trim();
			if (string.Compare(text, "Auto", StringComparison.OrdinalIgnoreCase) == 0)
				return Length.Default;
			if (string.Compare(text, "Star", StringComparison.OrdinalIgnoreCase) == 0)
				return new Length(1.0, UnitType.Star);
			if (text.EndsWith("px", StringComparison.OrdinalIgnoreCase))
				text = text.Substring(0, text.Length - 2);
			return new Length(double.Parse(text, culture));
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string) && value is Length)
				return ToString((Length)value, culture);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		internal static string ToString(Length value, CultureInfo culture) {
			if (value.UnitType == UnitType.Auto)
				return "Auto";
			if (value.UnitType == UnitType.Star)
				return "Star";
			return value.Value.ToString(culture) + "px";
		}
	}
}
