using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Web;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Garrotro.Adf.CommandBars;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.UI.WonderBar;
using Garrotro.Adf.Data;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI
{
	public class MainFrame : FrameWindowBase
	{
		private static readonly Guid key = new Guid("B81029AB-EEFE-4eeb-B5BB-3D299A9305BC");

		// local variables
		private Janus.Windows.UI.StatusBar.UIStatusBarPanel text;
		private Janus.Windows.UI.StatusBar.UIStatusBarPanel roles;
		private Janus.Windows.UI.StatusBar.UIStatusBarPanel user;
		private Janus.Windows.UI.StatusBar.UIStatusBarPanel database;
		private Janus.Windows.UI.StatusBar.UIStatusBarPanel server;
		private Janus.Windows.UI.StatusBar.UIStatusBar statusBar;
		private Janus.Windows.UI.StatusBar.UIStatusBarPanel empty;
		private PresentationPanelMain panelPresentation;
		private Garrotro.Adf.CommandBars.NotifyIcon notifyIcon;
		private Rectangle restoreBounds;
		private Timer commandQueueTimer;

		private bool shown;
		private bool sbInitialized; // helps us set the status bar items once.

		private static readonly Icon RolesIcon = new Icon(typeof (MainFrame), "roles.ico");

		public MainFrame()
		{
			InitializeComponent();
		}

		public MainFrame(WindowClass wc, XmlDocument config) : base(wc, config)
		{
			InitializeComponent();

			restoreBounds = Bounds;
			QuickFindPanel quickFindPanel = new QuickFindPanel();
			SystemParameters.Scale(quickFindPanel);
			quickFindPanel.Dock = DockStyle.Fill;
			panelPresentation.QuickFindPanel = quickFindPanel;
			panelPresentation.QuickFindPanelVisible = false;
			UpdateChildOrder();
			UpdateStatusBarInfo();

			XmlNode node = config.SelectSingleNode("framewindow/notify-icon");
			if (node != null)
			{
				notifyIcon = new Garrotro.Adf.CommandBars.NotifyIcon(CommandManager, node);
			}

			CommandManager.Commands.Add(ApplicationCommandCollection.Instance[Commands.QuickFindID].Clone());

			node = config.SelectSingleNode("framewindow/action-panels");
			if (node != null)
			{
				XmlNodeList nodeList = node.SelectNodes("action-panel");
				panelPresentation.Initialize(nodeList);
			}

			// we create the navigator after creating any panels. This is to avoid a race condition in which
			// a zone is created that is also in navigator-layout.xml
			CreateWonderBar();
			
			InitializeGoToMenu(panelPresentation.Navigator);
		}

		public void ShowFilter(bool show, bool focus)
		{
			panelPresentation.ShowFilter(show, focus);
		}

		/// <summary>
		/// Updates the status text in the action panel on the right side.
		/// </summary>
		public void RefreshHeaderText()
		{
			panelPresentation.RefreshHeaderText();
		}

		#region Navigator and FilterPanel

		/// <summary>
		/// Initializes the Navigator from the file system if it exists, or from the default navigator-layout.xml if it doesnt.
		/// </summary>
		private void CreateWonderBar()
		{
			INavigator windowpanel = new WonderBar.WonderBar();
			// Set before Initialize opens the first presentation, whose extension shows in the navigator.
			panelPresentation.Navigator = (WonderBar.WonderBar) windowpanel;
			try
			{
				XmlReader reader = Utils.OpenXmlReader(Path.Combine(App.LocalizedUserAppDataPath, "navigator-layout.xml"));
				try
				{
					windowpanel.Initialize(LinkManager, reader, new Predicate(LinkConditionPredicate), App.Settings.SaveActivePresentationOnExit);
				}
				catch (Exception ex)
				{
					App.ShowError(ex);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
			catch (Exception ex)
			{
				App.LogError(ex);
			}
			Control nav = (Control)windowpanel;
			nav.Dock = System.Windows.Forms.DockStyle.Fill;
			nav.Font = new System.Drawing.Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			nav.Name = "Navigator";
			nav.TabIndex = 2;
			nav.TabStop = false;
			SystemParameters.Scale(nav);
		}

		public override Control Navigator
		{
			get { return panelPresentation.Navigator; }
		}

		public void ShowFilterPanel()
		{
			shown = panelPresentation.FilterPanel.IsActive;
			// this reqires some explanation. It seems that if you just call panelPresentation.FilterPanel.Open, a small
			// flicker occurs (as if the panel is simply hidden and shown again). You have to close it first in order to properly
			// reopen it.
			panelPresentation.ActionPanel.Closed = true;
			panelPresentation.ActionPanel.Closed = false;
			if (!shown)
			{
				panelPresentation.ActionPanel.SelectedPanel = panelPresentation.FilterPanel;
				panelPresentation.FilterPanel.Activate();
			}
		}

		public bool FilterPanelAvailable
		{
			get { return !panelPresentation.FilterPanel.Closed; }
		}

		#endregion
		
		public Garrotro.Adf.CommandBars.NotifyIcon NotifyIcon
		{
			get { return notifyIcon; }
		}

		private void UpdateChildOrder()
		{
			int childIndex = 0;
			Controls.SetChildIndex(panelPresentation, childIndex++);
			Controls.SetChildIndex(ToolBar, childIndex++);
			Controls.SetChildIndex(statusBar, childIndex++);
		}

		public void RefreshStatusBar()
		{
			UpdateStatusBarInfo();
		}

		private void UpdateStatusBarInfo()
		{
			IBrowserControl ibc = PresentationControl as IBrowserControl;

			// handles the item count.
			string textText;
			if (ibc != null)
			{
				// we dont use RecordCount cause reports report incorrect consistently.
				if (ibc is Grid)
					textText = String.Format(Resources.MF_Items, ((Grid) ibc).DataTable.Rows.Count);
				else
					textText = String.Format(Resources.MF_Items, ibc.RecordCount);
				
				if (text.Text != textText)
					text.Text = textText;
			}
			else
			{
				textText = String.Format(Resources.MF_Items, 0);
				if (text.Text != textText)
					text.Text = textText;
			}

			// updates the SB items that persist which are only session dependent.
			if (App.Session != null)
			{

				if (!sbInitialized)
				{
					roles.Icon = RolesIcon;
					roles.Text = string.Empty;
					roles.ToolTipText = App.Session.User.Roles.ToString();
					user.Text = App.Session.User.Name;
					user.ToolTipText = Resources.UserToolTip;
					database.Text = App.Session.Database;
					database.ToolTipText = Resources.DatabaseToolTip;
					server.ToolTipText = Resources.ServerToolTip;
					sbInitialized = true;
				}

				server.Text = !App.Offline ? App.Session.Server : String.Format(Resources.ServerOffline, App.Session.Server);
				server.FormatStyle.ForeColor = !App.Offline ? Color.Empty : Color.Red;

			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (commandQueueTimer != null)
				{
					commandQueueTimer.Enabled = false;
					commandQueueTimer.Tick -= new EventHandler(commandQueueTimer_Tick);
					commandQueueTimer.Dispose();
					commandQueueTimer = null;
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.text = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
			this.roles = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
			this.user = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
			this.database = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
			this.server = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
			this.empty = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
			this.statusBar = new Janus.Windows.UI.StatusBar.UIStatusBar();
			this.panelPresentation = new PresentationPanelMain();
			this.SuspendLayout();
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 488);
			this.statusBar.Name = "statusBar";
			// 
			// text
			// 
			this.text.AutoSize = StatusBarPanelAutoSize.Spring;
			this.text.BorderColor = System.Drawing.Color.Empty;
			this.text.Key = "";
			this.text.ProgressBarValue = 0;
			this.text.Width = 416;
			// 
			// role
			//
			this.roles.Alignment = HorizontalAlignment.Left;
			this.roles.AutoSize = StatusBarPanelAutoSize.Contents;
			this.roles.BorderColor = System.Drawing.Color.Empty;
			this.roles.Key = "";
			this.roles.ProgressBarValue = 0;
			this.roles.Text = "Role1, Role2";
			this.roles.Width = 76;
			//
			// user
			// 
			this.user.Alignment = HorizontalAlignment.Center;
			this.user.AutoSize = StatusBarPanelAutoSize.Contents;
			this.user.BorderColor = System.Drawing.Color.Empty;
			this.user.Key = "";
			this.user.ProgressBarValue = 0;
			this.user.Text = "DYK";
			this.user.Width = 34;
			// 
			// database
			// 
			this.database.Alignment = HorizontalAlignment.Center;
			this.database.AutoSize = StatusBarPanelAutoSize.Contents;
			this.database.BorderColor = System.Drawing.Color.Empty;
			this.database.Key = "";
			this.database.ProgressBarValue = 0;
			this.database.Text = "DB001";
			this.database.Width = 46;

			if(App.Session.ConnectionString.Contains("http://") || App.Session.ConnectionString.Contains("https://"))
			{ this.database.Visible = false; }

			// 
			// server
			// 
			this.server.Alignment = HorizontalAlignment.Center;
			this.server.AutoSize = StatusBarPanelAutoSize.Contents;
			this.server.BorderColor = System.Drawing.Color.Empty;
			this.server.Key = "";
			this.server.ProgressBarValue = 0;
			this.server.Text = "localhost";
			this.server.Width = 57;
			// 
			// empty
			// 
			this.empty.BorderColor = System.Drawing.Color.Empty;
			this.empty.DrawBorder = false;
			this.empty.Key = "";
			this.empty.ProgressBarValue = 0;
			this.empty.Width = 20;
			// 
			// statusBar
			// 
			this.statusBar.Panels.AddRange(new Janus.Windows.UI.StatusBar.UIStatusBarPanel[] {
																								  this.text,
																								  this.roles,
																								  this.user,
																								  this.database,
																								  this.server,
																								  this.empty});
			this.statusBar.Size = new System.Drawing.Size(680, 22);
			this.statusBar.TabIndex = 1;
			this.statusBar.Text = "statusBar";
			this.statusBar.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
			this.statusBar.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Blue;
			// 
			// panelPresentation
			// 
			this.panelPresentation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPresentation.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.panelPresentation.Location = new System.Drawing.Point(0, 0);
			this.panelPresentation.Name = "panelPresentation";
			this.panelPresentation.Navigator = null;
			this.panelPresentation.QuickFindPanel = null;
			this.panelPresentation.Size = new System.Drawing.Size(680, 488);
			this.panelPresentation.TabIndex = 5;
			// 
			// MainFrame
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(680, 510);
			this.Controls.Add(this.panelPresentation);
			this.Controls.Add(this.statusBar);
			this.Name = "MainFrame";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Controls.SetChildIndex(this.statusBar, 0);
			this.Controls.SetChildIndex(this.panelPresentation, 0);
			this.ResumeLayout(false);

		}

		///<summary>
		///Opens the help file relative of the app in the default browser
		///</summary>
		public void OpenLink(string sUrl)
		{
			//Open the link with the default browser for the system.
			try
			{
#if(!CF && !WEBGUI)				
				Process.Start(sUrl);
#endif
			}
			catch (System.Exception ex)
			{
				if (ex.GetType().ToString() != "System.ComponentModel.Win32Exception")
				{
					try
					{
#if(!CF && !WEBGUI)			
						//If the default one is not found then open the link with Internet Explorer.
						ProcessStartInfo p = new ProcessStartInfo("IExplore.exe", sUrl);
						Process.Start(p);
						p = null;
#endif
					}
					catch (System.Exception)
					{
					}
				}
			}
		}

		public void ContextHelp()
		{
			// 1) we allow the help file to be generated per window as well as global, but if there is none for this window we match
			// the help index and use that.

			string file;
			if ((file = panelPresentation.findHelp()) != "")
				OpenLink(App.Context.HelpPath + HttpUtility.UrlEncode(file));
			else
				OpenLink(App.Context.HelpPath + HttpUtility.UrlEncode(App.Context.HelpDefaultIndex));
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				ContextHelp();
				return true;
			}

			if (keyData == (Keys.Control | Keys.OemQuestion) && panelPresentation.QuickFindPanelVisible)
			{
				panelPresentation.QuickFindPanel.Activate();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				this.Activate();

				// this method is protected and the mainframe needs to invoke it so we call it here
				App.Context.Events.InvokeOnStarted(EventArgs.Empty);
				Cursor.Current = Cursors.Default;
				Command cmd = CommandManager.Commands[Commands.HideWhenMinimizedID];
				if (cmd != null)
					cmd.Checked = App.Settings.HideWhenMinimized;

				commandQueueTimer = new Timer();
				commandQueueTimer.Interval = 100;
				commandQueueTimer.Enabled = true;
				commandQueueTimer.Tick += new System.EventHandler(this.commandQueueTimer_Tick);

				this.Closing += new CancelEventHandler(this.CloseOpenForms);

			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				base.OnLoad (e);
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			if (WindowState == FormWindowState.Minimized && App.Settings.HideWhenMinimized)
				this.Hide();
			App.InitializationComplete.Set();
			
			base.OnActivated(e);
		}

		protected override string Key
		{
			get { return key.ToString("B"); }
		}

		public class WindowLayoutData
		{
			public Rectangle Bounds;
			public FormWindowState WindowState;
		}
		
		protected override void SerializeWindowLayout()
		{
			if (App.Context.PersistLayout)
			{
				WindowLayoutData layout = new WindowLayoutData();
				layout.WindowState = WindowState;
				if (WindowState == FormWindowState.Normal)
					layout.Bounds = this.Bounds;
				else
					layout.Bounds = restoreBounds;
				
				// Persist the monitor device ID for the monitor containing most of our Form.
				// Form bounds are adjusted to be expressed relative to that monitor.
				Monitor monitor = Monitor.FromControl(this);
				
				if (monitor != null)
				{
					App.Settings.DefaultMonitor = monitor.Device;
					layout.Bounds.X -= monitor.Bounds.X;
					layout.Bounds.Y -= monitor.Bounds.Y;
				}
				
				Utils.SerializeObject(layout, SerializationFileName);
			}
		}

		protected override void DeserializeWindowLayout()
		{
			if (App.Context.PersistLayout)
			{
				try
				{
					WindowLayoutData layout = (WindowLayoutData)Utils.DeserializeObject(typeof (WindowLayoutData), SerializationFileName);
					if (layout != null)
					{
						Rectangle workingArea;
						Point offset;
						
						// Were we previously on now dis-connected monitor?
						MonitorInfo monitorInfo = new MonitorInfo();
						string defaultMonitor = App.Settings.DefaultMonitor;
						Monitor monitor = monitorInfo.Monitors[defaultMonitor];
						
						if (monitor != null)
						{
							workingArea = monitor.WorkingArea;
							offset = monitor.Bounds.Location;
						}
						else
						{
							workingArea = SystemInformation.WorkingArea;
							offset = Point.Empty;
						}

						// Transform relative to monitor to be relative to virtual screen.
						Rectangle bounds = layout.Bounds;
						bounds.X += offset.X;
						bounds.Y += offset.Y;
						restoreBounds = bounds;

						// Constrain to be completly within working area.
						int left = bounds.Left;
						int top = bounds.Top;
						int right = left + bounds.Width;
						int bottom = top + bounds.Height;

						if (bottom > workingArea.Bottom)
						{
							top = workingArea.Bottom - bounds.Height;
						}

						if (right > workingArea.Right)
						{
							left = workingArea.Right - bounds.Width;
						}

						SetDesktopBounds(left, top, bounds.Width, bounds.Height);

						if (WindowState == FormWindowState.Normal)
						{
							// Set the window state before moving.
							WindowState = layout.WindowState;
						}
					}
					else
					{
						if (WindowState == FormWindowState.Normal)
						{
							WindowState = FormWindowState.Maximized;
						}
					}
				}
				catch (Exception ex)
				{
					App.LogError(ex);
				}
			}
		}

		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI(e);
			UpdateStatusBarInfo();

			ReadingPaneState readingPanelState = panelPresentation.ReadingPaneState;

			if ((ActivePresentation == null) ||	(ActivePresentation.ReadingPaneInfo == null))
			{
				CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneOffID, false);
				CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneRightID, false);
				CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneBottomID, false);
			}
			else
			{
				CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneOffID, true);
				CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneRightID, true);
				CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneBottomID, true);
				CommandManager.CheckCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneOffID, readingPanelState == ReadingPaneState.Off);
				CommandManager.CheckCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneRightID, readingPanelState == ReadingPaneState.Right);
				CommandManager.CheckCommand(Garrotro.Adf.CommandBars.Commands.ReadingPaneBottomID, readingPanelState == ReadingPaneState.Bottom);
			}

			Grid grid = PresentationControl as Grid;
			if ((grid == null) && (PresentationControl is IJanusControl))
			{
				grid = ((IJanusControl)PresentationControl).Target as Grid;
			}

			bool isGridPresentation = !(grid == null);

			CommandManager.EnableCommand(Garrotro.Adf.CommandBars.Commands.QuickFindID, isGridPresentation);
			// There is something wrong in the use of the command manager. Unchecking a command without enabling it first doesnt seem to work 
			panelPresentation.QuickFindPanelVisible = isGridPresentation && CommandManager.Commands[Garrotro.Adf.CommandBars.Commands.QuickFindID].Checked;

			// this updates the control buttons on the action panel if this is a grid.
			if (isGridPresentation)
			{
				panelPresentation.FilterOn = grid.IsFilterApplied;
			}

		}

		private void commandQueueTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				if (commandQueue.Count != 0)
				{
					// since this executes on a separate thread we need to get out of the way right away because we might start running another command child
					// and that will resulting in an infinite loop
					string cmd = (string)commandQueue.Dequeue();
					// this is needed for web based apps cause a null probobaly means that it was dequeud while inside the other thread
					// which is fine cause we just wait for the next time.
					if (cmd != null)
						ExecuteCommand(cmd);
				}
			}
			catch (Exception ex)
			{
				commandQueueTimer.Enabled = false;
				App.ShowError(ex);
				commandQueueTimer.Enabled = true;
			}
		}
		
		protected override void OnCommandExecuted(CommandEventArgs e)
		{
			base.OnCommandExecuted (e);

			if (e.Handled == false)
			{
				Guid key = e.Command.CommandID.Guid;
				if (key == Commands.ViewGroup)
				{
					HandleViewCommand(e);
				}
				else if (e.Command.CommandID == Commands.RestoreID)
				{
					// Restore from tray.
					if (notifyIcon != null)
					{
						notifyIcon.Restore();
						e.Handled = true;
					}
				}
				else if (e.Command.CommandID == Commands.QuickFindID)
				{
					panelPresentation.QuickFindPanel.Activate();
				}
			}
		}

		private void HandleViewCommand(CommandEventArgs e)
		{
			CommandID commandID = e.Command.CommandID;
			
			if (commandID == Commands.StatusBarID)
			{
				statusBar.Visible = e.Command.Checked;
				e.Handled = true;
			}
			else if (commandID == Commands.FilterPaneID)
			{
				DoShowFilterPane(e.Command.Checked, e.Command.Checked);
				e.Handled = true;
			}
			else if (commandID == Commands.ApplyFilterID)
			{
				DoApplyFilter();
				e.Handled = true;
			}
			else if (commandID == Commands.ReadingPaneRightID)
			{
				panelPresentation.ReadingPaneState = ReadingPaneState.Right;
				e.Handled = true;
			}
			else if (commandID == Commands.ReadingPaneBottomID)
			{
				panelPresentation.ReadingPaneState = ReadingPaneState.Bottom;
				e.Handled = true;
			}
			else if (commandID == Commands.ReadingPaneOffID)
			{
				panelPresentation.ReadingPaneState = ReadingPaneState.Off;
				e.Handled = true;
			}
		}
		
		private void DoShowFilterPane(bool show, bool focus)
		{
			panelPresentation.ShowFilter(show, focus);
		}

		protected override void OnResize(EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				restoreBounds = Bounds;
			}
			base.OnResize(e);
		}

		protected override void OnMove(EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				restoreBounds = Bounds;
			}
			base.OnMove(e);
		}

		protected override void OnDetachPresentation(EventArgs e)
		{
			panelPresentation.BeginUpdate();
			
			base.OnDetachPresentation(e);
			panelPresentation.DetachPresentation();

		}

		protected override void OnAttachPresentation(EventArgs e)
		{
			try
			{
				base.OnAttachPresentation(e);

				panelPresentation.AttachPresentation();
				UpdateStatusBarInfo();
			}
			finally
			{
				panelPresentation.EndUpdate();
				PresentationControl.Focus();
			}
		}

		private void DoApplyFilter()
		{
			using (new WaitCursor())
			{
				if (PresentationControl is ReportViewer)
				{
					ReportViewer rv = (ReportViewer) PresentationControl;
					rv.Generated = true;
				}

				IBrowserControl ibc = PresentationControl as IBrowserControl;
				
				ibc.Requery();

				if (ibc.RecordCount != 0)
					ibc.Row = 0;

				PresentationControl.Focus();
				UpdateStatusBarInfo();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			App.RaiseApplicationClosing(this, e);

			if (!e.Cancel)
			{
				FrameWindowBase[] windows = new FrameWindowBase[App.WindowManager.Windows.Count];
				App.WindowManager.Windows.CopyTo(windows, 0);

				foreach (FrameWindowBase window in windows)
				{
					window.Close();
				}

				if (App.WindowManager.Windows.Count > 0)
				{
					e.Cancel = true;
				}

				Shell.RemoveTemporaryFiles();
			}
			
			base.OnClosing (e);
		}

		protected override void SaveNavigatorLayout()
		{
			if (Navigator != null)
			{
				XmlWriter writer = null;
				try
				{
					writer = Utils.CreateXmlWriter(Path.Combine(App.LocalizedUserAppDataPath,"navigator-layout.xml"));
					((INavigator)Navigator).SaveLayout(writer);
				}
				catch (Exception ex)
				{
					App.LogError(ex);
				}
				finally
				{
					if (writer != null)
						writer.Close();
				}
			}
		}

		public void ActivateInstance()
		{
			if (notifyIcon != null)
			{
				notifyIcon.Restore();
			}
			else
			{
				Visible = true;
				if (WindowState == FormWindowState.Minimized)
				{
					WindowState = FormWindowState.Normal;
				}
			}
		}
		
		public void CloseOpenForms(object o, EventArgs e)
		{
			FormCollection openForms = Application.OpenForms;
			for (int i = 0; i < openForms.Count; i++)
			{
				if (openForms[i] != this && !(openForms[i] is AboutDialog) && openForms[i].InvokeRequired)
				{
					CloseOpenFormCallback callback = new CloseOpenFormCallback(CloseOpenForm);
					openForms[i].Invoke(callback, new object[] {openForms[i]});
				}
			}
			if (openForms.Count != 0)
			{
				for (int j = 0; j < openForms.Count; j++)
				{
					if (openForms[j] is AboutDialog && openForms[j].InvokeRequired)
					{
						CloseOpenFormCallback callback = new CloseOpenFormCallback(CloseOpenForm);
						openForms[j].BeginInvoke(callback, new object[] {openForms[j]});
					}
				}
			}
		}

		public void CloseOpenForm(Form f)
		{
			f.Close();
			f.Dispose();
		}

		public delegate void CloseOpenFormCallback(Form f);
	}

}
