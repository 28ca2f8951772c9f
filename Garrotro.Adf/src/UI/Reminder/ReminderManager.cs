/*
 * Routes reminder commands to dialogs or database calls, and offers static helpers that read,
 * create, update, dismiss and list a user's reminders for a document. ExecuteCommand compares the
 * command ID and then opens the add dialog or the list window, creates a quick reminder with one
 * of four presets, or dismisses the first active reminder. Each database helper opens its own
 * connection from App.Session, gets a named command from App.DataManager, fills parameters by name
 * and runs it inside nested using blocks. Changes tied to a document raise
 * App.OnDocumentOperationCompleted with Edit or Delete. ReminderAdd, ReminderEdit, ReminderDelete
 * and ReminderRemoveFirtsActive let exceptions propagate; the other database helpers show
 * non-critical errors and carry on.
 */
using System;
using System.ComponentModel;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Reminder.Controls;

namespace Garrotro.Adf.UI.Reminder {
    /// <summary>Выполняет основные действия по оперированию напоминаниями.</summary>
    public class ReminderManager {
        /// <summary>Выполняет команду.</summary>
        /// <param name="e">Агрументы команды.</param>
        /// <param name="dataSource">Источник данных.</param>
        public void ExecuteCommand(CommandEventArgs e, IDataItem dataSource, int userID) {
            // The IDs are compared in order, and an ID that matches none of the seven branches
            // does nothing. This method never sets e.Handled.
            if (e.Command.CommandID == Commands.ReminderAddID)
                ReminderAddProcess(dataSource, userID);
            else if (e.Command.CommandID == Commands.ReminderListID)
            {
                // The list window gets the same data item and user ID as the other commands.
                // ShowDialog blocks until the window closes, and its result is not used.
                var reminderListWindow = new ReminderListWindow { DataSource = dataSource, UserID = userID };
                reminderListWindow.ShowDialog();
            }
            else if (e.Command.CommandID == Commands.ReminderTodayID)
                CreateQuickReminder(dataSource, userID, QuickReminder.Today);
            else if (e.Command.CommandID == Commands.ReminderTommorowID)
                CreateQuickReminder(dataSource, userID, QuickReminder.Tommorow);
            else if (e.Command.CommandID == Commands.ReminderThisWeekID)
                CreateQuickReminder(dataSource, userID, QuickReminder.ThisWeek);
            else if (e.Command.CommandID == Commands.ReminderNextWeekID)
                CreateQuickReminder(dataSource, userID, QuickReminder.NextWeek);
            else if (e.Command.CommandID == Commands.ReminderRemoveID)
                ReminderRemoveFirtsActive(dataSource, userID);
        }

        /// <summary>Добавляет новое напоминание через Reminder Manager.</summary>
        /// <param name="dataSource">Источник данных.</param>
        public static bool ReminderAddProcess(IDataItem dataSource, int userID) {
            // This method makes no database call of its own. It builds the reminder for the user
            // and data item, shows the dialog and reports the outcome.
            var reminder = new Reminder(userID, dataSource);
            var window= new ReminderWindow {Reminder = reminder, DataSource = dataSource};
            // Only an OK result raises the Edit notification and returns true. Cancel or closing
            // the window returns false with no notification.
            if (window.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                App.OnDocumentOperationCompleted(null, dataSource, Operation.Edit);
                return true;
            }
            return false;
        }

        /// <summary>Выполняет операцию редактирования напоминания через Reminder Manager.</summary>
        /// <param name="dataSource">Источник данных.</param>
        public static bool ReminderEditProcess(IDataItem dataSource, int reminderID, int userID) {
            // ReminderGet returns null when no row matches and also after it has shown a
            // non-critical error. Both cases end here with false and no dialog.
            var reminder = ReminderGet(reminderID, userID);
            if (null != reminder) {
                var window = new ReminderWindow { Reminder = reminder, DataSource = dataSource };
                window.ShowDialog();
                // Unlike ReminderAddProcess, the notification and the true result do not depend on
                // which button closed the dialog.
                App.OnDocumentOperationCompleted(null, dataSource, Operation.Edit);
                return true;
            }
            return false;
        }

        /// <summary>Возвращает напоминания на основании переданного идентификатора.</summary>
        /// <param name="reminderID"> Идентификатор напоминания.</param>
        /// <param name="userID"> Идентификатор пользователя</param>
        public static Reminder ReminderGet(int reminderID, int userID) {
            // Stays null when the reader yields no rows.
            Reminder reminder = null;
            try {
                using (var connection = App.Session.CreateConnection()) {
                    using (var command = App.DataManager.GetCommand("pjm7ReminderForUserGet")) {
                        connection.Open();
                        command.Connection = connection;
                        command.Parameters["@ReminderID"].Value = reminderID;
                        command.Parameters["@UserID"].Value = userID;
                        var reader = command.ExecuteReader();
                        // If several rows come back, each one replaces the last, so the final row
                        // is returned.
                        while (reader.Read())
                        {
                            reminder = new Reminder(reader);
                        }
                    }
                }
            } catch (Exception ex) {
                // Critical exceptions are rethrown with their original stack. Any other error is
                // shown and swallowed, and the method returns whatever was read before the error,
                // usually null.
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
            return reminder;
        }

        /// <summary>Добавляет напоминание.</summary>
        /// <param name="reminder">Объект напоминания.</param>
        public static void ReminderAdd(Reminder reminder) {
            // No try block here, so failures while opening or executing reach the caller.
            using (var connection = App.Session.CreateConnection()) {
                using (var command = App.DataManager.GetCommand("pjm7ReminderForUserCreate")) {
                    connection.Open();
                    command.Connection = connection;
                    command.Parameters["@DocumentClass"].Value = reminder.DocumentClass;
                    command.Parameters["@DocumentID"].Value = reminder.DocumentID;
                    command.Parameters["@ReminderSubtype"].Value = reminder.Type;
                    command.Parameters["@ReminderEventTime"].Value = reminder.EventTime;
                    // The state is always sent as Active. It is never taken from the reminder
                    // object.
                    command.Parameters["@ReminderState"].Value = (int)ReminderStates.Active;
                    command.Parameters["@ReminderInterval"].Value = reminder.NextInterval;
                    command.Parameters["@ReminderDescription"].Value = reminder.Description;
                    command.Parameters["@UserID"].Value = reminder.UserID;
                    // @Now carries this machine's local time from DateTime.Now, not UTC.
                    command.Parameters["@Now"].Value = DateTime.Now;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Редактирует напоминание.</summary>
        /// <param name="reminder">Объект напоминания.</param>
        public static void ReminderEdit(Reminder reminder) {
            using (var connection = App.Session.CreateConnection()) {
                // The update names the row by reminder ID and user ID. Document class, document ID
                // and subtype are not sent, so this call cannot change them.
                using (var command = App.DataManager.GetCommand("pjm7ReminderForUserUpdate")) {
                    connection.Open();
                    command.Connection = connection;
                    command.Parameters["@ReminderID"].Value = reminder.ID;
                    command.Parameters["@ReminderEventTime"].Value = reminder.EventTime;
                    // Every edit sends Active as the state, whatever state the reminder held
                    // before.
                    command.Parameters["@ReminderState"].Value = (int)ReminderStates.Active;
                    command.Parameters["@ReminderInterval"].Value = reminder.NextInterval;
                    command.Parameters["@ReminderDescription"].Value = reminder.Description;
                    command.Parameters["@UserID"].Value = reminder.UserID;
                    command.Parameters["@Now"].Value = DateTime.Now;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Удаляет напоминание.</summary>
        /// <param name="reminder">Объект напоминания.</param>
        public static void ReminderDelete(Reminder reminder, IDataItem dataSource = null) {
            using (var connection = App.Session.CreateConnection()) {
                // The dismiss command receives only the reminder ID; no user ID is passed.
                using (var command = App.DataManager.GetCommand("pjm7ReminderForUserDismiss")) {
                    connection.Open();
                    command.Connection = connection;
                    command.Parameters["@ReminderID"].Value = reminder.ID;
                    command.ExecuteNonQuery();
                }
            }
            // The Delete notification is raised only when the caller passes a data item. With the
            // default null, nothing is raised.
            if (dataSource != null) {
                App.OnDocumentOperationCompleted(null, dataSource, Operation.Delete);
            }
        }

        /// <summary>Отключает напоминания для первого активного напоминания.</summary>
        /// <param name="dataSource">Источник данных.</param>
        public static void ReminderRemoveFirtsActive(IDataItem dataSource, int userID) {
            // The database command decides which reminder counts as the first active one. This
            // method only supplies the document and the user.
            using (var connection = App.Session.CreateConnection()) {
                using (var command = App.DataManager.GetCommand("pjm7ReminderForUserDismissFirstActive")) {
                    connection.Open();
                    command.Connection = connection;
                    // The document is given by the first element of the item's ID and by its
                    // "Class" value, as in CreateQuickReminder.
                    command.Parameters["@DocumentID"].Value = dataSource.ID[0];
                    command.Parameters["@DocumentClass"].Value = dataSource["Class"];
                    command.Parameters["@UserID"].Value = userID;
                    command.ExecuteNonQuery();
                }
            }
            // This is reached only after the command succeeds. An exception skips the notification
            // and propagates.
            App.OnDocumentOperationCompleted(null, dataSource, Operation.Delete);
        }

        /// <summary>Возвращает первое активное напоминание данного документа.</summary>
        /// <param name="documentClass">Идентификатор справочника документа.</param>
        /// <param name="documentID">Идентификатор Идентификатор документа.</param>
        /// <param name="userID">Идентификатор пользователя.</param>
        public static Reminder ReminderGetActiveReminder(object documentClass, object documentID, object userID) {
            // The parameters are typed as object and passed straight into the command parameters,
            // so their runtime types must suit the database command.
            try {
                using (var connection = App.Session.CreateConnection()) {
                    using (var command = App.DataManager.GetCommand("pjm7ActiveReminderForDocumentGet")) {
                        connection.Open();
                        command.Connection = connection;
                        command.Parameters["@DocumentID"].Value = documentID;
                        command.Parameters["@DocumentClass"].Value = documentClass;
                        command.Parameters["@UserID"].Value = userID;
                        var reader = command.ExecuteReader();
                        // If the reader is null, the method falls through and returns null.
                        if (reader != null) {
                            while (reader.Read()) {
                                // Returns on the first row. Leaving the using blocks disposes the
                                // command and the connection, and further rows are not read.
                                return new Reminder(reader);
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
            return null;
        }

        /// <summary>Возвращает напоминания на основании переданного идентификатора.</summary>
        public static BindingList<Reminder> ReminderBrowse(int documentID, short documentClass, int userID) {
            // The list is created before the try so that callers never get null. After a
            // non-critical error they receive the rows read so far, possibly none.
            var reminders = new BindingList<Reminder>();
            try {
                using (var connection = App.Session.CreateConnection()) {
                    using (var command = App.DataManager.GetCommand("pjm7ReminderForUserByDocumentBrowse")) {
                        connection.Open();
                        command.Connection = connection;
                        command.Parameters["@DocumentID"].Value = documentID;
                        command.Parameters["@DocumentClass"].Value = documentClass;
                        command.Parameters["@UserID"].Value = userID;
                        var reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            reminders.Add(new Reminder(reader));
                        }
                    }
                }
                // Normal path. The return after the catch is reached only when a non-critical
                // error was shown.
                return reminders;
            } catch (Exception ex) {
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
            return reminders;
        }

        /// <summary>Добавляет быстрое напоминание.</summary>
        /// <param name="dataSource">Источник данных.</param>
        /// <param name="userID">Идентификатор пользователя.</param>
        /// <param name="type">Тип напоминания.</param>
        static void CreateQuickReminder(IDataItem dataSource, int userID, QuickReminder type) {
            // Maps the preset to the code sent to the database: Today 0, Tommorow 1, ThisWeek 2,
            // NextWeek 3. Any other value keeps 0, the same code as Today.
            var quickType = 0;
            switch (type)
            {
                case QuickReminder.Today: 
                    quickType = 0;
                    break;
                case QuickReminder.Tommorow: 
                    quickType = 1;
                    break;
                case QuickReminder.ThisWeek: 
                    quickType = 2;
                    break;
                case QuickReminder.NextWeek: 
                    quickType = 3;
                    break;
            }
            try {
                using (var connection = App.Session.CreateConnection ()) {
                    using (var command = App.DataManager.GetCommand ("pjm7QuickReminderForUserCreate")) {
                        connection.Open();
                        command.Connection = connection;
                        command.Parameters ["@DocumentID"].Value = dataSource.ID [0];
                        command.Parameters ["@DocumentClass"].Value = dataSource ["Class"];
                        command.Parameters ["@UserID"].Value = userID;
                        command.Parameters ["@QuickReminderType"].Value = quickType;
                        command.ExecuteReader ();
                    }
                }
                // Raised only after the command completes. Any exception skips it, and
                // non-critical ones are shown instead.
                App.OnDocumentOperationCompleted (null, dataSource, Operation.Edit);
            } catch (Exception ex) {
                if (Common.IsCriticalException (ex)) {
                    throw;
                }
                App.ShowError (ex);
            }
        }
    }
}
