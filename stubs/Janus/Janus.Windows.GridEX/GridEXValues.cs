// Stand-in helper for the vendor's grid: compares cell values the way the callers' filters and
// sorts need (numbers as numbers, dates as dates, text ignoring case).
using System;
using System.Globalization;

namespace Janus.Windows.GridEX
{
	static class GridEXValues
	{
		internal static bool IsNull(object value) { return value == null || value is DBNull; }

		/// <summary>Compares a cell value with another value, converting the second to the first one's type.</summary>
		internal static int Compare(object a, object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) ? (IsNull(b) ? 0 : -1) : 1;
			if (a is string || b is string)
			{
				if (!(a is string) && TryConvert(b, a.GetType(), out object converted) && a is IComparable ca)
					return ca.CompareTo(converted);
				return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
			}
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
			if (a is IComparable c && TryConvert(b, a.GetType(), out object other))
				return c.CompareTo(other);
			return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
		}

		internal static bool AreEqual(object a, object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return Equals(a, b) || Compare(a, b) == 0;
		}

		static bool IsNumber(object value)
		{
			return value is Enum || (value is IConvertible && Type.GetTypeCode(value.GetType()) >= TypeCode.SByte && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal);
		}

		static bool TryConvert(object value, Type type, out object result)
		{
			try
			{
				result = type.IsEnum ? Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.CurrentCulture))
					: Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
				return true;
			}
			catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is ArgumentException)
			{
				result = null;
				return false;
			}
		}
	}
}
