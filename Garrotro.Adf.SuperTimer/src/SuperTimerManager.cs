/*
 * Keeps the application's list of timers and the single timer window, and drives a one-second tray
 * animation while any timer runs. Commands reach it through OnCommandExecuted, which either opens
 * the window or creates and starts a timer, optionally bound to a document record and a contact.
 * The window reaches this same manager and its Timers collection, so timers created there or here
 * share one list. Each tick checks Active, animating the tray icon while it is non-null and
 * restoring the saved icon and text once it turns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.ToolBar;

namespace Garrotro.Adf.UI {
	public class SuperTimerManager : IApplicationExtension, IDisposable {
		private int counter;
		private SuperTimerCollection timers;
		private SuperTimerWindow window;
		private Timer timer;
		private Icon defaultIcon;
		private string defaultText;
		private bool timerActive;

		public SuperTimerManager() {
			// A Windows Forms timer, so ticks arrive on the UI thread once a second (1000 ms) from
			// construction until Dispose.
			timer = new Timer();
			timer.Interval = 1000;
			timer.Enabled = true;
			timer.Tick += new EventHandler(OnTimerTick);
		}

		/// <summary>
		/// Created on first use, so every method that goes through this property works even before
		/// any timer was added.
		/// </summary>
		public SuperTimerCollection Timers {
			get {
				if(timers == null) {
					timers = new SuperTimerCollection();
				}
				return timers;
			}
		}

		public SuperTimer CreateTimer() {
			return CreateTimer(false);
		}

		public SuperTimer CreateTimer(bool persistent) {
			// A null literal binds to the DocumentRecord overload, so this creates an unbound
			// timer and adds it to the collection before the flag is set.
			SuperTimer timer = CreateTimer(null);
			timer.Persistent = persistent;
			return timer;
		}

		public SuperTimer CreateTimer(DocumentRecord documentRecord) {
			SuperTimer timer = new SuperTimer(documentRecord);
			Timers.Add(timer);
			return timer;
		}

		public void Delete(SuperTimer timer) {
			if(!Timers.Contains(timer)) {
				throw new ArgumentException("timer does not belong to the collection");
			}
			timer.Delete();
		}

		public void Start(SuperTimer timer) {
			if(!Timers.Contains(timer)) {
				throw new ArgumentException("timer does not belong to the collection");
			}
			// Every timer in the Started state is paused before the requested one starts; a timer
			// that was already started is paused and then started again.
			foreach(SuperTimer currentTimer in Timers) {
				if(currentTimer.State == SuperTimerState.Started) {
					currentTimer.Pause();
				}
			}
			timer.Start();
		}

		/// <summary>
		/// The first timer in collection order whose IsStarted is true, or null when there is none;
		/// the closing prompt and the tray animation both key off it.
		/// </summary>
		public SuperTimer Active {
			get {
				foreach(SuperTimer timer in Timers) {
					if(timer.IsStarted) {
						return timer;
					}
				}
				return null;
			}
		}

		private void ShowTimers() {
			if(window == null) {
				window = new SuperTimerWindow();
				window.Show();
				// The subscription lets OnWindowClosed clear the field, so the next call builds a
				// fresh window instead of reusing a closed one.
				window.Closed += new EventHandler(OnWindowClosed);
			} else {
				if(!window.Visible) {
					window.Visible = true;
				}
				window.Activate();
			}
		}

		private void OnWindowClosed(object sender, EventArgs e) {
			SuperTimerWindow timerWindow = (SuperTimerWindow)sender;
			timerWindow.Closed -= new EventHandler(OnWindowClosed);
			window = null;
		}

		public void Serialize() {
		}

		/// <summary>
		/// Callers never get null: a missing window is created and shown first.
		/// </summary>
		internal SuperTimerWindow Window {
			get {
				if(window == null) {
					ShowTimers();
				}
				return window;
			}
		}

		private SuperTimer FindTimer(DocumentRecord document) {
			foreach(SuperTimer timer in Timers) {
				// Timers with no record are skipped, and matching uses the record's Equals.
				if(timer.DocumentRecord != null && timer.DocumentRecord.Equals(document)) {
					return timer;
				}
			}
			return null;
		}

		public void OnCommandExecuted(CommandEventArgs e) {
			if(e.Command.Name == "UD.ShowTimers") {
				ShowTimers();
				e.Handled = true;
			} else if(e.Command.CommandID == Commands.CreateTimerAndStartID) {
				e.Handled = true;
				DocumentRecord documentRecord = null;
				if(e.Parameters.ContainsKey("DocumentRecord")) {
					documentRecord = e.Parameters["DocumentRecord"] as DocumentRecord;
				}
				DocumentRecord contact = null;
				if(e.Parameters.ContainsKey("Contact")) {
					contact = e.Parameters["Contact"] as DocumentRecord;
				}
				// The window is shown before any question is asked, so the Window property below
				// already has an instance.
				ShowTimers();
				SuperTimer existingTimer = null;
				if(documentRecord != null) {
					existingTimer = FindTimer(documentRecord);
					if(existingTimer != null) {
						// Yes starts the found timer if it is not running; No and Cancel leave it
						// as it is. In every case existingTimer stays non-null, so no second timer
						// is created for the same record.
						DialogResult dialogResult = App.Question(Properties.Resources.YouHaveThisTimer, MessageBoxButtons.YesNoCancel);
						if(dialogResult == DialogResult.Yes) {
							if(!existingTimer.IsStarted) {
								existingTimer.Start();
							}
						}
					}
				}
				if(existingTimer == null) {
					// Reached with no record, or with a record no timer holds; the new timer is
					// started directly, so other running timers are not paused.
					Window.CreateTimer(documentRecord, contact).Start();
				}
			}
		}

		public void Initialize() {
			App.ApplicationClosing += new System.ComponentModel.CancelEventHandler(OnApplicationClosing);
		}

		public void Deserialize() {
		}

		public void Dispose() {
			timer.Enabled = false;
			timer.Dispose();
		}

		private void OnApplicationClosing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Asked only while a timer is active; answering No cancels the shutdown.
			if(Active != null) {
				if(App.Question(String.Format(Properties.Resources.AppClosing, App.ProductName)) == DialogResult.No) {
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Restores the icon and text captured by the first Animate call and restarts the frame
		/// count at zero.
		/// </summary>
		private void ResetIcon() {
			if(defaultIcon != null && App.NotifyIcon != null) {
				App.NotifyIcon.Icon = defaultIcon;
				App.NotifyIcon.Text = defaultText;
			}
			counter = 0;
		}

		private void Animate() {
			if(App.NotifyIcon != null) {
				// The first animation captures the tray's own icon and text so ResetIcon can put
				// them back later.
				if(defaultIcon == null) {
					defaultIcon = App.NotifyIcon.Icon;
					defaultText = App.NotifyIcon.Text;
				}
				// Cycles through four frames: counter 5 shows frame 1, counter 6 shows frame 2.
				App.NotifyIcon.Icon = Images.SuperTimerIcons[counter % 4];
			}
			counter++;
			SuperTimer timer = Active;
			if(timer != null) {
				string fileAs = timer.FileAs;
				string text;
				// A started timer shows both Duration and CurrentDuration after its name;
				// otherwise only Duration.
				if(timer.IsStarted) {
					text = String.Format("{0}\r\n{1} ({2}/{3})", defaultText, fileAs,
						Common.FormatTimeSpan(timer.Duration),
						Common.FormatTimeSpan(timer.CurrentDuration));
				} else {
					text = String.Format("{0}\r\n{1} ({2})", defaultText, fileAs,
						Common.FormatTimeSpan(timer.Duration));
				}
				// A tray tip holds at most 63 characters.
				App.NotifyIcon.Text = text.Length > 63 ? text.Substring(0, 63) : text;
			}
		}

		private void OnTimerTick(object sender, EventArgs e) {
			try {
				// timerActive remembers whether animation was on at the last tick, so ResetIcon
				// runs once, on the tick when Active turns null.
				if(Active != null && !timerActive) {
					timerActive = true;
				} else if(Active == null && timerActive) {
					ResetIcon();
					timerActive = false;
				}
				if(timerActive) {
					Animate();
				}
			} catch(Exception ex) {
				// The handler is detached while the error box is up, so ticks arriving in its
				// modal message loop raise no further error boxes, and is attached again
				// afterwards.
				timer.Tick -= new EventHandler(OnTimerTick);
				App.ShowError(ex);
				timer.Tick += new EventHandler(OnTimerTick);
			}
		}
	}
}
