/*
 * Keeps a list of idle timers and drives them from the Windows Forms Idle event, which is hooked
 * only while at least one timer exists.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using WinApplication = System.Windows.Forms.Application;

namespace Garrotro.Adf
{
	/// <summary>
	/// Provides timers that are refreshed whenever the application becomes idle.
	/// </summary>
	public class TimerService
	{
		#region Construction
		
		internal TimerService()
		{
		}
		
		#endregion
		
		#region Member

		private List<IdleTimer> _timers = new List<IdleTimer>();

    /// <summary>
    /// Creates a timer with the specified <paramref name="interval"/> and behaviour.
    /// </summary>
		/// <param name="interval">The time, in milliseconds, between timer ticks.</param>
    /// <param name="periodic">If true, the timer recurs every <paramref name="interval"/> milliseconds. 
    /// Otherwise, the timer raises a single Tick.</param>
    /// <returns>
		/// The created <see cref="IdleTimer"/> object.
		/// </returns>
		public IdleTimer CreateTimer(int interval, bool periodic)
    {
      IdleTimer timer = new IdleTimer(interval, periodic);
      this._timers.Add(timer);
      // The handler is attached only when the first timer is added, so it is never attached twice.
      if (this._timers.Count == 1)
        WinApplication.Idle += new EventHandler(this.Application_Idle);
      return timer;
    }

    /// <summary>
    /// Deletes the specified timer.
    /// </summary>
		/// <param name="timer">The timer to be deleted.</param>
    public void DeleteTimer(IdleTimer timer)
    {
      this._timers.Remove(timer);
      // Detached again once the last timer is gone, so Idle events stop reaching this service.
      if (this._timers.Count == 0)
        WinApplication.Idle -= new EventHandler(this.Application_Idle);
    }

		#endregion
		
		#region Overridables
		
		private void Application_Idle(object sender, EventArgs e)
    {
      // Walking a copy means a Refresh that creates or deletes timers does not change the list
      // during the loop.
      IdleTimer[] timers = this._timers.ToArray();
      foreach (IdleTimer timer in timers)
        timer.Refresh();
    }
		
		#endregion
	}
}
