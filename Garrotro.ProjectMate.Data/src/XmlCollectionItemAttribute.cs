/*
 * Marks an IList field or property to be filled from XML. XPath selects the item nodes and Type is
 * what each node becomes; several attributes may sit on one member.
 */
using System;

namespace Garrotro.Adf
{
    [AttributeUsage(
        AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class XmlCollectionItemAttribute : Attribute
    {
        private string xpath;
        private Type type;

        public XmlCollectionItemAttribute(string xpath, Type type)
        {
            this.xpath = xpath;
            this.type = type;
        }

        public string XPath
        {
            get { return xpath; }
        }

        public Type Type
        {
            get { return type; }
        }
    }
}
