/*
 * Polls the database once a minute for notification rows and turns each new row into a
 * subscription or reminder event object. These objects are kept in an in-memory list that a hidden
 * NotificationEvents form displays. Events not yet alerted are also queued for a popup
 * SubscriptionAlertWindow, and each window's disposal shows the next queued entry. Document update
 * and delete operations reported by App change or remove events tied to that document. Opening,
 * dismissing and snoozing remove events from both the list and the received-ID cache.
 * FreeResources, reached from Serialize or Dispose, detaches handlers and disposes the timer and
 * form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Notification.Reminder;

namespace Garrotro.ProjectMate.Notification
{
    class NotificationAgent : IApplicationExtension
    {
        private Timer timer;

        private NotificationEvents window;

        private SubscriptionAlertWindow alertWindow;

        /// <summary>
        /// IDs of database rows already turned into events; each poll skips rows whose ID is here,
        /// and DeleteEvent removes the ID again.
        /// </summary>
        private List<int> cacheReceivedEvents = new List<int>();

        private List<NotificationEvent> events = new List<NotificationEvent>();

        /// <summary>
        /// Queue of events waiting for a popup, with index 0 shown next; AlertUser may append a
        /// null entry, which the alert window handlers skip.
        /// </summary>
        private System.Collections.Generic.List<NotificationEvent> alerts = new System.Collections.Generic.List<NotificationEvent>();

        public NotificationAgent()
        {
            this.timer = new Timer();
            this.window = new NotificationEvents();
            this.window.Visible = false;
            this.window.FormClosing += new FormClosingEventHandler(Window_FormClosing);
            App.DocumentOperationCompleted += new Garrotro.Adf.DocumentOperationEventHandler(App_DocumentOperationCompleted);
            // 60 seconds gives an interval of 60000 ms.
            timer.Interval = (int)TimeSpan.FromSeconds(60).TotalMilliseconds;
            timer.Enabled = true;
            this.timer.Tick += new EventHandler(timer_Tick);
            
        }

        /// <summary>
        /// Both checks must pass: ID must be boxed exactly as int and Class exactly as short, so
        /// other numeric types cause the document to be ignored.
        /// </summary>
        private void App_DocumentOperationCompleted(object sender, DocumentOperationEventArgs e)
        {
            if (e.DataItem != null)
            {
                object id = e.DataItem["ID"];
                object dclass = e.DataItem["Class"];
                if (id is int && dclass is short)
                {
                    if (e.Operation == Operation.Delete)
                    {
                        DeleteDocument((short)dclass, (int)id);
                    }
                    else if (e.Operation == Operation.Update)
                    {
                        UpdateDocument((short)dclass, (int)id, e.DataItem["FileAs"]);
                    }
                }
            }

            // The events form is hidden after every operation, including ones with no DataItem.
            if (this.window != null && this.window.Visible)
            {
                this.window.HideForm();
            }
            
        }

        /// <summary>
        /// Matches events by document class and ID, refreshes their FileAs text, and removes
        /// reminders whose CheckStatus returns false. Removals are collected first because removing
        /// from events inside the foreach would throw.
        /// </summary>
        internal void UpdateDocument(short dclass, int id, object fileAs)
        {
            List<NotificationEvent> deleteList = new List<NotificationEvent>();
            foreach (NotificationEvent ev in this.events)
            {
                // Events already folded into another event by aggregation are skipped.
                if (!(ev is IEventAggregatable) || !((IEventAggregatable)ev).IsAggregated)
                {
                    DocumentKey key = ev.Document;
                    if (key.DocumentClass == dclass)
                    {
                        if (ev.Document.ID == id)
                        {
                            if (fileAs != null && fileAs!=DBNull.Value)
                            {
                                ev.DocumentFileAs = (string)fileAs;
                            }
                            if ((ev is ReminderEvent) && !((ReminderEvent)ev).CheckStatus())
                            {
                                deleteList.Add(ev);
                            }
                        }
                    }
                }
            }
            DeleteEvents(deleteList.ToArray());
            if (this.window != null && this.window.Visible)
            {
                this.window.RefreshEvents();
            }
        }

        public List<NotificationEvent> Events
        {
            get { return this.events; }
        }

        /// <summary>
        /// Errors are shown instead of thrown, so a failing poll does not stop later ticks; polling
        /// pauses while the operating system manager reports a suspended state.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!App.OperatingSystemManager.isSuspended)
                {
                    this.ReceiveEvents();
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void ReceiveEvents()
        {
            // The single table named "Events" receives the procedure's first result set through
            // the mapping below.
            DataSet ds = new DataSet();
            ds.Tables.Add("Events");
            int i;
            using (AdfCommand cmd = App.DataManager.GetCommand("pjm5NotificationEventGet"))
            {
                using (AdfConnection cn = App.Session.CreateConnection())
                {
                    cn.Open();
                    cmd.Connection = cn;
                    // A null user ID is passed, and the current local time is passed as @Now.
                    cmd.Parameters["@UserID"].Value = DBNull.Value;
                    cmd.Parameters["@Now"].Value = DateTime.Now;
                    using (AdfDataAdapter da = new AdfDataAdapter(cmd))
                    {
                        da.TableMappings.Add("Table", ds.Tables[0].TableName);
                        // Only one table was added, so this loop runs zero times here.
                        for (i = 1; i < ds.Tables.Count; i++)
                        {
                            da.TableMappings.Add(string.Format("Table{0}", i), ds.Tables[i].TableName);
                        }
                        da.Fill(ds);
                    }
                }
            }
            
            List<NotificationEvent> eventSet = new List<NotificationEvent>();
            NotificationEvent reminderEvent = null;
            foreach (DataRow row in ds.Tables["Events"].Rows)
            {
                // A row is cached only when an event is created from it, so a row of unknown type,
                // or one whose constructor throws, is retried on the next poll.
                if (!this.cacheReceivedEvents.Contains((int)row["ID"]))
                {
                    int type=(int)row["EventType"];
                    NotificationEvent e = this.CreateNotificationEvent(type, row);
                    if (e != null)
                    {
                        eventSet.Add(e);
                        this.cacheReceivedEvents.Add((int)row["ID"]);
                        // Keeps the last reminder in this batch so AlertUser can position the list
                        // on it.
                        if (type == (int)NotificationEventType.ReminderEvent)
                        {
                            reminderEvent = e;
                        }
                    }
                }
            }
            // InitAlertEvents only queues alerts and returns the same array, so every new event is
            // added to the list.
            events.AddRange(this.InitAlertEvents(eventSet.ToArray()));
            // The tray icon is shown when this poll brought new events and hidden when it brought
            // none.
            window.NotifyIconVisible = eventSet.Count > 0;
            if (eventSet.Count > 0) 
            { 
                ReminderSettingService.PlayAlertSound(); 
            }
            // Runs on every poll; with no reminder, null yields position -1.
            AlertUser(reminderEvent);
        }
        
        /// <summary>
        /// Returns null for an unrecognized type or when the constructor throws, after showing the
        /// error.
        /// </summary>
        private NotificationEvent CreateNotificationEvent(int type, DataRow row)
        {
            NotificationEvent re = null;
            try
            {
                if (type == (int)NotificationEventType.SubscriptionEvent)
                {
                    re = new SubscriptionEvent(row);
                }
                else if (type == (int)NotificationEventType.ReminderEvent)
                {
                    re = new ReminderEvent(row);
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            return re;
        }

        /// <summary>
        /// Only IEventAlertable events not yet marked Alerted are queued, which makes the later
        /// cast in alertWindow_Disposed hold for non-null entries.
        /// </summary>
        private NotificationEvent[] InitAlertEvents(NotificationEvent[] arr)
        {
            foreach (NotificationEvent e in arr)
            {
                if (e is IEventAlertable)
                {
                    if (!((IEventAlertable)e).Alerted)
                    {
                        alerts.Add(e);
                    }
                }
            }
            return arr;
        }

        /// <summary>
        /// Folds each aggregatable event into the first kept event that accepts it and keeps the
        /// rest in order. For example, with A, B and C where A accepts B, the result is [A, C] with
        /// B merged into A.
        /// </summary>
        private NotificationEvent[] AggregateEvents(IList<NotificationEvent> list)
        {
            List<NotificationEvent> aggregativeSet = new List<NotificationEvent>();
            foreach (NotificationEvent e in list)
            {
                if (e is IEventAggregatable)
                {
                    IEventAggregatable aggregativeEvent = this.GetAggregativeEvent(aggregativeSet, e);
                    if (aggregativeEvent != null)
                    {
                        aggregativeEvent.AggregateEvent(e);
                        continue;
                    }
                }
                aggregativeSet.Add(e);
            }
            return aggregativeSet.ToArray();
        }

        /// <summary>
        /// Returns the first event in list whose CheckAggregatable accepts e, or null.
        /// </summary>
        private IEventAggregatable GetAggregativeEvent(IList<NotificationEvent> list, NotificationEvent e)
        {
            foreach (NotificationEvent ev in list)
            {
                if (ev is IEventAggregatable)
                {
                    IEventAggregatable aggregatable = (IEventAggregatable)ev;
                    if (aggregatable.CheckAggregatable(e))
                    {
                        return aggregatable;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares by reference; a null or absent event gives -1.
        /// </summary>
        private int GetEventPosition(NotificationEvent e)
        {
            int position = -1;
            for (int i = 0; i < this.events.Count; i++)
            {
                if (this.events[i] == e)
                {
                    position = i;
                    break;
                }
            }
            return position;
        }

        /// <summary>
        /// Refreshes and shows the list, then trims the alert queue. With 5 queued alerts,
        /// RemoveRange(2, 3) keeps the first two and a null is appended, leaving 3 entries.
        /// </summary>
        private void AlertUser(NotificationEvent e)
        {
            if (this.window != null)
            {
                this.window.RefreshEvents();
                this.window.ShowEvents(this.GetEventPosition(e));
            }
            if (alerts.Count > 3)
            {
                alerts.RemoveRange(2, alerts.Count - 2);
                alerts.Add(null);
            }
            ShowAlertWindow();
            
        }

        /// <summary>
        /// Pops the head of the queue into a new window. The handlers use the alertWindow field
        /// rather than sender, so they act on the most recently created window.
        /// </summary>
        private void ShowAlertWindow()
        {
            if (alerts.Count > 0)
            {
                alertWindow = new SubscriptionAlertWindow();
                alertWindow.AlertClicked += new LinkLabelLinkClickedEventHandler(alertWindow_AlertClicked);
                alertWindow.FormClosing += new FormClosingEventHandler(alertWindow_FormClosing);
                alertWindow.Disposed += new EventHandler(alertWindow_Disposed);
                alertWindow.Move += new EventHandler(alertWindow_Move);
                alertWindow.AlertEvent = alerts[0];
                alerts.RemoveAt(0);
                alertWindow.Show();
            }
        }

        /// <summary>
        /// Marks the shown event Alerted, then chains to the next queued entry; this handler
        /// detaches itself.
        /// </summary>
        void alertWindow_Disposed(object sender, EventArgs e)
        {
            alertWindow.Disposed -= new EventHandler(alertWindow_Disposed);
            if (alertWindow.AlertEvent != null)
            {
                ((IEventAlertable)alertWindow.AlertEvent).Alerted = true;
            }
            if (alerts.Count > 0)
            {
                ShowAlertWindow();
            }
        }

        /// <summary>
        /// Detaches click and move handlers when the form starts closing; Disposed stays attached
        /// so the queue can advance.
        /// </summary>
        void alertWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            alertWindow.FormClosing -= new FormClosingEventHandler(alertWindow_FormClosing);
            alertWindow.AlertClicked -= new LinkLabelLinkClickedEventHandler(alertWindow_AlertClicked);
            alertWindow.Move -= new EventHandler(alertWindow_Move);
        }

        /// <summary>
        /// Saves the popup position on every move.
        /// </summary>
        void alertWindow_Move(object sender, EventArgs e)
        {
            App.Settings.AlertWindowLocationX = alertWindow.Bounds.Left;
            App.Settings.AlertWindowLocationY= alertWindow.Bounds.Top;
        }

        /// <summary>
        /// Nothing opens for a null entry or for an event whose document was deleted.
        /// </summary>
        void alertWindow_AlertClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (alertWindow.AlertEvent != null && !alertWindow.AlertEvent.DocumentDeleted)
            {
                this.OpenEvent(alertWindow.AlertEvent);
                
            }
        }



        /// <summary>
        /// Subscription events are dismissed and removed once opened; reminders stay in the list.
        /// In both cases the tray icon follows whether alerts are still queued.
        /// </summary>
        internal void OpenEvent(NotificationEvent e)
        {
            e.OpenEvent();
            if (e.Type == NotificationEventType.SubscriptionEvent)
            {
                this.DismissEvent(e);
                if (this.window != null)
                {
                    this.window.RefreshEvents();
                }
            }
            this.ShowNotifyIcon(alerts.Count>0);
        }

        internal void DismissEvent(NotificationEvent e)
        {
            e.DismissEvent();
            this.DeleteEvent(e);
            this.ShowNotifyIcon(alerts.Count>0);
        }

        /// <summary>
        /// Events that cannot be snoozed are left in place; only the icon is updated.
        /// </summary>
        internal void SnoozeEvent(NotificationEvent e, int interval)
        {
            if (e is IEventSnoozable)
            {
                ((IEventSnoozable)e).SnoozeEvent(interval);
                this.DeleteEvent(e);
            }
            this.ShowNotifyIcon(alerts.Count > 0);
        }

        /// <summary>
        /// Dropping the ID from the cache means the same row, if the server still returns it, is
        /// recreated on the next poll.
        /// </summary>
        private void DeleteEvent(NotificationEvent e)
        {
            cacheReceivedEvents.Remove(e.ID);
            events.Remove(e);
        }

        /// <summary>
        /// DocumentDeleted is set before removal so an alert window still showing the event ignores
        /// clicks on it.
        /// </summary>
        internal void DeleteDocument(short dclass, int id)
        {
            List<NotificationEvent> deleteList = new List<NotificationEvent>();
            foreach (NotificationEvent ev in this.events)
            {
                if (!(ev is IEventAggregatable) || !((IEventAggregatable)ev).IsAggregated)
                {
                    DocumentKey key = ev.Document;
                    if (key.DocumentClass == dclass)
                    {
                        if (ev.Document.ID == id)
                        {
                            ev.DocumentDeleted = true;
                            deleteList.Add(ev);
                        }
                    }
                }
            }
            DeleteEvents(deleteList.ToArray());
            if (this.window != null && this.window.Visible)
            {
                this.window.RefreshEvents();
            }
        }

        /// <summary>
        /// Subscription events are dismissed as well as removed; other events are only removed from
        /// the local list.
        /// </summary>
        private void DeleteEvents(NotificationEvent[] arr)
        {
            foreach (NotificationEvent e in arr)
            {
                if (e is SubscriptionEvent)
                {
                    e.DismissEvent();
                }
                this.DeleteEvent(e);
            }
        }

        private void ShowNotifyIcon(bool visible)
        {
            if (this.window != null)
            {
                this.window.NotifyIconVisible = visible;
            }
            
        }

        /// <summary>
        /// Opening the full list discards any queued popups.
        /// </summary>
        public void ShowEvents()
        {
            alerts.Clear();
            if (this.window != null)
            {
                this.window.ShowEvents();
            }
        }

        /// <summary>
        /// Closing only hides the form, so the same instance is reused; FreeResources detaches this
        /// handler first so its Close goes through.
        /// </summary>
        private void Window_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.window.Visible = false;
        }

        /// <summary>
        /// The App handler is detached and the timer stopped before the form is closed, so no tick
        /// or document event reaches a disposed form.
        /// </summary>
        private void FreeResources()
        {
            App.DocumentOperationCompleted -= new Garrotro.Adf.DocumentOperationEventHandler(App_DocumentOperationCompleted);
            this.timer.Enabled = false;
            this.timer.Dispose();
            if (this.window != null)
            {
                this.window.FormClosing -= new FormClosingEventHandler(Window_FormClosing);
                this.window.Close();
                this.window.Dispose();
            }
        }

        #region IApplicationExtension Members

        public void Initialize()
        {
            
        }

        public void OnCommandExecuted(CommandEventArgs e)
        {
            // Only the "Pjm5.ShowNotificationEvents" command is handled; any other command is left
            // unhandled for other extensions.
            if (e.Command.Name == "Pjm5.ShowNotificationEvents")
            {
                this.ShowEvents();
                e.Handled = true;
            }
        }

        public void Serialize()
        {
            FreeResources();
        }

        public void Deserialize()
        {
            
        }

        public void Dispose()
        {
            FreeResources();
        }

        #endregion
    }
}
