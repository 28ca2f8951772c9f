/*
 * Converts a GDI+ icon to a WPF image source through a GDI bitmap handle, then frees that handle
 * through gdi32.
 */
using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.UI
{
	public static class IconExtensions
	{
		[DllImport("gdi32.dll", SetLastError = true)]
		private static extern bool DeleteObject(IntPtr hObject);

		public static System.Windows.Media.ImageSource ToImageSource(this
			System.Drawing.Icon icon)
		{
			IntPtr hBitmap = icon.ToBitmap().GetHbitmap();

			System.Windows.Media.ImageSource wpfBitmap =
				System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
					hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
				System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

			// GetHbitmap leaves the caller owning the handle; on failure, SetLastError lets
			// Win32Exception report the native error.
			if (!DeleteObject(hBitmap))
			{
				throw new System.ComponentModel.Win32Exception();
			}

			return wpfBitmap;
		}
	}
}
