/*
 * Sequential-layout scope entry that nests DSOP_FILTER_FLAGS inline and holds pwzDcName and
 * pwzADsPath as raw IntPtr values, not managed strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DSOP_SCOPE_INIT_INFO {
		public int cbSize;
		public int flType;
		public int flScope;

		public DSOP_FILTER_FLAGS FilterFlags;
		public IntPtr pwzDcName;
		public IntPtr pwzADsPath;
		public int hr;
	}
}
