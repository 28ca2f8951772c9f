/*
 * Models one subscription rule: a name, an on/off state, an ID and three collections holding the
 * subscribed notifications, the documents and the notification ways. The Desktop and Email way
 * entries are created the first time they are read, in NotExists state, and the state setters keep
 * Immediate and Recurrence consistent with whether a recurrence pattern is set. XmlSerialize
 * writes the rule as one SubscriptionRule element and leaves out ways still in NotExists. Clone
 * copies the rule and clones its collections, so changes to the copy's collections do not reach
 * the original.
 */
using System;
using System.Xml;

namespace Garrotro.ProjectMate.Notification
{
	public class Rule : ICloneable
	{
		#region Construction
		private DocumentCollection docs = new DocumentCollection();
		private NotificationCollection events = new NotificationCollection();
		private RuleNotificationWayCollection ways = new RuleNotificationWayCollection();

		/// <summary>
		/// Stays -1 when the name-only constructor is used; only the (id, name) constructor and
		/// Clone set another value.
		/// </summary>
		private int id = -1;
		private string name = String.Empty;
		/// <summary>
		/// Rules start enabled; XmlSerialize writes this as State 1 or 0.
		/// </summary>
		private bool state = true;

		public Rule(string name)
		{
			id = -1;
			this.name = name;
		}

		public Rule(int id, string name)
		{
			this.id = id;
			this.name = name;
		} 
		#endregion

		#region Properies
		public int ID
		{
			get { return id; }
		}
		
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public int Image
		{
			 get { return 0; }
		}

		public bool State
		{
			 get { return state; }
			 set { state = value; }
		} 
		#endregion

		#region RuleNotificationWay methods + properties
		/// <summary>
		/// Returns the entry for the given way, adding a NotExists entry first if none exists.
		/// DesktopNotification and EmailNotification therefore never return null, and even reading
		/// them can add an entry to ways.
		/// </summary>
		private RuleNotificationWay GetRuleNotificationWay(NotificationWay way)
		{
			if (ways[way] == null)
			{
				RuleNotificationWay item = new RuleNotificationWay(way);
				item.State = RuleNotificationWayState.NotExists;
				ways.Add(item);
			}

			return ways[way];
		}

		/// <summary>
		/// Желаемое состояние RuleNotificationWay для системного оповещения
		/// </summary>
		public RuleNotificationWayState DesktopState
		{
			get { return this.DesktopNotification.State; }
			// Normalises the requested state against the pattern: Immediate with a pattern set
			// becomes Recurrence, and Recurrence without one becomes Immediate. NotExists passes
			// through unchanged. For example, Immediate with a pattern becomes Recurrence, and the
			// second check then leaves it as is.
			set
			{
				RuleNotificationWayState state = value;

				if ((state == RuleNotificationWayState.Immediate) && (this.DesktopNotification.Recurrence != null))
					state = RuleNotificationWayState.Recurrence;

				if ((state == RuleNotificationWayState.Recurrence) && (this.DesktopNotification.Recurrence == null))
					state = RuleNotificationWayState.Immediate;

				this.DesktopNotification.State = state;
			}
		}

		/// <summary>
		/// Желаемое состояние RuleNotificationWay для оповещения по электронной почте
		/// </summary>
		public RuleNotificationWayState EmailState
		{
			get { return this.EmailNotification.State; }
			// Uses the same normalisation as DesktopState, applied to the Email entry.
			set
			{
				RuleNotificationWayState state = value;

				if ((state == RuleNotificationWayState.Immediate) && (this.EmailNotification.Recurrence != null))
					state = RuleNotificationWayState.Recurrence;

				if ((state == RuleNotificationWayState.Recurrence) && (this.EmailNotification.Recurrence == null))
					state = RuleNotificationWayState.Immediate;

				this.EmailNotification.State = state;
			}
		}

		/// <summary>
		/// Ссылка на RuleNotificationWay для системного оповещения
		/// </summary>
		public RuleNotificationWay DesktopNotification
		{
			get { return GetRuleNotificationWay(NotificationWay.Desktop); }
		}

		/// <summary>
		/// Ссылка на RuleNotificationWay для оповещения по электронной почте
		/// </summary>
		public RuleNotificationWay EmailNotification
		{
			get { return GetRuleNotificationWay(NotificationWay.Email); }
		} 
		#endregion

		#region Notification + Document collections properties
		/// <summary>
		/// These setters replace the whole collection, which Clone relies on.
		/// </summary>
		public NotificationCollection Notifications
		{
			get { return events; }
			set { events = value; }
		}

		public DocumentCollection Documents
		{
			get { return docs; }
			set { docs = value; }
		}

		public RuleNotificationWayCollection NotificationWays
		{
			get { return ways; }
			set { ways = value; }
		} 
		#endregion

		#region XML serialization
		/// <summary>
		/// Writes exactly one element, so the writer must be at a point where a start element is
		/// allowed. The rule ID is not written; children are the notification keys, the document
		/// class and ID pairs, and the active ways.
		/// </summary>
		public void XmlSerialize(XmlTextWriter writer)
		{
			writer.WriteStartElement("SubscriptionRule");
			writer.WriteStartAttribute("State");
			writer.WriteValue((this.State?1:0));
			writer.WriteEndAttribute();
			writer.WriteStartAttribute("Name");
			writer.WriteValue(this.Name);
			writer.WriteEndAttribute();

			// Notification type subscriptions
			foreach (Notification n in this.Notifications)
			{
				writer.WriteStartElement("Subscription");
				writer.WriteStartAttribute("Type");
				writer.WriteValue(n.Key.ID);
				writer.WriteEndAttribute();
				writer.WriteEndElement();
			}
			// Document subscription (or subscriptions)
			foreach (Document d in this.Documents)
			{
				writer.WriteStartElement("Document");
				writer.WriteStartAttribute("Class");
				writer.WriteValue((int)d.Key.DocumentClass);
				writer.WriteEndAttribute();
				writer.WriteStartAttribute("ID");
				writer.WriteValue(d.Key.ID);
				writer.WriteEndAttribute();
				writer.WriteEndElement();
			}
			// Notification Ways
			foreach (RuleNotificationWay way in this.NotificationWays)
			{
				// Entries added only by reading DesktopNotification or EmailNotification stay
				// NotExists and are skipped here.
				if (way.State == RuleNotificationWayState.NotExists) continue;
				writer.WriteStartElement("NotificationWay");
				writer.WriteStartAttribute("ID");
				// Desktop is written as 1 and every other way as 2.
				writer.WriteValue((way.Way == NotificationWay.Desktop)?1:2);
				writer.WriteEndAttribute();
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		} 
		#endregion

		#region ICloneable Members
		/// <summary>
		/// Uses the field values directly, so the clone keeps the same ID, even -1. Way entries are
		/// rebuilt by RuleNotificationWayCollection.Clone, but their RecurrencePattern objects
		/// remain shared with the original.
		/// </summary>
		public object Clone()
		{
			Rule clone = new Rule(this.id, this.name);
			clone.state = this.state;
			clone.Notifications = (NotificationCollection)this.Notifications.Clone();
			clone.Documents = (DocumentCollection)this.Documents.Clone();
			clone.NotificationWays = (RuleNotificationWayCollection)this.NotificationWays.Clone();
			return clone;
		} 
		#endregion
	}
}
