/*
 * Overloads of WriteAttribute that turn strings, integers, dates and flags into XML attribute text
 * using XmlConvert's culture-independent formats. A null or blank string, a null date or a false
 * flag writes no attribute at all.
 */
using System;
using System.Xml;


namespace Garrotro.ProjectMate.ExchangeSync
{
    internal static class XmlWriterExtensions
    {
        public static void WriteAttribute(this XmlWriter writer, string localName, string value)
        {

            if (value == null)
            {
                return;
            }

            // Values are trimmed before they are written, so "  abc " is written as "abc" and a
            // whitespace-only string writes no attribute.
            value = value.Trim();
            if (!string.IsNullOrEmpty(value))
            {
                writer.WriteAttributeString(localName, value);
            }
        }

        public static void WriteAttribute(this XmlWriter writer, string localName, int value)
        {
            writer.WriteAttributeString(
                localName,
                XmlConvert.ToString(value));
        }

        public static void WriteAttribute(this XmlWriter writer, string localName, long value)
        {
            writer.WriteAttributeString(
                localName,
                XmlConvert.ToString(value));
        }

        public static void WriteAttribute(this XmlWriter writer, string localName, DateTime value)
        {
            // RoundtripKind keeps the DateTime's Kind: a Utc value ends in "Z", a Local one
            // carries its offset and an Unspecified one has neither.
            writer.WriteAttributeString(
                localName,
                XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
        }

        /// <summary>
        /// Writes nothing for a null value.
        /// </summary>
        public static void WriteAttribute(this XmlWriter writer, string localName, DateTime? value)
        {
            if (value.HasValue)
            {
                // Delegates to the DateTime overload so that nullable and plain dates share one
                // format.
                writer.WriteAttribute(localName, value.Value);
            }
        }

        /// <summary>
        /// Writes nothing for false, which is what a missing attribute reads back as.
        /// </summary>
        public static void WriteAttribute(this XmlWriter writer, string localName, bool value)
        {
            if (value)
            {
                writer.WriteAttributeString(localName, XmlConvert.ToString(value));
            }
        }
    }
}
