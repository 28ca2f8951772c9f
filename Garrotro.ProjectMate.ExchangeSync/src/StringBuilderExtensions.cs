using System;
using System.Text;

namespace Garrotro.Adf.Logging.Instrumentation
{
    /// <summary>
    /// Appends "label: value" to a text of details; an empty value appends nothing.
    /// </summary>
    public static class StringBuilderExtensions
    {
        public static StringBuilder AppendAttribute(this StringBuilder builder, string label, string value)
        {
            return string.IsNullOrEmpty(value) ? builder : builder.Append(label).Append(": ").Append(value).Append('\n');
        }

        public static StringBuilder AppendAttribute(this StringBuilder builder, string label, DateTime? value)
        {
            return value.HasValue ? builder.AppendAttribute(label, value.Value.ToString("dd.MM.yyyy")) : builder;
        }

        /// <summary>
        /// Leaves the line open, so that the next attribute follows on it.
        /// </summary>
        public static StringBuilder AppendAttributeInline(this StringBuilder builder, string label, string value)
        {
            return string.IsNullOrEmpty(value) ? builder : builder.Append(label).Append(": ").Append(value);
        }
    }
}
