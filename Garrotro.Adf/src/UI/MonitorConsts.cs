/*
 * Builds a list of the attached display monitors by having user32 enumerate them, with each
 * callback adding a Monitor made from its handle; if user32 or its entry point is missing, the
 * list comes from the WinForms screens instead. MonitorInfo creates the collection on first access
 * and keeps it, so enumeration runs once per MonitorInfo. Monitors can be looked up by position,
 * handle or device name.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
namespace Garrotro.Adf.UI
{
	public class MonitorCollection
	{
		private ArrayList monitors = new ArrayList();
		internal MonitorCollection()
		{
			// The delegate stays referenced in this local for the whole call, since
			// EnumDisplayMonitors invokes it synchronously before returning.
			NativeMethods.MonitorEnumProc callback = new NativeMethods.MonitorEnumProc(this.EnumMonitors);
			try
			{
				// A zero device context and a null clip rectangle make Windows report every
				// monitor on the desktop.
				NativeMethods.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, callback, IntPtr.Zero);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				// No user32 (Mono): the screens come from WinForms.
				foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
					this.monitors.Add(new Monitor(screen));
			}
		}

		private bool EnumMonitors(IntPtr hMonitor, IntPtr hdcMonitor, ref NativeMethods.RECT rcMonitor, IntPtr dwData)
		{
			this.monitors.Add(new Monitor(hMonitor));

			// Returning true lets enumeration continue; false would stop after the first monitor.
			return true;
		}

		public Monitor this[int index]
		{
			get { return (Monitor)this.monitors[index]; }
		}

		internal Monitor this[IntPtr handle]
		{
			get
			{
				foreach (Monitor m in this.monitors)
					if (m.Handle == handle)
						return m;
				// Unlike the device lookup, an unknown handle throws instead of returning null.
				throw new ArgumentOutOfRangeException("handle");
			}
		}

		public Monitor this[string device]
		{
			get
			{
				// The comparison ignores case, so "\\.\display1" matches "\\.\DISPLAY1".
				foreach (Monitor m in this.monitors)
					if (String.Compare(m.Device, device, true) == 0)
						return m;
				return null;
			}
		}

		public int Count
		{
			get
			{
				return this.monitors.Count;
			}
		}
    }

	public class MonitorInfo
	{
		public MonitorInfo()
		{
		}

		public MonitorCollection Monitors
		{
			get
			{
				if (monitors == null)
					monitors = new MonitorCollection();
				return monitors;
			}
		}

		MonitorCollection monitors;
	}

	/// <summary>
	/// Class which encapsulates unsafe DLL calls
	/// </summary>
	internal class NativeMethods
	{
		private const int CCHDEVICENAME = 32;

		/// <summary>
		/// These are the flags for the MonitorFrom calls; DEFAULTTONULL yields a zero handle when
		/// nothing intersects.
		/// </summary>
		public const int MONITOR_DEFAULTTONULL = 0;
		public const int MONITOR_DEFAULTTOPRIMARY = 1;
		public const int MONITOR_DEFAULTTONEAREST = 2;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool EnumDisplayMonitors(IntPtr hdc, ref RECT rcClip, MonitorEnumProc fnEnum, IntPtr dwData);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr pClip, MonitorEnumProc fnEnum, IntPtr dwData);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFOEX mi);

		[DllImport("user32.dll")]
		public static extern IntPtr MonitorFromWindow(IntPtr hWnd, int flags);

		[DllImport("user32.dll")]
		public static extern IntPtr MonitorFromRect(ref RECT rc, int flags);

		[DllImport("user32.dll")]
		public static extern IntPtr MonitorFromPoint(POINT point, int flags);

		[StructLayout(LayoutKind.Sequential)]
		public struct MONITORINFO 
		{
			public int cbSize;
			public RECT rcMonitor;
			public RECT rcWork;
			public int dwFlags;
		}

		[StructLayout(LayoutKind.Sequential,  CharSet = CharSet.Unicode)]
		public struct MONITORINFOEX 
		{
			/// <summary>
			/// Callers must set cbSize to the struct's marshalled size before GetMonitorInfo, or
			/// the call fails.
			/// </summary>
			public int cbSize;
			public RECT rcMonitor;
			public RECT rcWork;
			public int dwFlags;
			/// <summary>
			/// The size 32 matches CCHDEVICENAME, holding the device name as a fixed inline buffer.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
			public string szDevice;
		}

		public delegate bool MonitorEnumProc(IntPtr hMonitor, IntPtr hdcMonitor, ref RECT rcMonitor, IntPtr dwData);

		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT 
		{
			// LTRB
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
	}
}
