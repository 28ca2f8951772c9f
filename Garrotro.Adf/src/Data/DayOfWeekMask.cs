using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Days of a week (working days of a calendar, days of a weekly recurrence): bit n stands for
	/// DayOfWeek n, Sunday being bit 0.
	/// </summary>
	[Flags]
	public enum DayOfWeekMask
	{
		None = 0,
		Sunday = 0x01,
		Monday = 0x02,
		Tuesday = 0x04,
		Wednesday = 0x08,
		Thursday = 0x10,
		Friday = 0x20,
		Saturday = 0x40,
		WeekDays = 0x3E
	}
}
