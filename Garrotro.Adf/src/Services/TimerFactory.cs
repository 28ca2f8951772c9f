/*
 * Creates single-run timer adapters, using the interval given to the constructor whenever a caller
 * passes none.
 */
using System;

namespace Garrotro.Adf.Services
{
	/// <summary>
	/// Фабрика таймеров.
	/// </summary>
	public class TimerFactory : ITimerFactory
	{
		private readonly TimeSpan defaultInterval;

		public TimerFactory(TimeSpan defaultInterval)
		{
			this.defaultInterval = defaultInterval;
		}

		
		public ITimerAdapter CreateSingleRunTimer(TimeSpan? interval = null)
		{
			return new TimerAdapter(interval ?? defaultInterval, true);
		}
	}
}
