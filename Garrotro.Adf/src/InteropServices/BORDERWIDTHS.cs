/*
 * Four int edge widths in sequential order, passed by ref to the IOleInPlaceFrame border calls.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Garrotro.Adf.InteropServices
{
	[StructLayout( LayoutKind.Sequential )]
	public struct BORDERWIDTHS
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}
}
