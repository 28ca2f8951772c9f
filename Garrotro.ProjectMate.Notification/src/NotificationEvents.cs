/*
 * A notification window that lists pending events in a grid bound to the agent's Events collection
 * and lets the user dismiss, open or snooze the selected ones. Each button handler acts on the
 * selected rows through Agent, then RefreshEvents rebinds or refetches the grid and HideForm hides
 * the window and tray icon once no selection remains. Visibility drives shared state: showing the
 * window subscribes an Idle handler that enables the buttons, restores the saved position and grid
 * layout and fits the window onto the screen, and hiding it unsubscribes and saves the layout.
 * Later showings go through Win32 calls so the window appears without taking focus, with fallbacks
 * when user32 entry points cannot be loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Notification.Agent;
using Garrotro.ProjectMate.Notification.Properties;
using System.Collections.Generic;

namespace Garrotro.ProjectMate.Notification
{
    public partial class NotificationEvents : ModalDialog
    {
        /// <summary>
        /// Flashes the window's caption and taskbar button once per call with bInvert true; used by
        /// ShowEvents to draw attention without activating the window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool FlashWindow(IntPtr hwnd, bool bInvert);
        
        #region SetWindowPos
        #region SetWindowPos flags
        /// <summary>
        /// Win32 SetWindowPos flag bits, each a distinct power of two, so they combine with | as in
        /// SetVisibleCore.
        /// </summary>
        private const int SWP_NOSIZE            = 1;
        private const int SWP_NOMOVE            = 2;
        private const int SWP_NOZORDER          = 4;
        private const int SWP_NOREDRAW          = 8;
        private const int SWP_NOACTIVATE        = 16;
        private const int SWP_FRAMECHANGED      = 32;
        private const int SWP_SHOWWINDOW        = 64;
        private const int SWP_HIDEWINDOW        = 128;
        private const int SWP_NOCOPYBITS        = 256;
        private const int SWP_NOOWNERZORDER     = 512;
        private const int SWP_NOSENDCHANGING    = 1024;
        #endregion
        /// <summary>
        /// Passing IntPtr.Zero as hWndInsertAfter without SWP_NOZORDER places the window at the top
        /// of the Z order.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetWindowPos(
            HandleRef hWnd,
            IntPtr hWndInsertAfter,
            int x,
            int y,
            int cx,
            int cy,
            int flags);
        #endregion
        #region ShowWindow
        #region ShowWindow flags
        private const int SW_SHOWNORMAL         = 1;
        private const int SW_SHOWNOACTIVATE     = 4;
        private const int SW_RESTORE            = 9;
        #endregion
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(HandleRef hWnd, int flags);
        #endregion

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(HandleRef hWnd);

        /// <summary>
        /// Event picked by SaveState and matched again by RestoreState; null when there is nothing
        /// to restore.
        /// </summary>
        private NotificationEvent _savedEvent;
        /// <summary>
        /// Tray icon owned by this form and disposed in Dispose; its visibility is changed only
        /// through NotifyIconVisible and HideForm.
        /// </summary>
        NotifyIcon icon = new NotifyIcon();

        public NotificationEvents()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it fills the Image column's value list
            // of the grid created there.
            InitializeGridValues();

            icon.Visible = false;
            icon.Icon = Images.NotificationIcons[0];
            icon.Text = Resources.NotificationIconText;
           
            // Single and double clicks both go through the agent's ShowEvents rather than showing
            // this form directly.
            icon.DoubleClick += this.icon_DoubleClick;
			icon.Click += this.icon_DoubleClick;

            //для того, чтобы Esc нормально закрывал окно
            this.CancelButton = new CancelButtonDummy(this);

            // Hides any tooltip left over the grid when the window loses activation.
            this.Deactivate += NotificationEvents_Deactivate;
            gridRules1.LoadingRow += gridRules1_LoadingRow;
            gridRules1.MouseMove += gridRules1_MouseMove;
        }

        void NotificationEvents_Deactivate(object sender, EventArgs e)
        {
            try
            {
                this.toolTip1.Hide(this.gridRules1);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        void gridRules1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Only cells produce a tooltip; any other grid area hides the current one.
                switch (gridRules1.HitTest(e.X, e.Y))
                {
                    case Janus.Windows.GridEX.GridArea.Cell:
                        int rPosition = gridRules1.RowPositionFromPoint(e.X, e.Y);
                        // The position is checked against GetRows before indexing, since the point
                        // may lie outside the loaded rows.
                        if (rPosition >= 0 && rPosition < gridRules1.GetRows().Length)
                        {
                            NotificationEvent notificationEvent = (NotificationEvent)gridRules1.GetRows()[rPosition].DataRow;
                            // Tag is compared by reference, so the tooltip text is reset only when
                            // the mouse moves onto a different event object.
                            if (this.toolTip1.Tag != notificationEvent)
                            {
                                this.toolTip1.SetToolTip(this.gridRules1, notificationEvent.Text);
                                this.toolTip1.Tag = notificationEvent;
                                // Hiding right after setting new text makes the tooltip appear
                                // again for the new row instead of keeping the old popup.
                                toolTip1.Hide(gridRules1);
                            }
                        }
                        break;
                    default:
                        toolTip1.Hide(gridRules1);
                        break;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        void gridRules1_LoadingRow(object sender, Janus.Windows.GridEX.RowLoadEventArgs e)
        {
            try
            {
                // The cell value must be a DateTime; any other value throws here and is reported
                // through App.ShowError.
                DateTime eventTime = (DateTime)e.Row.Cells["AlertTime"].Value;
                // Events due today show only the short time, e.g. 14:30, while other days show
                // short date and time, e.g. 03.05 14:30 in the current culture's format.
                if (eventTime.Date == DateTime.Today)
                {
                    e.Row.Cells["AlertTime"].Text = eventTime.ToString("t");
                }
                else
                {
                    e.Row.Cells["AlertTime"].Text = eventTime.ToString("g");
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        void icon_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Agent.ShowEvents();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        void InitializeGridValues()
        {
            pictureBox1.EventImageList = Singleton<HelperService>.Instance.GridImages;
            gridRules1.GridImageList = Singleton<HelperService>.Instance.GridImages;
            // Maps Image values 0 through 17 to the image at the same index in GridImages, with
            // empty text so only the picture shows.
            for (int i = 0; i < 18; i++)
            {
                gridRules1.RootTable.Columns["Image"].ValueList.Add(new Janus.Windows.GridEX.GridEXValueListItem(i, string.Empty, i));
            }
        }
        
        internal NotificationAgentExtension Agent
        {
            get
            {
                // Looked up on every access, so each call goes to the extension manager instead of
                // caching the agent.
                return (NotificationAgentExtension)App.ExtensionManager.GetExtension(typeof(NotificationAgentExtension));
            }
        }

        internal bool NotifyIconVisible
        {
            get
            {
                return icon.Visible;
            }
            set
            {
                // The user setting overrides the requested value: with ShowNotificationIcon off
                // the icon stays hidden whatever is assigned.
                if (App.Settings.ShowNotificationIcon)
                {
                    icon.Visible = value;
                }
				else
                {
                    icon.Visible = false;
                }
            }
        }

        internal void SaveState()
        {
            Janus.Windows.GridEX.GridEXRow row = gridRules1.GetRow();
            // Only record rows hold a NotificationEvent in DataRow; group or other row types are
            // skipped, leaving any earlier saved event in place.
            if (row != null && row.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                _savedEvent = (NotificationEvent)row.DataRow;
            }
        }

        internal void RestoreState()
        {
            // Call after the grid has been refreshed; the row is found by ID and Type together, so
            // two events sharing an ID but differing in Type are told apart.
            if (_savedEvent != null)
            {
                for (int i = 0; i < gridRules1.RowCount; i++)
                {
                    Janus.Windows.GridEX.GridEXRow row = gridRules1.GetRow(i);
                    if (row != null && row.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        NotificationEvent currentEvent = (NotificationEvent)row.DataRow;
                        if (currentEvent.ID == _savedEvent.ID && currentEvent.Type == _savedEvent.Type)
                        {
                            gridRules1.Row = i;
                            break;
                        }
                    }
                }
                // The saved event is cleared whether or not a match was found, so each SaveState
                // is restored at most once.
                _savedEvent = null;
            }
        }

        internal void RefreshEvents()
        {
            // The first visible row is kept across the rebind or refetch and set back afterwards,
            // so the list does not scroll away.
            int firstRow = gridRules1.FirstRow;
            // A null DataSource, set by the dismiss handlers, makes the grid bind to the agent's
            // collection anew instead of refetching.
            if (gridRules1.DataSource == null)
            {
                gridRules1.DataSource = Agent.Events;
            }
            else
            {
                gridRules1.Refetch();
            }
            SetFormCaption();
            gridRules1.FirstRow = firstRow;
        }

        protected override bool ShowWithoutActivation
        {
            get
            {
                // The form is shown without becoming the active window, so it does not take the
                // keyboard from the user's current application.
                return true;
            }
        }

        internal void ShowEvents()
        {
            // A window that is already visible keeps its state, even if minimized; it is only
            // flashed.
            if (!this.Visible)
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                this.Visible = true;
            }
            try
            {
                // Failure to load user32 is swallowed here so the window is still shown without
                // the flash.
                FlashWindow(Handle, true);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Without user32 (Mono) the window is not flashed.
            }
        }

        internal void ShowWindowEvent()
        {
            // Unlike ShowEvents, this path restores a minimized window even when it is already
            // visible, and then brings it to the foreground.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            if (!this.Visible)
            {
                this.Visible = true;
            }
            try
            {
                SetForegroundWindow(new HandleRef(this, Handle));
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Without user32 (Mono) the window is shown but not brought forward.
            }
        }

        /// <summary>
        /// False until the first show, which must go through the base implementation so the window
        /// handle and layout are created normally.
        /// </summary>
        bool initialized;
        protected override void SetVisibleCore(bool value)
        {
            if (value)
            {
                if (!initialized)
                {
                    initialized = true;
                    base.SetVisibleCore(true);
                }
                else
                {
                    try
                    {
                        // Later showings use SW_RESTORE plus SetWindowPos with SWP_NOACTIVATE and
                        // SWP_SHOWWINDOW, so the window returns on top without taking focus.
                        ShowWindow(new HandleRef(this, Handle), SW_RESTORE);
                        SetWindowPos(new HandleRef(this, Handle), IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE | SWP_FRAMECHANGED | SWP_SHOWWINDOW);
                    }
                    catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                    {
                        // Without user32 (Mono) the window is shown the ordinary way.
                        base.SetVisibleCore(true);
                    }
                }
            }
            else
            {
                // Hiding always uses the base implementation.
                base.SetVisibleCore(value);
            }
        }
        
        internal void ShowEvents(int selPos)
        {
            // A position of -1 is ignored entirely; the window is neither shown nor its selection
            // changed.
            if (selPos == -1)
            {
                return;
            }
            else //Открываем но убираем все выделения и выделяем selPos
            {
                ShowEvents();
                // Clearing first leaves selPos as the only selected row.
                gridRules1.SelectedItems.Clear();
                gridRules1.SelectedItems.Add(selPos);
            }
        }

        private void NotificationEvents_Load(object sender, EventArgs e)
        {
            //рефреш событий еще на Load, иначе после сохраненя правила в первый раз выделяется не то событие, которое надо
            RefreshEvents();
        }

        private void SetFormCaption()
        {
            // The caption ends with the row count, e.g. three events give the caption text
            // followed by " 3".
            this.Text = string.Format(Resources.CaptionEventForm + " {0}", gridRules1.RowCount);
            // With nothing selected, the picture, event label and time label are reset so no stale
            // details stay on screen.
            if (gridRules1.SelectedItems.Count == 0)
            {
                pictureBox1.EventImageValue = -1;
                labelEvent.Text = Resources.NoneNotificationLabel;
                labelTime.Text = string.Empty;
            }
        }

        void Application_OnIdle(object sender, EventArgs e)
        {
            // Runs on every idle pass while the window is visible; any selection enables Dismiss,
            // Dismiss All and Open.
            bool sel = gridRules1.SelectedItems.Count > 0;
            buttonDismiss.Enabled = sel;
            buttonDismissAll.Enabled = sel;
            buttonOpen.Enabled = sel;
            // Snooze controls are only disabled here; enabling them is left to EnableSnooze, which
            // checks that the event supports snoozing.
            if (!sel)
            {
                reminderInterval.Enabled = sel;
                buttonSnooze.Enabled = sel;
            }
        }

        private void buttonDismiss_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < gridRules1.SelectedItems.Count; i++)
                {
                    NotificationEvent notificationEvent = (NotificationEvent)gridRules1.SelectedItems[i].GetRow().DataRow;
                    try
                    {
                        Agent.DismissEvent(notificationEvent);
                    }
                    catch (NullReferenceException)
                    {
                        // A NullReferenceException from the agent unbinds the grid, so the
                        // RefreshEvents below binds it anew; the loop then carries on with the
                        // remaining selected rows.
                        gridRules1.DataSource = null;
                    }
                }
                RefreshEvents();
                // HideForm hides the window only if no row is selected after the refresh.
                HideForm();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < gridRules1.SelectedItems.Count; i++)
                {
                    NotificationEvent notificationEvent = (NotificationEvent)gridRules1.SelectedItems[i].GetRow().DataRow;
                    Agent.OpenEvent(notificationEvent);
                }
                RefreshEvents();
                HideForm();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void buttonDismissAll_Click(object sender, EventArgs e)
        {
            try
            {
                // All rows are copied into a list first, because the grid is unbound before any
                // dismissal and its rows are no longer read after that.
                List<NotificationEvent> events = new List<NotificationEvent>();

                foreach (Janus.Windows.GridEX.GridEXRow row in this.gridRules1.GetRows())
                {
                    events.Add((NotificationEvent)row.DataRow);
                }

                // With DataSource null, the RefreshEvents below binds the grid to Agent.Events
                // again instead of calling Refetch.
                gridRules1.DataSource = null;
                
                foreach(NotificationEvent notificationEvent in events)
                {
                    Agent.DismissEvent(notificationEvent);
                }

                RefreshEvents();
                HideForm();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        public void HideForm()
        {
            // The window stays open while any row is still selected; otherwise both the window and
            // tray icon are hidden.
            if (gridRules1.SelectedItems.Count == 0)
            {
                this.Visible = false;
                pictureBox1.EventImageValue = -1;
                this.icon.Visible = false;
            }
        }

        private void buttonSnooze_Click(object sender, EventArgs e)
        {
            try
            {
                // The interval is read once and applied to every selected event; positive and
                // non-positive values are handled differently below.
                int ms = reminderInterval.Value;
                for (int i = 0; i < gridRules1.SelectedItems.Count; i++)
                {
                    NotificationEvent notificationEvent = (NotificationEvent)gridRules1.SelectedItems[i].GetRow().DataRow;
                    int minutes;
                    if (ms > 0)
                    {
                        // The TimeSpan is built as minutes, so ms counts minutes; e.g. alert
                        // 10:00, now 10:05, value 15 gives 10:00 minus 10:20, which is -20, the
                        // cast truncating any fraction toward zero.
                        minutes = (int)(notificationEvent.AlertTime - (DateTime.Now + new TimeSpan(0, 0, ms, 0))).TotalMinutes;
                    }
                    else
                    {
                        // A zero or negative value is negated, e.g. -30 passes 30 minutes to
                        // SnoozeEvent.
                        minutes = -ms;
                    }
                    Agent.SnoozeEvent(notificationEvent, minutes);
                }
                RefreshEvents();
                HideForm();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void NotificationEvents_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Subscribing only while visible and unsubscribing on hide keeps exactly one Idle
                // handler attached across repeated show and hide cycles.
                Application.Idle += Application_OnIdle;
                LoadLayout();
                AdjustLocation();
            }
            else
            {
                Application.Idle -= Application_OnIdle;
                SaveLayout();
            }
        }

        void AdjustLocation()
        {
            // Falls back to the primary working area when no monitor is found for the form.
            Rectangle area = SystemInformation.WorkingArea;
            Monitor monitor = Monitor.FromControl(this);
            if (monitor != null)
            {
                area = monitor.WorkingArea;
            }
            Point location = this.Location;
            // Shifts the window up or left by its overhang, e.g. a bottom edge at 1100 with the
            // area ending at 1040 moves it up by 60.
            if (Bottom > area.Bottom)
            {
                location.Y -= Bottom - area.Bottom;
            }
            if (Right > area.Right)
            {
                location.X -= Right - area.Right;
            }
            // Clamping to the area's top-left corner afterwards keeps the title bar on screen when
            // the window is larger than the area.
            location.Y = Math.Max(location.Y, area.Y);
            location.X = Math.Max(location.X, area.X);
            Location = location;
        }

        public NotificationEvent SelectedEvent
        {
            get
            {
                // With several rows selected, only the first one is returned.
                if (gridRules1.SelectedItems.Count > 0)
                {
                    return (NotificationEvent)gridRules1.SelectedItems[0].GetRow().DataRow;
                }
                return null;
            }
        }

        private void gridRules1_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                NotificationEvent evt = this.SelectedEvent;
                // A selection change that leaves nothing selected changes nothing here;
                // SetFormCaption resets the labels in that case.
                if (evt != null)
                {
                    pictureBox1.EventImageValue = evt.Image;
                    labelEvent.Text = evt.Text;
                    labelTime.Text = string.Format("{0}. {1}", evt.Description, evt.AlertTime.ToString("f"));
                    // Snoozing is offered only for events that implement IEventSnoozable.
                    EnableSnooze(evt is IEventSnoozable, evt);
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        void EnableSnooze(bool enable, NotificationEvent e)
        {
            reminderInterval.Enabled = enable;
            buttonSnooze.Enabled = enable;
            // EventTime is updated only when snoozing is allowed, so a disabled control keeps the
            // previous event's time.
            if (enable)
            {
                reminderInterval.EventTime = e.AlertTime;
            }
        }

        /// <summary>
        /// Button of the last mouse press on the grid, read by the double-click handler since
        /// DoubleClick carries no button information.
        /// </summary>
        MouseButtons _button;
        private void gridRules1_MouseDown(object sender, MouseEventArgs e)
        {
            _button = e.Button;
        }

        private void gridRules1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Only a left-button double-click opens the event; unlike the Open button, the
                // window stays open afterwards.
                if (_button == MouseButtons.Left)
                {
                    NotificationEvent evt = this.SelectedEvent;
                    if (evt != null)
                    {
                        Agent.OpenEvent(evt);
                        RefreshEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        
        void LoadLayout()
        {
            try
            {
                // The layout is stored per user and per UI culture, so each language keeps its own
                // file.
                string root = Path.Combine(App.UserAppDataPath, App.CurrentUICulture.IetfLanguageTag);
                string fnd = Path.Combine(root, "NotificationEvents-Dialog.xml");
                if (File.Exists(fnd))
                {
                    using (FileStream stream = new FileStream(fnd, FileMode.Open))
                    {
                        using (BinaryReader rdr = new BinaryReader(stream, Encoding.Default))
                        {
                            // The file holds the window position as two 32-bit integers followed
                            // by the grid layout, in the same order SaveLayout writes them.
                            int x = rdr.ReadInt32();
                            int y = rdr.ReadInt32();
                            Location = new Point(x, y);

                            // The grid layout is read from the same stream, straight after the two
                            // integers.
                            gridRules1.LoadLayoutFile(rdr.BaseStream);

                            // These settings are reapplied after loading, so a stored layout
                            // cannot change the selection mode, the column caption or the fixed
                            // width of column 2.
                            gridRules1.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
                            gridRules1.CurrentTable.Columns[1].Caption = Resource.Theme;
                            gridRules1.CurrentTable.Columns[2].Width = 129;
                            gridRules1.CurrentTable.Columns[2].AllowSize = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so an unreadable layout file leaves the designer layout
                // in place without bothering the user.
                App.LogError(ex);
            }
        }

        void SaveLayout()
        {
            try
            {
                string assemblyLocation = App.UserAppDataPath;
                assemblyLocation    = System.IO.Path.Combine(assemblyLocation, App.CurrentUICulture.IetfLanguageTag);
                // The culture folder may not exist yet on first save; LoadLayout only checks that
                // the file exists.
                if (!System.IO.Directory.Exists(assemblyLocation))
                {
                    System.IO.Directory.CreateDirectory(assemblyLocation);
                }
                string fnd = Path.Combine(assemblyLocation, "NotificationEvents-Dialog.xml");
                // FileMode.Create truncates any existing file, so each save fully replaces the
                // previous layout.
                using (FileStream stream = new FileStream(fnd, FileMode.Create))
                {
                    using (BinaryWriter wrt = new BinaryWriter(stream, System.Text.Encoding.Default))
                    {
                        wrt.Write(Location.X);
                        wrt.Write(Location.Y);

                        gridRules1.SaveLayoutFile(wrt.BaseStream);
                    }
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The tray icon is disposed on every Dispose call, not only when disposing is true, so
            // it is removed from the tray.
            icon.Dispose();
            base.Dispose(disposing);
        }
    }
}
