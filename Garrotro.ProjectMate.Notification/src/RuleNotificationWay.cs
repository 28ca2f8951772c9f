/*
 * Describes one way a rule delivers notifications: the way itself (desktop or email), an optional
 * recurrence pattern and a state saying whether and how the way is used. As an IConstraint it
 * supplies the row text that RuleDescription shows. The text is empty while the state is
 * NotExists, so the row stays hidden, and otherwise combines the way's label resource with either
 * the "immediately" text or the pattern's own text. Rule creates these entries on demand and
 * normalises their state against the pattern.
 */
using System;
using System.Text;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Перечисление возможных типов рассылки оповещений
	/// </summary>
	public enum NotificationWay
	{
		Unknown,
		Desktop,
		Email
	}

	/// <summary>
	/// Представляет способ рассылки оповещений, как часть подписки
	/// </summary>
	public class RuleNotificationWay : IConstraint
	{
		#region Construction
		private NotificationWay key;
		private RecurrencePattern recurrence;
		/// <summary>
		/// Starts as NotExists, the enum's zero value, unless a caller sets it.
		/// </summary>
		private RuleNotificationWayState state;

		public RuleNotificationWay(NotificationWay way)
		{
			key = way;
		}

		public RuleNotificationWay(NotificationWay way, RecurrencePattern recurrence)
		{
			key = way;
			this.recurrence = recurrence;
		} 
		#endregion

		#region Properties
		/// <summary>
		/// Расширенное описание способа рассылки оповещений
		/// </summary>
		public RecurrencePattern Recurrence
		{
			get { return recurrence; }
			set { recurrence = value; }
		}

		/// <summary>
		/// Способ рассылки уведомлений (ссылка на перечисление)
		/// </summary>
		public NotificationWay Way
		{
			get { return key; }
		}

		/// <summary>
		/// Статус необходимости использования способа рассылки
		/// </summary>
		public RuleNotificationWayState State
		{
			get { return state; }
			set { state = value; }
		} 
		#endregion

		#region IConstraint
		/// <summary>
		/// Chooses between the same two texts that Text appends: the pattern's text when a pattern
		/// is set, and the "immediately" resource otherwise.
		/// </summary>
		public string LinkText
		{
			get
			{
				string s = Properties.Resources.NotificationImediatelyText;
				
				if (recurrence != null)
				{
					s = recurrence.ToString();
				}
				return s;
			}
		}

		public string Label
		{
			get { return String.Empty; }
		}

		public string Text
		{
			get
			{
				// An empty result makes RuleDescription hide this row.
				if (state == RuleNotificationWayState.NotExists)
					return String.Empty;

				StringBuilder sb = new StringBuilder();
				string recur = Properties.Resources.NotificationImediatelyText;

				if (recurrence != null)
				{
					recur = recurrence.ToString();
				}

				if (Way == NotificationWay.Desktop)
				{
					sb.AppendFormat("{0} {1}", Properties.Resources.LabelNotificationDesktop, recur);
				}

				if (Way == NotificationWay.Email)
				{
					sb.AppendFormat("{0} {1}", Properties.Resources.LabelNotificationEmail, recur);
				}

				// A way that is neither Desktop nor Email appends nothing here, so the result is
				// an empty string.
				return sb.ToString();
			}
		}

		public ConstraintType Type
		{
			get 
			{
				if (Way == NotificationWay.Desktop) 
					return ConstraintType.DesktopNotificationWay;

				if (Way == NotificationWay.Email) 
					return ConstraintType.EmailNotificationWay;

				// RuleDescription has no row for Unknown, so passing such a way to AddConstraint
				// throws.
				return ConstraintType.Unknown; 
			} 
		} 
		#endregion

	}
}
