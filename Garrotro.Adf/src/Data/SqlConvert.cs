/*
 * Converts text into a parameter value: null, empty or whitespace-only text becomes DBNull, and
 * anything else is trimmed.
 */
using System;

namespace Garrotro.Adf.Data {
    public static class SqlConvert {
        public static object ToObject(string text) {
            if (string.IsNullOrEmpty(text))
                return DBNull.Value;

            // For example, "  abc " becomes "abc", and "   " becomes DBNull.
            text = text.Trim();

            if (string.IsNullOrEmpty(text))
                return DBNull.Value;

            return text;
        }
    }
}
