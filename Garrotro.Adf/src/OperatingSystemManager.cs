using Microsoft.Win32;

namespace Garrotro.Adf
{
	/// <summary>
	/// Follows the power state of the computer, so background refreshes can pause while it is
	/// suspended.
	/// </summary>
	public class OperatingSystemManager
	{
		public bool isSuspended;

		public OperatingSystemManager()
		{
			SystemEvents.PowerModeChanged += OnPowerModeChanged;
		}

		private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			if (e.Mode == PowerModes.Suspend)
				isSuspended = true;
			else if (e.Mode == PowerModes.Resume)
				isSuspended = false;
		}
	}
}
