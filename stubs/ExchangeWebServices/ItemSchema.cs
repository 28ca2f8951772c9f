// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
	public static class ItemSchema
	{
		public static readonly PropertyDefinition Id = new PropertyDefinition("Id", typeof(ItemId));
		public static readonly PropertyDefinition ItemClass = new PropertyDefinition("ItemClass", typeof(string));
		public static readonly PropertyDefinition Subject = new PropertyDefinition("Subject", typeof(string));
		public static readonly PropertyDefinition Body = new PropertyDefinition("Body", typeof(MessageBody));
		public static readonly PropertyDefinition Categories = new PropertyDefinition("Categories", typeof(StringList));
		public static readonly PropertyDefinition DateTimeCreated = new PropertyDefinition("DateTimeCreated", typeof(DateTime));
		public static readonly PropertyDefinition LastModifiedTime = new PropertyDefinition("LastModifiedTime", typeof(DateTime));
		public static readonly PropertyDefinition IsReminderSet = new PropertyDefinition("IsReminderSet", typeof(bool));
		public static readonly PropertyDefinition ReminderDueBy = new PropertyDefinition("ReminderDueBy", typeof(DateTime));
		public static readonly PropertyDefinition ReminderMinutesBeforeStart = new PropertyDefinition("ReminderMinutesBeforeStart", typeof(int));
	}
}
