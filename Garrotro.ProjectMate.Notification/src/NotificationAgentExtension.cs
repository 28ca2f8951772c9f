/*
 * Polls the database once a minute for notification events and keeps a hidden events form, its
 * tray icon and a queue of desktop alert windows in step with the results. On each tick the store
 * reloads its snapshot, the events binding list is cleared and refilled from it, and the form is
 * refreshed. After that, new reminders open the form, new notifications show the tray icon, an
 * alert sound plays, and unalerted events are queued for the alert window. Document edits and
 * deletes raised by the application remove matching events through DeleteEvents, which takes each
 * event out of both the binding list and the store. The alert window shows one queued event at a
 * time and chains to the next when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using System.Data.SqlClient;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Notification.Reminder;
using System.ComponentModel;

namespace Garrotro.ProjectMate.Notification
{
    /// <summary>
    /// Represents entry point for notification agent application
    /// </summary>
    public class NotificationAgentExtension : IApplicationExtension, IDisposable
    {
        #region Fields
        /// <summary>
        /// Represents notification agent form
        /// </summary>
        NotificationEvents window;

        /// <summary>
        /// Represents the timer for the polling
        /// </summary>
        Timer timer;

        /// <summary>
        /// Represents the store of notification events
        /// </summary>
        NotificationStore store = new NotificationStore();

        /// <summary>
        /// Represents all notification events
        /// </summary>
        BindingList<NotificationEvent> events = new BindingList<NotificationEvent>();

        /// <summary>
        /// Represents popup windows to be popped up sequentially
        /// </summary>
        BindingList<NotificationEvent> alerts = new BindingList<NotificationEvent>();

        /// <summary>
        /// The alert window currently on screen, or null. ShowAlertWindow only creates a window
        /// while this is null, and alertWindow_Disposed sets it back to null so the next queued
        /// alert can appear.
        /// </summary>
        SubscriptionAlertWindow alertWindow;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of NotificationAgentExtension
        /// </summary>
        public NotificationAgentExtension()
        {
            // This is the Windows Forms timer, so Tick runs on the UI thread and the handlers can
            // touch the forms directly.
            timer = new Timer();

            // The form is created once and kept hidden. Window_FormClosing cancels every close, so
            // the same instance is reused until FreeResources detaches that handler.
            window = new NotificationEvents();
            window.Visible = false;
            window.FormClosing += new FormClosingEventHandler(Window_FormClosing);

            // Document updation
            App.DocumentOperationCompleted += new DocumentOperationEventHandler(App_DocumentOperationCompleted);

            // The first poll happens only after a full 60000 ms interval, not at construction.
            // Attaching Tick after Enabled is harmless, because a Windows Forms timer cannot tick
            // until control returns to the message loop.
            timer.Interval = 60 * 1000; // 60 seconds
            timer.Enabled = true;
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// Reacts to document saves and deletes. It acts on the event list only when the data item
        /// carries an ID and a Class, and it hides a visible form in every case, even when DataItem
        /// is null.
        /// </summary>
        void App_DocumentOperationCompleted(object sender, DocumentOperationEventArgs e)
        {
            if (e.DataItem != null)
            {
                object id = e.DataItem["ID"];
                object cls = e.DataItem["Class"];

                // The is checks need the exact boxed types. An ID boxed as long, or a Class boxed
                // as int, leaves the event list untouched.
                if (id is int && cls is short)
                {
                    if (e.Operation == Operation.Delete)
                    {
                        DeleteDocument((short)cls, (int)id);
                    }
                    else if (e.Operation == Operation.Edit || e.Operation == Operation.New)
                    {
                        // FileAs is passed unconverted and may be null or DBNull; UpdateDocument
                        // checks for both.
                        UpdateDocument((short)cls, (int)id, e.DataItem["FileAs"]);
                    }
                }
            }

            // Hide the form since the users work may be affected by deleting notifications
            if (window != null && window.Visible)
            {
                window.HideForm();
            }
        }
        /// <summary>
        /// Matches events by document class and ID, skipping aggregated events, and refreshes their
        /// FileAs. Matching reminders whose status check finds nothing are collected, as are
        /// matching subscription events when DismissDocNotification is on. The collected events are
        /// deleted only after the loop, because deleting removes items from the list being
        /// enumerated.
        /// </summary>
        internal void UpdateDocument(short @class, int id, Object fileAs)
        {
            //Delete notification which is corresponding to hand-level document
            List<NotificationEvent> evts = new List<NotificationEvent>();
            foreach (NotificationEvent e in events)
            {
                if (!(e is IEventAggregatable) || !((IEventAggregatable)e).IsAggregated)
                {
                    DocumentKey doc = e.Document;
                    if (doc.DocumentClass == @class)
                    {
                        if (e.Document.ID == id)
                        {
                            if (fileAs != null && fileAs != DBNull.Value)
                            {
                                // A direct cast, so a non-null, non-DBNull FileAs must be a
                                // string.
                                e.DocumentFileAs = (string)fileAs;
                            }

                            // Dismiss reminders and notifications on changed documents
                            if ((e is ReminderEvent && !((ReminderEvent)e).CheckStatus()))
                            {
                                // Reached only when CheckStatus finds no status row. When it finds
                                // one, it has already moved this reminder's AlertTime to the
                                // returned EventTime, and the reminder is kept.
                                evts.Add(e);
                            }

                            // Subscription events on a changed document are removed only when the
                            // user setting asks for it. DeleteEvents then dismisses them.
                            if (e is SubscriptionEvent && App.Settings.DismissDocNotification)
                            {
                                evts.Add(e);
                            }
                        }
                    }
                }
            }
            // The form is refreshed only if it is visible. A hidden form picks up the changes on
            // the next tick's RefreshEvents.
            DeleteEvents(evts.ToArray());
            if (window != null && window.Visible)
            {
                window.RefreshEvents();
            }
        }
        #endregion
        /// <summary>
        /// Returns the same BindingList instance on every call. The timer clears and refills it in
        /// place, so anything bound to it sees every poll.
        /// </summary>
        public BindingList<NotificationEvent> Events
        {
            get
            {
                return events;
            }
        }
        /// <summary>
        /// Updates new events to the alert list
        /// </summary>
        private void InitAlerts()
        {
            // Queues each alertable event that is neither Alerted nor already queued, then marks
            // it Alerted so later passes skip it. With DismissDocNotification on, every event for
            // the same document class and ID with a smaller event ID is also collected. For
            // example, if event 9 is newly queued and event 5 is on the same document, event 5 is
            // deleted.
            List<NotificationEvent> deletedEvents = new List<NotificationEvent>();
            bool eventsDeleted = false;
            foreach (NotificationEvent e in this.events)
            {
                if (e is IEventAlertable)
                {
                    IEventAlertable alertable = (IEventAlertable)e;
                    if (!alertable.Alerted && !alerts.Contains(e))
                    {
                        // The scan covers every event, including ones already alerted or queued.
                        foreach (NotificationEvent eCheck in events)
                        {
                            if (eCheck.Document.ID == e.Document.ID
                                && eCheck.Document.DocumentClass == e.Document.DocumentClass
                                && eCheck.ID < e.ID
                                && App.Settings.DismissDocNotification)
                            {
                                deletedEvents.Add(eCheck);
                                eventsDeleted = true;
                            }
                        }
                        alerts.Add(e);
                        alertable.Alerted = true;
                    }
                }
            }
            if (eventsDeleted)
            {
                // Deletion waits until the loop has finished, because DeleteEvents removes items
                // from events.
                DeleteEvents(deletedEvents.ToArray());
                if (window != null && window.Visible)
                {
                    window.RefreshEvents();
                }
            }
        }
        #region Tick
        /// <summary>
        /// Executes polling for the notification events
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Despite its name, this flag becomes true whenever the form exists, whether or
                // not it is shown. SaveState and RestoreState therefore bracket every tick that
                // has a form.
                bool visible = false;
                if (window != null)
                {
                    window.SaveState();
                    visible = true;
                }

                // If its query fails with SqlException, Update handles it itself and leaves the
                // previous snapshot and flags in place. This catch therefore never sees those
                // errors.
                store.Update();
                // Clearing and refilling keeps the same BindingList instance that Events returns,
                // instead of replacing it.
                events.Clear();
                foreach (NotificationEvent ev in store.Events)
                {
                    events.Add(ev);
                }
                if (window != null)
                {
                    // Refresh the ListView
                    window.RefreshEvents();
                }
                // Display window events
                if (store.NewReminder)
                {
                    // This is the first successfully built reminder in row order. GetEventPosition
                    // looks up its index in the AlertTime-sorted list and returns -1 if the
                    // reminder is not found.
                    NotificationEvent reminderEvent = store.ReminderEvent;
                    if (reminderEvent != null)
                    {
                        window.ShowEvents(GetEventPosition(reminderEvent));
                    }
                    else
                    {
                        window.ShowEvents();
                    }
                }

                // Notify icon is hidden when there is no events
                if (events.Count == 0)
                {
                    // An empty list hides the tray icon. The next block can show it again in the
                    // same tick when new notifications arrived.
                    window.NotifyIconVisible = false;
                }
                // Notify icon is shown when new notifications come in
                if (store.NewNotification)
                {
                    // Inside this branch NewNotification is true, so the expression always sets
                    // the icon visible.
                    window.NotifyIconVisible = window.NotifyIconVisible || store.NewNotification;
                }

                // Play the alert sound
                if (store.NewNotification || store.NewReminder)
                {
                    // The sound plays once per tick, even when both a new notification and a new
                    // reminder arrived.
                    ReminderSettingService.PlayAlertSound();
                }

                // Show alert window
                ShowAlertWindow();

                // Shows the notes (stickers) the user has received and not read yet
                Garrotro.Adf.UI.StickerWindow.OpenUnread();

                // Restores the view state of the application window.
                if (visible)
                {
                    // Restores the view state saved before the list was rebuilt.
                    window.RestoreState();
                }
            }
            catch (SqlException ex)
            {
                // StopTimer only detaches the handler; the timer keeps running. The error is
                // logged and App.Offline set only while the application was still online, so a run
                // of failures is logged once until something clears App.Offline.
                StopTimer();
                if (!App.Offline)
                {
                    App.LogError(ex); // Log the exception
                    App.Offline = true;
                }
                StartTimer();
            }
            catch (Exception ex)
            {
                // Other failures are shown to the user with the Tick handler detached. Ticks that
                // arrive meanwhile do not run timer_Tick again; StartTimer re-attaches it
                // afterwards.
                StopTimer();
                App.ShowError(ex); // Shows the exception
                StartTimer();
            }
        }
        #endregion

        /// <summary>
        /// Removing a new delegate instance works because delegates compare equal when they share
        /// target and method.
        /// </summary>
        private void StopTimer()
        {
            timer.Tick -= new EventHandler(timer_Tick);
        }

        private void StartTimer()
        {
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// Get the position of event in ListView
        /// </summary>
        /// <param name="e">Coresponding event</param>
        private int GetEventPosition(NotificationEvent e)
        {
            // A reference scan over events that returns the first matching index, or -1 when e is
            // not in the list.
            int position = -1;

            for (int i = 0; i < events.Count; i++)
            {
                if (events[i] == e)
                {
                    position = i;
                    break;
                }
            }
            return position;
        }

        #region AlertWindow
        /// <summary>
        /// Does nothing, not even marking events Alerted, while desktop alerts are turned off.
        /// Otherwise it queues new alerts and caps the queue. For example, five queued alerts are
        /// trimmed to the first two plus a null placeholder, three entries in all. Trimmed events
        /// stay Alerted and are not queued again. A window is shown only when none is open.
        /// </summary>
        private void ShowAlertWindow()
        {
            bool haveAlertForm = App.Settings.ShowDesktopAlert;

            if (!haveAlertForm)
            {
                return;
            }

            InitAlerts();
            if (alerts.Count > 3)
            {
                while (alerts.Count > 2)
                {
                    alerts.RemoveAt(2);
                }
                // The null entry becomes the window's AlertEvent. alertWindow_AlertClicked checks
                // for null, so clicking it opens nothing.
                alerts.Add((NotificationEvent)null);
            }
            if (alerts.Count > 0 && alertWindow == null)
            {
                alertWindow = new SubscriptionAlertWindow();
                alertWindow.AlertClicked += new LinkLabelLinkClickedEventHandler(alertWindow_AlertClicked);
                alertWindow.FormClosing += new FormClosingEventHandler(alertWindow_FormClosing);
                alertWindow.Disposed += new EventHandler(alertWindow_Disposed);
                alertWindow.Move += new EventHandler(alertWindow_Move);

                // The first queued event is removed as it is shown. The rest appear one at a time
                // as each window is disposed.
                alertWindow.AlertEvent = alerts[0];
                alerts.RemoveAt(0);
                alertWindow.Show();
            }
        }

        /// <summary>
        /// Clears the reference and, while alerts remain, calls ShowAlertWindow to show the next
        /// one. That call also runs InitAlerts, and it returns early if desktop alerts were
        /// switched off in the meantime, leaving the queue untouched.
        /// </summary>
        void alertWindow_Disposed(object sender, EventArgs e)
        {
            alertWindow.Disposed -= new EventHandler(alertWindow_Disposed);
            alertWindow = null;
            if (alerts.Count > 0)
            {
                ShowAlertWindow();
            }
            else
            {
                // Update the visibility of notify icon since alert window is closed
                ShowNotifyIcon(events.Count > 0);
            }
        }

        /// <summary>
        /// Every handler except Disposed is detached here. Disposed stays attached because the
        /// chain to the next alert runs from it.
        /// </summary>
        void alertWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            alertWindow.FormClosing -= new FormClosingEventHandler(alertWindow_FormClosing);
            alertWindow.AlertClicked -= new LinkLabelLinkClickedEventHandler(alertWindow_AlertClicked);
            alertWindow.Move -= new EventHandler(alertWindow_Move);
        }

        /// <summary>
        /// Updates the alert window location
        /// </summary>
        void alertWindow_Move(object sender, EventArgs e)
        {
            // Saves the location
            App.Settings.AlertWindowLocationX = alertWindow.Bounds.Left;
            // Saves the window's top-left corner on every move.
            App.Settings.AlertWindowLocationY = alertWindow.Bounds.Top;
        }

        /// <summary>
        /// Skips the null placeholder from queue trimming and events whose document has been
        /// deleted.
        /// </summary>
        void alertWindow_AlertClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (alertWindow.AlertEvent != null && !alertWindow.AlertEvent.DocumentDeleted)
            {
                OpenEvent(alertWindow.AlertEvent);
            }
        }
        #endregion

        #region Event Operations
        /// <summary>
        /// Opening a subscription event also dismisses it and removes it from the lists. Reminders
        /// stay listed after being opened. The form is refreshed even when hidden.
        /// </summary>
        internal void OpenEvent(NotificationEvent e)
        {
            e.OpenEvent();

            // If it is notification, then it need to be dismissed
            if (e.Type == NotificationEventType.SubscriptionEvent)
            {
                DismissEvent(e);

                if (window != null)
                {
                    window.RefreshEvents();
                }
            }
        }
        /// <summary>
        /// Records the dismissal on the event first, then removes it locally from both the binding
        /// list and the store.
        /// </summary>
        internal void DismissEvent(NotificationEvent e)
        {
            e.DismissEvent();

            // Now delete the event from list
            DeleteEvent(e);
        }
        /// <summary>
        /// Events that are not snoozable are ignored silently and stay in the list. The interval is
        /// passed through unchanged.
        /// </summary>
        internal void SnoozeEvent(NotificationEvent e,int interval)
        {
            // Now snooze the event and delete it from list
            if (e is IEventSnoozable)
            {
                IEventSnoozable snoozable = (IEventSnoozable)e;
                snoozable.SnoozeEvent(interval);

                DeleteEvent(e);
            }
        }

        /// <summary>
        /// Delete a notification after operation
        /// </summary>
        private void DeleteEvent(NotificationEvent e)
        {
            // The inner finally removes the event from the store even if removing it from the
            // binding list throws, for example from a ListChanged handler. A
            // NullReferenceException propagates to the caller; any other exception is shown to the
            // user.
            try
            {
                try
                {
                    events.Remove(e);
                }
                finally
                {
                    store.DeleteEvent(e);
                }
            }
            catch (NullReferenceException)
            {
                throw;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                // The tray icon stays visible while events remain or alerts are still queued.
                ShowNotifyIcon(events.Count > 0 || alerts.Count > 0);
            }
        }
        /// <summary>
        /// Marks each matching non-aggregated event as DocumentDeleted, which stops the alert link
        /// from opening it, then deletes them all after the scan.
        /// </summary>
        internal void DeleteDocument(short @class, int id)
        {
            List<NotificationEvent> evts = new List<NotificationEvent>();
            foreach (NotificationEvent e in events)
            {
                if (!(e is IEventAggregatable) || !((IEventAggregatable)e).IsAggregated)
                {
                    DocumentKey doc = e.Document;
                    if (doc.DocumentClass == @class)
                    {
                        if (e.Document.ID == id)
                        {
                            e.DocumentDeleted = true;
                            evts.Add(e);
                        }
                    }
                }
            }
            DeleteEvents(evts.ToArray());
            if (window != null && window.Visible)
            {
                window.RefreshEvents();
            }
        }
        private void DeleteEvents(NotificationEvent[] arr)
        {
            // Works on an array snapshot, so callers can collect events while iterating the list
            // and delete them afterwards. Reminder events are removed here without calling
            // DismissEvent.
            foreach (NotificationEvent e in arr)
            {
                // Auto save the notification if document deleted
                if (e is SubscriptionEvent)
                {
                    e.DismissEvent();
                }
                DeleteEvent(e);
            }
        }
        #endregion
        /// <summary>
        /// Does nothing when the form does not exist.
        /// </summary>
        private void ShowNotifyIcon(bool visible)
        {
            if (window != null)
            {
                window.NotifyIconVisible = visible;
            }
        }
        #region Show Window
        /// <summary>
        /// Shows the notifiction window
        /// </summary>
        public void ShowEvents()
        {
            if (window != null)
            {
                // Backs the Pjm5.ShowNotificationEvents command handled in OnCommandExecuted.
                window.ShowWindowEvent();
            }
        }
        #endregion

        /// <summary>
        /// Turns every user close into a hide, so the form and its tray icon survive.
        /// </summary>
        void Window_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            window.Visible = false;
        }

        /// <summary>
        /// The order matters. FormClosing must be detached before Close, otherwise
        /// Window_FormClosing cancels the close and only hides the form.
        /// </summary>
        private void FreeResources()
        {
            App.DocumentOperationCompleted -= new DocumentOperationEventHandler(App_DocumentOperationCompleted);
            timer.Enabled = false;
            timer.Dispose();
            if (window != null)
            {
                window.FormClosing -= new FormClosingEventHandler(Window_FormClosing);
                window.Close();
                window.Dispose();
            }
        }
        #region IApplicationExtension Members

        public void Initialize()
        {
            // Do nothing
        }

        public void OnCommandExecuted(CommandEventArgs e)
        {
            // An exact, case-sensitive match on the command name. Handled is set so the command is
            // not processed further.
            if (e.Command.Name == "Pjm5.ShowNotificationEvents")
            {
                ShowEvents();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Releases the timer, the form and the document event subscription. Deserialize does not
        /// recreate them.
        /// </summary>
        public void Serialize()
        {
            FreeResources();
        }

        public void Deserialize()
        {
            // Do nothing
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            FreeResources();
        }

        #endregion
    }
}
