/*
 * Reads typed values out of a DataRow, but only for fields that the field mappings know, so an
 * unmapped field yields the caller's default without the row being read. Dates and decimals accept
 * either a value already of that type or a string that parses, and throw ArgumentException
 * otherwise. Strings are trimmed, optionally truncated and optionally defaulted when empty.
 */
using System;
using System.Linq;

namespace Garrotro.Adf.Domain {
    using System.Data;

    public class DataRowMappingValueConverter {
        private readonly IFieldMappings fieldMappings;

        public DataRowMappingValueConverter(IFieldMappings fieldMappings) {
            this.fieldMappings = fieldMappings;
        }

        public DateTime GetDateTimeValueFromDataRow(DataRow row, string fieldName, DateTime defaultValue) {
            if (!fieldMappings.HasMappingFor(fieldName)) {
                return defaultValue;
            }
            if ((row[fieldName] is DateTime)) {
                return (DateTime) row[fieldName];
            }
            DateTime result;
            // Any value that is not a DateTime is cast to string and parsed with the current
            // culture.
            if (DateTime.TryParse((string) row[fieldName], out result)) {
                return result;
            }
            throw new ArgumentException();
        }

        public DateTime GetDateValueFromDataRow(DataRow row, string fieldName, DateTime defaultValue) {
            return GetDateTimeValueFromDataRow(row, fieldName, defaultValue).Date;
        }

        public decimal GetDecimalValueFromDataRow(DataRow row, string fieldName, decimal defaultValue) {
            if (!fieldMappings.HasMappingFor(fieldName)) {
                return defaultValue;
            }
            object value = row[fieldName];
            decimal result;
            if (value is decimal) {
                decimal forReturn = (decimal) row[fieldName];
                // Negative amounts are rejected on every path, whether the row holds a decimal or
                // a string that parses.
                if (forReturn >= 0) {
                    return forReturn;
                }
                throw new ArgumentException();
            }
            if (decimal.TryParse((string) row[fieldName], out result)) {
                if (result >= 0) {
                    return result;
                }
                throw new ArgumentException();
            }
            // This is the fallback for strings that failed the culture parse. A string containing
            // exactly one '.' or ',' is retried with that character swapped for the current
            // culture's decimal separator, and '.' is tried first.
            if (value is string) {
                var str = (string) row[fieldName];
                var separator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                string[] badSeparators = new[] { ".", "," };
                foreach (var it in badSeparators) {
                    if (str.Count(x => x.ToString() == it) == 1 && decimal.TryParse(str.Replace(it, separator), out result)) {
                        if (result >= 0) {
                            return result;
                        }
                        throw new ArgumentException();
                    }
                }
            }
            throw new ArgumentException();
        }

        public string GetStringValueFromDataRow(DataRow row, string fieldName, string defaultValue = null, bool valueIsRequired = false, int? maxLength = null) {
            if (!fieldMappings.HasMappingFor(fieldName)) {
                return defaultValue;
            }
            // DBNull becomes null, and anything else is turned to text and trimmed.
            var value = row[fieldName] != DBNull.Value ? row[fieldName].ToString().Trim() : null;
            if (maxLength != null && !string.IsNullOrEmpty(value) && value.Length > maxLength.Value) {
                // Remove keeps the first maxLength characters, so "abcdef" with maxLength 3 gives
                // "abc".
                value = value.Remove(maxLength.Value);
            }
            if (valueIsRequired) {
                return string.IsNullOrEmpty(value) ? defaultValue : value;
            }
            // Without valueIsRequired, a mapped field returns null or an empty string as is, and
            // defaultValue is used only for unmapped fields.
            return value;
        }

        public string GetStringValueFromDataRow(DataRow row, string fieldName, string defaultValue, int maxLength) {
            return GetStringValueFromDataRow(row, fieldName, defaultValue, false, maxLength);
        }
    }
}
