using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Garrotro.Adf
{
	/// <summary>
	/// Screen resolution and other system values that layouts depend on.
	/// </summary>
	public static class SystemParameters
	{
		private static float dpiX, dpiY;

		public static float DpiX
		{
			get { EnsureDpi(); return dpiX; }
		}

		public static float DpiY
		{
			get { EnsureDpi(); return dpiY; }
		}

		/// <summary>
		/// Horizontal factor against the 96 dpi the layouts were made for.
		/// </summary>
		public static float ScaleX
		{
			get { return DpiX / 96f; }
		}

		public static float ScaleY
		{
			get { return DpiY / 96f; }
		}

		public static bool DropShadowEnabled
		{
			get { return SystemInformation.IsDropShadowEnabled; }
		}

		public static bool PrinterInstalled
		{
			get { return PrinterSettings.InstalledPrinters.Count > 0; }
		}

		public static int PrimaryScreenHeight
		{
			get { return Screen.PrimaryScreen.Bounds.Height; }
		}

		/// <summary>
		/// Scales a control made for 96 dpi to the screen resolution.
		/// </summary>
		public static void Scale(Control control)
		{
			if (control != null && (DpiX != 96 || DpiY != 96))
				control.Scale(new SizeF(ScaleX, ScaleY));
		}

		private static void EnsureDpi()
		{
			if (dpiX == 0)
			{
				using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
				{
					dpiX = g.DpiX;
					dpiY = g.DpiY;
				}
			}
		}
	}
}
