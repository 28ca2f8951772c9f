using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Converts a <see cref="Thickness"/> to and from "left, top, right, bottom" text and to the
	/// constructor call the designer writes.
	/// </summary>
	public class ThicknessConverter : ExpandableObjectConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			string text = value as string;
			if (text == null)
				return base.ConvertFrom(context, culture, value);
			if (culture == null)
				culture = CultureInfo.CurrentCulture;
			string[] parts = text.Split(culture.TextInfo.ListSeparator[0]);
			int[] v = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				v[i] = int.Parse(parts[i].Trim(), culture);
			if (v.Length == 1)
				return new Thickness(v[0]);
			if (v.Length == 4)
				return new Thickness(v[0], v[1], v[2], v[3]);
			throw new ArgumentException("Thickness needs one or four values", "value");
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (value is Thickness) {
				Thickness t = (Thickness)value;
				if (destinationType == typeof(string)) {
					if (culture == null)
						culture = CultureInfo.CurrentCulture;
					string sep = culture.TextInfo.ListSeparator + " ";
					return string.Join(sep, new string[] { t.Left.ToString(culture), t.Top.ToString(culture), t.Right.ToString(culture), t.Bottom.ToString(culture) });
				}
				if (destinationType == typeof(InstanceDescriptor)) {
					return new InstanceDescriptor(typeof(Thickness).GetConstructor(new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) }),
						new object[] { t.Left, t.Top, t.Right, t.Bottom });
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) {
			return new Thickness((int)propertyValues["Left"], (int)propertyValues["Top"], (int)propertyValues["Right"], (int)propertyValues["Bottom"]);
		}
	}
}
