using System.Runtime.InteropServices;

namespace Garrotro.Adf.InteropServices
{
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left, top, right, bottom;
	}
}
