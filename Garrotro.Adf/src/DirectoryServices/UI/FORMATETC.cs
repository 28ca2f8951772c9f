/*
 * Sequential-layout format descriptor that IOleDataObject's GetData, QueryGetData and SetData
 * calls take by ref.
 */
using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct FORMATETC
	{
		public int cfFormat;
		public IntPtr ptd;
		public int dwAspect;
		public int lindex;
		public int tymed;
	}
}
