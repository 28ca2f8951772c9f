/*
 * Drives import and clear runs for contacts, tasks and appointments on the device's Pocket Outlook
 * store, reporting progress on an IImportForm. Each stage points the shared _label and
 * _progressBar at that kind's controls before working, so progress code never needs to know the
 * kind. Import stages hand a manager to Import, whose ItemsChanged events advance the bar, while
 * clear stages delete device items listed in PimItemManager.ClearItemsID. The _cancel flag, set by
 * DoCancel, is passed by ref into managers and checked between stages. Application.DoEvents calls
 * let the cancel menu be handled mid-run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Status;
using Garrotro.ProjectMate.PjmSync.Properties;

namespace Garrotro.ProjectMate.PjmSync
{
    class UIManager
    {
        private IImportForm _form;
        /// <summary>
        /// Progress is redrawn only every _step-th event, about one percent of the total and never
        /// below 1.
        /// </summary>
        private int _step;
        /// <summary>
        /// Shared with managers by ref so a cancel from the UI reaches loops already running.
        /// </summary>
        private bool _cancel = false;
        private ProgressBar _progressBar;
        private Label _label;

        public UIManager(IImportForm form)
        {
            _form = form;
        }

        public IImportForm UIForm { get { return _form; } }
        public Label Label { get { return _label; } }

        public bool Cancel { get { return _cancel; } set { _cancel = value; } }
        public Settings Settings { get { return Settings.Instance; } }

        private OutlookSession _session;
        /// <summary>
        /// Created on first use and then reused by every import and clear run.
        /// </summary>
        private OutlookSession Session
        {
            get
            {
                if (_session == null)
                {
                    _session = new OutlookSession();
                }
                return _session;
            }
        }

        public void DoImport()
        {
            if (Settings.CurrentCalendar || Settings.CurrentContact || Settings.CurrentTask)
            {
                TextLog.LogMessage("Import start");
                // If CanDoImport returns false, the method ends without any message.
                if (Settings.CanDoImport())
                {
                    // Runs before the form switches to Cancel mode, so its question dialog appears
                    // first.
                    ClearExternalLink();
                    
                    // Cancel mode is set before any work, and the finally block always leaves it.
                    _form.SetMode(Mode.Cancel);
                    try
                    {
                        if (Settings.CurrentContact && !_cancel && Settings.AIContact)
                        {
                            using (ContactManager manager = new ContactManager(Session))
                            {

                                TextLog.LogMessage("Import contacts start");
                                _label = _form.LabelContact;
                                _progressBar = _form.ProgressBarContact;
                                Import<Contact>(manager);
                                // The deleted-contact reset is skipped only when AutoImport is
                                // false and CreateDeleted is true; every other combination runs
                                // it.
                                if (!(!Settings.Instance.AutoImport && Settings.Instance.CreateDeleted))
                                {
                                    manager.InitializeDeletedContacts();
                                    // Adds to the existing maximum so the bar carries on from the
                                    // import, e.g. 250 deleted contacts give a new _step of 2.
                                    _progressBar.Maximum += manager.DeletedContactsCount;
                                    _step = Math.Max(1, manager.DeletedContactsCount / 100);
                                    manager.ResetDeletedContacts(ref _cancel);
                                }
                                // The bar value equals the number of items reported, capped at the
                                // maximum.
                                _form.NoItemsMessage(_progressBar.Value);
                                TextLog.LogMessage("Import contacts succeeded");
                            }
                        }
                        if (Settings.CurrentTask && !_cancel && Settings.AITask)
                        {
                            using (TaskManager manager = new TaskManager(Session))
                            {
                                TextLog.LogMessage("Import task start");
                                _label = _form.LabelTask;
                                _progressBar = _form.ProgressBarTask;
                                Import<Microsoft.WindowsMobile.PocketOutlook.Task>(manager);
                                _form.NoItemsMessage(_progressBar.Value);
                                TextLog.LogMessage("Import task succeeded");
                            }
                        }
                        if (Settings.CurrentCalendar && !_cancel && Settings.AICalendar)
                        {
                            using (AppointmentManager manager = new AppointmentManager(Session))
                            {
                                TextLog.LogMessage("Import appointment start");
                                _label = _form.LabelCalendar;
                                _progressBar = _form.ProgressBarCalendar;
                                Import<Appointment>(manager);
                                _form.NoItemsMessage(_progressBar.Value);
                                TextLog.LogMessage("Import appointment succeeded");
                            }
                        }
                        // Reached only if no stage threw.
                        Settings.Instance.Save();
                    }
                    finally
                    {
                        // With auto-import the form returns to Import mode; otherwise it shows
                        // Done.
                        if (!Settings.AutoImport)
                        {
                            _form.SetMode(Mode.Done);
                        }
                        else
                        {
                            _form.SetMode(Mode.Import);
                        }
                        TextLog.LogMessage("Import finish");
                    }
                }
            }
            else
            {
                Common.Message(Resources.NothingToImport);
            }
        }

        /// <summary>
        /// Only initialization runs under the wait cursor; Update and CreateNewItems then raise
        /// ItemsChanged for each item. Example: 350 items give a maximum of 350 and a _step of 3.
        /// </summary>
        private void Import<TItem>(ManagerBase<TItem> manager)
            where TItem : PimItem, new()
        {
            using( new WaitCursor())
            {
                manager.ItemsChanged += new EventHandler<ItemsChangedEventArgs>(manager_ItemsChanged);
                _progressBar.Value = 0;

                progress = 0;
                manager.Initialize();
                _step = Math.Max(1, manager.ItemsCount / 100);
                _progressBar.Maximum = manager.ItemsCount;
            }
            manager.Update(ref _cancel);
            manager.CreateNewItems(ref _cancel);
        }

        /// <summary>
        /// A count of events since the last reset, shared with DeleteOutlookItems.
        /// </summary>
        int progress = 0;

        /// <summary>
        /// An added item also grows the maximum by one. The test reads as "a or (b and c)": it
        /// redraws when the count before the increment is a multiple of _step, or once the count
        /// reaches the maximum while not cancelled. With _step 3 it redraws on the 1st, 4th and 7th
        /// event and so on.
        /// </summary>
        void manager_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            if (e.ItemAdded)
            {
                _progressBar.Maximum += 1;
            }
            if (progress++ % _step == 0 || progress >= _progressBar.Maximum && !_cancel)
            {
                _label.Text = progress + Resources.Of + _progressBar.Maximum;
                // Min keeps Value within range, because progress can pass the maximum.
                _progressBar.Value = Math.Min(_progressBar.Maximum, progress);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// In Done mode this only returns the form to Import; otherwise it asks first and then
        /// raises the flag.
        /// </summary>
        public void DoCancel()
        {
            try
            {
                if (_form.GetMode() == Mode.Done)
                {
                    _form.SetMode(Mode.Import);
                }
                else if (Common.Question(Resources.CancelQuestion) == DialogResult.Yes)
                {
                    _cancel = true;
                    _form.SetMode(Mode.Done);
                }
            }
            catch (Exception ex)
            {
                Common.ShowError(ex);
            }
        }

        public void DoClear()
        {
            if (Settings.CurrentCalendar || Settings.CurrentContact || Settings.CurrentTask)
            {
                if (Settings.CanDoImport() && Common.Question(Resources.ClearQuestion) == DialogResult.Yes)
                {
                    // Called before DeleteOutlookItems reads ClearItemsID.
                    PimItemManager.InvalidateClearItemsID();

                    _form.SetMode(Mode.Cancel);
                    try
                    {
                        // Lets the form repaint its mode and handle a pending cancel before each
                        // kind starts.
                        Application.DoEvents();
                        if (Settings.CurrentContact && !_cancel)
                        {
                            _progressBar = _form.ProgressBarContact;
                            _label = _form.LabelContact;
                            DeleteOutlookItems(Session.Contacts.Items);
                        }
                        Application.DoEvents();
                        if (Settings.CurrentTask && !_cancel)
                        {
                            _progressBar = _form.ProgressBarTask;
                            _label = _form.LabelTask;
                            DeleteOutlookItems(Session.Tasks.Items);
                        }
                        Application.DoEvents();
                        if (Settings.CurrentCalendar && !_cancel)
                        {
                            _progressBar = _form.ProgressBarCalendar;
                            _label = _form.LabelCalendar;
                            DeleteOutlookItems(Session.Appointments.Items);
                        }
                    }
                    finally
                    {
                        _form.SetMode(Mode.Done);
                    }
                }
            }
            else
            {
                Common.Message(Resources.NothingToClear);
            }
        }

        /// <summary>
        /// Works in two phases. Analysis maps device items by their ItemId string and walks every
        /// ClearItemsID row, keeping the items whose ID matches column 0. Deletion removes each
        /// kept item and calls UpdateExternalLink with null for its ID. Dictionary.Add throws if
        /// two device items share an ItemId.
        /// </summary>
        private void DeleteOutlookItems(PimItemCollection items)
        {
            Dictionary<string, PimItem> dict;
            int rowsCount, step;
            List<PimItem> removeItems;
            PimItem pimItem;

            using (new WaitCursor())
            {
                rowsCount = PimItemManager.ClearItemsID.Rows.Count;
                _progressBar.Maximum = rowsCount;
                _progressBar.Value = 0;
                progress = 0;
                // For example, 1000 rows give a step of 10.
                step = Math.Max(1, rowsCount / 100);
                dict = new Dictionary<string, PimItem>();
                foreach (PimItem item in items)
                {
                    dict.Add(item.ItemId.ToString(), item);
                }
            }
            {
                removeItems = new List<PimItem>();
                foreach (DataRow row in PimItemManager.ClearItemsID.Rows)
                {
                    // The analysis loop does not check _cancel.
                    if (progress++ % step == 0 || progress >= _progressBar.Maximum)
                    {
                        _label.Text = Resources.Analysis + progress + Resources.Of + _progressBar.Maximum;
                        _progressBar.Value = Math.Min(_progressBar.Maximum, progress);
                        Application.DoEvents();
                    }
                    if (dict.TryGetValue(row[0].ToString(), out pimItem))
                    {
                        removeItems.Add(pimItem);
                    }
                }

                // The deletion phase restarts progress, with a step based on the number of
                // matches.
                progress = 0;
                step = Math.Max(1, removeItems.Count / 100);
                _progressBar.Value = 0;
                _progressBar.Maximum = removeItems.Count;

                foreach (PimItem item in removeItems)
                {
                    // Cancel is checked before each delete; returning here skips NoItemsMessage.
                    if (_cancel)
                    {
                        return;
                    }
                    items.Remove(item);
                    PimItemManager.UpdateExternalLink(null, item.ItemId.ToString());
                    if (progress++ % step == 0 || progress >= _progressBar.Maximum)
                    {
                        _label.Text = Resources.Deleting + progress + Resources.Of + _progressBar.Maximum;
                        _progressBar.Value = Math.Min(_progressBar.Maximum, progress);
                        Application.DoEvents();
                    }
                }
                // Reports the number of matched items, which is reached only when the loop was not
                // cancelled.
                _form.NoItemsMessage(removeItems.Count);
            }
        }

        /// <summary>
        /// Runs the stored procedure PjmSyncClearExternalLink for this device ID and ignores its
        /// result.
        /// </summary>
        private void DoClearExternalLink()
        {
            using (SqlConnection conn = Common.CreateConnection())
            {
                using (SqlCommand cmd = Common.CreateCommand("PjmSyncClearExternalLink", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    TextLog.LogSqlCommandBeforeExec(cmd);
                    using (new WaitCursor())
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
        /// <summary>
        /// Because CleanupComplete is saved before the procedure runs, a failure or a "No" answer
        /// is not retried on later imports.
        /// </summary>
        private void ClearExternalLink()
        {
            if (!Settings.CleanupComplete)
            {
                Settings.CleanupComplete = true;
                Settings.Save();
                // A device that has items asks the user only when CheckDeviceId returns true; an
                // empty device is cleared without a question.
                if (Session.Appointments.Items.Count != 0 ||
                    Session.Contacts.Items.Count != 0 || Session.Tasks.Items.Count != 0)
                {
                    if (CheckDeviceId())
                    {
                        if (Common.Question(Resources.ClearExternalLink) == DialogResult.Yes)
                        {
                            DoClearExternalLink();
                        }
                    }
                }
                else//            если в устройстве нет объектов - почистить в любом случае
                {
                    DoClearExternalLink();
                }
            }
        }

        /// <summary>
        /// The cast throws if the procedure returns no row or a value that is not boolean.
        /// </summary>
        private static bool CheckDeviceId()
        {
            bool result;
            using (SqlConnection conn = Common.CreateConnection())
            {
                using (SqlCommand cmd = Common.CreateCommand("PjmSyncCheckDeviceID", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    TextLog.LogSqlCommandBeforeExec(cmd);
                    result = (bool)cmd.ExecuteScalar();
                }
            }
            return result;
        }
    }
}
