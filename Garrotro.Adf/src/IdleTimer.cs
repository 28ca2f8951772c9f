using System;

namespace Garrotro.Adf
{
	/// <summary>
	/// A timer checked when the message loop is idle: Refresh raises Tick once the interval (in
	/// milliseconds) has passed; a timer that is not periodic then stops.
	/// </summary>
	public class IdleTimer
	{
		private readonly int interval;
		private readonly bool periodic;
		private DateTime start = DateTime.Now;
		private bool enabled = true;

		public event EventHandler Tick;

		public IdleTimer(int interval, bool periodic)
		{
			this.interval = interval;
			this.periodic = periodic;
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; start = DateTime.Now; }
		}

		public void Refresh()
		{
			if (!enabled || (DateTime.Now - start).TotalMilliseconds < interval)
				return;
			start = DateTime.Now;
			enabled = periodic;
			if (Tick != null)
				Tick(this, EventArgs.Empty);
		}
	}
}
