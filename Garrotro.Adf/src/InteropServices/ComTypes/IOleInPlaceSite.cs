/*
 * Imports the OLE in-place site interface, through which an embedded object asks whether and where
 * it may activate in place. The methods keep their declared order, since interop binds them to
 * vtable slots by position, and all of them return HRESULT ints through PreserveSig.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Garrotro.Adf.InteropServices.ComTypes
{
    [ComImport]
    [Guid( "00000119-0000-0000-C000-000000000046" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IOleInPlaceSite
    {
        [PreserveSig]
        int GetWindow(
            out IntPtr phWnd );

        [PreserveSig]
        int ContextSensitiveHelp( bool fEnterMode );

        [PreserveSig]
        int CanInPlaceActivate();

        [PreserveSig]
        int OnInPlaceActivate();

        [PreserveSig]
        int OnUIActivate();

        /// <summary>
        /// Returns the frame, the document window and two rectangles through out parameters, while
        /// lpFrameInfo goes both ways by ref.
        /// </summary>
        [PreserveSig]
        int GetWindowContext(
            out IOleInPlaceFrame ppFrame,
            out IOleInPlaceUIWindow ppDoc,
            out RECT lprcPosRect,
            out RECT lprcClipRect,
            [In, Out] ref OLEINPLACEFRAMEINFO lpFrameInfo );

        [PreserveSig]
        int Scroll(
            SIZE scrollExtent );

        /// <summary>
        /// fUndoable is marshaled as a four-byte Win32 BOOL.
        /// </summary>
        [PreserveSig]
        int OnUIDeactivate(
            [MarshalAs( UnmanagedType.Bool )] bool fUndoable );

        [PreserveSig]
        int OnInPlaceDeactivate();

        [PreserveSig]
        int DiscardUndoState();

        [PreserveSig]
        int DeactivateAndUndo();

        [PreserveSig]
        int OnPosRectChange(
            [In] ref RECT lprcPosRect );
    }
}
