using System;

namespace Garrotro.Adf
{
    /// <summary>
    /// This attribute tells the framework to read the xml-string into the field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class XmlObjectFieldAttribute : Attribute
    {
        /// <summary>
        /// XPath is evaluated relative to the XmlObject node, not the document root.
        /// </summary>
        private readonly string xpath;
        private bool localizable;
        private readonly object defaultValue;
        private readonly XmlFieldNodeFlags flags;

        /// <summary>
        /// You must specify an xpath leading to the node holding the string,
        /// from the <see cref="XmlObject"/> node.
        /// </summary>
        public XmlObjectFieldAttribute(string xpath) : this(xpath, XmlFieldNodeFlags.Optional, null) {}
        /// <summary>
        /// You can specify how strict the system is on whether a value should be returned,
        /// this "Flags" enum specifies that.
        /// The xpath specifies from the <see cref="XmlObject"/> node.
        /// </summary>
        public XmlObjectFieldAttribute(string xpath, XmlFieldNodeFlags flags) : this(xpath, flags, null) {}
        /// <summary>
        /// In some cases (you should be aware of these) you might want a default value instead.
        /// Remember, that this can come - in the case of strings or other primitive types - knowingly
        /// or unkowingly from more than the node specified. Due to how reading of the xml works.
        /// </summary>
        public XmlObjectFieldAttribute(string xpath, object defaultValue) : this(xpath, XmlFieldNodeFlags.Optional, defaultValue) {}

        /// <summary>
        /// All public constructors funnel here; there is no public way to pass both flags and a
        /// default, so a default value always comes with Optional.
        /// </summary>
        private XmlObjectFieldAttribute(string xpath, XmlFieldNodeFlags flags, object defaultValue)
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
        /// <summary>
        /// Unlike the other settings, this is mutable and set as a named argument, for example
        /// [XmlObjectField("Title", Localizable = true)], since no constructor accepts it.
        /// </summary>
        public bool Localizable
        {
            get
            {
                return localizable;
            }
            set
            {
                localizable = value;
            }
        }
    }
}
