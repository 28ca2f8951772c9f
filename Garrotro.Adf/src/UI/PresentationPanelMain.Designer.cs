namespace Garrotro.Adf.UI
{
    partial class PresentationPanelMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresentationPanelMain));
            Janus.Windows.Common.JanusColorScheme janusColorScheme1 = new Janus.Windows.Common.JanusColorScheme();
            this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.navigatorPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.navigatorPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.quickFindUIPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.quickFindPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.actionPanel = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.todoPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.todoPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.filterPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.filterPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.buttonReset = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonApply = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.panelFilterContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.favoritesPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.favoritesPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.viewPanel = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.browsePanel = new Janus.Windows.UI.Dock.UIPanel();
            this.browsePanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.previewPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.previewPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.readingPane = new ReadingPane();
            this.visualStyleManager1 = new Janus.Windows.Common.VisualStyleManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigatorPanel)).BeginInit();
            this.navigatorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.quickFindUIPanel)).BeginInit();
            this.quickFindUIPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionPanel)).BeginInit();
            this.actionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.todoPanel)).BeginInit();
            this.todoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterPanel)).BeginInit();
            this.filterPanel.SuspendLayout();
            this.filterPanelContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.favoritesPanel)).BeginInit();
            this.favoritesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewPanel)).BeginInit();
            this.viewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.browsePanel)).BeginInit();
            this.browsePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPanel)).BeginInit();
            this.previewPanel.SuspendLayout();
            this.previewPanelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanelManager1
            // 
            resources.ApplyResources(this.uiPanelManager1, "uiPanelManager1");
            this.uiPanelManager1.ContainerControl = this;
            this.uiPanelManager1.DefaultPanelSettings.ActiveCaptionMode = Janus.Windows.UI.Dock.ActiveCaptionMode.Never;
            this.uiPanelManager1.DefaultPanelSettings.CaptionFormatStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.uiPanelManager1.DefaultPanelSettings.CloseButtonVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CloseButtonVisible")));
            this.uiPanelManager1.DefaultPanelSettings.InnerContainerFormatStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.uiPanelManager1.DefaultPanelSettings.TabStateStyles.FormatStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.uiPanelManager1.DefaultPanelSettings.TabStateStyles.FormatStyle.FontBold = Janus.Windows.UI.TriState.True;
            this.uiPanelManager1.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Silver;
            this.uiPanelManager1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            this.uiPanelManager1.VisualStyleManager = this.visualStyleManager1;
            this.uiPanelManager1.PanelAutoHideActiveChanged += new Janus.Windows.UI.Dock.PanelActionEventHandler(this.uiPanelManager1_PanelAutoHideActiveChanged);
            this.navigatorPanel.Id = new System.Guid("d9e34782-e5f2-49e6-925e-d6145fc23750");
            this.uiPanelManager1.Panels.Add(this.navigatorPanel);
            this.quickFindUIPanel.Id = new System.Guid("0d3dfa28-8a42-42c6-a4af-b5d02f3379b3");
            this.uiPanelManager1.Panels.Add(this.quickFindUIPanel);
            this.actionPanel.Id = new System.Guid("12b2d8d7-3642-4f85-88d2-6def0bbe4ebd");
            this.actionPanel.StaticGroup = true;
            this.todoPanel.Id = new System.Guid("75f2abee-cbf6-4cde-b874-1c390543e033");
            this.actionPanel.Panels.Add(this.todoPanel);
            this.filterPanel.Id = new System.Guid("2533cea4-b15f-4925-84d4-7dd0d345c9c1");
            this.actionPanel.Panels.Add(this.filterPanel);
            this.favoritesPanel.Id = new System.Guid("680848f8-1b76-41fe-872c-c1c24c8e1ab7");
            this.actionPanel.Panels.Add(this.favoritesPanel);
            this.uiPanelManager1.Panels.Add(this.actionPanel);
            this.viewPanel.Id = new System.Guid("e57529f8-d607-4bcd-8d78-0bcd44709d3e");
            this.viewPanel.StaticGroup = true;
            this.browsePanel.Id = new System.Guid("5c5396a1-988d-4f10-8fc3-4d02291e5b36");
            this.viewPanel.Panels.Add(this.browsePanel);
            this.previewPanel.Id = new System.Guid("52dff2bc-e368-4f58-bd47-4e22cc792183");
            this.viewPanel.Panels.Add(this.previewPanel);
            this.uiPanelManager1.Panels.Add(this.viewPanel);
            // 
            // Design Time Panel Info
            // 
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("d9e34782-e5f2-49e6-925e-d6145fc23750"), Janus.Windows.UI.Dock.PanelDockStyle.Left, new System.Drawing.Size(240, 502), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("0d3dfa28-8a42-42c6-a4af-b5d02f3379b3"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(498, 31), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("12b2d8d7-3642-4f85-88d2-6def0bbe4ebd"), Janus.Windows.UI.Dock.PanelGroupStyle.OutlookNavigator, Janus.Windows.UI.Dock.PanelDockStyle.Right, true, new System.Drawing.Size(235, 471), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("75f2abee-cbf6-4cde-b874-1c390543e033"), new System.Guid("12b2d8d7-3642-4f85-88d2-6def0bbe4ebd"), 77, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("2533cea4-b15f-4925-84d4-7dd0d345c9c1"), new System.Guid("12b2d8d7-3642-4f85-88d2-6def0bbe4ebd"), 77, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("680848f8-1b76-41fe-872c-c1c24c8e1ab7"), new System.Guid("12b2d8d7-3642-4f85-88d2-6def0bbe4ebd"), 77, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("e57529f8-d607-4bcd-8d78-0bcd44709d3e"), Janus.Windows.UI.Dock.PanelGroupStyle.VerticalTiles, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(263, 471), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("5c5396a1-988d-4f10-8fc3-4d02291e5b36"), new System.Guid("e57529f8-d607-4bcd-8d78-0bcd44709d3e"), 225, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("52dff2bc-e368-4f58-bd47-4e22cc792183"), new System.Guid("e57529f8-d607-4bcd-8d78-0bcd44709d3e"), 251, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("12b2d8d7-3642-4f85-88d2-6def0bbe4ebd"), Janus.Windows.UI.Dock.PanelGroupStyle.OutlookNavigator, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("75f2abee-cbf6-4cde-b874-1c390543e033"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("e57529f8-d607-4bcd-8d78-0bcd44709d3e"), Janus.Windows.UI.Dock.PanelGroupStyle.VerticalTiles, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("5c5396a1-988d-4f10-8fc3-4d02291e5b36"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("52dff2bc-e368-4f58-bd47-4e22cc792183"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("2533cea4-b15f-4925-84d4-7dd0d345c9c1"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("680848f8-1b76-41fe-872c-c1c24c8e1ab7"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("d9e34782-e5f2-49e6-925e-d6145fc23750"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("0d3dfa28-8a42-42c6-a4af-b5d02f3379b3"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();
            // 
            // navigatorPanel
            // 
            this.navigatorPanel.CaptionFormatStyle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.navigatorPanel.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.Formatted;
            this.navigatorPanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
            this.navigatorPanel.InnerContainer = this.navigatorPanelContainer;
            resources.ApplyResources(this.navigatorPanel, "navigatorPanel");
            this.navigatorPanel.Name = "navigatorPanel";
            // 
            // navigatorPanelContainer
            // 
            resources.ApplyResources(this.navigatorPanelContainer, "navigatorPanelContainer");
            this.navigatorPanelContainer.Name = "navigatorPanelContainer";
            // 
            // quickFindUIPanel
            // 
            this.quickFindUIPanel.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.quickFindUIPanel.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.quickFindUIPanel.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.quickFindUIPanel.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
            this.quickFindUIPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.quickFindUIPanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Window;
            this.quickFindUIPanel.InnerContainer = this.quickFindPanelContainer;
            resources.ApplyResources(this.quickFindUIPanel, "quickFindUIPanel");
            this.quickFindUIPanel.Name = "quickFindPanel";
            // 
            // quickFindPanelContainer
            // 
            resources.ApplyResources(this.quickFindPanelContainer, "quickFindPanelContainer");
            this.quickFindPanelContainer.Name = "quickFindPanelContainer";
            // 
            // actionPanel
            // 
            this.actionPanel.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.OutlookNavigator;
            resources.ApplyResources(this.actionPanel, "actionPanel");
            this.actionPanel.Name = "actionPanel";
            this.actionPanel.SelectedPanel = this.todoPanel;
            this.actionPanel.SelectedPanelChanged += new Janus.Windows.UI.Dock.PanelActionEventHandler(this.actionPanel_SelectedPanelChanged);
            // 
            // todoPanel
            // 
            this.todoPanel.CaptionFormatStyle.FontBold = Janus.Windows.UI.TriState.True;
            resources.ApplyResources(this.todoPanel, "todoPanel");
            this.todoPanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Window;
            this.todoPanel.InnerContainer = this.todoPanelContainer;
            this.todoPanel.Name = "todoPanel";
            this.todoPanel.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.Formatted;
            this.todoPanel.CaptionHeight = 24;
            // 
            // todoPanelContainer
            // 
            resources.ApplyResources(this.todoPanelContainer, "todoPanelContainer");
            this.todoPanelContainer.Name = "todoPanelContainer";
            // 
            // filterPanel
            // 
            this.filterPanel.CaptionFormatStyle.FontBold = Janus.Windows.UI.TriState.True;
            resources.ApplyResources(this.filterPanel, "filterPanel");
            this.filterPanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
            this.filterPanel.InnerContainer = this.filterPanelContainer;
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.Formatted;
            this.filterPanel.CaptionHeight = 24;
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
            this.buttonReset.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Silver;
            this.buttonReset.VisualStyleManager = this.visualStyleManager1;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Silver;
            this.buttonApply.VisualStyleManager = this.visualStyleManager1;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // panelFilterContainer
            // 
            resources.ApplyResources(this.panelFilterContainer, "panelFilterContainer");
            this.panelFilterContainer.BackColor = System.Drawing.SystemColors.Window;
            this.panelFilterContainer.Name = "panelFilterContainer";
            // 
            // favoritesPanel
            // 
            this.favoritesPanel.AllowDrop = true;
            this.favoritesPanel.CaptionFormatStyle.FontBold = Janus.Windows.UI.TriState.True;
            resources.ApplyResources(this.favoritesPanel, "favoritesPanel");
            this.favoritesPanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Window;
            this.favoritesPanel.InnerContainer = this.favoritesPanelContainer;
            this.favoritesPanel.Name = "favoritesPanel";
            this.favoritesPanel.TabStateStyles.FormatStyle.FontBold = Janus.Windows.UI.TriState.True;
            this.favoritesPanel.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.Formatted;
            this.favoritesPanel.CaptionHeight = 24;
            // 
            // favoritesPanelContainer
            // 
            resources.ApplyResources(this.favoritesPanelContainer, "favoritesPanelContainer");
            this.favoritesPanelContainer.Name = "favoritesPanelContainer";
            // 
            // viewPanel
            // 
            this.viewPanel.CaptionFormatStyle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
            this.viewPanel.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.Formatted;
            resources.ApplyResources(this.viewPanel, "viewPanel");
            this.viewPanel.ImageAlignment = Janus.Windows.UI.Dock.PanelImageAlignment.Far;
            this.viewPanel.Name = "viewPanel";
            // 
            // browsePanel
            // 
            this.browsePanel.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
            this.browsePanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.browsePanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
            this.browsePanel.InnerContainer = this.browsePanelContainer;
            resources.ApplyResources(this.browsePanel, "browsePanel");
            this.browsePanel.Name = "browsePanel";
            // 
            // browsePanelContainer
            // 
            resources.ApplyResources(this.browsePanelContainer, "browsePanelContainer");
            this.browsePanelContainer.Name = "browsePanelContainer";
            // 
            // previewPanel
            // 
            this.previewPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.previewPanel.InnerContainer = this.previewPanelContainer;
            resources.ApplyResources(this.previewPanel, "previewPanel");
            this.previewPanel.Name = "previewPanel";
            // 
            // previewPanelContainer
            // 
            this.previewPanelContainer.Controls.Add(this.readingPane);
            resources.ApplyResources(this.previewPanelContainer, "previewPanelContainer");
            this.previewPanelContainer.Name = "previewPanelContainer";
            // 
            // readingPane
            // 
            resources.ApplyResources(this.readingPane, "readingPane");
            this.readingPane.Name = "readingPane";
            // 
            // visualStyleManager1
            // 
            janusColorScheme1.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme1.Name = "Scheme0";
            janusColorScheme1.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Silver;
            janusColorScheme1.Office2007CustomColor = System.Drawing.Color.Empty;
            janusColorScheme1.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme1);
            this.visualStyleManager1.DefaultColorScheme = "Scheme0";
            // 
            // PresentationPanelMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.viewPanel);
            this.Controls.Add(this.actionPanel);
            this.Controls.Add(this.quickFindUIPanel);
            this.Controls.Add(this.navigatorPanel);
            resources.ApplyResources(this, "$this");
            this.Name = "PresentationPanelMain";
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigatorPanel)).EndInit();
            this.navigatorPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.quickFindUIPanel)).EndInit();
            this.quickFindUIPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionPanel)).EndInit();
            this.actionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.todoPanel)).EndInit();
            this.todoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filterPanel)).EndInit();
            this.filterPanel.ResumeLayout(false);
            this.filterPanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.favoritesPanel)).EndInit();
            this.favoritesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.viewPanel)).EndInit();
            this.viewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.browsePanel)).EndInit();
            this.browsePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewPanel)).EndInit();
            this.previewPanel.ResumeLayout(false);
            this.previewPanelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
        private Janus.Windows.UI.Dock.UIPanelGroup actionPanel;
        private Janus.Windows.UI.Dock.UIPanel todoPanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer todoPanelContainer;
        private Janus.Windows.UI.Dock.UIPanel browsePanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer browsePanelContainer;
        private Janus.Windows.UI.Dock.UIPanel previewPanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer previewPanelContainer;
        private ReadingPane readingPane;
        private Janus.Windows.UI.Dock.UIPanel filterPanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer filterPanelContainer;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonReset;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonApply;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer panelFilterContainer;
        private Janus.Windows.UI.Dock.UIPanel favoritesPanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer favoritesPanelContainer;
        internal Janus.Windows.UI.Dock.UIPanel navigatorPanel;
        internal Janus.Windows.UI.Dock.UIPanelInnerContainer navigatorPanelContainer;
        private Janus.Windows.UI.Dock.UIPanel quickFindUIPanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer quickFindPanelContainer;
        internal Janus.Windows.UI.Dock.UIPanelGroup viewPanel;
        private Janus.Windows.Common.VisualStyleManager visualStyleManager1;
    }
}
