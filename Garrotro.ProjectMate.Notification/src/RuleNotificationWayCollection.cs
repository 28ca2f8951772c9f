/*
 * Holds a rule's notification way entries and adds a lookup by way, which returns the first entry
 * whose Way matches or null if none does. Rule relies on that null to create missing entries.
 * Replacing an element by integer index is rejected, while Add, Insert and Remove still work.
 * Clone copies each entry's way, pattern reference and state into new objects.
 */
using System;
using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.Notification
{
	public class RuleNotificationWayCollection : Collection<RuleNotificationWay>, ICloneable
	{
		#region Construction
		public RuleNotificationWayCollection()
		{
		} 
		#endregion

		#region Custom search logic
		public RuleNotificationWay this[NotificationWay key]
		{
			get
			{
				foreach (RuleNotificationWay item in this)
				{
					if (item.Way == key)
						return item;
				}
				return null;
			}
		}

		protected override void SetItem(int index, RuleNotificationWay item)
		{
			// Collection<T> routes the integer indexer's setter through SetItem, so assigning
			// list[i] throws NotSupportedException.
			throw new NotSupportedException();
		} 
		#endregion

		#region ICloneable Members
		public object Clone()
		{
			RuleNotificationWayCollection clone = new RuleNotificationWayCollection();
			foreach (RuleNotificationWay item in this)
			{
				// The new entry shares the same RecurrencePattern object as the original, but
				// State is copied, so changing State on the clone leaves the original unchanged.
				RuleNotificationWay newItem = new RuleNotificationWay(item.Way, item.Recurrence);
				newItem.State = item.State;
				clone.Add(newItem);
			}
			return clone;
		}
		#endregion
	}
}
