using System.Runtime.InteropServices;

namespace Garrotro.Adf.InteropServices
{
	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int x, y;
	}
}
