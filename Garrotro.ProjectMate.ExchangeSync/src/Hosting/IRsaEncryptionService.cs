/*
 * Turns a string into encrypted text; AuthorizationService uses it for the key field of its token
 * request.
 */
namespace Garrotro.ProjectMate.ExchangeSync.Hosting
{
    public interface IRsaEncryptionService
    {
        string Encrypt(string dataToEncrypt);
    }
}
