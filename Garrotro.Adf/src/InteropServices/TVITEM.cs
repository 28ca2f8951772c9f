/*
 * Tree item record with sequential layout and 8-byte packing; text travels as the raw pointer
 * pszText, so CharSet has no effect on it.
 */
using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.InteropServices
{
	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8 )]
	public struct TVITEM
	{
		public int mask;
		public IntPtr hItem;
		public int state;
		public int stateMask;
		public IntPtr pszText;
		public int cchTextMax;
		public int iImage;
		public int iSelectedImage;
		public int cChildren;
		public IntPtr lParam;
	}
}
