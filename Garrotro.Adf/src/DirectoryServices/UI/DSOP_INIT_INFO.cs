/*
 * Sequential-layout block passed by ref to IDsObjectPicker.Initialize; each pointer field carries
 * a native array whose count sits in the int field just before it.
 */
using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DSOP_INIT_INFO
	{
		public int cbSize;

		[MarshalAs(UnmanagedType.LPWStr)]
		public String pwzTargetComputer;

		public int cDsScopeInfos;
		public IntPtr aDsScopeInfos;
		public int flOptions;

		public int cAttributesToFetch;
		public IntPtr apwzAttributeNames;
	} // DSOP_INIT_INFO
}
