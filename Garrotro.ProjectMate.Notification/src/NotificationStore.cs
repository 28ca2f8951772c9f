/*
 * Holds the latest snapshot of notification events loaded by the pjm5NotificationEventGet
 * procedure, together with flags saying whether the last load brought in subscription events or
 * reminders not in the previous snapshot. Update builds an event object for each row, sorts the
 * events by AlertTime and then swaps the list and flags in one locked step. The properties hand
 * out copies or single values read under a lock. DeleteEvent drops an event from the current
 * snapshot only; the next Update reloads whatever the database still returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Notification
{
    /// <summary>
    /// Represents a store which contains a list of notification events
    /// </summary>
    public class NotificationStore
    {
        #region Fields
        /// <summary>
        /// Represents the store of notification events
        /// </summary>
        private List<NotificationEvent> eventStore = new List<NotificationEvent>();

        /// <summary>
        /// Represents if there are new notifications come in
        /// </summary>
        private bool newNotification;

        /// <summary>
        /// Represents if there are new reminer come in
        /// </summary>
        private bool newReminder;

        /// <summary>
        /// Represents the reminder events
        /// </summary>
        private NotificationEvent reminder;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of NotificationStore
        /// </summary>
        public NotificationStore()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns a copy, so callers can iterate it while Update replaces or DeleteEvent changes
        /// the underlying list.
        /// </summary>
        public NotificationEvent[] Events
        {
            get
            {
                NotificationEvent[] events = null;

                lock (eventStore)
                {
                    events = eventStore.ToArray();
                }

                return events;
            }
        }
        /// <summary>
        /// Selects alertable events whose Alerted flag is still false.
        /// </summary>
        public NotificationEvent[] AlertEvents
        {
            get
            {
                List<NotificationEvent> evnts = new List<NotificationEvent>();
                lock (eventStore)
                {
                    foreach (NotificationEvent e in eventStore)
                    {
                        if (e is IEventAlertable)
                        {
                            if (!((IEventAlertable)e).Alerted)
                            {
                                evnts.Add(e);
                            }
                        }
                    }
                }
                return evnts.ToArray();
            }
        }
        /// <summary>
        /// Describes the most recent successful Update only. It stays set until the next successful
        /// Update replaces it, no matter how often it is read.
        /// </summary>
        public bool NewNotification
        {
            get
            {
                bool notification = false;

                lock (eventStore)
                {
                    notification = newNotification;
                }

                return notification;
            }
        }
        public bool NewReminder
        {
            get
            {
                bool reminder = false;

                lock (eventStore)
                {
                    reminder = newReminder;
                }

                return reminder;
            }
        }
        /// <summary>
        /// The first reminder built successfully in row order, not in sorted order. It is null when
        /// no reminder row could be built.
        /// </summary>
        public NotificationEvent ReminderEvent
        {
            get
            {
                NotificationEvent evnt = null;

                lock (eventStore)
                {
                    evnt = reminder;
                }

                return evnt;
            }
        }
        #endregion

        /// <summary>
        /// Deletes a notification event
        /// </summary>
        public void DeleteEvent(NotificationEvent e)
        {
            // Removes the event from the current snapshot only. A later Update brings it back if
            // the database still returns it.
            lock (eventStore)
            {
                eventStore.Remove(e);
            }
        }

        /// <summary>
        /// Loads the current notification events
        /// </summary>
        public void Update()
        {
            try
            {
                DataSet ds = new DataSet();
                // This is the only table, so the loop at 762 adds no mappings, and only the
                // procedure's first result set lands in Events.
                ds.Tables.Add("Events");

                using (AdfCommand command = App.DataManager.GetCommand("pjm5NotificationEventGet"))
                {
                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        connection.Open();
                        command.Connection = connection;

                        command.Parameters["@UserID"].Value = DBNull.Value;
                        // Passes the client's local time as @Now.
                        command.Parameters["@Now"].Value = DateTime.Now;
                        using (AdfDataAdapter adapter = new AdfDataAdapter(command))
                        {
                            // Map the result tables to the data set tables
                            adapter.TableMappings.Add("Table", ds.Tables[0].TableName);
                            for (int i = 1; i < ds.Tables.Count; i++)
                            {
                                adapter.TableMappings.Add(String.Format("Table{0}", i), ds.Tables[i]
                                    .TableName);
                            }
                            adapter.Fill(ds);
                        }
                    }

                    List<NotificationEvent> events = new List<NotificationEvent>();
                    bool newNotify = false;
                    bool newRemind = false;
                    NotificationEvent firstRemindEvent = null;
                    foreach (DataRow row in ds.Tables["Events"].Rows)
                    {
                        // The unboxing cast requires EventType to be an int column. Rows of any
                        // other event type build no event and are skipped.
                        int type = (int)row["EventType"];
                        NotificationEvent evnt = null;

                        if (type == (int)NotificationEventType.SubscriptionEvent)
                        {
                            evnt = CreateSubscriptionEvent(row);
                            // Newness is judged against the previous snapshot's IDs. The first
                            // Update after construction therefore counts every subscription row as
                            // new.
                            if (evnt != null && !IsNotificationExists(evnt.ID))
                            {
                                newNotify = true;
                            }
                        }
                        else if (type == (int)NotificationEventType.ReminderEvent)
                        {
                            evnt = CreateReminderEvent(row);
                            // firstRemindEvent is assigned even when evnt is null. Because it
                            // stays null in that case, the next reminder row replaces it, so it
                            // ends on the first successfully built reminder.
                            if (firstRemindEvent == null)
                            {
                                firstRemindEvent = evnt;
                            }
                            if (evnt != null && !IsReminderExists(evnt.ID))
                            {
                                newRemind = true;
                            }
                        }
                        if (evnt != null)
                        {
                            events.Add(evnt);
                        }
                    }
                    // List.Sort is not stable, so events with equal AlertTime may swap order
                    // between polls.
                    events.Sort(new Comparison<NotificationEvent>(CompareEvent));

                    lock (eventStore)
                    {
                        // The whole list is replaced rather than edited, so arrays already handed
                        // out by Events stay unchanged.
                        eventStore = events;
                        newNotification = newNotify;
                        newReminder = newRemind;
                        reminder = firstRemindEvent;
                    }
                }
            }
            catch (SqlException)
            {
                // Tries to go back online only when not already offline, and marks the application
                // offline if that fails. The exception is not rethrown, so the previous snapshot
                // and flags remain.
                if (!App.Offline && !App.TrySetOnline())
                {
                    App.Offline = true;
                }
            }
        }

        #region Event Comparer
        /// <summary>
        /// Orders events by ascending AlertTime, returning 0 for equal times.
        /// </summary>
        private static int CompareEvent(NotificationEvent e1, NotificationEvent e2)
        {
            int result = 0;

            if (e1.AlertTime < e2.AlertTime)
            {
                result = -1;
            }
            else if (e1.AlertTime > e2.AlertTime)
            {
                result = 1;
            }

            return result;
        }
        #endregion

        #region Event is exist?
        /// <summary>
        /// Test whether exists in the reminder list
        /// </summary>
        private bool IsReminderExists(int id)
        {
            // A linear scan of the previous snapshot. Checking the type as well keeps a reminder
            // and a subscription event that share an ID from matching each other.
            foreach (NotificationEvent e in eventStore)
            {
                if (e is ReminderEvent && e.ID == id)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Test whether exists in the subscription list
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool IsNotificationExists(int id)
        {
            foreach (NotificationEvent e in eventStore)
            {
                if (e is SubscriptionEvent&&e.ID==id)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Event Factory
        /// <summary>
        /// Create the subscription event
        /// </summary>
        private NotificationEvent CreateSubscriptionEvent(DataRow row)
        {
            // A row that cannot be turned into an event is reported through ShowError and skipped
            // by returning null, which means one error display per bad row on every poll.
            NotificationEvent evnt = null;

            try
            {
                evnt = new SubscriptionEvent(row);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

            return evnt;
        }
        /// <summary>
        /// Create the reminder event
        /// </summary>
        private NotificationEvent CreateReminderEvent(DataRow row)
        {
            // Same handling as CreateSubscriptionEvent: a failing row is shown and yields null.
            NotificationEvent evnt = null;

            try
            {
                evnt = new ReminderEvent(row);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

            return evnt;
        }
        #endregion
    }
}
