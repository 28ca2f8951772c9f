/*
 * Sequential-layout record of one selection; its string fields are IntPtr values, so reading them
 * as text needs explicit marshaling.
 */
using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DS_SELECTION
	{
		public IntPtr pwzName;
		public IntPtr pwzADsPath;
		public IntPtr pwzClass;
		public IntPtr pwzUPN;
		public IntPtr pvarFetchedAttributes;
		public int flScopeType;
	}
}
