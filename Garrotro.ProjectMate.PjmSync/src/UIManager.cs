/*
 * Drives import and clear operations on the PocketOutlook store, reporting progress in the form's
 * bar and label for each item kind. DoImport first performs a one-time external-link cleanup. It
 * then runs contacts, tasks and appointments in that order through a generic Import, whose
 * progress comes from the manager's ItemsChanged events. DoClear deletes the Outlook items whose
 * ids appear in PimItemManager.ClearItemsID and unlinks them. The shared _cancel flag is passed by
 * ref into long operations and set by DoCancel, which can run mid-operation because progress
 * updates call Application.DoEvents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
    /// UI manager
    /// </summary>
    internal class UIManager
    {
        // Import form
        private IImportForm _form;

        // Current step
        private int _step;

        // Cancel flag
        private bool _cancel;

        // Progress bar
        private ProgressBar _progressBar;

        // Status label
        private Label _label;

        // Outlook session
        private OutlookSession _session;

        // Current progress
        private int progress;

        #region Properties

        /// <summary>
        /// Import form
        /// </summary>
        public IImportForm UIForm
        {
            get { return _form; }
        }

        /// <summary>
        /// Current status label
        /// </summary>
        public Label Label
        {
            get { return _label; }
        }

        /// <summary>
        /// Cancel flag
        /// </summary>
        public bool Cancel 
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Settings
        /// </summary>
        public Settings Settings
        {
            get { return Settings.Instance; }
        }

        /// <summary>
        /// Outlook session properies 
        /// </summary>
        private OutlookSession Session 
        {
            get
            {
                // Created on first use and then reused by every import, clear and device check in
                // this instance.
                if (_session == null)
                {
                    _session = new OutlookSession();
                }

                return _session;
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form"></param>
        public UIManager(IImportForm form)
        {
            _form = form;
        }
        #endregion

        #region Methodes

        /// <summary>
        /// Run Import 
        /// </summary>
        public void DoImport()
        {
            // At least one item kind must be selected; otherwise only a message is shown.
            if (Settings.CurrentCalendar || Settings.CurrentContact || Settings.CurrentTask)
            {
                TextLog.LogMessage("Import start");

                // When CanDoImport is false, the method returns without any message from here.
                if (Settings.CanDoImport())
                {
                    // Runs before the form enters Cancel mode. An exception from it leaves
                    // DoImport before the try, so the finally does not reset the form mode.
                    ClearExternalLink();

                    _form.SetMode(Mode.Cancel);

                    try
                    {
                        // Each kind needs three things: it is selected, no earlier kind was
                        // cancelled, and its AI flag is set (by AutoImportCheck during
                        // auto-import).
                        if (Settings.CurrentContact && !_cancel && Settings.AIContact)
                        {
                            using (ContactManager manager = new ContactManager(Session))
                            {
                                TextLog.LogMessage("Import contacts start");

                                _label = _form.LabelContact;

                                _progressBar = _form.ProgressBarContact;

                                Import<Contact>(manager);

                                // Deleted contacts are reset when auto-import is on or
                                // CreateDeleted is off, so only a manual import with CreateDeleted
                                // on skips this. The bar maximum grows by the deleted count and
                                // the step is recomputed from that count alone; for example, 350
                                // deleted contacts give a step of 3.
                                if (!(!Settings.Instance.AutoImport && Settings.Instance.CreateDeleted))
                                {
                                    manager.InitializeDeletedContacts();

                                    _progressBar.Maximum += manager.DeletedContactsCount;

                                    _step = Math.Max(1, manager.DeletedContactsCount / 100);

                                    manager.ResetDeletedContacts(ref _cancel);
                                }

                                // Passes the number of processed items shown by the bar to the
                                // form.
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

                                Import<Task>(manager);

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

                        // Settings are saved only when every selected kind finished without an
                        // exception. A cancelled run still saves.
                        Settings.Instance.Save();
                    }
                    finally
                    {
                        // A manual import leaves the form in Done, so the result stays visible
                        // until DoCancel acknowledges it. An auto-import returns straight to
                        // Import mode.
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
                Common.Message(Properties.Resources.NothingToImport);
            }
        }

        /// <summary>
        /// Import items
        /// </summary>
        private void Import<TItem>(ManagerBase<TItem> manager)
            where TItem : PimItem, new()
        {
            using (WaitCursor c = new WaitCursor())
            {
                // The handler is attached to each new manager, and progress counts the items it
                // reports.
                manager.ItemsChanged += manager_ItemsChanged;

                _progressBar.Value = 0;

                progress = 0;

                manager.Initialize();

                // The step is 1% of the item count, with a minimum of 1. For example, 250 items
                // give 2, and 40 items give 1 because integer division yields 0.
                _step = Math.Max(1, manager.ItemsCount / 100);

                _progressBar.Maximum = manager.ItemsCount;
            }
            // _cancel is passed by ref so that a cancel made through DoEvents during progress
            // updates is seen by the manager. Existing items are updated first, then new ones are
            // created.
            manager.Update(ref _cancel);

            manager.CreateNewItems(ref _cancel);
        }

        /// <summary>
        /// Occurs when counts of items is changed
        /// </summary>
        private void manager_ItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            if (e.ItemAdded)
            {
                // Each added item raises the maximum, so the bar does not fill before new items
                // are counted.
                _progressBar.Maximum += 1;
            }

            int previous = progress++;

            // The label and bar refresh only when the previous count is a multiple of _step, or on
            // the last item if not cancelled. For example, step 2 with maximum 5 refreshes after
            // items 1, 3 and 5. DoEvents lets the cancel button run while the import holds the UI
            // thread.
            if (previous % _step == 0 || (progress >= _progressBar.Maximum && !_cancel))
            {
                _label.Text = progress + Properties.Resources.Of + _progressBar.Maximum;

                // Min keeps Value within the bar's Maximum, which ProgressBar requires.
                _progressBar.Value = Math.Min(_progressBar.Maximum, progress);

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        public void DoCancel()
        {
            try
            {
                // In Done mode the cancel action only acknowledges a finished run and returns to
                // Import mode without asking.
                if (_form.GetMode() == Mode.Done)
                {
                    _form.SetMode(Mode.Import);
                    return;
                }
                if (Common.Question(Properties.Resources.CancelQuestion) == DialogResult.Yes)
                {
                    // The flag does not stop work at once; each loop notices it at its next check.
                    _cancel = true;
                    _form.SetMode(Mode.Done);
                }
            }
            catch (Exception ex)
            {
                Common.ShowError(ex);
            }
        }

        /// <summary>
        /// Clears all imported items
        /// </summary>
        public void DoClear()
        {
            if (Settings.CurrentCalendar || Settings.CurrentContact || Settings.CurrentTask)
            {
                if (Settings.CanDoImport())
                {
                    if (Common.Question(Properties.Resources.ClearQuestion) == DialogResult.Yes)
                    {
                        PimItemManager.InvalidateClearItemsID();
                        _form.SetMode(Mode.Cancel);

                        try
                        {
                            // DoEvents between kinds lets the form repaint and process a pending
                            // cancel before the next kind starts.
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
                            if (Settings.CurrentCalendar  && !_cancel)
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
            }
            else
            {
                Common.Message(Properties.Resources.NothingToClear);
            }
        }

        /// <summary>
        /// Common delete method
        /// </summary>
        private void DeleteOutlookItems(PimItemCollection items)
        {
            Dictionary<string, PimItem> deleteItems;
            int processStep;
            using (WaitCursor c = new WaitCursor())
            {

                // The analysis phase counts rows in ClearItemsID, not Outlook items, so its bar
                // tracks the id list.
                int count = PimItemManager.ClearItemsID.Rows.Count;

                _progressBar.Maximum = count;

                _progressBar.Value = 0;

                progress = 0;

                processStep = Math.Max(1, count / 100);

                deleteItems = new Dictionary<string, PimItem>();

                // Indexes every Outlook item of this kind by its ItemId string. Dictionary.Add
                // throws ArgumentException if two items give the same string.
                foreach (PimItem item in items)
                {
                    deleteItems.Add(item.ItemId.ToString(), item);
                }
            }

            {
                // Matches are gathered into a list first, so items is only changed after
                // enumeration over it has finished.
                List<PimItem> toDeleteOutlookItem = new List<PimItem>();
                // The first column of each row holds an item id. Ids with no matching Outlook item
                // are skipped, and this phase does not check _cancel.
                foreach (DataRow dr in PimItemManager.ClearItemsID.Rows)
                {
                    int previous = progress++;
                    if (previous % processStep == 0 || progress >= _progressBar.Maximum)
                    {
                        _label.Text = Properties.Resources.Analysis + progress + Properties.Resources.Of + _progressBar.Maximum;

                        _progressBar.Value = Math.Min(_progressBar.Maximum, progress);

                        Application.DoEvents();
                    }

                    PimItem item;

                    if (deleteItems.TryGetValue(dr[0].ToString(), out item))
                    {
                        toDeleteOutlookItem.Add(item);
                    }
                }

                // The deletion phase restarts progress with its own step. For example, 1200 rows
                // matching 300 items give an analysis step of 12 and then a deletion step of 3.
                progress = 0;
                processStep = Math.Max(1, toDeleteOutlookItem.Count / 100);

                _progressBar.Value = 0;
                _progressBar.Maximum = toDeleteOutlookItem.Count;

                foreach (PimItem item in toDeleteOutlookItem)
                {
                    // Cancel is checked before each removal. Returning here skips the final
                    // message, and items already removed stay removed and unlinked.
                    if (_cancel)
                    {
                        return;
                    }
                    items.Remove(item);
                    // After each removal, the link for that item's id is updated with null.
                    PimItemManager.UpdateExternalLink(null, item.ItemId.ToString());

                    int previous = progress++;
                    if (previous % processStep == 0 || progress >= _progressBar.Maximum)
                    {
                        _label.Text = Properties.Resources.Deleting + progress + Properties.Resources.Of + _progressBar.Maximum;

                        _progressBar.Value = Math.Min(_progressBar.Maximum, progress); ;

                        Application.DoEvents();
                    }
                }
                // Reports how many items were deleted of this kind.
                _form.NoItemsMessage(toDeleteOutlookItem.Count);

            }
        }

        /// <summary>
        /// Database clear the external link
        /// </summary>
        private void DoClearExternalLink()
        {
            using (System.Data.SqlClient.SqlConnection cn = Common.CreateConnection())
            {
                using (System.Data.SqlClient.SqlCommand cm = Common.CreateCommand("PjmSyncClearExternalLink", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    TextLog.LogSqlCommandBeforeExec(cm);
                    using (new WaitCursor())
                    {
                        // The wait cursor covers only the procedure call.
                        cm.ExecuteNonQuery();
                    }
                }
            }
        }
        
        /// <summary>
        ///  Clear the external identifier link
        /// </summary>
        private void ClearExternalLink()
        {
            // This runs once per saved settings. The flag is set and saved before any work, so a
            // declined question or a failed clear is not retried on later imports.
            if (!Settings.CleanupComplete)
            {
                Settings.CleanupComplete = true;
                Settings.Save();

                // If the store holds any items, clearing needs the server to confirm the device id
                // and the user to agree. An empty store is cleared without asking.
                if (Session.Appointments.Items.Count != 0 ||
                    Session.Contacts.Items.Count != 0 || 
                    Session.Tasks.Items.Count != 0)
                {
                    if (CheckDeviceId())
                    {
                        if (Common.Question(Properties.Resources.ClearExternalLink) == DialogResult.Yes)
                        {
                            DoClearExternalLink();
                        }
                    }
                }
                else
                {
                    DoClearExternalLink();
                }
            }
        }

        /// <summary>
        /// Check DeviceID
        /// </summary>
        private static bool CheckDeviceId()
        {
            bool ret;
            using (System.Data.SqlClient.SqlConnection cn = Common.CreateConnection())
            {
                using (System.Data.SqlClient.SqlCommand cm = Common.CreateCommand("PjmSyncCheckDeviceID", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    TextLog.LogSqlCommandBeforeExec(cm);

                    // The first column of the first row is unboxed to bool. A null or non-bit
                    // result throws, and the exception leaves DoImport through ClearExternalLink.
                    ret = (bool)cm.ExecuteScalar();
                }
            }
            return ret;
        }
        #endregion

    }
}
