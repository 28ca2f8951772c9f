/*
 * Lists announcements grouped by publication age, with toolbar buttons and a context menu to
 * create, open, delete, show archived items and mark items read or unread. On load it registers
 * one image per announcement state, subscribes to document operation events and fills the list;
 * requery, the archive toggle, refresh and matching document operations all reload through
 * ReadAnnouncements. Each list item carries an Announcement in its Tag, and the open, delete and
 * read-state handlers act on the first selected item, updating both the stored document and the
 * item's font.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.Workflow;

namespace Garrotro.ProjectMate.UI {

	public sealed partial class AnnouncementGadget : Gadget {
		/// <summary>
		/// Toolbar items handed to the base class through ToolStripItems; built once in Initialize.
		/// </summary>
		private ToolStripItem[] _items;
		private ToolStripButton _buttonAdd;
		private ToolStripButton _buttonOpen;
		private ToolStripButton _buttonDelete;
		private ToolStripButton _buttonArchive;
		/// <summary>
		/// Bold copy of the control font applied to unread items; SetRead swaps between it and
		/// listView.Font.
		/// </summary>
		private readonly Font _fontBold;
		/// <summary>
		/// Last mouse button pressed on the list, kept because the Click event carries no button,
		/// so ListViewClick can ignore anything but a left click.
		/// </summary>
		private MouseButtons _button;

		public AnnouncementGadget() {
			InitializeComponent();
			// Builds the toolbar buttons, which OnUpdateUI and ReadAnnouncements later read
			// (_buttonOpen, _buttonArchive) without null checks.
			Initialize();
			_fontBold = new Font(Font, FontStyle.Bold);
		}

		protected override ToolStripItem[] ToolStripItems {
			get { return (_items); }
		}

		protected override bool SupportsRequery {
			get { return (true); }
		}

		public override string Text {
			get { return (Properties.Resources.Announcements); }
			// The caption is fixed to the resource string, so assigning it throws.
			set { throw new NotSupportedException(); }
		}

		protected override void OnRequery(EventArgs e) {
			ReadAnnouncements();
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Image keys are "State" plus the state value, the same keys ReadAnnouncements puts on
			// each item, so state 1 shows the image stored under "State1".
			foreach (State state in App.DocumentManager.Documents["Adf.Announcement"].States) {
				imageList.Images.Add("State" + state.Value, state.Image);
			}

			listView.SmallImageList = imageList;

			// Paired with the unsubscribe in OnHandleDestroyed.
			App.DocumentOperationCompleted += AppDocumentOperationCompleted;
			ReadAnnouncements();
		}

		protected override void OnUpdateUI() {
			base.OnUpdateUI();

			// Add exists only for users with ManageAnnouncements and is always enabled then;
			// without it, the New menu item is disabled instead.
			if (_buttonAdd != null) {
				newToolStripMenuItem.Enabled = _buttonAdd.Enabled = true;
			}
			else {
				newToolStripMenuItem.Enabled = false;
			}

			// Open and delete need a selection and a gadget that is not minimized, which is why
			// the handlers below can read SelectedItems[0].
			bool enabled = listView.SelectedIndices.Count > 0 && !Minimized;

			if (_buttonDelete != null) {
				_buttonDelete.Enabled = deleteToolStripMenuItem.Enabled = enabled;
			}
			else {
				deleteToolStripMenuItem.Enabled = false;
			}

			// _buttonOpen is created in both branches of Initialize, so it needs no null check.
			_buttonOpen.Enabled = openToolStripMenuItem.Enabled = enabled;
		}

		protected override void OnHandleDestroyed(EventArgs e) {
			base.OnHandleDestroyed(e);
			App.DocumentOperationCompleted -= AppDocumentOperationCompleted;
		}

		private void AppDocumentOperationCompleted(object sender, DocumentOperationEventArgs e) {
			try {
				// Reloads after any operation on the announcement document except GetByFileAs;
				// errors are shown, not rethrown.
				if (e.Operation != Operation.GetByFileAs && e.DocumentGuid == App.DocumentManager.Documents["Adf.Announcement"].Guid) {
					ReadAnnouncements();
				}
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void ListViewLayout(object sender, LayoutEventArgs e) {
			if (listView.Scrollable) {
				// The single column fills the client width less the scroll bar and 4 pixels, e.g.
				// width 200 with a 17-pixel scroll bar gives 179.
				listView.Columns[0].Width = listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 4;
			}
			else {
				listView.Columns[0].Width = listView.ClientSize.Width - 4;
			}
		}

		private void ListViewClick(object sender, EventArgs e) {
			try {
				// Only a left click opens, and the hit test at the current mouse position means a
				// click on empty space opens nothing.
				if (_button == MouseButtons.Left) {
					Point p = listView.PointToClient(MousePosition);
					ListViewHitTestInfo info = listView.HitTest(p);
					if (info.Item != null) {
						Open(((Announcement)info.Item.Tag).ID);
					}
				}
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void ListViewMouseDown(object sender, MouseEventArgs e) {
			_button = e.Button;
		}

		private void buttonAdd_Click(object sender, EventArgs e) {
			try {
				IDataItem item = App.DocumentManager.Documents["Adf.Announcement"].CreateDataItem(null);
				App.WindowManager.Open(item, null);
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void ButtonDeleteClick(object sender, EventArgs e) {
			try {
				Document document = App.DocumentManager.Documents["Adf.Announcement"];
				// The announcement is deleted only after the user confirms, and the list item is
				// removed only after the document delete succeeds; if it throws, the item stays
				// and the error is shown.
				if (document.QueryDelete() == DialogResult.Yes) {
					ListViewItem item = listView.SelectedItems[0];
					Announcement announcement = (Announcement)item.Tag;
					IDataItem dataItem = document.GetByID(announcement.ID);
					App.DocumentManager.Delete(dataItem);
					listView.Items.Remove(item);
				}
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void ButtonOpenClick(object sender, EventArgs e) {
			try {
				Announcement announcement = (Announcement)listView.SelectedItems[0].Tag;
				Open(announcement.ID);
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void ButtonArchiveClick(object sender, EventArgs e) {
			// Checked is flipped by hand, then the list reloads; ReadAnnouncements reads it to
			// decide whether non-active states are shown.
			_buttonArchive.Checked = !_buttonArchive.Checked;
			OnRequery(EventArgs.Empty);
		}

		private void RefreshToolStripMenuItemClick(object sender, EventArgs e) {
			try {
				OnRequery(EventArgs.Empty);
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// The read/unread items and their separator appear only with a selection, and only the
		/// action opposite to the item's current state is visible.
		/// </summary>
		private void ContextMenuStrip1Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			try {
				if (listView.SelectedItems.Count == 0) {
					markAsReadToolStripMenuItem.Visible = markAsUnreadToolStripMenuItem.Visible = toolStripSeparator1.Visible = false;
				}
				else {
					toolStripSeparator1.Visible = true;
					Announcement announcement = (Announcement)listView.SelectedItems[0].Tag;
					markAsUnreadToolStripMenuItem.Visible = announcement.Read;
					markAsReadToolStripMenuItem.Visible = !announcement.Read;
				}
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void MarkAsReadToolStripMenuItemClick(object sender, EventArgs e) {
			try {
				Announcement announcement = (Announcement)listView.SelectedItems[0].Tag;
				// The Tag is updated only after SetRead succeeds, so the next menu opening offers
				// the opposite action.
				SetRead(announcement.ID, true);
				announcement.Read = true;
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void MarkAsUnreadToolStripMenuItemClick(object sender, EventArgs e) {
			try {
				Announcement announcement = (Announcement)listView.SelectedItems[0].Tag;
				SetRead(announcement.ID, false);
				announcement.Read = false;
			}
			catch (Exception ex) {
				App.ShowError(ex);
			}
		}

		private void Initialize() {
			// Users with ManageAnnouncements get Add, Open, Delete and Archive; everyone else gets
			// only Open and Archive, leaving _buttonAdd and _buttonDelete null.
			if (App.Session.User.HasAccess("ManageAnnouncements")) {
				_buttonAdd = new ToolStripButton(Properties.Resources.Command_New, Properties.Resources.PlusGreen) {
					DisplayStyle = ToolStripItemDisplayStyle.Image,
					Enabled = false
				};
				_buttonAdd.Click += buttonAdd_Click;

				_buttonOpen = new ToolStripButton(Properties.Resources.Command_Open, Properties.Resources.OpenImage) {
					DisplayStyle = ToolStripItemDisplayStyle.Image,
					Enabled = false
				};
				_buttonOpen.Click += ButtonOpenClick;

				_buttonDelete = new ToolStripButton(Properties.Resources.Command_Delete, Properties.Resources.Delete) {
					DisplayStyle = ToolStripItemDisplayStyle.Image,
					Enabled = false
				};
				_buttonDelete.Click += ButtonDeleteClick;

				_buttonArchive = new ToolStripButton(Properties.Resources.Command_ShowArchive, Properties.Resources.ArchiveImage) {
					DisplayStyle = ToolStripItemDisplayStyle.Image
				};
				_buttonArchive.Click += ButtonArchiveClick;

				_items = new ToolStripItem[] { _buttonAdd, _buttonOpen, _buttonDelete, new ToolStripSeparator(), _buttonArchive };
			}
			else {
				_buttonOpen = new ToolStripButton(Properties.Resources.Command_Open, Properties.Resources.OpenImage) {
					DisplayStyle = ToolStripItemDisplayStyle.Image,
					Enabled = false
				};
				_buttonOpen.Click += ButtonOpenClick;

				// Unlike the other branch, this Archive button keeps the default image-and-text
				// style.
				_buttonArchive = new ToolStripButton(Properties.Resources.Command_ShowArchive, Properties.Resources.ArchiveImage);
				_buttonArchive.Click += ButtonArchiveClick;

				_items = new ToolStripItem[] { _buttonOpen, new ToolStripSeparator(), _buttonArchive };
			}
		}

		private void ReadAnnouncements() {
			try {
				// The list is cleared before the query, so a failed query leaves it empty.
				listView.Items.Clear();
				DataSet data = App.DataManager.ExecuteDataSet("adfAnnouncementBrowse", 0);
				// A successful query marks the application online again.
				App.Offline = false;

				bool archive = _buttonArchive.Checked;

				foreach (DataRow row in data.Tables[0].Rows) {
					int state = (int)row["State"];

					// Rows in state 1 are always listed; all other states appear only while
					// Archive is checked.
					if (state == 1 || archive) {
						Announcement announcement = new Announcement((int)row["ID"], state, row["FileAs"].ToString(), (bool)row["Read"], (DateTime)row["PublicationTime"]);

						ListViewItem item = new ListViewItem(announcement.Subject) {
							Tag = announcement,
							ImageKey = "State" + announcement.State
						};

						// Groups are tested newest first and the first match wins, so an item from
						// yesterday lands in Yesterday even though it also falls in this week and
						// month.
						if (announcement.State == 1) {
							DateTime today = DateTime.Today;
							DateTime yesterday = today.AddDays(-1);
							DateTime weekStart = Common.GetStartOfWeek(DateTime.Today);
							DateTime monthStart = new DateTime(today.Year, today.Month, 1);

							if (announcement.Created >= today) {
								item.Group = listView.Groups["groupToday"];
							}
							else if (announcement.Created >= yesterday) {
								item.Group = listView.Groups["groupYesterday"];
							}
							else if (announcement.Created >= weekStart) {
								item.Group = listView.Groups["groupThisWeek"];
							}
							else if (announcement.Created >= monthStart) {
								item.Group = listView.Groups["groupThisMonth"];
							}
							else {
								item.Group = listView.Groups["groupOlder"];
							}
						}
						else {
							// Any state other than 1 goes to Archive regardless of its date.
							item.Group = listView.Groups["groupArchive"];
						}

						if (!announcement.Read) {
							item.Font = _fontBold;
						}

						listView.Items.Add(item);
					}
				}
			}
			catch (SqlException) {
				if (!App.Offline) {
					if (!App.TrySetOnline()) {
						App.Offline = true;
					}
				}
			}
		}

		private void Open(int id) {
			Document document = App.DocumentManager.Documents["Adf.Announcement"];
			IDataItem item = document.GetByID(id);
			// The announcement is marked read before its window opens, then the selected item
			// loses its bold font.
			document.SetRead(id, true);
			App.WindowManager.Open(item, null);
			listView.SelectedItems[0].Font = listView.Font;
		}

		private void SetRead(int id, bool read) {
			Document document = App.DocumentManager.Documents["Adf.Announcement"];
			document.SetRead(id, read);
			// Read items use the list font; unread items use the bold font.
			listView.SelectedItems[0].Font = (read) ? listView.Font : _fontBold;
		}

		/// <summary>
		/// Snapshot of one browse row, held in a list item's Tag; only Read can change after
		/// construction, and ToString returns the subject.
		/// </summary>
		private class Announcement {
			private readonly int _id;
			private readonly int _state;
			private readonly string _subject;
			private bool _read;
			private readonly DateTime _created;

			public Announcement(int id, int state, string subject, bool read, DateTime created) {
				_id = id;
				_state = state;
				_subject = subject;
				_read = read;
				_created = created;
			}

			public int ID {
				get { return (_id); }
			}

			public int State {
				get { return (_state); }
			}

			public string Subject {
				get { return (_subject); }
			}

			public bool Read {
				get { return (_read); }
				internal set { _read = value; }
			}

			public DateTime Created {
				get { return (_created); }
			}

			public override string ToString() {
				return Subject;
			}
		}
	}
}
