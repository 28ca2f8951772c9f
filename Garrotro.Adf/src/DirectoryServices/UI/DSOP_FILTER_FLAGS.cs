/*
 * Sequential layout puts the nested uplevel filter struct first and the downlevel int flag set
 * after it.
 */
using System.Runtime.InteropServices;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DSOP_FILTER_FLAGS 
	{
		public DSOP_UPLEVEL_FILTER_FLAGS Uplevel;
		public int flDownlevel;
	}
}
