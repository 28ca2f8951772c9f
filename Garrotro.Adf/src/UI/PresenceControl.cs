/*
 * Shows the signed-in user's presence and a list of other users with their live status, and offers
 * per-user actions through a context menu. Construction builds the list view and context menu,
 * then a separate status drop-down and name label that a host takes through ToolStripItems. OnLoad
 * runs only when App.IsCreated. It fills the list once from App.PresenceManager, hooks the current
 * user's StatusChanged to keep the drop-down in sync, and starts a 30-second timer that regroups
 * and re-icons each row. Clicking a row selects it and opens the context menu, and every menu
 * handler reads the user from the selected row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using System.Drawing;
using System.ComponentModel;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI
{
    public class PresenceControl : UserControl
    {
        private ToolStripDropDownButton itemStatus;
        private ToolStripMenuItem itemOnline;
        private ToolStripMenuItem itemBusy;
        private ToolStripMenuItem itemAway;
        private ToolStripMenuItem itemOffline;
        private ToolStripLabel tsLabelName;
        /// <summary>
        /// Menu text of itemSendMail as loaded from resources, captured in OnLoad so the Opening
        /// handler can rebuild the caption from it each time instead of appending to an already
        /// extended caption.
        /// </summary>
        private string sendMailText;
        /// <summary>
        /// Label and status button handed to the host through ToolStripItems; they are not added to
        /// this control's own Controls.
        /// </summary>
        private ToolStripItem[] items;
        private MouseButtons button;
        private IContainer components;
        private Timer timer1;
        private ImageList imageList;
        private ListView listView;
        private ColumnHeader columnHeader1;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem itemSendMail;
        private ToolStripMenuItem itemActions;
        private ToolStripMenuItem actionsToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem itemOpenEmployee;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem itemCalendar;
        /// <summary>
        /// An action command with this ID is placed at the top level of the context menu rather
        /// than under itemActions.
        /// </summary>
        private static readonly CommandID NewKickMailCommandID = new CommandID(new Guid("240883C6-507B-4fb1-9242-DB7DD1C735C8"), 1);

        /// <summary>
        /// InitializeComponent must run first because the Opening subscription needs
        /// contextMenuStrip. This subscription comes after the one made in InitializeComponent, so
        /// on an opening contextMenuStrip1_Opening runs before OnInitializeActions.
        /// </summary>
        public PresenceControl()
        {
            InitializeComponent();
            Initialize();
            contextMenuStrip.Opening += OnInitializeActions;
        }

        /// <summary>
        /// Builds the itemActions submenu lazily on the first opening only, because the handler
        /// unsubscribes itself. A command with BeginGroup produces just a separator and no menu
        /// item of its own. Each created item carries its Command in Tag for OnActionClick.
        /// </summary>
        void OnInitializeActions(object sender, CancelEventArgs e)
        {
            contextMenuStrip.Opening -= OnInitializeActions;

            foreach (Command cmd in App.PresenceManager.Actions)
            {
                if (cmd.BeginGroup)
                {
                    itemActions.DropDownItems.Add(new ToolStripSeparator());
                }
                else
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(cmd.Text, cmd.Image);
                    item.Tag = cmd;
                    item.Click += OnActionClick;

                    if (cmd.CommandID == NewKickMailCommandID)
                    {
                        // Index 1 is right after the note item (toolStripMenuItem2), ahead of
                        // itemSendMail, given the order set in InitializeComponent.
                        contextMenuStrip.Items.Insert(1, item);
                    }
                    else
                    {
                        itemActions.DropDownItems.Add(item);
                    }
                }
            }
            // The submenu starts with actionsToolStripMenuItem as its only entry, so a count above
            // 1 means something was added; the placeholder then hides, and stays visible when no
            // action was added.
            actionsToolStripMenuItem.Visible = itemActions.DropDownItems.Count > 1 ? false : true;
        }

        /// <summary>
        /// Passes the selected row's user ID to the command under the key "UserID". With no
        /// selected row, indexing SelectedItems throws and the error is shown instead.
        /// </summary>
        void OnActionClick(object sender, EventArgs e)
        {
            try
            {
                Command cmd = (Command)((ToolStripMenuItem)sender).Tag;
                UserPresence user = (UserPresence)listView.SelectedItems[0].Tag;
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("UserID", user.UserID);
                cmd.Execute(param);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Builds the status drop-down and name label in code rather than in InitializeComponent.
        /// All four status items share OnItemClick, which tells them apart by reference.
        /// </summary>
        private void Initialize()
        {
            tsLabelName = new ToolStripLabel();
            itemStatus = new ToolStripDropDownButton();
            itemOnline = new ToolStripMenuItem();
            itemBusy = new ToolStripMenuItem();
            itemAway = new ToolStripMenuItem();
            itemOffline = new ToolStripMenuItem();

            tsLabelName.IsLink = true;
            tsLabelName.Name = "tsLabelName";
            tsLabelName.Size = new Size(78, 22);
            tsLabelName.Text = "toolStripLabel1";
            tsLabelName.Visible = false;

            itemStatus.DropDownItems.AddRange(new ToolStripItem[] {
				itemOnline,
				itemBusy,
				itemAway,
				itemOffline});
            itemStatus.Image = Properties.Resources.online;
            itemStatus.ImageTransparentColor = Color.Magenta;
            itemStatus.Name = "itemStatus";
            itemStatus.Size = new Size(66, 22);
            itemStatus.Text = Properties.Resources.PC_Online;

            itemOnline.Image = Properties.Resources.online;
            itemOnline.Name = "itemOnline";
            itemOnline.Size = new Size(155, 22);
            itemOnline.Text = Properties.Resources.PC_Online;
            itemOnline.Click += OnItemClick;

            itemBusy.Image = Properties.Resources.busy;
            itemBusy.Name = "itemBusy";
            itemBusy.Size = new Size(155, 22);
            itemBusy.Text = Properties.Resources.PC_Busy;
            itemBusy.Click += OnItemClick;

            itemAway.Image = Properties.Resources.away;
            itemAway.Name = "itemAway";
            itemAway.Size = new Size(155, 22);
            itemAway.Text = Properties.Resources.PC_Away;
            itemAway.Click += OnItemClick;

            itemOffline.Image = Properties.Resources.offline;
            itemOffline.Name = "itemOffline";
            itemOffline.Size = new Size(155, 22);
            itemOffline.Text = Properties.Resources.PC_AppearOffline;
            itemOffline.Click += OnItemClick;

            items = new ToolStripItem[] { tsLabelName, itemStatus };
        }

        /// <summary>
        /// sendMailText is read before the App.IsCreated check, so it is set even when the list
        /// stays empty. Refresh runs before InitializeStatus and before the list is built, so both
        /// see current data.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.sendMailText = this.itemSendMail.Text;
            if (App.IsCreated)
            {
                UserPresence current = App.PresenceManager.CurrentUser;
                tsLabelName.Text = current.DisplayName;

                App.PresenceManager.Refresh();
                InitializeStatus();
                current.StatusChanged += current_StatusChanged;

                foreach (UserPresence user in App.PresenceManager.Users)
                {
                    // Skips the current user, compared by reference, and any user whose UserID is
                    // 1.
                    if ((user != current) && (user.UserID != 1))
                    {
                        ListViewItem viewItem = new ListViewItem();
                        viewItem.Text = user.DisplayName;
                        if(user.Status == UserPresenceStatus.Offline)
                        viewItem.Group = listView.Groups["groupOffline"];
                        else
                        viewItem.Group = listView.Groups["groupOnline"];
                        // The enum name doubles as the image key, matching the keys "Online",
                        // "Busy", "Away" and "Offline" set on imageList in InitializeComponent.
                        viewItem.ImageKey = user.Status.ToString();
                        viewItem.Tag = user;
                        listView.Items.Add(viewItem);
                    }
                }
                // Started only here, so without App.IsCreated the list is never refreshed.
                timer1.Start();
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Undoes the StatusChanged subscription made in OnLoad, under the same App.IsCreated
        /// condition.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            if (App.IsCreated)
            {
                App.PresenceManager.CurrentUser.StatusChanged -= current_StatusChanged;
            }


        }

        void current_StatusChanged(object sender, EventArgs e)
        {
            InitializeStatus();
        }

        /// <summary>
        /// Maps the status to its menu item and checks only that item. The button text is looked up
        /// as "PC_" plus the enum name; for example, Busy gives "PC_Busy". For Offline this gives
        /// "PC_Offline", while itemOffline itself shows PC_AppearOffline. A status outside the four
        /// cases throws.
        /// </summary>
        private void InitializeStatus()
        {
            UserPresence current = App.PresenceManager.CurrentUser;

            ToolStripMenuItem selected = null;

            switch (current.Status)
            {
                case UserPresenceStatus.Online: selected = itemOnline; break;
                case UserPresenceStatus.Offline: selected = itemOffline; break;
                case UserPresenceStatus.Busy: selected = itemBusy; break;
                case UserPresenceStatus.Away: selected = itemAway; break;
                default: throw new InvalidOperationException("unknown status");
            }
            itemStatus.Text = Properties.Resources.ResourceManager.GetString("PC_" + current.Status);
            itemStatus.Image = selected.Image;

            itemAway.Checked = false;
            itemBusy.Checked = false;
            itemOnline.Checked = false;
            itemOffline.Checked = false;
            selected.Checked = true;
        }

        /// <summary>
        /// Any sender other than itemAway, itemBusy or itemOffline, including itemOnline, sets
        /// Online. The checks and button image are not touched here; InitializeStatus updates them
        /// when StatusChanged fires.
        /// </summary>
        void OnItemClick(object sender, EventArgs e)
        {
            try
            {
                UserPresenceStatus status = UserPresenceStatus.Online;
                if (sender == itemAway) status = UserPresenceStatus.Away;
                else if (sender == itemBusy) status = UserPresenceStatus.Busy;
                else if (sender == itemOffline) status = UserPresenceStatus.Offline;

                App.PresenceManager.SetStatus(status);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Skips refreshing while the app is offline or suspended. On an exception the timer stops,
        /// so the error is shown once rather than every 30 seconds; nothing in this class starts it
        /// again.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!App.Offline && !App.OperatingSystemManager.isSuspended)
                {
                    UpdateList();
                }
            }
            catch (Exception ex)
            {
                timer1.Stop();
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// The set of rows is fixed in OnLoad; this only moves each row between the Online and
        /// Offline groups and swaps its icon. It looks the status up by UserID after Refresh
        /// instead of reading the object stored in Tag.
        /// </summary>
        private void UpdateList()
        {
            App.PresenceManager.Refresh();

            foreach (ListViewItem item in listView.Items)
            {
                UserPresence user = (UserPresence)item.Tag;
                UserPresenceStatus status = App.PresenceManager.Users.GetByKey(user.UserID).Status;
                if (status == UserPresenceStatus.Offline)
                    item.Group = listView.Groups["groupOffline"];
                else
                    item.Group = listView.Groups["groupOnline"];
                item.ImageKey = status.ToString();
            }
        }

        /// <summary>
        /// Sizes the single column to fill the view so rows span the full width. Example: with a
        /// client width of 200 and a 17-pixel scrollbar, the width is 200 − 17 − 2 = 181 when
        /// scrollable, and 198 otherwise.
        /// </summary>
        private void listView_Layout(object sender, LayoutEventArgs e)
        {
            if (listView.Scrollable)
            {
                listView.Columns[0].Width = listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 2;
            }
            else
            {
                listView.Columns[0].Width = listView.ClientSize.Width - 2;
            }
        }

        public ToolStripItem[] ToolStripItems
        {
            get { return items; }
        }

        /// <summary>
        /// Also wired to MouseUp. It hit-tests the current mouse position, selects the row under
        /// it, and opens the context menu at the row's bottom-left corner. A click on empty space
        /// does nothing.
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            try
            {
                Point point = listView.PointToClient(MousePosition);
                ListViewHitTestInfo info = listView.HitTest(point);
                if (info.Item != null)
                {
                    info.Item.Selected = true;
                    point = new Point(info.Item.Bounds.Left, info.Item.Bounds.Bottom);
                    contextMenuStrip.Show(listView, point, ToolStripDropDownDirection.BelowRight);
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                button = e.Button;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// The address comes from the "adfUserEmailGet" query for the user ID. A non-string result,
        /// such as null or a database null, opens an empty mailto link.
        /// </summary>
        private void itemSendMail_Click(object sender, EventArgs e)
        {
            try
            {
                UserPresence user = (UserPresence)listView.SelectedItems[0].Tag;
                object email = App.DataManager.ExecuteScalar("adfUserEmailGet", user.UserID);

                if (email is string)
                    Process.Start("mailto:" + (string)email);
                else
                    Process.Start("mailto:");
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// EmployeeId.Value throws when the user has no employee; the Opening handler disables this
        /// item in that case.
        /// </summary>
        private void itemOpenEmployee_Click(object sender, EventArgs e)
        {
            try
            {
                UserPresence user = (UserPresence)listView.SelectedItems[0].Tag;
                int id = user.EmployeeId.Value;

                IDataItem employee = App.DocumentManager.Documents["Adf.Employee"].GetByID(id);
                App.WindowManager.Open(employee, null);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void itemOpenEmployeeCalendar_Click(object sender, EventArgs e)
        {
            try
            {
                App.ShowError("Не реализовано");
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Tailors the menu to the selected row's user. Setting Available on itemCalendar hides it
        /// entirely when there is no employee, while itemOpenEmployee is only greyed out. With no
        /// selected row, the indexing throws, the error is shown and the menu is cancelled.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                UserPresence user = (UserPresence)listView.SelectedItems[0].Tag;

                itemOpenEmployee.Enabled = user.EmployeeId.HasValue;
                itemCalendar.Enabled = itemCalendar.Available = user.EmployeeId.HasValue;

                if (String.IsNullOrEmpty(user.Email))
                {
                    this.itemSendMail.Text = this.sendMailText;
                    itemSendMail.Enabled = false;
                }
                else
                {
                    // For a user with an address, the caption becomes the stored text followed by
                    // the address in parentheses. It is rebuilt from sendMailText each time, so
                    // suffixes never pile up.
                    this.itemSendMail.Text = this.sendMailText + " (" + user.Email + ")";
                    itemSendMail.Enabled = true;
                }

                foreach (Command cmd in App.PresenceManager.Actions)
                {
                    Command.QueryCommandState(cmd);
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Opens a new sticker window addressed to the selected user.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                UserPresence user = (UserPresence)listView.SelectedItems[0].Tag;

                var stickerDocument = new StickerDocument { Recipient = UserDocument.FromId(user.UserID) };

                var stictWindow = new StickerWindow { DataSource = stickerDocument };

                stictWindow.Show();
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Looks for an already open calendar window whose key equals either title form for this
        /// user. If one is found, it is restored from minimized, focused and no new frame is
        /// created. Otherwise a new frame of the "ChildFrame.EmployeeCalendar" window class is
        /// opened with the employee ID and caption as parameters.
        /// </summary>
        private void itemCalendar_Click(object sender, EventArgs e)
        {
            try
            {
                UserPresence user = (UserPresence)listView.SelectedItems[0].Tag;

                var name = user.DisplayName;

                var engTitle = name + " - Calendar";
                var rusTitle = name + " - Календарь";

                if (BrowserChildFrameContainer.EmployeeCalendarReferences.Count > 0)
                {
                    var var = BrowserChildFrameContainer.EmployeeCalendarReferences.Keys;

                    foreach (var x in var)
                    {
                        if (x == rusTitle || x == engTitle)
                        {
                            if (BrowserChildFrameContainer.EmployeeCalendarReferences[x].WindowState == FormWindowState.Minimized)
                            {
                                BrowserChildFrameContainer.EmployeeCalendarReferences[x].WindowState = FormWindowState.Normal;
                            }
                            BrowserChildFrameContainer.EmployeeCalendarReferences[x].Focus();
                            return;
                        }
                    }
                }

                var dict = new System.Collections.Hashtable();
                // Throws when the user has no employee, though the Opening handler hides this item
                // in that case.
                dict["@EmployeeID"] = user.EmployeeId.Value;
                dict["Caption"] = user.DisplayName + " - " + Properties.Resources.Calendar;

                var frame = new BrowserChildFrame(App.WindowManager.WindowClasses["ChildFrame.EmployeeCalendar"], dict);
                frame.Show();
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the list view, image list, 30-second timer and context menu. The menu order set
        /// here (note, send mail, separator, actions, separator, calendar, open employee) is what
        /// the Insert at index 1 in OnInitializeActions relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PresenceControl));
            this.timer1 = new Timer(this.components);
            this.imageList = new ImageList(this.components);
            this.listView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.itemSendMail = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.itemActions = new ToolStripMenuItem();
            this.actionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.itemCalendar = new ToolStripMenuItem();
            this.itemOpenEmployee = new ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();

            this.timer1.Interval = 30000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);

            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Online");
            this.imageList.Images.SetKeyName(1, "Busy");
            this.imageList.Images.SetKeyName(2, "Away");
            this.imageList.Images.SetKeyName(3, "Offline");

            this.listView.Activation = ItemActivation.OneClick;
            this.listView.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1});
            resources.ApplyResources(this.listView, "listView");
            // The groups are built here from their captions rather than deserialized from the
            // resources: Mono's ListViewGroup deserializer leaves an empty group without its item
            // list, and adding such a group throws.
            this.listView.Groups.AddRange(new ListViewGroup[] {
				new ListViewGroup("groupOnline", resources.GetString("groupOnline.Header")),
				new ListViewGroup("groupOffline", resources.GetString("groupOffline.Header"))});
            this.listView.HeaderStyle = ColumnHeaderStyle.None;
            this.listView.HotTracking = true;
            this.listView.HoverSelection = true;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.SmallImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.listView.Layout += new LayoutEventHandler(this.listView_Layout);
            this.listView.MouseDown += new MouseEventHandler(this.listView_MouseDown);
            this.listView.Click += new EventHandler(this.listView_Click);
            // Mono's ListView raises Click only for a click on an item's text; MouseUp comes for any click on a row.
            this.listView.MouseUp += new MouseEventHandler(this.listView_Click);

            resources.ApplyResources(this.columnHeader1, "columnHeader1");

            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
				this.toolStripMenuItem2,
				this.itemSendMail,
				this.toolStripSeparator1,
				this.itemActions,
				this.toolStripMenuItem1,
				this.itemCalendar,
				this.itemOpenEmployee});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);

            this.toolStripMenuItem2.Image = Properties.Resources.note;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);

            this.itemSendMail.Image = Properties.Resources.SendEmailPicture;
            this.itemSendMail.Name = "itemSendMail";
            resources.ApplyResources(this.itemSendMail, "itemSendMail");
            this.itemSendMail.Click += new EventHandler(this.itemSendMail_Click);

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");

            this.itemActions.DropDownItems.AddRange(new ToolStripItem[] {
				this.actionsToolStripMenuItem});
            this.itemActions.Name = "itemActions";
            resources.ApplyResources(this.itemActions, "itemActions");

            resources.ApplyResources(this.actionsToolStripMenuItem, "actionsToolStripMenuItem");
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";

            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");

            this.itemCalendar.Image = Properties.Resources.WorkingPeriod_s;
            this.itemCalendar.Name = "itemCalendar";
            resources.ApplyResources(this.itemCalendar, "itemCalendar");
            this.itemCalendar.Click += new EventHandler(this.itemCalendar_Click);

            this.itemOpenEmployee.Image = Properties.Resources.Employee_s;
            this.itemOpenEmployee.Name = "itemOpenEmployee";
            resources.ApplyResources(this.itemOpenEmployee, "itemOpenEmployee");
            this.itemOpenEmployee.Click += new EventHandler(this.itemOpenEmployee_Click);

            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.listView);
            resources.ApplyResources(this, "$this");
            this.Name = "PresenceControl";
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
