/*
 * Shows one data item's presentations as tab buttons above a presentation panel, with a dockable
 * filter panel on the left. RefreshTabControl builds the buttons from the links whose conditions
 * pass, then rebuilds the Go To menu and the page add/remove list. Switching tabs runs the
 * SelectionChanging checks (end edit, save, or validate), then creates the new presentation.
 * OnDetachPresentation and OnAttachPresentation swap the filter control, suspending and resuming
 * panel updates around the change. Filter values go from the layout to the control on attach and
 * back on Apply, optionally persisted per presentation Guid; hidden pages are tracked in a lazily
 * loaded PageState.
 */
using System.Windows.Forms;
using Garrotro.Adf.Data;
using System.ComponentModel.Design;
using System.Drawing;
using Garrotro.Adf.UI.Layout;
using System.ComponentModel;
using Garrotro.Adf.UI.BasicControl;

using Garrotro.Adf.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.GridEX;
using System.Runtime.InteropServices;
using System;
using System.Windows.Forms;
using Janus;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

namespace Garrotro.Adf.UI
{
	public class TabbedChildFrame : FrameWindowBase
	{
		private PresentationBar tabControl;

		private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
		private Janus.Windows.UI.Dock.UIPanelGroup actionsPanel;
		private Janus.Windows.UI.Dock.UIPanel filterPanel;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer filterPanelContainer;
		private Janus.Windows.UI.Dock.UIPanel viewPanel;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer viewPanelContainer;
		private ButtonEx buttonReset;
		private ButtonEx buttonApply;
		private Panel panelFilterContainer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The current presentation's filter control, or null when the presentation has none; owned
		/// and disposed by DetachFilterControl.
		/// </summary>
		private Control filterControl;
		private PresentationPanel presentationPanel;
		private PageState _pageState;
		private bool shown;

		/// <summary>
		/// Set by tabControl_SelectionChanged and cleared in OnPresentationControlCreated, so a
		/// requery only follows tab-driven switches.
		/// </summary>
		private bool selectedIndexChangedFlag = false;

		/// <summary>
		/// Base caption of the filter panel; filterControl_Changed shows it with a trailing "*" and
		/// Apply or Reset restores it.
		/// </summary>
		private string _filterCaption = string.Empty;

		public TabbedChildFrame()
		{
			InitializeComponent();

			// Captures the designer caption before any filter caption replaces it, so the "*"
			// marker has a clean base.
			_filterCaption = filterPanel.Text;

			// caused by uidesigner that design scaled
			// so add somewhere
			Garrotro.Adf.SystemParameters.Scale(filterPanelContainer);
		}

		public TabbedChildFrame(Garrotro.Adf.WindowClass wc, Garrotro.Adf.IContext context, IDataItem dataItem) : base(wc, context, dataItem)
		{
			InitializeComponent();

			_filterCaption = filterPanel.Text;

			// caused by uidesigner that design scaled
			// so add somewhere
			Garrotro.Adf.SystemParameters.Scale(filterPanelContainer);
		}
		
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// The handler is added to a static App event in OnLoad, so it must be removed here
				// or App would keep this frame referenced after disposal.
				Garrotro.Adf.App.DocumentOperationCompleted -= new Garrotro.Adf.DocumentOperationEventHandler(App_DocumentOperationCompleted);

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: the actions group is docked left at 240x677 and holds the filter panel,
		/// and the view panel fills the rest and holds the tab bar and presentation panel. The
		/// Guids link each panel to its dock and floating info.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabbedChildFrame));
			this.tabControl = new PresentationBar();
			this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
			this.actionsPanel = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.filterPanel = new Janus.Windows.UI.Dock.UIPanel();
			this.filterPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.buttonReset = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonApply = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.panelFilterContainer = new System.Windows.Forms.Panel();
			this.viewPanel = new Janus.Windows.UI.Dock.UIPanel();
			this.viewPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.presentationPanel = new PresentationPanel();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.actionsPanel)).BeginInit();
			this.actionsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.filterPanel)).BeginInit();
			this.filterPanel.SuspendLayout();
			this.filterPanelContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.viewPanel)).BeginInit();
			this.viewPanel.SuspendLayout();
			this.viewPanelContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tabControl.Name = "tabControl";
			this.tabControl.ShowItemToolTips = false;
			this.tabControl.SelectionChanging += new System.EventHandler<SelectionChangingEventArgs>(this.tabControl_SelectionChanging);
			this.tabControl.SelectionChanged += new System.EventHandler(this.tabControl_SelectionChanged);
			// 
			// uiPanelManager1
			// 
			resources.ApplyResources(this.uiPanelManager1, "uiPanelManager1");
			this.uiPanelManager1.ContainerControl = this;
			this.uiPanelManager1.DefaultPanelSettings.ActiveCaptionMode = Janus.Windows.UI.Dock.ActiveCaptionMode.OutsideTopRow;
			this.uiPanelManager1.DefaultPanelSettings.CloseButtonVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CloseButtonVisible")));
			this.uiPanelManager1.DefaultPanelSettings.TabStateStyles.FormatStyle.FontBold = Janus.Windows.UI.TriState.False;
			this.uiPanelManager1.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Blue;
			this.uiPanelManager1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
			// 
			// actionsPanel
			// 
			this.actionsPanel.Id = new System.Guid("55a5bd29-315c-4d8e-a1bd-9ead61464df4");
			this.actionsPanel.StaticGroup = true;
			// 
			// filterPanel
			// 
			this.filterPanel.Id = new System.Guid("fde46b83-0065-4b1e-a7b0-f1754de4e6fc");
			this.actionsPanel.Panels.Add(this.filterPanel);
			this.uiPanelManager1.Panels.Add(this.actionsPanel);
			// 
			// viewPanel
			// 
			this.viewPanel.Id = new System.Guid("e068f99a-db03-43e8-80df-cec783b00f49");
			this.uiPanelManager1.Panels.Add(this.viewPanel);
			// 
			// Design Time Panel Info:
			// 
			this.uiPanelManager1.BeginPanelInfo();
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("55a5bd29-315c-4d8e-a1bd-9ead61464df4"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, Janus.Windows.UI.Dock.PanelDockStyle.Left, true, new System.Drawing.Size(240, 677), true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("fde46b83-0065-4b1e-a7b0-f1754de4e6fc"), new System.Guid("55a5bd29-315c-4d8e-a1bd-9ead61464df4"), -1, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("e068f99a-db03-43e8-80df-cec783b00f49"), Janus.Windows.UI.Dock.PanelDockStyle.Fill, new System.Drawing.Size(788, 677), true);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("55a5bd29-315c-4d8e-a1bd-9ead61464df4"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("fde46b83-0065-4b1e-a7b0-f1754de4e6fc"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("e068f99a-db03-43e8-80df-cec783b00f49"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.EndPanelInfo();
			// 
			// actionsPanel
			// 
			resources.ApplyResources(this.actionsPanel, "actionsPanel");
			this.actionsPanel.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.Tab;
			this.actionsPanel.Name = "actionsPanel";
			this.actionsPanel.SelectedPanel = this.filterPanel;
			// 
			// filterPanel
			// 
			this.filterPanel.CaptionFormatStyle.FontBold = Janus.Windows.UI.TriState.False;
			this.filterPanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlContainer;
			this.filterPanel.InnerContainer = this.filterPanelContainer;
			resources.ApplyResources(this.filterPanel, "filterPanel");
			this.filterPanel.Name = "filterPanel";
			// 
			// filterPanelContainer
			// 
			this.filterPanelContainer.Controls.Add(this.buttonReset);
			this.filterPanelContainer.Controls.Add(this.buttonApply);
			this.filterPanelContainer.Controls.Add(this.panelFilterContainer);
			resources.ApplyResources(this.filterPanelContainer, "filterPanelContainer");
			this.filterPanelContainer.Name = "filterPanelContainer";
			// 
			// buttonReset
			// 
			resources.ApplyResources(this.buttonReset, "buttonReset");
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// panelFilterContainer
			// 
			resources.ApplyResources(this.panelFilterContainer, "panelFilterContainer");
			this.panelFilterContainer.BackColor = System.Drawing.SystemColors.Window;
			this.panelFilterContainer.Name = "panelFilterContainer";
			// 
			// viewPanel
			// 
			this.viewPanel.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
			this.viewPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.viewPanel.InnerContainer = this.viewPanelContainer;
			resources.ApplyResources(this.viewPanel, "viewPanel");
			this.viewPanel.Name = "viewPanel";
			// 
			// viewPanelContainer
			// 
			this.viewPanelContainer.Controls.Add(this.presentationPanel);
			this.viewPanelContainer.Controls.Add(this.tabControl);
			resources.ApplyResources(this.viewPanelContainer, "viewPanelContainer");
			this.viewPanelContainer.Name = "viewPanelContainer";
			// 
			// presentationPanel
			// 
			this.presentationPanel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.presentationPanel, "presentationPanel");
			this.presentationPanel.Name = "presentationPanel";
			// 
			// TabbedChildFrame
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.viewPanel);
			this.Name = "TabbedChildFrame";
			this.Controls.SetChildIndex(this.viewPanel, 0);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.actionsPanel)).EndInit();
			this.actionsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.filterPanel)).EndInit();
			this.filterPanel.ResumeLayout(false);
			this.filterPanelContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.viewPanel)).EndInit();
			this.viewPanel.ResumeLayout(false);
			this.viewPanelContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			// Auto-hide comes from app settings; the PanelAutoHideChanged handler writes user
			// changes back.
			this.actionsPanel.AutoHide = Garrotro.Adf.App.Settings.FilterPanelAutoHide;

			this.uiPanelManager1.PanelAutoHideChanged += new Janus.Windows.UI.Dock.PanelActionEventHandler(uiPanelManager1_PanelAutoHideChanged);
			// Converts the designer width to the current display scale; running this again would
			// scale it twice.
			this.actionsPanel.Width = (int)(this.actionsPanel.Width * Garrotro.Adf.SystemParameters.ScaleX);

			Garrotro.Adf.App.DocumentOperationCompleted += new Garrotro.Adf.DocumentOperationEventHandler(App_DocumentOperationCompleted);
		
			base.OnLoad( e );
		}

		private void ClearGoToMenu(MainMenuStrip.TSMenuItem gotoItem)
		{
			if (gotoItem != null)
			{
				foreach (MainMenuStrip.TSMenuItem menuItemChild in gotoItem.DropDownItems)
				{
					// Detaches handlers before the items are dropped, so removed items no longer
					// call back into this frame.
					menuItemChild.Click -= new EventHandler(menuItem_Click);
				}
				gotoItem.DropDownItems.Clear(); // first clear existed items 
			}
		}

		/// <summary>
		/// Fills the Go To submenu with one item per navigator entry, or hides it when there are
		/// fewer than two entries, since one page needs no navigation. Existing items are cleared
		/// first, so repeated calls do not duplicate entries.
		/// </summary>
		internal override void InitializeGoToMenu(INavigator bar)
		{
			if (MainMenuStrip != null)
			{
				MainMenuStrip.TSMenuItem gotoItem = MainMenuStrip.FindMenuItem(Garrotro.Adf.CommandBars.Commands.GoToID);
				if (gotoItem != null)
				{
					ClearGoToMenu(gotoItem);
					Garrotro.Adf.CommandBars.MenuItem[] menuItems = bar.MenuItems;

					if (menuItems.Length > 1)
					{
						foreach (Garrotro.Adf.CommandBars.MenuItem menu in menuItems)
						{
							MainMenuStrip.TSMenuItem menuItem = new MainMenuStrip.TSMenuItem(menu.Command);
							menuItem.Click += new EventHandler(menuItem_Click);
							gotoItem.DropDownItems.Add(menuItem);
						}
					}
					else
						gotoItem.Visible = false;
				}
			}
		}

		private void menuItem_Click(object sender, EventArgs e)
		{
			MainMenuStrip.TSMenuItem menuItem = sender as MainMenuStrip.TSMenuItem;
			// Only Go To items whose Tag holds an int are handled; that int is the button index in
			// tabControl.
			if (menuItem != null && menuItem.Command != null && menuItem.Command.CommandID == Garrotro.Adf.CommandBars.Commands.GoToID && (menuItem.Command.Tag is Int32))
			{
				int index = (int)menuItem.Command.Tag;

				PresentationBarButton currentButton = this.tabControl.Buttons[index];
				if (this.tabControl.SelectedButton != currentButton)
				{
					// A page the user hid is made available again, saved to PageState and
					// settings, and the page list is refreshed before the page is selected.
					if (!currentButton.Available)
					{
						currentButton.Available = true;
						this.PageState[currentButton.Link.OriginalUri] = true;
						UpdatePageState();
						this.tabControl.RefreshAddOrRemovePages();
					}
					this.tabControl.SelectedButton = currentButton;
				}
			}
		}

		/// <summary>
		/// Ctrl+Tab and Ctrl+Shift+Tab move to the next or previous available tab, wrapping around
		/// and skipping unavailable ones. Both combinations are reported as handled even if the
		/// selection does not change.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Control | Keys.Tab))
			{
				int index = tabControl.Buttons.IndexOf(this.tabControl.SelectedButton);
				int resultIndex = index;
				// Tries at most Count-1 offsets. Example: 4 buttons, index 1 selected: Ctrl+Tab
				// tries 2, 3, 0 and stops at the first available one.
				for (int i = 1; i < tabControl.Buttons.Count; i++)
				{
					resultIndex = (tabControl.Buttons.IndexOf(tabControl.SelectedButton) + i) % tabControl.Buttons.Count;
					if (tabControl.Buttons[resultIndex].Available)
						break;
				}

				// When no other button is available, the loop ends on an unavailable index, and
				// this check leaves the selection unchanged.
				if( resultIndex != index && this.tabControl.Buttons[resultIndex].Available)
				{
					this.tabControl.SelectedButton = this.tabControl.Buttons[resultIndex];
				}
			}
			else if (keyData == (Keys.Control | Keys.Shift | Keys.Tab))
			{
				int index = tabControl.Buttons.IndexOf(this.tabControl.SelectedButton);
				int resultIndex = index;
				for (int i = 1; i < tabControl.Buttons.Count; i++)
				{
					// Adding Count before the modulo keeps the result non-negative. Example: 4
					// buttons, index 0 selected, i=1: (0-1+4)%4 = 3.
					resultIndex = (tabControl.Buttons.IndexOf(tabControl.SelectedButton) - i + this.tabControl.Buttons.Count) % this.tabControl.Buttons.Count;
					if (tabControl.Buttons[resultIndex].Available)
						break;
				}

				if( resultIndex != index && this.tabControl.Buttons[resultIndex].Available)
				{
					this.tabControl.SelectedButton = this.tabControl.Buttons[resultIndex];
				}
			}
			else
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			return true;
		}

		private void tabControl_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				this.selectedIndexChangedFlag = true;
				// The flag is set before the presentation is created so
				// OnPresentationControlCreated can tell this switch came from the tab bar.
				this.ActivePresentation = Presentation.CreateInstance(this.tabControl.SelectedButton.Link);
			}
			catch (Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}

		/// <summary>
		/// Decides whether leaving the current tab may proceed; any failed step sets e.Cancel and
		/// the selection stays put.
		/// </summary>
		private void tabControl_SelectionChanging(object sender, SelectionChangingEventArgs e)
		{
			OnPresentationChanging(e);
			if (e.Cancel) return;

			IEditable editable = this.PresentationControl as IEditable;
			if (editable != null)
			{
				if (editable.Dirty)
				{
					try
					{
						// A dirty editable control must commit first; if the commit throws, the
						// switch is cancelled and the error shown.
						editable.EndEdit();
					}
					catch (Exception ex)
					{
						e.Cancel = true;
						Garrotro.Adf.App.ShowError(ex);
					}
				}
			}
			else
			{
				// With State 0 the item must be saved before switching pages; in other states,
				// only dirty data is validated.
				if (this.DataItem.State == 0)
				{
					Command saveCommand = CommandManager.Commands[Garrotro.Adf.CommandBars.Commands.SaveID];
					if (saveCommand.Enabled)
					{
						string key = this.ActivePresentation.Guid.ToString() + "_ShowOptionalMessage";

						// The setting is keyed per presentation Guid; if it is missing, the prompt
						// is shown.
						object showOptionalMessageValue = Garrotro.Adf.App.Settings[key];
						bool showOptionalMessage = true;
						if (showOptionalMessageValue != null)
						{
							showOptionalMessage = ((bool)showOptionalMessageValue);
						}

						if (showOptionalMessage)
						{
							MessageBoxParameters parametrs = new MessageBoxParameters(SR.GetString("SaveIsRequired"), Garrotro.Adf.App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
							parametrs.OptionText = SR.GetString("DonotShowThisMessage");
							parametrs.Checked = false;
							if (Garrotro.Adf.App.ShowMessage(parametrs) == DialogResult.Yes)
							{
								// Stores the inverse of the "do not show" box, so ticking it
								// suppresses the prompt next time. Answering No cancels the switch
								// without saving.
								Garrotro.Adf.App.Settings[key] = !parametrs.Checked;
							}
							else
							{
								e.Cancel = true;
								return;
							}
						}

						// The switch goes ahead only if the save command reports success.
						e.Cancel = !saveCommand.Execute();
					}
					else
					{
						Garrotro.Adf.App.ShowMessage(SR.GetString("EnterRequiredFieldsAndSave"));
						e.Cancel = true;
					}
				}
				else
				{
					e.Cancel = (this.ValidateDirtyState() != ValidationState.Success);
				}
			}
		}

		protected override void OnPresentationControlCreated(EventArgs e)
		{
			// Viewer controls reached through a tab switch get fresh data; the flag is always
			// reset so later control creations do not requery.
			if (PresentationControl is Garrotro.Adf.IViewer && selectedIndexChangedFlag)
			{
				DataItem.Requery();
			}
			selectedIndexChangedFlag = false;

			base.OnPresentationControlCreated(e);
		}

		public void ShowFilterPanel()
		{
			// Records whether the filter panel was already active, and activates it only if it was
			// not.
			shown = this.filterPanel.IsActive;
			this.filterPanel.Parent.Enabled = false;
			this.filterPanel.Parent.Enabled = true;
			if (!shown)
			{
				filterPanel.Activate(); // show filterPanel container
			}
		}

		public bool FilterPanelAvailable
		{
			// False once OnAttachPresentation has closed the panel for a presentation without a
			// filter.
			get { return !filterPanel.Closed; }
		}

		protected override void InitializeFrameWindow()
		{
			base.InitializeFrameWindow();
			RefreshTabControl();
			this.PresentationControlCreated += new EventHandler(TabbedChildFrame_PresentationControlCreated);
			// Requires at least one visible tab after RefreshTabControl, since SelectedButton's
			// Link is used directly.
			this.ActivePresentation = Presentation.CreateInstance(this.tabControl.SelectedButton.Link);
		}

		protected override void OnDataItemChanged()
		{
			RefreshTabControl();
			base.OnDataItemChanged();
		}

		public override void DoRefresh()
		{
			base.DoRefresh();
			RefreshTabControl();
		}

		/// <summary>
		/// Loaded from settings under the window class key plus "_PageState" on first access, then
		/// cached for the frame's lifetime.
		/// </summary>
		internal PageState PageState
		{
			get
			{
				if (_pageState == null)
				{
					string serializedPageState = (string)Garrotro.Adf.App.Settings[this.WindowClass.Key + "_PageState"];
					_pageState = new PageState(serializedPageState);
				}
				return _pageState;
			}
		}

		/// <summary>
		/// Persists the cached PageState under the same settings key it was loaded from.
		/// </summary>
		internal void UpdatePageState()
		{
			Garrotro.Adf.App.Settings[this.WindowClass.Key + "_PageState"] = this.PageState.ToString();
		}

		/// <summary>
		/// Brings tabControl.Buttons in line with the links whose conditions pass, keeping existing
		/// buttons where possible. Example: buttons [A,B,C] with passing links [A,C,D]: B is
		/// removed and i steps back, C matches at 1, and D is appended, giving [A,C,D].
		/// </summary>
		private void RefreshTabControl()
		{
			Common.BeginUpdate(this.tabControl);
			try
			{
				int numberOfLinks = this.LinkManager.Links.Count;
				Link[] allLinks = new Link[numberOfLinks];

				int j = 0;
				for (int i = 0; i < numberOfLinks; i++)
				{
					Link link = this.LinkManager.Links[i];
					bool condition = true;
					// Links without a condition are always shown; others are evaluated against the
					// code instance.
					if (link.Condition.Length > 0)
					{
						condition = this.WindowClass.Code.EvaluateCondition(CodeInstance, link);
					}
					if (condition)
					{
						allLinks[j++] = link;
					}
				}

				// Only the first n entries of allLinks are filled; the rest stay null.
				int n = j;

				for (int i = 0; i < n; i++)
				{
					if (tabControl.Buttons.Count > i && Array.IndexOf(allLinks, tabControl.Buttons[i].Link) < 0)
					{
						// Removing a button shifts the next one into slot i, so i is decremented
						// to check that slot again.
						tabControl.Buttons.RemoveAt(i--);
					}
					else if (tabControl.Buttons.Count <= i)
					{
						PresentationBarButton newButton = new PresentationBarButton(allLinks[i]);
						tabControl.Buttons.Add(newButton);
					}
					else if (tabControl.Buttons[i].Link != allLinks[i])
					{
						PresentationBarButton newButton = new PresentationBarButton(allLinks[i]);
						tabControl.Buttons.Insert(i, newButton);
					}
				}

				// Drops any leftover buttons beyond the n wanted links.
				while (this.tabControl.Buttons.Count > n)
				{
					this.tabControl.Buttons.RemoveAt(this.tabControl.Buttons.Count - 1);
				}

				InitializeGoToMenu(this.tabControl);

				this.tabControl.InitializeAddOrRemovePages();
			}
			finally
			{
				Common.EndUpdate(this.tabControl);
			}

		}

		private void TabbedChildFrame_PresentationControlCreated(object sender, EventArgs e)
		{
			// Unsubscribes itself, so the frame is sized to fit only the first presentation
			// created.
			PresentationControlCreated -= new EventHandler(TabbedChildFrame_PresentationControlCreated);
			System.Drawing.Size size = PresentationControl.Size;
			// A width or height of -1 keeps the control's own size for that dimension.
			if (ActivePresentation.Width != -1) size.Width = ActivePresentation.Width;
			if (ActivePresentation.Height != -1) size.Height = ActivePresentation.Height;
			// Adds 8 pixels of margin plus the tab bar and toolbar heights. Example: a 600x400
			// presentation with a 25 px tab bar and 30 px toolbar gives 608x463.
			this.ClientSize = new Size(size.Width + 8, size.Height + tabControl.Height + this.ToolBar.Height + 8);
		}

		protected override void OnDetachPresentation(EventArgs e)
		{
			// Starts a batch update that OnAttachPresentation ends in its finally block.
			presentationPanel.BeginUpdate();
			
			base.OnDetachPresentation(e);

			presentationPanel.DetachPresentation();

			// The filter control belongs to the outgoing presentation and is disposed along with
			// it.
			DetachFilterControl();
		}
			
		protected override void OnAttachPresentation(EventArgs e)
		{
			try
			{
				// Syncs the tab selection with the presentation being attached, for example one
				// set directly rather than by a tab click.
				for (int i = 0; i < tabControl.Buttons.Count; i++)
				{
					if (tabControl.Buttons[i].Link == this.ActivePresentation.Link)
					{
						tabControl.SelectedButton = tabControl.Buttons[i];
						break;
					}
				}

				base.OnAttachPresentation(e);

				// Only browser controls get a filter control, and only when their layout defines a
				// filter.
				if (this.PresentationControl as IBrowserControl != null) // only if browser control
				{
					PresentationLayout layout = ActivePresentation.Layout;
					if (layout != null && layout.Filter != null)
					{
						// show filter control
						// pass data item cause control can make requery after it
						AttachFilterControl(new Garrotro.Adf.Context(null, DataItem, this), layout);
					}
				}

				presentationPanel.AttachPresentation();

				// Without a filter the whole actions group is closed; otherwise both panels are
				// reopened and the filter panel is brought to the front.
				if (filterControl == null)
				{
					filterPanel.Closed = true;
					actionsPanel.Closed = true;
				}
				else
				{
					actionsPanel.Closed = false;
					this.filterPanel.Closed = false;
					this.actionsPanel.SelectedPanel = this.filterPanel;
				}
			}
			finally
			{
				presentationPanel.EndUpdate();
				this.PresentationControl.Focus();
			}
		}

		protected override void OnCommandExecuted(CommandEventArgs e)
		{
			if (!e.Handled)
			{
				Guid groupID = e.Command.CommandID.Guid;

				if (groupID == Garrotro.Adf.CommandBars.Commands.ViewGroup)
				{
					HandleViewCommand(e);
				}
			}
            // Looks for an open calendar window titled with the employee's FileAs plus either
            // caption; if one is found, it is restored and focused, and base handling is skipped.
            if (e.Command.Name == @"Pjm6.EmployeeCalendars")
            {
                #region Календари сотрудника

                // Uses the first row of the Employee table in the primary selection.
                System.Data.DataRow selectedRow = this.PrimarySelection.DataSet.Tables["Employee"].Rows[0];
                string empFileAs = (string)selectedRow["FileAs"];
                string currentCalendarKeyRu = empFileAs + " - " + @"Календарь";
                string currentCalendarKeyEn = empFileAs + " - " + @"Calendar";

                Dictionary<string, BrowserChildFrame>.KeyCollection allCurrentCalendarKey = BrowserChildFrameContainer.EmployeeCalendarReferences.Keys;
                foreach (string currentCalendarKey in allCurrentCalendarKey)
                {
                    if (currentCalendarKey == currentCalendarKeyRu | currentCalendarKey == currentCalendarKeyEn)
                    {
                        if (BrowserChildFrameContainer.EmployeeCalendarReferences[currentCalendarKey].WindowState == FormWindowState.Minimized)
                            BrowserChildFrameContainer.EmployeeCalendarReferences[currentCalendarKey].WindowState = FormWindowState.Normal;
                        BrowserChildFrameContainer.EmployeeCalendarReferences[currentCalendarKey].Focus();
                        return;
                    }
                }

                #endregion
            }
			base.OnCommandExecuted(e);
			// After a save, save-and-close, or a SmallSet verb, every open calendar window is
			// refreshed, because the saved data may affect them.
			if(e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.SaveID || e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.SaveAndCloseID || e.Command.Verb == CommandVerb.SmallSet)
			{
                #region Обновление открытых календарей

                Dictionary<string, BrowserChildFrame>.KeyCollection allCurrentCalendarKey = BrowserChildFrameContainer.EmployeeCalendarReferences.Keys;
                foreach (string currentCalendarKey in allCurrentCalendarKey)
                {
                    BrowserChildFrameContainer.EmployeeCalendarReferences[currentCalendarKey].DoRefresh();
                }
                #endregion
			}
		}

		private void HandleViewCommand(CommandEventArgs e)
		{
			if (e.Command.CommandID == Garrotro.Adf.CommandBars.Commands.ApplyFilterID)
			{
				this.DoApplyFilter();

				e.Handled = true;
			}
		}

		private void DoApplyFilter()
		{
			// The wait cursor is disposed in finally, so it is removed even if the requery throws.
			WaitCursor cursor = new WaitCursor();
			try
			{
				// force update browser control
				IBrowserControl browser = PresentationControl as IBrowserControl;
				browser.Requery();
				// Moves to the first row only when the requery returned records.
				if (browser.RecordCount != 0) browser.Row = 0;
				PresentationControl.Focus();
			}
			finally
			{
				if (cursor != null) cursor.Dispose();
			}
		}

		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI(e);

			Grid grid = PresentationControl as Grid;
			if(ActivePresentation != null && grid != null)
			{
				// Marks the selected tab as filtered whenever the grid's root table has a filter
				// condition.
				this.tabControl.SelectedButton.Filtered = grid.RootTable.FilterCondition != null;
			}
		}

		/// <summary>
		/// Tab conditions may depend on the loaded document, so the tabs are rebuilt, but only for
		/// operations on this frame's own data item.
		/// </summary>
		private void App_DocumentOperationCompleted(object sender, Garrotro.Adf.DocumentOperationEventArgs e)
		{
			// a new document is loaded in the data set -- refresh the tab control
			if (e.DataItem == this.DataItem)
			{
				RefreshTabControl();
			}
		}

		private void DetachFilterControl()
		{
			if (filterControl != null)
			{
				IFilterControl fc = filterControl as IFilterControl;
				if (fc != null)
				{
					fc.Changed -= new EventHandler(filterControl_Changed);
				}

				filterControl.Parent = null;
				filterControl.Dispose();
				filterControl = null;
			}
		}

		/// <summary>
		/// Builds the filter control from the layout, sizes it and places it in the scroll panel,
		/// fills it with the stored values, and then starts listening for edits.
		/// </summary>
		private void AttachFilterControl(Garrotro.Adf.Context context, PresentationLayout layout)
		{
			ViewFilter filter = layout.Filter;
			if (filter != null && filter.ControlType != null)
			{
				ViewFilterValueCollection filterValues = layout.FilterValues;
				if (Garrotro.Adf.App.Settings.SaveFilterValues)
				{
					// Saved values for this presentation Guid replace the layout defaults only
					// when the setting is on.
					filterValues.LoadFilterLayout(ActivePresentation.Guid);
				}

				// set filter caption
				if (!string.IsNullOrEmpty(filter.Caption))
				{
					this.filterPanel.Text = filter.Caption;
					_filterCaption = filter.Caption;
				}

				IFilterControl filterControl = ViewFilterFactory.CreateControl(layout);
				this.filterControl = (Control)filterControl;

				this.filterControl.Location = new Point(4, 24 /* 4 - filter panel margin top  + 20 - filter panel caption */);
				this.filterControl.Dock = DockStyle.Fill;
				this.filterControl.TabIndex = 0;

				filterControl.Initialize(context);

				// Scaling happens before AutoScrollMinSize is set, so scrolling uses the scaled
				// size.
				Garrotro.Adf.SystemParameters.Scale(this.filterControl);
						
				this.panelFilterContainer.AutoScrollMinSize = this.filterControl.Size;
					
				this.filterControl.Parent = this.panelFilterContainer;
					
				// Values are pushed into the control before Changed is subscribed, so loading them
				// does not mark the caption with "*".
				filterValues.SetFilterControlData(this.filterControl);
				filterValues.GetFilterControlData(this.filterControl);

				filterControl.Changed += new EventHandler(filterControl_Changed);
			}
		}

		private void filterControl_Changed(object sender, EventArgs e)
		{
			// The "*" flags edits that have not been applied yet; Apply and Reset remove it.
			this.filterPanel.Text = _filterCaption + "*";
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			try
			{
				// Reads the control into the layout's values before saving, so the saved layout
				// matches what is applied.
				this.ActivePresentation.Layout.FilterValues.GetFilterControlData(this.filterControl);

				if (Garrotro.Adf.App.Settings.SaveFilterValues)
				{
					this.ActivePresentation.Layout.FilterValues.SaveFilterLayout(this.ActivePresentation.Guid);
				}

				this.filterPanel.Text = _filterCaption;

				// execute apply filter command only if it is possible - i.e. the browser user rights allow
				if (CanExecuteCommand(Garrotro.Adf.CommandBars.Commands.ApplyFilterID))
				{
					// Routes through command handling: OnCommandExecuted passes it to
					// HandleViewCommand, which calls DoApplyFilter.
					ExecuteCommand(Garrotro.Adf.CommandBars.Commands.ApplyFilterID);
				}
			}
			catch (Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}
		
		private void buttonReset_Click(object sender, EventArgs e)
		{
			try
			{
				// Resets the stored values and pushes them to the control, but does not requery;
				// the view changes only on Apply.
				this.ActivePresentation.Layout.FilterValues.Reset();
				this.ActivePresentation.Layout.FilterValues.SetFilterControlData(this.filterControl);

				this.filterPanel.Text = _filterCaption;
			}
			catch (Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			// Updates are suspended only when the close was not cancelled; otherwise the panel
			// stays live.
			if (!e.Cancel)	// avoid flickers or strange appearance on closing
			{
				Common.BeginUpdate(presentationPanel);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			presentationPanel.OnClosed();

			base.OnClosed(e);
		}

		private void uiPanelManager1_PanelAutoHideChanged(object sender, Janus.Windows.UI.Dock.PanelActionEventArgs e)
		{
			try
			{
				// Only the actions group's auto-hide state is persisted; other panels are ignored.
				if (e.Panel == actionsPanel)
				{
					Garrotro.Adf.App.Settings.FilterPanelAutoHide = actionsPanel.AutoHide;
				}
			}
			catch(Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}

	}
}
