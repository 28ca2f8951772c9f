/*
 * Keeps an ordered list of Notification objects paired with a Hashtable keyed by NotificationKey,
 * so items can be reached by position or by key. Inserts, removals and clears go through the
 * overridden Collection<T> hooks, which keep both stores in step, and replacing an item by index
 * is refused. The collection also presents itself as a constraint with a label and a comma-joined
 * text of names.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using Garrotro.ProjectMate.Notification.Properties;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Notification
{		
	public class NotificationCollection : Collection<Notification>, IConstraint, ICloneable
	{		
		public NotificationCollection() : base()
		{ }

		protected override void InsertItem(int index, Notification item)
		{
            // A notification whose key is already present is silently ignored, so Add neither
            // duplicates nor throws for it.
            if (!this.hashItems.ContainsKey(item.Key))
            {
                this.hashItems.Add(item.Key, item);
                base.InsertItem(index, item);
            }
		}

		protected override void RemoveItem(int index)
		{
			this.hashItems.Remove(this[index].Key);
			base.RemoveItem(index);
		}

		protected override void SetItem(int index, Notification item)
		{
			throw new NotSupportedException();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			this.hashItems.Clear();
		}

		public Notification this[NotificationKey key]
		{
			// Returns null for an unknown key, as Hashtable does.
			get { return this.hashItems[key] as Notification; }
		}

		#region IConstraint Members

		public string Label
		{
			get { return Resources.LabelNotificationCollection; }
		}

		public string Text
		{
			get
			{
				string[] stringItems = new string[Count];

				int index = 0;
				foreach (Notification item in Items)
				{
					stringItems[index++] = item.Name;
				}

				// An empty collection yields an empty string; two items named A and B give "A, B".
				return string.Join(", ", stringItems);
			}
		}

		public ConstraintType Type
		{
			get { return ConstraintType.Notifications; }
		}

		/// <summary>
		/// Shallow copy: the new collection holds the same Notification instances, so changing
		/// State through one is seen through the other.
		/// </summary>
		public object Clone()
		{
			NotificationCollection collection = new NotificationCollection();
			foreach (Notification item in Items)
			{
				collection.Add(item);
			}
			return collection;
		}

		#endregion

		private Hashtable hashItems = new Hashtable();
	}	
}
