using System.Runtime.InteropServices;

namespace Garrotro.Adf.InteropServices
{
	[StructLayout(LayoutKind.Sequential)]
	public struct SIZE
	{
		public int cx, cy;
	}
}
