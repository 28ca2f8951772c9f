using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.InteropServices
{
	/// <summary>
	/// uxtheme declarations for themed painting (Windows only).
	/// </summary>
	public static class UxTheme
	{
		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern IntPtr OpenThemeData(IntPtr hWnd, string classList);

		[DllImport("uxtheme.dll")]
		public static extern int CloseThemeData(IntPtr hTheme);

		[DllImport("uxtheme.dll")]
		public static extern int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, IntPtr clipRect);

		[DllImport("uxtheme.dll")]
		public static extern bool IsThemeBackgroundPartiallyTransparent(IntPtr hTheme, int partId, int stateId);

		[DllImport("uxtheme.dll")]
		public static extern int DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc, ref RECT rect);

		[DllImport("uxtheme.dll")]
		public static extern int DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc, IntPtr rect);

		public static int DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc)
		{
			return DrawThemeParentBackground(hWnd, hdc, IntPtr.Zero);
		}
	}
}
