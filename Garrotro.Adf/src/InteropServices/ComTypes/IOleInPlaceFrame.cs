/*
 * Imports the OLE in-place frame interface, whose members cover border space, menus, status text
 * and accelerators for an embedded object's host frame. Every member keeps PreserveSig, so each
 * returns its HRESULT as an int instead of throwing, and interop binds them to vtable slots by
 * position, so their order has to stay as declared.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Garrotro.Adf.InteropServices.ComTypes
{

    [ComImport]
    [Guid( "00000116-0000-0000-C000-000000000046" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IOleInPlaceFrame
    {
        [PreserveSig]
        int GetWindow(
            out IntPtr phWnd );

        [PreserveSig]
        int ContextSensitiveHelp( bool fEnterMode );

        [PreserveSig]
        int GetBorder(
            out RECT lprectBorder );

        [PreserveSig]
        int RequestBorderSpace(
            [In] ref BORDERWIDTHS pborderwidths );

        [PreserveSig]
        int SetBorderSpace(
            [In] ref BORDERWIDTHS pborderwidths );

        [PreserveSig]
        int SetActiveObject(
            [In, MarshalAs( UnmanagedType.Interface )] object pActiveObject,
            [In, MarshalAs( UnmanagedType.LPWStr )] string pszObjName );

        /// <summary>
        /// lpMenuWidths is In and Out by ref, so the widths the callee writes come back into the
        /// caller's struct.
        /// </summary>
        [PreserveSig]
        int InsertMenus(
            IntPtr hmenuShared,
            [In, Out] ref OleMenuGroupWidths lpMenuWidths );

        [PreserveSig]
        int SetMenu(
            IntPtr hmenuShared,
            IntPtr holemenu,
            IntPtr hwndActiveObject );

        [PreserveSig]
        int RemoveMenus(
            IntPtr hmenuShared );

        [PreserveSig]
        int SetStatusText(
            [In, MarshalAs( UnmanagedType.LPWStr )] string pszStatusText );

        /// <summary>
        /// fEnable is marshaled explicitly as a Win32 BOOL, a four-byte integer.
        /// </summary>
        [PreserveSig]
        int EnableModeless(
            [In, MarshalAs( UnmanagedType.Bool )] bool fEnable );

        /// <summary>
        /// lpmsg carries the MSG struct declared in this library, and wID is a 16-bit integer.
        /// </summary>
        [PreserveSig]
        int TranslateAccelerator(
            [In] ref MSG lpmsg,
            [In] Int16 wID );
    }
}
