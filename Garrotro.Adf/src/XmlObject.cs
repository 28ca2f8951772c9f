/*
 * Base whose constructor fills derived objects from a non-null node.
 */
using System.Xml;

namespace Garrotro.Adf
{
    public abstract class XmlObject
    {
        protected XmlObject(XmlNode node)
        {
            if (node != null) XmlObjectReader.ReadObject(this, node);
        }
    }
}
