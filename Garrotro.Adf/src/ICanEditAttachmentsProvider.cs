/*
 * Exposes one read-only flag that tells whether attachments may be edited.
 */
namespace Garrotro.Adf
{
    public interface ICanEditAttachmentsProvider
    {
        bool CanEditAttachments { get; }
    }
}
