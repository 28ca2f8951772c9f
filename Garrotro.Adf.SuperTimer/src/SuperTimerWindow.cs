/*
 * Floating, always-on-top window kept out of the taskbar: a toolbar of timer commands above a
 * scrolling panel holding one SuperTimerButton per timer. Timers live in the manager's collection,
 * reached through Manager; this window only adds buttons and calls the timers. The focused button
 * is the selection, and on each idle pass the toolbar buttons are enabled from its timer's state.
 * Position and size are saved on close relative to the monitor's working area and restored on
 * load, and dropping a document record onto the window creates and starts a timer for it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.ToolBar;
using Garrotro.Adf.UI.Properties;
using ToolBarButton = Garrotro.Adf.UI.ToolBar.ToolBarButton;

namespace Garrotro.Adf.UI {
	public class SuperTimerWindow : FadingWindow {
		/// <summary>
		/// Settings keys; the location is stored as an offset from the working area's top-left
		/// corner, not as screen coordinates.
		/// </summary>
		private const string SuperTimerWindowLocation = "Adf:SuperTimerWindow:Location";
		private const string SuperTimerWindowSize = "Adf:SuperTimerWindow:Size";

		private Garrotro.Adf.UI.ToolBar.ToolBar toolbar;
		private Panel panel;
		private ToolBarButton buttonCreateTimer;
		private ToolBarButton buttonOpen;
		private ToolBarButton buttonStart;
		private ToolBarButton buttonPause;
		private ToolBarButton buttonCreatePersistentTimer;
		private ToolBarButton buttonDelete;
		private ToolBarButton buttonStop;
		/// <summary>
		/// Next tab index for timer buttons, increasing in the order they are added so keyboard
		/// focus follows that order.
		/// </summary>
		private int tabIndex;

		public SuperTimerWindow() {
			InitializeComponent();
			CreateToolbar();
		}

		protected override void Dispose(bool disposing) {
			if(disposing) {
				// Undoes both subscriptions made in OnLoad; the static Idle event would otherwise
				// keep this window reachable after disposal.
				Application.Idle -= new EventHandler(OnUpdateUI);
				App.NotifyIcon.MouseMove -= new MouseEventHandler(NotifyIcon_MouseMove);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperTimerWindow));
            this.SuspendLayout();
            // 
            // SuperTimerWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "SuperTimerWindow";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);

        }

		private void CreateToolbar() {
			// Adding the panel before the toolbar puts the toolbar later in Controls, so the
			// toolbar is docked first and the filling panel takes only the space below it.
			panel = new Panel();
			panel.Dock = DockStyle.Fill;
			panel.AutoScroll = true;
			Controls.Add(panel);

			toolbar = new Garrotro.Adf.UI.ToolBar.ToolBar();
			buttonCreatePersistentTimer = CreateButton("CreateTimer");
			buttonCreatePersistentTimer.Click += new EventHandler(OnCreatePersistentTimer);
			buttonCreateTimer = CreateButton("CreateTimerAndStart");
			buttonCreateTimer.Click += new EventHandler(OnCreateTimer);
			buttonOpen = CreateButton("Open", String.Empty, null);
			buttonOpen.Click += new EventHandler(OnOpenTimer);
			buttonStart = CreateButton("TimerStart");
			// BeginGroup starts a new group before Start and before Delete, splitting the create
			// and open commands, the run-state commands and delete.
			buttonStart.BeginGroup = true;
			buttonStart.Click += new EventHandler(OnStartTimer);
			buttonPause = CreateButton("TimerPause");
			buttonPause.Click += new EventHandler(OnPauseTimer);
			buttonStop = CreateButton("TimerStop");
			buttonStop.Click += new EventHandler(OnStopTimer);
			buttonDelete = CreateButton("Delete");
			buttonDelete.BeginGroup = true;
			buttonDelete.Click += new EventHandler(OnDeleteTimer);

			toolbar.Buttons.AddRange(new ToolBarButton[] { buttonCreatePersistentTimer, buttonCreateTimer, buttonOpen, buttonStart, buttonPause, buttonStop, buttonDelete });
			toolbar.Dock = DockStyle.Top;
			Controls.Add(toolbar);
		}

		internal SuperTimerButton Selected {
			get {
				// The focused timer button is the selection; this is null when focus is on any
				// other control.
				return ActiveControl as SuperTimerButton;
			}
		}

		private ToolBarButton CreateButton(string commandName) {
			return CreateButton(commandName, String.Empty, null);
		}

		private ToolBarButton CreateButton(string commandName, string text, Image image) {
			// A known application command is cloned so the button gets its own copy; an unknown
			// name gets a fresh command with a new random Guid and ID 1, the given text and image,
			// and no shortcut.
			Command command = ApplicationCommandCollection.Instance[commandName];
			if(command == null) {
				command = new Command(new CommandID(Guid.NewGuid(), 1), text, Keys.None, image);
				command.Name = commandName;
			} else {
				command = command.Clone();
			}

			return new ToolBarButton(command);
		}

		internal SuperTimerManager Manager {
			get {
				// Looked up from the extension manager on each use rather than stored.
				return (SuperTimerManager)App.ExtensionManager.GetExtension(typeof(SuperTimerManager));
			}
		}

		protected override void OnLoad(EventArgs e) {
			// Skipped when the application object does not exist, leaving no buttons, no placement
			// and no subscriptions.
			if(App.IsCreated) {
				// Buttons are built from the collection after Refresh, one per timer.
				Manager.Timers.Refresh();
				foreach(SuperTimer timer in Manager.Timers) {
					AddTimerButton(timer);
				}

				// position window
				Rectangle area = SystemInformation.WorkingArea;
				// Restores relative to the monitor that holds the main form, falling back to the
				// primary working area.
				Monitor monitor = Monitor.FromControl(App.Context.MainForm);
				if(monitor != null) {
					area = monitor.WorkingArea;
				}
				object windowLocation = App.Settings[SuperTimerWindowLocation];
				object windowSize = App.Settings[SuperTimerWindowSize];
				// Both settings must be present with the right types; otherwise the window goes to
				// the bottom-right corner of the area.
				if(windowLocation is Point && windowSize is Size) {
					Point point = (Point)windowLocation;
					// Example: a stored offset of (80, 40) on an area starting at (1920, 0) gives
					// (2000, 40).
					this.Location = new Point(area.X + point.X, area.Y + point.Y);
					this.Size = (Size)windowSize;
					// The saved place may lie outside the current area, for example after a
					// monitor change, so it is pulled back inside.
					AdjustLocation();
				} else {
					this.Location = new Point(area.Right - Width, area.Bottom - Height);
				}
				Application.Idle += new EventHandler(OnUpdateUI);
				App.NotifyIcon.MouseMove += new MouseEventHandler(NotifyIcon_MouseMove);
			}
			base.OnLoad(e);
		}

		protected override void OnClosed(EventArgs e) {
			// Saves against the monitor the window is on now, as an offset so that OnLoad can add
			// the area's origin back.
			Monitor monitor = Monitor.FromControl(this);
			Rectangle area = SystemInformation.WorkingArea;
			if(monitor != null) {
				area = monitor.WorkingArea;
			}
			App.Settings[SuperTimerWindowLocation] = new Point(Location.X - area.X, Location.Y - area.Y);
			App.Settings[SuperTimerWindowSize] = Size;
			base.OnClosed(e);
		}

		internal void AddTimerButton(SuperTimer timer) {
			SuperTimerButton button = new SuperTimerButton();
			button.AllowDrop = true;
			button.Timer = timer;
			button.Dock = DockStyle.Top;
			button.TabIndex = tabIndex++;
			panel.Controls.Add(button);
		}

		protected override void OnDragEnter(DragEventArgs drgevent) {
			base.OnDragEnter(drgevent);
			try {
				// Only DocumentRecord data is accepted, and only as a copy; anything else shows
				// the no-drop cursor.
				if(drgevent.Data.GetDataPresent(typeof(DocumentRecord))) {
					drgevent.Effect = DragDropEffects.Copy;
				} else {
					drgevent.Effect = DragDropEffects.None;
				}
			} catch(Exception ex) {
				App.ShowError(ex);
			}
		}

		protected override void OnDragDrop(DragEventArgs drgevent) {
			base.OnDragDrop(drgevent);
			try {
				if(drgevent.Data.GetDataPresent(typeof(DocumentRecord))) {
					DocumentRecord documentRecord = (DocumentRecord)drgevent.Data.GetData(typeof(DocumentRecord));
					// Manager.Start pauses any started timer before starting this one, unlike the
					// toolbar's Start button.
					SuperTimer timer = Manager.CreateTimer(documentRecord);
					AddTimerButton(timer);
					Manager.Start(timer);
				}
			} catch(Exception ex) {
				App.ShowError(ex);
			}
		}

		protected override void OnDragOver(DragEventArgs drgevent) {
			base.OnDragOver(drgevent);
			try {
				if(drgevent.Data.GetDataPresent(typeof(DocumentRecord))) {
					drgevent.Effect = DragDropEffects.Copy;
				} else {
					drgevent.Effect = DragDropEffects.None;
				}
			} catch(Exception ex) {
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Builds a timer that is not persistent, sets only the record and contact that are
		/// non-null, and adds its button; the timer is not started here.
		/// </summary>
		public SuperTimer CreateTimer(DocumentRecord document, DocumentRecord contact) {
			SuperTimer timer = Manager.CreateTimer();
			if(document != null) {
				timer.DocumentRecord = document;
			}
			if(contact != null) {
				timer.Contact = contact;
			}
			AddTimerButton(timer);
			return timer;
		}

		private void OnCreateTimer(object sender, EventArgs e) {
			try {
				SuperTimer timer = Manager.CreateTimer();
				AddTimerButton(timer);
				Manager.Start(timer);
			} catch(Exception ex) {
				App.ShowError(ex);
			}
		}

		private void OnCreatePersistentTimer(object sender, EventArgs e) {
			try {
				SuperTimer timer = Manager.CreateTimer(true);
				AddTimerButton(timer);
				// Put straight into the stopped state instead of being started like the timer made
				// by OnCreateTimer.
				timer.Stop();
			} catch(Exception ex) {
				App.ShowError(ex);
			}
		}

		private void OnDeleteTimer(object sender, EventArgs e) {
			try {
				// After a Yes the button is removed and disposed before its timer is deleted; a
				// button with no timer is only removed.
				if(App.Question(Garrotro.Adf.UI.Properties.Resources.TimerDelete) == DialogResult.Yes) {
					SuperTimerButton button = Selected;
					SuperTimer timer = button.Timer;
					panel.Controls.Remove(button);
					button.Dispose();
					if(timer != null) {
						timer.Delete();
					}
				}
			} catch(Exception ex) {
				App.ShowError(ex);
			}
		}

		private void OnOpenTimer(object sender, EventArgs e) {
			try {
				EditTimer(Selected.Timer);
			} catch(Exception ex) {
				App.ShowError(ex);
			}
		}

		private void EditTimer(SuperTimer timer) {
			using(SuperTimerEditDialog dialog = new SuperTimerEditDialog()) {
				dialog.Timer = timer;
				// The timer is saved only when the edit dialog returns OK; any other result skips
				// the save.
				if(dialog.ShowDialog(App.Context.MainForm) == DialogResult.OK) {
					timer.Save();
				}
			}
		}

		private void OnStartTimer(object sender, EventArgs e) {
			SuperTimerButton button = Selected;
			if(button != null) {
				// Starts the timer directly, so other running timers are not paused.
				button.Timer.Start();
			}
		}

		private void OnPauseTimer(object sender, EventArgs e) {
			SuperTimerButton button = Selected;
			if(button != null) {
				button.Timer.Pause();
			}
		}

		private void OnStopTimer(object sender, EventArgs e) {
			SuperTimerButton button = Selected;
			if(button != null) {
				button.Timer.Stop();
			}
		}

		/// <summary>
		/// Runs on every idle pass: Pause is enabled only for a started timer, Start only when not
		/// started, Stop unless already stopped, and Delete only once stopped.
		/// </summary>
		private void OnUpdateUI(object sender, EventArgs e) {
			SuperTimerButton button = Selected;
			buttonOpen.Enabled = !(button == null);
			buttonPause.Enabled = button != null && button.Timer.IsStarted;
			buttonStart.Enabled = button != null && !button.Timer.IsStarted;
			buttonStop.Enabled = button != null && !button.Timer.IsStopped;
			buttonDelete.Enabled = button != null && button.Timer.IsStopped;
		}

		/// <summary>
		/// Example: on an area running from 0 to 1080, a window whose Bottom is 1200 moves up by
		/// 120. The final Max calls keep the top-left corner inside the area even when the window
		/// is larger than the area.
		/// </summary>
		private void AdjustLocation() {
			Rectangle area = SystemInformation.WorkingArea;
			Monitor monitor = Monitor.FromControl(this);
			if(monitor != null) {
				area = monitor.WorkingArea;
			}

			Point p = this.Location;
			if(Bottom > area.Bottom) {
				p.Y -= Bottom - area.Bottom;
			}
			if(Right > area.Right) {
				p.X -= Right - area.Right;
			}

			p.Y = Math.Max(p.Y, area.Y);
			p.X = Math.Max(p.X, area.X);
			this.Location = p;
		}

		/// <summary>
		/// Repaints every timer button on each tick of the fading window, so they are redrawn with
		/// their timers' current state.
		/// </summary>
		protected override void OnTick(EventArgs e) {
			base.OnTick(e);
			foreach(Control control in panel.Controls) {
				SuperTimerButton button = control as SuperTimerButton;
				if(button != null) {
					button.Invalidate();
				}
			}
		}

		private void NotifyIcon_MouseMove(object sender, MouseEventArgs e) {
			// Moving over the tray icon brings a hidden window back to its transparent state;
			// other states are left alone.
			if(State == FadingWindowState.Hidden) {
				State = FadingWindowState.Transparent;
			}
		}
	}
}
