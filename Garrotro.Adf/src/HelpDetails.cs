/*
 * Holds a help path together with the XML attribute that gives its condition, both set only by the
 * constructor.
 */
using System.Xml;

namespace Garrotro.Adf
{
    public class HelpDetails
    {
        public HelpDetails(string path, XmlAttribute condition)
        {
            HelpPath = path;
            HelpCondition = condition;
        }

        public string HelpPath { get; private set; }
        public XmlAttribute HelpCondition { get; private set; }
    }
}
