/*
 * Reads XML attribute values as strings, ints or enums. The OrNull variants return null for a null
 * node, a node without attributes or a missing attribute. The plain GetAttributeValue variants
 * index the attribute directly, so they throw when the node or attribute is absent. The generic
 * struct readers support only int and throw ArgumentException for any other type. The enum readers
 * build on the string OrNull reader, and GetLocalizedValue hands off to Common.GetNodeUIValue.
 */
using System;
using System.Xml;

namespace Garrotro.Adf
{
    public static class XmlNodeExtensions
    {
        /// <summary>
        /// Extends the <see cref="XmlNode"/> class with easy access to attribute values
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        public static string GetAttributeValueOrNull(this XmlNode node, string attributeName)
        {
            if (node == null || node.Attributes == null) return null;
            var attribute = node.Attributes[attributeName];
            return attribute == null ? null : attribute.Value;
        }

        public static T? GetAttributeValueOrNull<T>(this XmlNode node, string attributeName) where T : struct
        {
            if (node == null || node.Attributes == null) return null;
            var attribute = node.Attributes[attributeName];
            if (attribute == null) return null;

            if (typeof (T) == typeof (int))
            {
                // Boxing to object and then unboxing to T returns the int through the generic
                // type; int.Parse throws on text that is not an integer.
                return (T) (object) int.Parse(attribute.Value);
            }
            throw new ArgumentException(string.Format("Type {0} is not supported. You must add support manually.", typeof(T).FullName));
        }

        public static T GetAttributeValue<T>(this XmlNode node, string attributeName) where T : struct
        {
            var attribute = node.Attributes[attributeName];
            if (typeof(T) == typeof(int))
            {
                return (T)(object)int.Parse(attribute.Value);
            }
            throw new ArgumentException(string.Format("Type {0} is not supported. You must add support manually.", typeof(T).FullName));
        }

        public static string GetAttributeValue(this XmlNode node, string attributeName)
        {
            var attribute = node.Attributes[attributeName];
            return attribute.Value;
        }

        public static T? GetAttributeValueAsEnum<T>(this XmlNode node, string attributeName) where T : struct,IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Type parameter must be enum");

            var attribute = node.GetAttributeValueOrNull(attributeName);
            if (attribute == null) return null;
            
            // Parsing ignores case, so a value of "red" matches a member named Red; an unknown
            // name makes Enum.Parse throw.
            return (T) Enum.Parse(typeof (T), attribute, true);
        }

        public static T GetAttributeValueAsEnum<T>(this XmlNode node, string attributeName, T defaultValue) where T : struct,IConvertible
        {
            var attribute = node.GetAttributeValueAsEnum<T>(attributeName);
            // Only a missing attribute or node falls back to the default; a present but unparsable
            // value still throws.
            return attribute == null ? defaultValue : attribute.Value;
        }

        public static string GetLocalizedValue(this XmlNode node, string childElementName)
        {
            return Common.GetNodeUIValue(node, childElementName);
        }
    }
}
