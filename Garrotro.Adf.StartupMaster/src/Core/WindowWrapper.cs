/*
 * Adapts window handles to the WinForms IWin32Window interface so that WinForms-style owners can
 * be set for WPF windows: WindowWrapper wraps a raw handle, and Wpf32Window reads the handle of a
 * WPF window through WindowInteropHelper.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Garrotro.Adf.StartupMaster.Core
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }
    }

    public class Wpf32Window : IWin32Window
    {
        public Wpf32Window(System.Windows.Window wpfWindow)
        {

            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(wpfWindow);
            // The handle is read once at construction, so it is zero if the WPF window has no
            // native window yet.
            Handle = helper.Handle;
        }

        #region IWin32Window Members

        public IntPtr Handle
        {
            get;
            private set;
        }

        #endregion
    }
}
