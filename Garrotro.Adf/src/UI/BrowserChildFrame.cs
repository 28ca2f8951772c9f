/*
 * Hosts one browser presentation in a frame window. The constructor copies the caller's parameters
 * and builds the inner presentation panel, a hidden quick-find panel and a navigator loaded from a
 * per-user layout file. It then registers the frame under its caption in a static table, which
 * OnClosed clears. OnUpdateUI keeps the reading-pane and quick-find commands in step with the
 * active presentation, and OnCommandExecuted routes view commands to the panel. Parameters whose
 * keys start with "@" feed each data request, and detaching and attaching a presentation bracket a
 * panel BeginUpdate/EndUpdate pair, so a detach must come before an attach.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
    public class BrowserChildFrame : FrameWindowBase
    {
        /// <summary>
        /// Private copy of the constructor parameters; OnDataRequest reads every key as a string,
        /// and the "Caption" entry becomes the window text.
        /// </summary>
        private Hashtable _parameters;
        private System.ComponentModel.IContainer components;
        private PresentationPanelMain panelPresentation;

        public BrowserChildFrame()
        {
            //
            // Required for designer support
            //
            InitializeComponent();
        }

        public BrowserChildFrame(WindowClass wc, IDictionary parameters)
            : base(wc, null, null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Entries are copied, so later changes to the caller's dictionary do not reach this
            // frame.
            _parameters = new Hashtable();
            foreach (DictionaryEntry item in parameters)
                _parameters.Add(item.Key, item.Value);

            // Must run before the lines below, which all use panelPresentation.
            InitializeComponent();

            QuickFindPanel panel = new QuickFindPanel();
            SystemParameters.Scale(panel);
            panel.Dock = DockStyle.Fill;
            panelPresentation.QuickFindPanel = panel;
            // The quick-find panel starts hidden; OnUpdateUI shows it only when a grid is present
            // and the QuickFind command is checked.
            panelPresentation.QuickFindPanelVisible = false;

            UpdateChildOrder();

            // OnUpdateUI and OnCommandExecuted look up the QuickFind command in this frame's
            // CommandManager, so it has to be added here.
            CommandManager.Commands.Add(ApplicationCommandCollection.Instance[Commands.QuickFindID].Clone());

            CreateWonderBar();
            InitializeGoToMenu(panelPresentation.Navigator);
            
			Text = (string)_parameters["Caption"];

			// Registered under the caption; Dictionary.Add throws ArgumentException if another
			// open frame already uses the same caption, and OnClosed removes by the current Text,
			// so the caption should stay unchanged while the frame is open.
			BrowserChildFrameContainer.EmployeeCalendarReferences.Add(Text, this);
        }

        protected override string Key
        {
            get
            {
                return WindowClass.Key;
            }
        }

        private void CreateWonderBar()
        {
            WonderBar.WonderBar wonderbar = new WonderBar.WonderBar();
            string filePath = Path.Combine(App.LocalizedUserAppDataPath, "navigator-layout.xml");
            // The outer catch only logs failures to open the layout file, while the inner catch
            // shows errors from Initialize to the user; in both cases the navigator below is still
            // configured and attached, just without a loaded layout.
            try
            {
                using (XmlReader xr = Garrotro.Adf.Utils.OpenXmlReader(filePath))
                {
                    try
                    {
                        wonderbar.Initialize(LinkManager, xr, new Predicate(this.LinkConditionPredicate), App.Settings.SaveActivePresentationOnExit);
                    }
                    catch (Exception ex)
                    {
                        App.ShowError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex);
            }

            Control control = wonderbar;

            control.Dock = DockStyle.Fill;
            control.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            control.Name = "Navigator";
            control.TabIndex = 2;
            control.TabStop = false;
            SystemParameters.Scale(control);
            panelPresentation.Navigator = (Garrotro.Adf.UI.WonderBar.WonderBar) control;
        }

        /// <summary>
        /// WinForms docks controls from the highest child index down, so the toolbar at index 1
        /// claims its edge first and the Fill-docked panel at index 0 takes the remaining area.
        /// </summary>
        private void UpdateChildOrder()
        {
            int index = 0;
            Controls.SetChildIndex(this.panelPresentation, index++);
            Controls.SetChildIndex(this.ToolBar, index++);
        }

        public override Control Navigator
        {
            get { return panelPresentation.Navigator; }
        }

        protected override void OnUpdateUI(EventArgs e)
        {
            base.OnUpdateUI(e);

            // Reading pane
            ReadingPaneState pane = panelPresentation.ReadingPaneState;
            // The three reading-pane commands are enabled only when the active presentation
            // supplies ReadingPaneInfo, and then exactly one is checked to match the panel's
            // current state.
            if (ActivePresentation == null || ActivePresentation.ReadingPaneInfo == null)
            {
                CommandManager.EnableCommand(Commands.ReadingPaneOffID, false);
                CommandManager.EnableCommand(Commands.ReadingPaneRightID, false);
                CommandManager.EnableCommand(Commands.ReadingPaneBottomID, false);
            }
            else
            {
                CommandManager.EnableCommand(Commands.ReadingPaneOffID, true);
                CommandManager.EnableCommand(Commands.ReadingPaneRightID, true);
                CommandManager.EnableCommand(Commands.ReadingPaneBottomID, true);

                CommandManager.CheckCommand(Commands.ReadingPaneOffID, pane == ReadingPaneState.Off);
                CommandManager.CheckCommand(Commands.ReadingPaneRightID, pane == ReadingPaneState.Right);
                CommandManager.CheckCommand(Commands.ReadingPaneBottomID, pane == ReadingPaneState.Bottom);
            }

            // Filter
            Grid grid = PresentationControl as Grid;
            // The grid is either the presentation control itself or the Target of an IJanusControl
            // wrapper; quick find and the filter indicator work only when one of them yields a
            // Grid.
            if (grid == null)
            {
                IJanusControl janusControl = PresentationControl as IJanusControl;
                if (janusControl != null)
                {
                    grid = janusControl.Target as Grid;
                }
            }

            bool filterCanWork = (grid != null);
            CommandManager.EnableCommand(Commands.QuickFindID, filterCanWork);
            panelPresentation.QuickFindPanelVisible = filterCanWork && CommandManager.Commands[Commands.QuickFindID].Checked;

            if (filterCanWork)
            {
                panelPresentation.FilterOn = grid.IsFilterApplied;
            }
        }

        protected override void OnDetachPresentation(EventArgs e)
        {
            // BeginUpdate here pairs with EndUpdate in OnAttachPresentation, so every detach must
            // be followed by an attach for the panel to resume updating.
            panelPresentation.BeginUpdate();
            base.OnDetachPresentation(e);
            panelPresentation.DetachPresentation();
        }

        protected override void OnAttachPresentation(EventArgs e)
        {
            // The finally block ends the panel update and focuses the new control even if
            // attaching throws.
            try
            {
                base.OnAttachPresentation(e);
                panelPresentation.AttachPresentation();
            }
            finally
            {
                panelPresentation.EndUpdate();
                PresentationControl.Focus();
            }
        }


        protected override void OnDataRequest(AdfCommand command)
        {
            // Only entries whose key starts with "@" are copied into the command parameter of the
            // same name; for example, "@Id" = 5 sets command.Parameters["@Id"].Value to 5, while
            // "Caption" is skipped.
            foreach (DictionaryEntry entry in _parameters)
            {
                String key = (string)entry.Key;
                if (key.StartsWith("@"))
                    command.Parameters[key].Value = entry.Value;
            }
        }

        protected override void OnCommandExecuted(CommandEventArgs e)
        {
            // Base handling runs first, and only commands it leaves unhandled are routed below.
            base.OnCommandExecuted(e);
            if (!e.Handled)
            {
                Guid cmdGroup = e.Command.CommandID.Guid;

                if (cmdGroup == Commands.ViewGroup)
                {
                    HandleViewCommand(e);
                }
                else if (e.Command.CommandID == Commands.QuickFindID)
                {
                    panelPresentation.QuickFindPanel.Activate();
                }
            }
        }

        private void HandleViewCommand(CommandEventArgs e)
        {
            CommandID uid = e.Command.CommandID;

            // The filter pane is shown and focused when the command is checked, and hidden when it
            // is unchecked.
            if (uid == Commands.FilterPaneID)
            {
                DoShowFilterPane(e.Command.Checked, e.Command.Checked);
                e.Handled = true;
                return;
            }

            if (uid == Commands.ApplyFilterID)
            {
                DoApplyFilter();
                e.Handled = true;
                return;
            }



            // Each reading-pane command sets the panel state; OnUpdateUI then works out again
            // which command is checked.
            if (uid == Commands.ReadingPaneRightID)
            {
                panelPresentation.ReadingPaneState = ReadingPaneState.Right;
                e.Handled = true;
            }

            if (uid == Commands.ReadingPaneBottomID)
            {
                panelPresentation.ReadingPaneState = ReadingPaneState.Bottom;
                e.Handled = true;
            }

            if (uid == Commands.ReadingPaneOffID)
            {
                panelPresentation.ReadingPaneState = ReadingPaneState.Off;
                e.Handled = true;
            }
        }

        private void DoShowFilterPane(bool show, bool focus)
        {
            panelPresentation.ShowFilter(show, focus);
        }

        private void DoApplyFilter()
        {
            ReportViewer viewer;
            IBrowserControl browser;

            using (new WaitCursor())
            {
                // A ReportViewer is flagged as generated before the requery runs.
                viewer = PresentationControl as ReportViewer;
                if (viewer != null)
                {
                    viewer.Generated = true;
                }

                // Requery reloads through IBrowserControl, and focus then returns to the
                // presentation; the wait cursor lasts for the whole block.
                browser = PresentationControl as IBrowserControl;
                browser.Requery();
                PresentationControl.Focus();
            }
        }
        protected override void OnClosed(EventArgs e)
        {
			// Removal by the current caption undoes the registration made in the constructor.
			BrowserChildFrameContainer.EmployeeCalendarReferences.Remove(Text);
			
        	base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the panel fills the frame at child index 0, and its action panel starts
        /// closed.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelPresentation = new PresentationPanelMain();
            this.SuspendLayout();
            // 
            // panelPresentation
            // 
            this.panelPresentation.Dock = DockStyle.Fill;
            this.panelPresentation.Font = new System.Drawing.Font("Tahoma", 8.25f);
            this.panelPresentation.Location = new System.Drawing.Point(0, 0);
            this.panelPresentation.Name = "panelPresentation";
            this.panelPresentation.Navigator = null;
            this.panelPresentation.QuickFindPanel = null;
            this.panelPresentation.Size = new System.Drawing.Size(778, 500);
            this.panelPresentation.TabIndex = 0;
            ((Janus.Windows.UI.Dock.UIPanelBase)(this.panelPresentation.ActionPanel)).Closed = true;
            // 
            // BrowserChildFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(778, 500);
            this.Controls.Add(this.panelPresentation);
            this.Name = "BrowserChildFrame";
            this.Text = "BrowserChildFrame";
            this.Controls.SetChildIndex(this.panelPresentation, 0);
            this.ResumeLayout(false);
        }
    }

	/// <summary>
	/// Process-wide table of open frames keyed by caption and shared by every BrowserChildFrame;
	/// the setter replaces the whole table.
	/// </summary>
	internal static class BrowserChildFrameContainer
	{
		private static Dictionary<String, BrowserChildFrame> employeeCalendarReferences = new Dictionary<String, BrowserChildFrame>();
		public static Dictionary<String, BrowserChildFrame> EmployeeCalendarReferences
		{
			get { return employeeCalendarReferences; }
			set { employeeCalendarReferences = value; }
		}
	}
}
