using System.Xml;
using System.Xml.Linq;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// Расширения для работы с документами
    /// </summary>
    public static class DocumentExtensions
    {
        /// <summary>
        /// Формирует XmlDocument на основе XDocument
        /// </summary>
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            XmlDocument xmlDocument = new XmlDocument();
            using (XmlReader xmlReader = xDocument.CreateReader())
                xmlDocument.Load(xmlReader);
            return xmlDocument;
        }

        /// <summary>
        /// Формирует XDocument на основе XmlDocument
        /// </summary>
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (XmlNodeReader xmlNodeReader = new XmlNodeReader(xmlDocument))
            {
                // The reader is moved onto the root element, so any declaration, comments or
                // whitespace before the root are not carried into the XDocument.
                xmlNodeReader.MoveToContent();
                return XDocument.Load(xmlNodeReader);
            }
        }
    }
}
