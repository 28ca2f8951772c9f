/*
 * A reminder notification built from an event row plus its TypeName column. Its text is the
 * document's FileAs, and its image index comes from the shared HelperService. Dismiss, snooze and
 * status check each open their own connection and run one pjm7 procedure keyed by the reminder's
 * ID. Failures in those calls are shown through ShowError and not rethrown, so the calling agent
 * carries on as if the call had succeeded.
 */
using System;
using System.Data;
using Garrotro.ProjectMate;
using Garrotro.Adf.Data;
using Garrotro.Adf;
using Garrotro.ProjectMate.Notification.Agent;

namespace Garrotro.ProjectMate.Notification
{
    /// <summary>
    /// Implementing IEventSnoozable is what lets the agent's SnoozeEvent act on reminders.
    /// </summary>
    internal class ReminderEvent : NotificationEvent, IEventSnoozable
    {
        string _typeName;

        /// <summary>
        /// Constructs a new instance of ReminderEvent
        /// </summary>
        /// <param name="row">Database record</param>
        public ReminderEvent(DataRow row)
            : base(row)
        {
            _typeName = row["TypeName"].ToString();
        }

        #region NotificationEvent members
        protected override String GetTextCore()
        {
            return DocumentFileAs;
        }
        protected override string GetDescription()
        {
            return _description;
        }
        protected override int GetImageIndexCore()
        {
            // The image index depends on both the event type and the document.
            return Singleton<HelperService>.Instance.GetNotificationEventImageIndex(this.Type, this.Document);
        }

        #endregion
        /// <summary>
        /// Check whether status of a reminder has changed
        /// </summary>
        /// <returns></returns>
        public Boolean CheckStatus()
        {
            // Returns true only when the status query returns a row, and then moves AlertTime to
            // that row's EventTime. If the query fails, the error is shown, the table stays empty
            // and the method returns false, so the agent's UpdateDocument deletes the reminder.
            DataTable status = new DataTable();
            GetReminderStatus(status);

            Boolean isChanged = false;

            // If time is changed
            if (status.Rows.Count > 0)
            {
                AlertTime = (DateTime)status.Rows[0]["EventTime"];
                isChanged = true;
            }

            return isChanged;
        }

        public override void OpenEvent()
        {
            OpenDocument();
        }

        #region IEvent Members
        /// <summary>
        /// Dismiss the reminder
        /// </summary>
        public override void DismissEvent()
        {
            // A failed save is shown but not rethrown, so the agent still removes the reminder
            // from its lists.
            SaveEventDismissed();
        }
        /// <summary>
        /// Save the dismiss time
        /// </summary>
        private void SaveEventDismissed()
        {
            try
            {
                using (AdfCommand command = App.DataManager.GetCommand("pjm7ReminderForUserDismiss"))
                {
                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.Parameters["@ReminderID"].Value = ID;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        /// <summary>
        /// Save the sleep time
        /// </summary>
        public void SnoozeEvent(int interval)
        {
            // The interval is stored unchanged as the @Interval parameter.
            SaveEventSnoozed(interval);
        }
        /// <summary>
        /// Save the sleep time
        /// </summary>
        private void SaveEventSnoozed(int interval)
        {
            try
            {
                using (AdfCommand command = App.DataManager.GetCommand("pjm7ReminderForUserSnooze"))
                {
                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        connection.Open();

                        command.Connection = connection;
                        command.Parameters["@ReminderID"].Value = ID;
                        command.Parameters["@Interval"].Value = interval;
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        /// <summary>
        /// Returned event which has been modified
        /// </summary>
        private void GetReminderStatus(DataTable status)
        {
            try
            {
                using (AdfCommand command = App.DataManager.GetCommand("pjm7ReminderForUserStatusGet"))
                {
                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        connection.Open();
                        command.Connection = connection;

                        command.Parameters["@ReminderID"].Value = ID;
                        using (AdfDataAdapter adapter = new AdfDataAdapter(command))
                        {
                            adapter.Fill(status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        #endregion
        /// <summary>
        /// Reminders support no tokens, so any token lookup throws NotSupportedException.
        /// </summary>
        protected override string GetTokenValue(string code)
        {
            throw new NotSupportedException();
        }
    }
}
