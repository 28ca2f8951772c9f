using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A display monitor: its device name, bounds and working area.
	/// </summary>
	public class Monitor
	{
		private readonly IntPtr handle;
		private readonly string device;
		private readonly Rectangle bounds;
		private readonly Rectangle workingArea;

		/// <summary>
		/// Reads the monitor with the given handle (as EnumDisplayMonitors reports it).
		/// </summary>
		public Monitor(IntPtr handle)
		{
			this.handle = handle;
			NativeMethods.MONITORINFOEX info = new NativeMethods.MONITORINFOEX();
			info.cbSize = Marshal.SizeOf(typeof(NativeMethods.MONITORINFOEX));
			NativeMethods.GetMonitorInfo(handle, ref info);
			device = info.szDevice;
			bounds = Rectangle.FromLTRB(info.rcMonitor.left, info.rcMonitor.top, info.rcMonitor.right, info.rcMonitor.bottom);
			workingArea = Rectangle.FromLTRB(info.rcWork.left, info.rcWork.top, info.rcWork.right, info.rcWork.bottom);
		}

		internal Monitor(Screen screen)
		{
			device = screen.DeviceName;
			bounds = screen.Bounds;
			workingArea = screen.WorkingArea;
		}

		/// <summary>
		/// The monitor that shows the largest part of the control.
		/// </summary>
		public static Monitor FromControl(Control control)
		{
			return new Monitor(Screen.FromControl(control));
		}

		public IntPtr Handle
		{
			get { return handle; }
		}

		public string Device
		{
			get { return device; }
		}

		public Rectangle Bounds
		{
			get { return bounds; }
		}

		public Rectangle WorkingArea
		{
			get { return workingArea; }
		}
	}
}
