/*
 * Takes the public-key element's whole text content as the key, not its attributes.
 */
using System.Configuration;
using System.Xml;

namespace Garrotro.ProjectMate.ExchangeSync.Configuration
{
    public class PublicKeyConfigurationElement : ConfigurationElement
    {
        protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey)
        {
            // An empty element gives an empty string.
            RsaKeyValue = reader.ReadElementContentAs(typeof(string), null) as string;
        }

        public string RsaKeyValue { get; private set; }
    }
}
