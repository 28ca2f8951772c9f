// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
	public static class AppointmentSchema
	{
		public static readonly PropertyDefinition Start = new PropertyDefinition("Start", typeof(DateTime));
		public static readonly PropertyDefinition End = new PropertyDefinition("End", typeof(DateTime));
		public static readonly PropertyDefinition Duration = new PropertyDefinition("Duration", typeof(TimeSpan));
		public static readonly PropertyDefinition IsMeeting = new PropertyDefinition("IsMeeting", typeof(bool));
		public static readonly PropertyDefinition StartTimeZone = new PropertyDefinition("StartTimeZone", typeof(TimeZoneInfo));
		public static readonly PropertyDefinition EndTimeZone = new PropertyDefinition("EndTimeZone", typeof(TimeZoneInfo));
	}
}
