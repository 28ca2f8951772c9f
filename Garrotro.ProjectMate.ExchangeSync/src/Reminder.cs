/*
 * Holds a reminder's on/off flag, its lead time in minutes and its due time.
 */
using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
	public class Reminder
	{
		public Reminder()
		{
		}

		public bool IsSet
		{
			get; set;
		}

		public int MinutesBeforeStart
		{
			get; set;
		}

		public DateTime DueBy
		{
			get; set;
		}
	}
}
