/*
 * Helps a host window paint its child controls over the parent's themed background. The host
 * passes messages from its window procedure to PaintChildren. When that returns true, the message
 * is handled and m.Result is set; when it returns false, the host should process the message
 * normally. Nothing is done unless visual styles are rendering. Custom-draw pre-erase
 * notifications are answered by drawing the parent background. WM_CTLCOLORSTATIC is answered with
 * a solid brush taken from one sampled pixel of that background. This instance owns the brush and
 * frees it in Dispose.
 */
using System;
using Garrotro.Adf.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace Garrotro.Adf.UI 
{
	public class ChildPainter : IDisposable
	{
		private const int WM_NOTIFY		 = 0x004E;
		private const int NM_FIRST		 = 0;
		/// <summary>
		/// Custom-draw notification codes are negative; this one is -12.
		/// </summary>
		private const int NM_CUSTOMDRAW  = (NM_FIRST-12);
		private const int CDDS_PREERASE  = 3;
		private const int CDRF_NOTIFYPOSTERASE = 0x00000040;
		private const int WM_CTLCOLORSTATIC = 0x0138;
		private const int TRANSPARENT = 1;
		[DllImport("gdi32.dll")]
		private static extern int SetBkMode(IntPtr hdc, int mode);
		[DllImport("gdi32.dll")]
		private static extern int SetBkColor(IntPtr hdc, int color);
		[DllImport("gdi32.dll")]
		private static extern IntPtr CreateSolidBrush(int color);
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr o);
		[DllImport("user32.dll")]
		private static extern bool UpdateWindow(IntPtr hWnd);

		private Color brushColor = Color.Empty;
		private IntPtr staticBrush = IntPtr.Zero;
		public ChildPainter() {
		}

		public bool PaintChildren(ref Message m) {
			if (Application.RenderWithVisualStyles) {
				if (m.Msg == WM_NOTIFY) {
					// The small header is read first to check the code before the larger
					// NMCUSTOMDRAW is read from the same pointer.
					Win32.NMHDR nh = (Win32.NMHDR)Marshal.PtrToStructure(m.LParam, typeof(Win32.NMHDR));
					if (nh.code == NM_CUSTOMDRAW) {
						Win32.NMCUSTOMDRAW nc = (Win32.NMCUSTOMDRAW)Marshal.PtrToStructure(m.LParam, typeof(Win32.NMCUSTOMDRAW));

						if (nc.dwDrawStage == CDDS_PREERASE) {
							// Draws the parent's themed background into the child's DC within its
							// rectangle, then asks for a post-erase notification.
							UxTheme.DrawThemeParentBackground(nc.hdr.hwndFrom, nc.hdc, ref nc.rc);
							m.Result = (IntPtr)CDRF_NOTIFYPOSTERASE;
							return true;
						}
					}					
				}
				else if (m.Msg == WM_CTLCOLORSTATIC) {
					// For this message the wParam is the static control's DC and the lParam is its
					// window handle.
					IntPtr hDC = m.WParam;
					
					IntPtr hwnd = m.LParam;
					RECT rc = new RECT();
					Win32.GetClientRect(hwnd, ref rc);
					// An empty client area falls through and returns false.
					if (rc.right > 0 || rc.bottom > 0) {
						// handle label and groupbox painting:
						// return a brush that is the first pixel of a drawn parent background,
						// so the area under the control is repainted with the parent's color.
						rc.right = 1;
						rc.bottom = 1;
						using (Bitmap bmp = new Bitmap(1, 1)) {
							using (Graphics g = Graphics.FromImage(bmp)) {
								IntPtr h = g.GetHdc();
								try {
									UxTheme.DrawThemeParentBackground(hwnd, h, ref rc);
								}
								finally {
									g.ReleaseHdc(h);
								}
							}
							Color clr = bmp.GetPixel(0, 0);
							// A pure black sample is replaced with white.
							if (clr.R == 0 && clr.G == 0 && clr.B == 0) clr = Color.White;
							if (clr != brushColor) {
								// These calls are frequent and creating brushes is
								// expensive, so the brush is cached per color.
								brushColor = clr;
								if (staticBrush != IntPtr.Zero)
									DeleteObject(staticBrush);
								staticBrush = CreateSolidBrush(ColorTranslator.ToWin32(clr));
							}
							// Sets the text background to the same color so text cells match the
							// brush.
							SetBkColor(hDC, ColorTranslator.ToWin32(clr));
							// Windows paints the control with this brush, but it stays owned by
							// this instance and is deleted only on a color change or in Dispose.
							m.Result = staticBrush;
						}
						return true;
					}
				}
			}
			return false;
		}

		public void Dispose() {
			// Zeroing the handle makes a repeated Dispose a no-op; there is no finalizer, so
			// without Dispose the brush handle is never freed.
			if (staticBrush != IntPtr.Zero) {
				DeleteObject(staticBrush);
				staticBrush = IntPtr.Zero;
			}
		}
	}
}
