/*
 * Builds the main presentation layout: a navigator docked left, a quick-find strip on top, an
 * action group on the right holding gadget, filter and favorites panels, and a view group with the
 * active presentation's browse control and an optional reading pane. Initialize creates gadgets
 * from XML nodes, gated on the current user's rights. The parent frame calls DetachPresentation
 * and AttachPresentation around each change of its PresentationControl; attach wires the grid
 * extension, browse control, filter control, data source and reading pane, and detach stores the
 * reading-pane proportions and tears those pieces down. Browser selection changes only set a flag,
 * and the Application.Idle handler refreshes the preview later, so several selection events
 * between idle ticks cause one refresh. Editing the filter adds an asterisk to the filter caption
 * until Apply or Reset clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Janus.Windows.UI.Dock;
using Garrotro.Adf.UI.Layout;
using Janus.Windows.Common;
using Garrotro.Adf.UI.WonderBar;
using System.ComponentModel;
using Janus.Windows.GridEX;
using Garrotro.Adf.Data;
using Janus.Windows.Schedule;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.Services;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI
{
    public partial class PresentationPanelMain : UserControl
    {
        /// <summary>
        /// The browse control cast to IViewer during attach; null when it does not implement
        /// IViewer, and cleared on detach.
        /// </summary>
        IViewer viewerControl;
        /// <summary>
        /// Optional grid extension created from the GridLayout and docked above the browse control;
        /// disposed and cleared on detach.
        /// </summary>
        Control extensionControl;
        /// <summary>
        /// The current filter control, parented to panelFilterContainer; null when the
        /// presentation's layout has no filter or no filter control type.
        /// </summary>
        Control filterControl;
        /// <summary>
        /// Filter caption without the change marker: filterControl_Changed shows it with "*"
        /// appended, Apply and Reset put it back unmarked.
        /// </summary>
        string _filterCaption = string.Empty;
        WonderBar.WonderBar _navigator;
        QuickFindPanel _quickFindPanel;
        /// <summary>
        /// Action panel last selected while the link was not under "Reports"; AttachPresentation
        /// reselects it so the user's gadget choice survives presentation switches.
        /// </summary>
        UIPanel _savegadget;


        public PresentationPanelMain()
        {
            InitializeComponent();

            // To-do panel is closed
            todoPanel.Closed = true;
            favoritesPanel.Closed = true;
            

            // Captured after InitializeComponent so the base caption is the designer text until a
            // filter supplies its own caption.
            _filterCaption = filterPanel.Text;
            SystemParameters.Scale(filterPanelContainer);
        }

        public UIPanel FilterPanel
        {
            get { return filterPanel; }
        }

        /// <summary>
        /// Each node is gated by its "requires" children: with none the gadget is always created,
        /// otherwise the first "right" attribute the user has access to enables it. Example: rights
        /// A and B listed, user holds only B, so A fails, B passes and the gadget is built. A
        /// "requires" node without a "right" attribute never enables anything.
        /// </summary>
        public void Initialize(XmlNodeList nodes)
        {

            foreach (XmlNode node in nodes)
            {
                XmlNodeList requireNodes = node.SelectNodes("requires");
                bool enableControl = requireNodes.Count == 0;
                foreach (XmlNode require in requireNodes)
                {
                    if ((require.Attributes["right"] != null)
                        && App.Session.User.HasAccess(require.Attributes["right"].Value))
                    {
                        enableControl = true;
                        break;
                    }
                }

                if (enableControl)
                {
                    string name = string.Empty;
                    if (node.Attributes["name"] != null)
                        name = node.Attributes["name"].Value;

                    // Every enabled node must carry a "type" attribute; it is resolved and
                    // instantiated with its parameterless constructor, and the cast fails if the
                    // type is not a Gadget.
                    string typeName = node.Attributes["type"].Value;
                    Type type = Common.ResolveType(typeName);
                    Gadget control = (Gadget)Activator.CreateInstance(type);
                    control.CanClose = false;
                    control.CanMinimize = false;
                    control.CaptionDisplayStyle = ToolStripItemDisplayStyle.None;
                    control.Dock = DockStyle.Fill;
                    // Named gadgets go into the two predefined panels and any other name throws;
                    // unnamed gadgets each get a new panel appended to the action group.
                    if (name.Length > 0)
                    {
                        if (name == "ToDo")
                        {
                            control.Parent = todoPanelContainer;
                            todoPanel.Closed = false;
                        }
                        else if (name == "Favorites")
                        {
                            control.Parent = favoritesPanelContainer;
                            favoritesPanel.Closed = false;
                        }
                        else
                        {
                            throw new InvalidOperationException("unsupported action panel " + name);
                        }
                    }
                    else
                    {
                        // create a new panel for the gadget
                        UIPanel panel = new UIPanel();
                        UIPanelInnerContainer container = new UIPanelInnerContainer();
                        // A fresh Guid gives the dynamic panel its own identity in the panel
                        // manager, distinct from the designer-registered ids.
                        panel.Id = Guid.NewGuid();
                        panel.CaptionStyle = PanelCaptionStyle.Formatted;
                        panel.CaptionHeight = 24;
                        actionPanel.Panels.Add(panel);
                        panel.CaptionFormatStyle.FontBold = Janus.Windows.UI.TriState.True;
                        panel.Text = control.Text;
                        // Keeps the panel caption in step with later changes to the gadget's Text.
                        control.TextChanged += control_TextChanged;
                        if (node.Attributes["image"] != null)
                            panel.Image = (System.Drawing.Image)Resolver.GetBitmap(App.BaseUri, node.Attributes["image"].Value);
                        panel.InnerAreaStyle = PanelInnerAreaStyle.Window;
                        panel.InnerContainer = container;
                        control.Parent = container;
                        // Called only for gadgets in dynamic panels, after the gadget has been
                        // parented.
                        control.PostInitialize();
                        panel.Closed = false;
                    }
                }
            }
        }

        /// <summary>
        /// Walks gadget, then inner container, then UIPanel; when the gadget is not parented that
        /// way the cast yields null and the caption is left unchanged.
        /// </summary>
        void control_TextChanged(object sender, EventArgs e)
        {
            UIPanel panel = ((Control)sender).Parent.Parent as UIPanel;
            if (panel != null)
                panel.Text = ((Control)sender).Text;
        }

        /// <summary>
        /// Opens or closes the filter panel.
        /// </summary>
        public void ShowFilter(bool show, bool focus)
        {
            filterPanel.Closed = !show;
        }

        /// <summary>
        /// Null while the control is not on a form; a form that is not a FrameWindowBase makes the
        /// cast throw.
        /// </summary>
        internal FrameWindowBase ParentFrame
        {
            get
            {
                return (FrameWindowBase)this.FindForm();
            }
        }

        public Presentation ActivePresentation
        {
            get { return ParentFrame != null ? ParentFrame.ActivePresentation : null; }
        }

        /// <summary>
        /// The panel takes ownership: the previous quick-find panel is unparented and disposed
        /// before the new one is parented; assigning null just removes the old one.
        /// </summary>
        public QuickFindPanel QuickFindPanel
        {
            get { return _quickFindPanel; }
            set
            {
                if (_quickFindPanel != null)
                {
                    _quickFindPanel.Parent = null;
                    _quickFindPanel.Dispose();
                }
                _quickFindPanel = value;
                if (_quickFindPanel != null)
                {
                    _quickFindPanel.Parent = quickFindPanelContainer;
                }
            }
        }

        /// <summary>
        /// Maps visibility onto the inverse of the panel's Closed flag; hidden from the designer so
        /// it is never serialized.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool QuickFindPanelVisible
        {
            get { return !quickFindUIPanel.Closed; }
            set
            {
                quickFindUIPanel.Closed = !value;
            }
        }

        /// <summary>
        /// Same ownership rule as QuickFindPanel; the SelectedButtonChanged handler is removed
        /// before disposal and hooked onto the new navigator.
        /// </summary>
        public WonderBar.WonderBar Navigator
        {
            get { return _navigator; }
            set
            {
                if (_navigator != null)
                {
                    _navigator.Parent = null;
                    _navigator.SelectedButtonChanged -= OnNavigatorSelectedButtonChanged;
                    _navigator.Dispose();
                }
                _navigator = value;
                if (_navigator != null)
                {
                    _navigator.Parent = navigatorPanelContainer;
                    _navigator.SelectedButtonChanged += OnNavigatorSelectedButtonChanged;
                }
            }
        }

        /// <summary>
        /// Mirrors the selected navigator button's text into the navigator caption, or empties it
        /// when nothing is selected.
        /// </summary>
        void OnNavigatorSelectedButtonChanged(object sender, EventArgs e)
        {
            if (Navigator.SelectedButton != null)
                navigatorPanel.Text = Navigator.SelectedButton.Text;
            else
                navigatorPanel.Text = string.Empty;
        }

        /// <summary>
        /// Detaches this presentation from its docking layout. The parent IFrameWindow of this 
        /// presentation panel will invoke this method when its PresentationControl changes.
        /// </summary>
        public virtual void DetachPresentation()
        {
            if (ActivePresentation != null
                && ActivePresentation.ReadingPaneInfo != null)
            {
                // Stores the reading pane's share of the view group: a preview 300 wide in a view
                // 1000 wide stores 0.3, which InitializeReadingPane multiplies back out.
                if (ReadingPaneState == ReadingPaneState.Right)
                    App.Settings.RightReadingPaneSize = (float)previewPanel.Width / viewPanel.Width;
                else if (ReadingPaneState == ReadingPaneState.Bottom)
                    App.Settings.BottomReadingPaneSize = (float)previewPanel.Height / viewPanel.Height;
                // Unsubscribes from ParentFrame.PresentationControl, so this must run while that
                // is still the control subscribed in AttachPresentation.
                IBrowserControl browser = ParentFrame.PresentationControl as IBrowserControl;
                if (browser != null)
                    browser.SelectionChanged -= browser_SelectionChanged;
                // A null item always clears the reading pane, whatever its state.
                InitializePreview(null);
            }

            if (extensionControl != null)
            {
                Controls.Remove(extensionControl);
                extensionControl.Dispose();
                extensionControl = null;
            }

            DetachFilterControl();
            viewerControl = null;
        }

        /// <summary>
        /// Unhooks Changed and the nested KeyDown handlers before disposing the filter control; the
        /// controls are reached through a FilterBase cast, so an IFilterControl that is not a
        /// FilterBase throws here.
        /// </summary>
        void DetachFilterControl()
        {
            if (filterControl != null)
            {
                IFilterControl filter = filterControl as IFilterControl;
                if (filter != null)
                {
                    filter.Changed -= filterControl_Changed;
                    this.DetachEventFromDropDawnList(((FilterBase)filter).Controls, typeof(DropDownList));
                    this.DetachEventFromDropDawnList(((FilterBase)filter).Controls, typeof(CalendarCombo));
                }
                filterControl.Parent = null;
                filterControl.Dispose();
                filterControl = null;
            }
        }

        /// <summary>
        /// Builds the filter control only when the layout's filter names a control type; saved
        /// values are loaded per presentation Guid when SaveFilterValues is on.
        /// </summary>
        void AttachFilterControl(Context context, PresentationLayout layout)
        {
            ViewFilter filter = layout.Filter;
            if (filter != null && filter.ControlType != null)
            {
                ViewFilterValueCollection filterValues = layout.FilterValues;
                if (App.Settings.SaveFilterValues)
                {
                    filterValues.LoadFilterLayout(ActivePresentation.Guid);
                }

                if (!string.IsNullOrEmpty(filter.Caption))
                {
                    filterPanel.Text = filter.Caption;
                    _filterCaption = filter.Caption;
                }

                // Create the filter control from the specified layout
                IFilterControl newFilterControl = ViewFilterFactory.CreateControl(layout);
                filterControl = (Control)newFilterControl;
                filterControl.Location = new System.Drawing.Point(4, 24);
                filterControl.Dock = DockStyle.Fill;
                filterControl.TabIndex = 0;
                SystemParameters.Scale(filterControl);
                // Set before docking so the container can scroll when the panel is smaller than
                // the filter's scaled size.
                panelFilterContainer.AutoScrollMinSize = filterControl.Size;
                filterControl.Parent = panelFilterContainer;
                // Initialize gets the context only after the control has been parented.
                newFilterControl.Initialize(context);

                // Use the current (initial) values from FilterValues to initialize  
                // the filter control
                filterValues.SetFilterControlData(filterControl);
                // Values are pushed into the control and immediately read back, and Changed is
                // hooked only afterwards, so filling the control during attach never marks the
                // caption with "*".
                filterValues.GetFilterControlData(filterControl);

                // Register an event handler for the filter control's Changed event
                newFilterControl.Changed += filterControl_Changed;
                this.AttachEventToFilterControl(((FilterBase)newFilterControl).Controls, typeof(DropDownList));
                this.AttachEventToFilterControl(((FilterBase)newFilterControl).Controls, typeof(CalendarCombo));
            }
        }

        /// <summary>
        /// Recurses depth-first through every nested control, matching on the simple type name;
        /// only DropDownList and CalendarCombo receive the Enter-key handler and other types are
        /// ignored.
        /// </summary>
        void AttachEventToFilterControl(Control.ControlCollection ctrlCol, Type type)
        {
            if (ctrlCol.Count == 0)
            {
                return;
            }
            foreach (Control c in ctrlCol)
            {
                AttachEventToFilterControl(c.Controls, type);
                if(c.GetType().Name == type.Name)
                {
                    if (type.Name == "DropDownList")
                    {
                        ((DropDownList)c).KeyDown += new KeyEventHandler(FilterControl_KeyDown);
                    }
                    else if (type.Name == "CalendarCombo")
                    {
                        ((CalendarCombo)c).KeyDown += new KeyEventHandler(FilterControl_KeyDown);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Mirrors AttachEventToFilterControl; removing a newly created delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        void DetachEventFromDropDawnList(Control.ControlCollection ctrlCol, Type type)
        {
            if (ctrlCol.Count == 0)
            {
                return;
            }
            foreach (Control c in ctrlCol)
            {
                DetachEventFromDropDawnList(c.Controls, type);
                if (c.GetType().Name == type.Name)
                {
                    if (type.Name == "DropDownList")
                    {
                        ((DropDownList)c).KeyDown -= new KeyEventHandler(FilterControl_KeyDown);
                    }
                    else if (type.Name == "CalendarCombo")
                    {
                        ((CalendarCombo)c).KeyDown -= new KeyEventHandler(FilterControl_KeyDown);
                    }

                }
            }
        }


        /// <summary>
        /// Enter in a filter drop-down or calendar applies the filter through the same path as
        /// clicking Apply.
        /// </summary>
        void FilterControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                buttonApply.PerformClick();
            }
        }

        /// <summary>
        /// Marks the caption (a caption of "Filter" becomes "Filter*") and moves focus to Apply,
        /// unless a direct CalendarCombo child of the filter's active control has focus, so
        /// calendar editing is not interrupted.
        /// </summary>
        void filterControl_Changed(object sender, EventArgs e)
        {
            FilterPanel.Text = _filterCaption + "*";
            Control calendarCombo = null;
            bool hasCacelendarCombo = false;
            Control activeControl = (sender as FilterBase).ActiveControl;
            calendarCombo = activeControl;
            if (activeControl != null && calendarCombo.Controls.Count != 0)
            {
                foreach (Control c in calendarCombo.Controls)
                {
                    if (c is CalendarCombo && c.Focused == true)
                    {
                        hasCacelendarCombo = true;
                    }
                }
            }
            if (hasCacelendarCombo == false)
            {
                buttonApply.Focus();
            }
        }



        /// <summary>
        /// Attaches the active presentation to the docking layout. The parent IFrameWindow of this 
        /// presentation panel will invoke this method when its PresentationControl changes.
        /// </summary>
        public virtual void AttachPresentation()
        {
            // Requires an active presentation; a negative Padding leaves the current dock padding
            // in place.
            Presentation presentation = ActivePresentation;
            RefreshHeaderText();
            if (presentation.Padding >= 0)
                this.DockPadding.All = presentation.Padding;
            Control uiControl = ParentFrame.PresentationControl;
            viewerControl = uiControl as IViewer;

            // attach grid extension
            GridLayout layout = presentation.Layout as GridLayout;
            if (layout != null && layout.GridExtension != null)
            {
                extensionControl = layout.GridExtension.CreateControl(uiControl);
                extensionControl.Dock = DockStyle.Top;
                extensionControl.Name = "gridExtension";
                browsePanelContainer.Controls.Add(extensionControl);
            }
            // attach main browse control, docked after (so below) the grid extension
            browsePanelContainer.Controls.Add(uiControl);
            // The extension is added first and the browse control brought to the front, so the
            // browse control is docked after the extension and takes the space below it.
            uiControl.BringToFront();

            // attach view filter control
            IBrowserControl browser = uiControl as IBrowserControl;
            if (browser != null)
            {
                PresentationLayout presentationLayout = presentation.Layout;
                if (presentationLayout != null && presentationLayout.Filter != null)
                    this.AttachFilterControl(new Context(null, ParentFrame.DataItem, ParentFrame), presentationLayout);
            }

            // programmed selection changes
            IPresentationControl presentationControl = uiControl as IPresentationControl;
            // Assigning Presentation can change the action group's selection, so the selected
            // panel is saved and restored around it.
            if (presentationControl != null)
            {
                UIPanelBase selPanel = actionPanel.SelectedPanel;
                presentationControl.Presentation = presentation;
                actionPanel.SelectedPanel = selPanel;
            }
            // Editors get the frame's data item directly; other controls receive it only through a
            // DataSource property whose type accepts IDataItem.
            IEditor editor = uiControl as IEditor;
            if (editor != null)
            {
                FrameWindowBase frame = ParentFrame;
                editor.DataSource = frame.DataItem;
            }
            else
            {
                PropertyDescriptor pd = TypeDescriptor.GetProperties(uiControl)["DataSource"];
                if (pd != null && typeof(IDataItem).IsAssignableFrom(pd.PropertyType))
                {
                    FrameWindowBase frame = ParentFrame;
                    pd.SetValue(uiControl, frame.DataItem);
                }
            }

            // The remembered gadget panel is reselected; for links whose parent tag is "Reports"
            // the filter panel is selected instead, and actionPanel_SelectedPanelChanged does not
            // record that choice in _savegadget.
            UIPanel savegadget = _savegadget;
            if (filterControl == null)
            {
                filterPanel.Closed = true;
                actionPanel.SelectedPanel = savegadget;
            }
            else
            {
                filterPanel.Closed = false;
                actionPanel.SelectedPanel = savegadget;
                if (GetTagText(Link.Parent) == "Reports")
                {
                    actionPanel.SelectedPanel = filterPanel;
                }
            }
            
            // Lays out the reading pane, then shows the current primary selection and listens for
            // later selection changes.
            InitializeReadingPane();
            if (ActivePresentation.ReadingPaneInfo != null)
            {
                IBrowserControl presentationBrowser = ParentFrame.PresentationControl as IBrowserControl;
                if (presentationBrowser != null)
                {
                    presentationBrowser.SelectionChanged += browser_SelectionChanged;
                    InitializePreview(presentationBrowser.PrimarySelection);
                }
            }
        }

        /// <summary>
        /// Only flags the change; Application_Idle performs the preview refresh.
        /// </summary>
        void browser_SelectionChanged(object sender, EventArgs e)
        {
            selectionChanged = true;
        }

        /// <summary>
        /// Null when there is no frame or the presentation control is not an IPresentationControl.
        /// </summary>
        IDataItem SelectedItem
        {
            get
            {
                if (ParentFrame != null && ParentFrame.PresentationControl is IPresentationControl)
                {
                    IPresentationControl presentation = (IPresentationControl)ParentFrame.PresentationControl;
                    return presentation.PrimarySelection;
                }
                return null;
            }
        }

        /// <summary>
        /// A non-null item is shown only while the reading pane is not Off, so a hidden pane is
        /// never loaded.
        /// </summary>
        private void InitializePreview(IDataItem dataItem)
        {
            if (readingPane != null)
            {
                if (dataItem == null)
                {
                    readingPane.DataSource = dataItem;
                }
                else if (ReadingPaneState != ReadingPaneState.Off)
                {
                    readingPane.DataSource = dataItem;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // in design mode, the application host is null - do not attempt to load the layout
            if (App.IsCreated)
            {
                actionPanel.AutoHide = App.Settings.ActionPanelAutoHide;
                navigatorPanel.AutoHide = App.Settings.NavigatorPanelAutoHide;
                uiPanelManager1.PanelAutoHideChanged += uiPanelManager1_PanelAutoHideChanged;
                Application.Idle += Application_Idle;
            }
            else
            {
                actionPanel.AutoHide = false;
            }
            // Scales designer sizes, truncating: a height of 31 with ScaleY 1.25 gives 38.75,
            // stored as 38.
            quickFindUIPanel.Height = (int)(quickFindUIPanel.Height * SystemParameters.ScaleY);
            actionPanel.Width = (int)(actionPanel.Width * SystemParameters.ScaleX);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Application.Idle is static, so the subscription made in OnLoad has to be removed
            // when the handle goes away.
            Application.Idle -= Application_Idle;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// The flag is cleared only when a browser is found; on any exception the handler
        /// unsubscribes itself, so the error is shown once and idle-time preview refreshes stop.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                if (selectionChanged)
                {
                    IBrowserControl browser = ParentFrame.PresentationControl as IBrowserControl;
                    if (browser != null)
                    {
                        InitializePreview(browser.HasSelection ? browser.PrimarySelection : null);
                        selectionChanged = false;
                    }                    
                }
            }
            catch (Exception exc)
            {
                Application.Idle -= Application_Idle;
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Off whenever there is no active presentation or reading-pane info; the setter stores the
        /// state on the info, then re-lays out the pane and reloads the preview.
        /// </summary>
        internal ReadingPaneState ReadingPaneState
        {
            get
            {
                if (ActivePresentation != null
                    && ActivePresentation.ReadingPaneInfo != null)
                {
                    return ActivePresentation.ReadingPaneInfo.ReadingPaneState;
                }
                return ReadingPaneState.Off;
            }
            set
            {
                if (ActivePresentation != null
                    && ActivePresentation.ReadingPaneInfo != null)
                {
                    ActivePresentation.ReadingPaneInfo.ReadingPaneState = value;
                    InitializeReadingPane();
                    InitializePreview(SelectedItem);
                }
                else
                    InitializeReadingPane();
            }
        }

        /// <summary>
        /// Right sizes the preview by width and every other non-Off state by height, from the
        /// stored fractions: a view 800 wide with RightReadingPaneSize 0.4 gives a preview 320
        /// wide.
        /// </summary>
        void InitializeReadingPane()
        {
            if (ReadingPaneState == ReadingPaneState.Off)
            {
                previewPanel.Closed = true;
            }
            else if (ReadingPaneState == ReadingPaneState.Right)
            {
                previewPanel.Closed = false;
                viewPanel.GroupStyle = PanelGroupStyle.HorizontalTiles;
                previewPanel.Width = (int)(viewPanel.Width * App.Settings.RightReadingPaneSize);
            }
            else
            {
                previewPanel.Closed = false;
                viewPanel.GroupStyle = PanelGroupStyle.VerticalTiles;
                previewPanel.Height = (int)(viewPanel.Height * App.Settings.BottomReadingPaneSize);
            }
        }

        /// <summary>
        /// Pairs with EndUpdate; both delegate to Common for this control.
        /// </summary>
        public void BeginUpdate()
        {
            Common.BeginUpdate(this);
        }

        public void EndUpdate()
        {
            Common.EndUpdate(this);
        }

        /// <summary>
        /// Reads the control's values into FilterValues, optionally saves them under the
        /// presentation Guid, clears the marker, and runs ApplyFilter only if the frame allows it;
        /// errors are reported rather than thrown from the click handler.
        /// </summary>
        void buttonApply_Click(object sender, EventArgs e)
        {
            try
            {
                // apply filter values
                ActivePresentation.Layout.FilterValues.GetFilterControlData(filterControl);
                if (App.Settings.SaveFilterValues)
                {
                    ActivePresentation.Layout.FilterValues.SaveFilterLayout(ActivePresentation.Guid);
                }
                FilterPanel.Text = _filterCaption;
                // execute the command
                if (ParentFrame.CanExecuteCommand(Commands.ApplyFilterID))
                    ParentFrame.ExecuteCommand(Commands.ApplyFilterID);
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Restores default values and pushes them into the control without running the filter
        /// command, so the view keeps the last applied filter until Apply is clicked.
        /// </summary>
        void buttonReset_Click(object sender, EventArgs e)
        {
            try
            {
                // reset filter values
                ActivePresentation.Layout.FilterValues.Reset();
                ActivePresentation.Layout.FilterValues.SetFilterControlData(filterControl);
                FilterPanel.Text = _filterCaption;
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Persists both panels' auto-hide states whenever any panel's auto-hide changes.
        /// </summary>
        private void uiPanelManager1_PanelAutoHideChanged(object sender, PanelActionEventArgs e)
        {
            try
            {
                App.Settings.ActionPanelAutoHide = actionPanel.AutoHide;
                App.Settings.NavigatorPanelAutoHide = navigatorPanel.AutoHide;
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Throws when there is no active presentation.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Link Link
        {
            get { return ActivePresentation.Link; }
        }

        /// <summary>
        /// Write-only; the header is rebuilt only when the value actually changes.
        /// </summary>
        bool filterOn;
        public bool FilterOn
        {
            set
            {
                if (filterOn != value)
                {
                    filterOn = value;
                    RefreshHeaderText();
                }
            }
        }

        /// <summary>
        /// Header text is the link text, replaced by a non-empty INamedPresentation name, with the
        /// Filtered resource suffix added while filterOn is set.
        /// </summary>
        public void RefreshHeaderText()
        {
            viewPanel.Image = this.Link.SmallImage;
            string text = GetLinkText(Link);
            INamedPresentation namedPresentation = ParentFrame.PresentationControl as INamedPresentation;
            if (namedPresentation != null)
            {
                string name = namedPresentation.Name;
                if (!String.IsNullOrEmpty(name))
                    text = name;
            }
            if (filterOn)
            {
                viewPanel.Text = text + Properties.Resources.Filtered;
            }
            else
            {
                viewPanel.Text = text;
            }
        }

        /// <summary>
        /// A link two levels deep shows its parent's text: link C under B under A yields B's text,
        /// while B under a root A yields B's own text.
        /// </summary>
        string GetLinkText(Link link)
        {
            if (link.Parent != null && link.Parent.Parent != null)
            {
                return link.Parent.Text;
            }
            return link.Text;
        }

        /// <summary>
        /// Same parent rule as GetLinkText applied to Tag; a null link gives "".
        /// </summary>
        string GetTagText(Link link)
        {
            if (link != null)
            {
                if (link.Parent != null && link.Parent.Parent != null)
                {
                    return link.Parent.Tag;
                }
                return link.Tag;
            }
            return "";
        }

        /// <summary>
        /// When an auto-hidden group slides open, the gadget in its selected panel is requeried;
        /// any exception raised here is ignored.
        /// </summary>
        private void uiPanelManager1_PanelAutoHideActiveChanged(object sender, PanelActionEventArgs e)
        {
            try
            {
                if (e.Panel.AutoHideActive)
                {
                    UIPanelGroup group = e.Panel as UIPanelGroup;
                    if (group != null)
                    {
                        UIPanel panel = group.SelectedPanel as UIPanel;
                        if(panel != null && panel.InnerContainer.Controls.Count > 0)
                        {
                            Gadget gadget = panel.InnerContainer.Controls[0] as Gadget;
                            if (gadget != null)
                            {
                                gadget.InvokeRequery();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Set by browser_SelectionChanged and consumed by Application_Idle.
        /// </summary>
        bool selectionChanged = false;
        /// <summary>
        /// Remembers the newly selected panel unless the link is under "Reports", and requeries the
        /// gadget held as the panel's first inner control.
        /// </summary>
        private void actionPanel_SelectedPanelChanged(object sender, PanelActionEventArgs e)
        {
            UIPanel panel = e.Panel as UIPanel;
            if (ParentFrame != null && GetTagText(Link.Parent) != "Reports")
            {
                _savegadget = e.Panel as UIPanel;
            }
            
            if (panel != null && panel.InnerContainer.Controls.Count > 0)
            {
                Gadget gadget = panel.InnerContainer.Controls[0] as Gadget;
                if (gadget != null)
                {
                    gadget.InvokeRequery();
                }
            }
        }

        public UIPanelGroup ActionPanel
        {
            get
            {
                return actionPanel;
            }
        }

        /// <summary>
        /// Returns the selected link's help path only for the two report button captions checked
        /// here, and "" otherwise or when the path is null; expects a navigator with a selected
        /// button.
        /// </summary>
        public string findHelp()//获取当前菜单链接的帮助路径
        {
            string buttonText = _navigator.SelectedButton.Text;
            if (buttonText == "Отчеты" || buttonText == "Reports")
            {
                return _navigator.SelectedButton.SelectedLink.Link.ChainLink.HelpPath ?? "";
            }
            else
                return "";
        }
    }
}
