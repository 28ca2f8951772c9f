/*
 * Window message record; C# structs default to sequential layout, so the fields keep this order.
 */
using System;
using System.Security;

namespace Garrotro.Adf.InteropServices
{
    public struct MSG
    {
        public IntPtr hwnd;
        public Int32 message;
        public IntPtr wParam;
        public IntPtr lParam;
        public Int32 time;
        public POINT pt;
    }
}
