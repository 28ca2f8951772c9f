/*
 * Point, flags and item handle laid out sequentially with 8-byte packing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Garrotro.Adf.InteropServices
{
	[StructLayout( LayoutKind.Sequential, Pack = 8 )]
	public struct TVHITTESTINFO
	{
		public POINT pt;
		public int flags;
		public IntPtr hItem;
	}
}
