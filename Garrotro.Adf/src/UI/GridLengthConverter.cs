/*
 * Converts GridLength values to and from text such as "Auto", "Star" or "120px", and to an
 * InstanceDescriptor that rebuilds a value from its (int, GridUnitType) constructor. Text parsing
 * and formatting go through the static FromString and ToString helpers, which share the
 * unitStrings suffix table. The converter also exposes Value and UnitType as editable properties
 * and rebuilds a GridLength from them in CreateInstance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace Garrotro.Adf.UI
{

	public class GridLengthConverter : TypeConverter
	{

		/// <summary>
		/// FromString casts each index to GridUnitType, so this order must match that enum's
		/// values.
		/// </summary>
		private static readonly string[] unitStrings = new string[] {
			"Auto", "px", "Star"
		};


		public GridLengthConverter()
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)) {
				return true;
			} else {
				return base.CanConvertFrom(context, sourceType);
			}
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string)) {
				return true;
			} else {
				return base.CanConvertTo(context, destinationType);
			}
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null) {
				throw new ArgumentNullException("value");
			} else if (value is string) {
				return GridLengthConverter.FromString((string)value, culture);
			} else {
				return base.ConvertFrom(context, culture, value);
			}
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value == null) {
				throw new ArgumentNullException("value");
			} else if (!(value is GridLength)) {
				// Non-GridLength input is rejected and traced before the destination type is
				// checked, so even base-supported conversions fail for it.
				string message = string.Format("Invalid parameter type '{0}' = {1}", value.GetType(), value);
				Trace.WriteLine(message);
				throw new ArgumentException(message, "value");
			} else {

				GridLength length = (GridLength)value;

				if (destinationType == typeof(InstanceDescriptor)) {
					// The constructor and argument order must agree, or the descriptor cannot
					// rebuild the value.
					ConstructorInfo ctor = typeof(GridLength).GetConstructor(new Type[] {
						typeof(int),
						typeof(GridUnitType)
					});
					object[] arguments = new object[] {
						length.Value,
						length.UnitType
					};
					return new InstanceDescriptor(ctor, arguments);

				} else if (destinationType == typeof(string)) {
					return GridLengthConverter.ToString(length, culture);

				} else {
					return base.ConvertTo(context, culture, value, destinationType);
				}
			}
		}

		internal static string ToString(GridLength value, CultureInfo culture)
		{
			if (value.UnitType == GridUnitType.Auto) {
				return "Auto";
			} else if (value.UnitType == GridUnitType.Star) {
				return "Star";
			} else {
				// Pixel values gain the "px" suffix, so 120 becomes "120px", which FromString
				// reads back.
				string str = System.Convert.ToString(value.Value, culture);
				return str + "px";
			}

		}

		internal static GridLength FromString(string value, CultureInfo culture)
		{
			int num = GridLengthConverter.unitStrings.Length;
			int i = 0;

			while (i < num) {
				// Suffixes are tried in array order and only the end is tested, so "5Auto" still
				// yields GridLength.Auto and any prefix is dropped.
				if (value.EndsWith(GridLengthConverter.unitStrings[i])) {
					GridUnitType unitType = (GridUnitType)i;
					if (unitType == GridUnitType.Auto) {
						return GridLength.Auto;
					} else if (unitType == GridUnitType.Star) {
                        return GridLength.Star;
					} else {
						int length = GridLengthConverter.unitStrings[i].Length;
						// For "120px", the two suffix characters are removed, leaving "120" to
						// parse as an int.
						value = value.Substring(0, value.Length - length);
						return new GridLength(System.Convert.ToInt32(value, culture), unitType);
					}

				} else {
					i++;
				}
			}

			// Text with no known suffix, such as "40", is read as a plain pixel count.
			return new GridLength(System.Convert.ToInt32(value, culture), GridUnitType.Pixel);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection collection = TypeDescriptor.GetProperties(value, new Attribute[] {
			   new BrowsableAttribute(true)
			});
			// Sorting places Value before UnitType in the property list.
			return collection.Sort(new string[] {
			   "Value",
			   "UnitType"
			});
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// A missing or wrongly typed entry makes these casts throw.
			return new GridLength((int)propertyValues["Value"], (GridUnitType)propertyValues["UnitType"]);
		}

	}

}
