/*
 * Exposes a CancellationPending flag that callers can both read and set.
 */
namespace Garrotro.Adf
{
    public interface IAsyncOperationCancelTarget
    {
        bool CancellationPending
        {
            get;
            set;
        }
    }
}
