/*
 * Encrypts strings with an RSA key loaded from the XML in config.AuthenticationKey and returns the
 * result as Base64 text.
 */
using System.Security.Cryptography;
using System.Text;
using Garrotro.ProjectMate.ExchangeSync.Configuration;

namespace Garrotro.ProjectMate.ExchangeSync.Hosting
{
    public class RsaEncryptionService : IRsaEncryptionService
    {
        readonly RSACryptoServiceProvider csp;
        
        public RsaEncryptionService(IHostingConfig config)
        {
            csp = new RSACryptoServiceProvider();
            // FromXmlString throws CryptographicException on malformed key XML, so a bad key fails
            // when the service is constructed.
            csp.FromXmlString(config.AuthenticationKey);
        }

        public string Encrypt(string dataToEncrypt)
        {
            // Passing true selects OAEP padding. The UTF-8 bytes must fit within the key's OAEP
            // size limit, or Encrypt throws.
            var bytes = csp.Encrypt(Encoding.UTF8.GetBytes(dataToEncrypt), true);
            return System.Convert.ToBase64String(bytes);
        }
    }
}
