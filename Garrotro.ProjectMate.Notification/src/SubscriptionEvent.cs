/*
 * Builds a notification event from a data row and lets several matching events be shown as one.
 * Each event keeps its own group list, which starts with the event itself, and other events can be
 * added to it. The group size decides which message template is used and what opening the event
 * does. Alerting or dismissing writes a database call for every event in the group, one connection
 * per event, and shows any error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using System.Windows.Forms;
using Garrotro.Adf.UI;
namespace Garrotro.ProjectMate.Notification
{
    class SubscriptionEvent : NotificationEvent, IEventAggregatable, IEventAlertable
    {
        private readonly int subscriptionType;
        private DocumentKey container;
        private string simpleTheme;
        private string aggregatedTheme;
        private string text = string.Empty;
        private bool alerted;
        private bool aggregatable;
        /// <summary>
        /// Group this event stands for; a count above one means it is aggregated.
        /// </summary>
        private List<SubscriptionEvent> events = new List<SubscriptionEvent>();

        public SubscriptionEvent(DataRow row):base(row)
        {
            this.subscriptionType = (int)row["SubscriptionTypeID"];
            this.aggregatable = (bool)row["Aggregatable"];
            this.alerted = (bool)row["Alerted"];
            // The container key is set only when both columns hold values; otherwise it stays
            // null.
            if (row["ContainerClass"] != DBNull.Value && row["ContainerID"] != DBNull.Value)
            {
                this.container = new DocumentKey(row["ContainerClass"], row["ContainerID"]);
            }
            this.simpleTheme = row["SimpleMessageTheme"].ToString();
            this.aggregatedTheme = row["AggregatedMessageTheme"].ToString();
            this.events.Add(this);
        }

        /// <summary>
        /// Gives template token values; an unknown code gives an empty string. For a group of three
        /// events, "Count" gives "3".
        /// </summary>
        protected override string GetTokenValue(string code)
        {
            string result = string.Empty;
            switch (code)
            {
                case "FileAs":
                    result = this.DocumentFileAs;
                    break;
                case "Number":
                    result = this.DocumentNumber;
                    break;
                case "Count":
                    result = string.Format("{0}", this.EventCount);
                    break;
            }
            return result;
        }

        protected override string GetDescription()
        {
            return GetTextCore();
        }

        protected override string GetTextCore()
        {
            // The cached text is rebuilt when it is empty or the document changed, and the flag is
            // then cleared. A template that yields empty text is rebuilt on every call.
            if (string.IsNullOrEmpty(this.text) || DocumentChanged)
            {
                string template;
                if (this.IsAggregated)
                    template = this.aggregatedTheme;
                else
                    template = this.simpleTheme;
                this.text = this.PrepareTemplateText(template);
                DocumentChanged = false;
            }
            return this.text;
        }

        protected override int GetImageIndexCore()
        {
            return Singleton<HelperService>.Instance.GetNotificationEventImageIndex(Type, this.Document);
        }

        /// <summary>
        /// Each event in the group is saved with its own ID; if one save fails, the error is shown
        /// and the loop goes on to the rest.
        /// </summary>
        private void MakeEventAlerted()
        {
            foreach (SubscriptionEvent subscriptionEvent in this.events)
            {
                this.SaveEventAlerted(subscriptionEvent.ID);
            }
        }

        /// <summary>
        /// A group opens the shared presentation through the helper; a single event opens its
        /// document.
        /// </summary>
        public override void OpenEvent()
        {
            if (IsAggregated)
                OpenPresentation();
            else
                OpenDocument();
        }

        private void OpenPresentation()
        {
            Singleton<HelperService>.Instance.SelectLink(this);
        }

        public override void DismissEvent()
        {
            foreach (SubscriptionEvent subscriptionEvent in this.events)
            {
                this.SaveEventDismissed(subscriptionEvent.ID);
            }
        }

        private void SaveEventAlerted(int id)
        {
            // A new connection is opened for each call and disposed when done; exceptions are
            // shown to the user, not passed to the caller.
            try
            {
                using (AdfCommand cmd = App.DataManager.GetCommand("pjm5MakeEventAlerted"))
                {
                    using (AdfConnection conn = App.Session.CreateConnection())
                    {
                        conn.Open();
                        cmd.Connection = conn;
                        cmd.Parameters["@EventID"].Value = id;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        private void SaveEventDismissed(int id)
        {
            try
            {
                using (AdfCommand cmd = App.DataManager.GetCommand("pjm5EventDismiss"))
                {
                    using (AdfConnection conn = App.Session.CreateConnection())
                    {
                        conn.Open();
                        cmd.Connection = conn;
                        cmd.Parameters["@EventID"].Value = id;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        public bool IsAggregated
        {
            get { return this.events.Count > 1; }
        }

        /// <summary>
        /// Needs another SubscriptionEvent with the same subscription type and alerted state, and
        /// this event's own aggregatable flag; the other event's flag is not checked. Type 2, both
        /// not alerted, and this aggregatable gives true.
        /// </summary>
        public bool CheckAggregatable(NotificationEvent e)
        {
            if (e is SubscriptionEvent)
            {
                SubscriptionEvent uniEvent = (SubscriptionEvent)e;
                if ((this.subscriptionType == uniEvent.subscriptionType) && (this.alerted == uniEvent.alerted) && this.aggregatable)
                    return true;
            }
            return false;
        }

        public void AggregateEvent(NotificationEvent e)
        {
            if (CheckAggregatable(e))
                this.events.Add((SubscriptionEvent)e);
        }
        /// <summary>
        /// Removal is by reference; an event not in the group leaves it unchanged.
        /// </summary>
        public void DeaggregateEvent(NotificationEvent e)
        {
            if (e is SubscriptionEvent)
            {
                this.events.Remove((SubscriptionEvent)e);
            }
        }

        public int EventCount
        {
            get { return this.events.Count; }
        }

        /// <summary>
        /// Returns a copy, so changing the array does not change the group.
        /// </summary>
        public NotificationEvent[] Events
        {
            get { return this.events.ToArray(); }
        }

        public bool Alerted
        {
            get { return this.alerted; }
            set
            {
                // Only setting true on an event whose document is not deleted writes to the
                // database, for the whole group, before the field changes; setting false only
                // updates the field.
                if (value && !DocumentDeleted)
                    MakeEventAlerted();
                this.alerted = value;
            }
        }
   }
}
