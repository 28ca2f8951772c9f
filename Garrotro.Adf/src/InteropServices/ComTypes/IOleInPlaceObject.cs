/*
 * Internal import of the OLE in-place object interface; every member keeps PreserveSig and returns
 * an HRESULT int, and their order matches the native vtable slots.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Garrotro.Adf.InteropServices.ComTypes
{
	[ComImport]
	[Guid("00000113-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IOleInPlaceObject
	{
        [PreserveSig]
		int GetWindow(
			out IntPtr phWnd);

        [PreserveSig]
		int ContextSensitiveHelp(
			bool fEnterMode);

        [PreserveSig]
		int InPlaceDeactivate();

        [PreserveSig]
		int UIDeactivate();

        /// <summary>
        /// Both rectangles go in by ref, with the position rectangle before the clip rectangle.
        /// </summary>
        [PreserveSig]
		int SetObjectRects(
			[In] ref RECT lprcPosRect,
			[In] ref RECT lprcClipRect);

        [PreserveSig]
		int ReactivateAndUndo();
	}
}
