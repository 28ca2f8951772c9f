/*
 * Three int flag sets laid out in order, nested inline inside DSOP_FILTER_FLAGS.
 */
using System.Runtime.InteropServices;

namespace Garrotro.Adf.DirectoryServices.UI
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct DSOP_UPLEVEL_FILTER_FLAGS
	{
		public int flBothModes;
		public int flMixedModeOnly;
		public int flNativeModeOnly;
	}
}
