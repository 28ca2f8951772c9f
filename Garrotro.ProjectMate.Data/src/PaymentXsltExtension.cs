/*
 * Supplies an XSLT extension function that reformats the date text of the first node in a
 * node-set, returning a single non-breaking space when the node-set is empty.
 */
using System.Xml.XPath;
using System.Xml;

namespace Garrotro.ProjectMate.Data.Import
{
    class PaymentXsltExtension
    {
        static readonly string nbsp = new string((char)160, 1);

        public PaymentXsltExtension()
        {
        }

        public string FormatDate(object oNode, string inFormat, string outFormat)
        {
            XPathNodeIterator iterator = oNode as XPathNodeIterator;
            if (iterator.MoveNext() && iterator.Current != null)
                return XmlConvert.ToDateTime(iterator.Current.Value, inFormat).ToString(outFormat);
            return nbsp;
        }
    }
}
