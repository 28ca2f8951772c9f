/*
 * Marks a field to be read from the node its XPath selects. Flags decide whether a missing node is
 * an error, and DefaultValue is assigned when an optional node is missing. Only one may be placed
 * on a field.
 */
using System;

namespace Garrotro.ProjectMate.Data.Import
{
    [AttributeUsage(
        AttributeTargets.Field)]
    public class XmlObjectFieldAttribute : Attribute
    {
        private string xpath;
        private object defaultValue;
        private XmlFieldNodeFlags flags;

        public XmlObjectFieldAttribute(string xpath) :
            this(xpath, XmlFieldNodeFlags.Optional, null)
        {
        }

        public XmlObjectFieldAttribute(
            string xpath,
            XmlFieldNodeFlags flags) :
            this(xpath, flags, null)
        {
        }

        public XmlObjectFieldAttribute(
            string xpath,
            object defaultValue) :
            this(xpath, XmlFieldNodeFlags.Optional, defaultValue)
        {
        }

        /// <summary>
        /// All public constructors end here. An omitted flag becomes Optional and an omitted
        /// default becomes null, and the reader assigns that null when the XPath matches nothing.
        /// </summary>
        private XmlObjectFieldAttribute(
            string xpath,
            XmlFieldNodeFlags flags,
            object defaultValue)
        {
            this.xpath = xpath;
            this.defaultValue = defaultValue;
            this.flags = flags;
        }

        public string XPath
        {
            get { return xpath; }
        }

        public XmlFieldNodeFlags Flags
        {
            get { return flags; }
        }

        public object DefaultValue
        {
            get { return defaultValue; }
        }
    }
}
