/*
 * Declares the OLE data object interface by its IID; IDsObjectPicker.InvokeDialog returns the
 * selections through it. Interop binds the methods to vtable slots by position, so their order has
 * to stay as declared.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[ComImport]
	[Guid("0000010e-0000-0000-c000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IOleDataObject
	{
        [PreserveSig] 
		int GetData([In]ref FORMATETC pFormatetc, ref STGMEDIUM pMedium);

        [PreserveSig] 
		int GetDataHere([In]ref FORMATETC pFormatetc, ref STGMEDIUM pMedium);

        [PreserveSig] 
		int QueryGetData([In]ref FORMATETC pFormatetc);

        [PreserveSig] 
		int GetCanonicalFormatEtc([In]ref FORMATETC pformatectIn, out FORMATETC pformatetcOut);

        [PreserveSig] 
		int SetData([In]ref FORMATETC pFormatectIn, [In]ref STGMEDIUM pmedium, int fRelease);

		/// <summary>
		/// Without PreserveSig, a failing HRESULT here is raised by interop as an exception, and
		/// the object return carries the enumerator itself.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		object EnumFormatEtc(int dwDirection);

        [PreserveSig] 
		int DAdvise([In]ref FORMATETC pFormatetc, int advf, [In, MarshalAs(UnmanagedType.Interface)] object pAdvSink, out int pdwConnection);

        [PreserveSig] 
		int DUnadvise(int dwConnection);

        [PreserveSig] 
		int EnumDAdvise([MarshalAs(UnmanagedType.Interface)] out object ppenumAdvise);
	}
}
