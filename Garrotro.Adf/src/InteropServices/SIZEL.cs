using System.Runtime.InteropServices;

namespace Garrotro.Adf.InteropServices
{
	[StructLayout(LayoutKind.Sequential)]
	public struct SIZEL
	{
		public int cx, cy;
	}
}
