/*
 * COM import of the object picker: Initialize takes a DSOP_INIT_INFO by ref, and InvokeDialog
 * hands back the selections as an IOleDataObject, with PreserveSig leaving each HRESULT as the int
 * result.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("0c87e64e-3b7a-11d2-b9e0-00c04fd8dbf7")]
	internal interface IDsObjectPicker
	{

        [PreserveSig]
		int Initialize(ref DSOP_INIT_INFO pInitInfo);

        [PreserveSig]
		int InvokeDialog(
			HandleRef hwndParent,
			[Out, MarshalAs(UnmanagedType.Interface)] out IOleDataObject ppdoSelections);
	}
}
