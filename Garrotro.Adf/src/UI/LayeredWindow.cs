using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A borderless window drawn from a bitmap with per-pixel alpha (a layered window), such as
	/// the splash screen. Where layered windows are not available the bitmap is shown as the
	/// window's background.
	/// </summary>
	public class LayeredWindow : Form
	{
		private const int WS_EX_LAYERED = 0x80000;
		private const int ULW_ALPHA = 2;
		private const byte AC_SRC_OVER = 0;
		private const byte AC_SRC_ALPHA = 1;

		private Image transparentImage;
		private bool layered = Environment.OSVersion.Platform == PlatformID.Win32NT;

		public LayeredWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				if (layered)
				{
					cp.ExStyle |= WS_EX_LAYERED;
				}
				return cp;
			}
		}

		/// <summary>
		/// The picture of the window; its alpha channel makes parts of the window transparent.
		/// </summary>
		[DefaultValue(null)]
		public Image TransparentImage
		{
			get { return transparentImage; }
			set
			{
				transparentImage = value;
				if (value != null)
				{
					Size = value.Size;
					if (IsHandleCreated)
					{
						using (Bitmap bitmap = new Bitmap(value))
						{
							SelectBitmap(bitmap);
						}
					}
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (transparentImage != null)
			{
				using (Bitmap bitmap = new Bitmap(transparentImage))
				{
					SelectBitmap(bitmap);
				}
			}
		}

		/// <summary>
		/// Shows the bitmap as the window's content.
		/// </summary>
		public void SelectBitmap(Bitmap bitmap)
		{
			if (layered)
			{
				try
				{
					UpdateLayered(bitmap);
					return;
				}
				catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
				{
					layered = false;
				}
			}

			Image old = BackgroundImage;
			BackgroundImage = new Bitmap(bitmap);
			Size = bitmap.Size;
			if (old != null)
			{
				old.Dispose();
			}
		}

		private void UpdateLayered(Bitmap bitmap)
		{
			IntPtr screenDc = GetDC(IntPtr.Zero);
			IntPtr memDc = CreateCompatibleDC(screenDc);
			IntPtr hBitmap = IntPtr.Zero;
			IntPtr oldBitmap = IntPtr.Zero;
			try
			{
				hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				oldBitmap = SelectObject(memDc, hBitmap);

				SIZE size = new SIZE(bitmap.Width, bitmap.Height);
				POINT source = new POINT(0, 0);
				POINT top = new POINT(Left, Top);
				BLENDFUNCTION blend = new BLENDFUNCTION();
				blend.BlendOp = AC_SRC_OVER;
				blend.BlendFlags = 0;
				blend.SourceConstantAlpha = 255;
				blend.AlphaFormat = AC_SRC_ALPHA;

				UpdateLayeredWindow(Handle, screenDc, ref top, ref size, memDc, ref source, 0, ref blend, ULW_ALPHA);
			}
			finally
			{
				ReleaseDC(IntPtr.Zero, screenDc);
				if (hBitmap != IntPtr.Zero)
				{
					SelectObject(memDc, oldBitmap);
					DeleteObject(hBitmap);
				}
				DeleteDC(memDc);
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct POINT
		{
			public int x;
			public int y;
			public POINT(int x, int y) { this.x = x; this.y = y; }
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct SIZE
		{
			public int cx;
			public int cy;
			public SIZE(int cx, int cy) { this.cx = cx; this.cy = cy; }
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		private struct BLENDFUNCTION
		{
			public byte BlendOp;
			public byte BlendFlags;
			public byte SourceConstantAlpha;
			public byte AlphaFormat;
		}

		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		private static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize, IntPtr hdcSrc, ref POINT pprSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

		[DllImport("user32.dll", ExactSpelling = true)]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll", ExactSpelling = true)]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll", ExactSpelling = true)]
		private static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("gdi32.dll", ExactSpelling = true)]
		private static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll", ExactSpelling = true)]
		private static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll", ExactSpelling = true)]
		private static extern bool DeleteObject(IntPtr hObject);
	}
}
