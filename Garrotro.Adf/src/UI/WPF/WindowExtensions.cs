/*
 * Reports ComponentDispatcher.IsThreadModal, a thread-wide flag; the window argument itself is
 * never examined.
 */
using System.Windows;
using System.Windows.Interop;

namespace Garrotro.Adf.UI.WPF
{
    public static class WindowExtensions
    {
        public static bool IsModal(this Window window)
        {
            return ComponentDispatcher.IsThreadModal;
        }
    }
}
