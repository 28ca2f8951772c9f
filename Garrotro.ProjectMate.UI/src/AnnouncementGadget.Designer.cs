using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI {
	public sealed partial class AnnouncementGadget {
		private IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnnouncementGadget));
            this.listView = new System.Windows.Forms.ListView();
            this.columnSubject = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.markAsReadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markAsUnreadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelContent.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.BackColor = System.Drawing.Color.White;
            this.panelContent.Controls.Add(this.listView);
            resources.ApplyResources(this.panelContent, "panelContent");
            // 
            // listView
            // 
            this.listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnSubject});
            this.listView.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.listView, "listView");
            this.listView.FullRowSelect = true;
            // Mono leaves a deserialized empty ListViewGroup without its item list (adding it throws): built from captions.
            this.listView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            new System.Windows.Forms.ListViewGroup("groupToday", resources.GetString("groupToday.Header")),
            new System.Windows.Forms.ListViewGroup("groupYesterday", resources.GetString("groupYesterday.Header")),
            new System.Windows.Forms.ListViewGroup("groupThisWeek", resources.GetString("groupThisWeek.Header")),
            new System.Windows.Forms.ListViewGroup("groupThisMonth", resources.GetString("groupThisMonth.Header")),
            new System.Windows.Forms.ListViewGroup("groupOlder", resources.GetString("groupOlder.Header")),
            new System.Windows.Forms.ListViewGroup("groupArchive", resources.GetString("groupArchive.Header"))});
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HotTracking = true;
            this.listView.HoverSelection = true;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Layout += new System.Windows.Forms.LayoutEventHandler(this.ListViewLayout);
            this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewMouseDown);
            this.listView.Click += new System.EventHandler(this.ListViewClick);
            // 
            // columnSubject
            // 
            resources.ApplyResources(this.columnSubject, "columnSubject");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.markAsReadToolStripMenuItem,
            this.markAsUnreadToolStripMenuItem,
            this.toolStripMenuItem1,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem2,
            this.refreshToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1Opening);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.NoteImage;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.OpenImage;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.ButtonOpenClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // markAsReadToolStripMenuItem
            // 
            this.markAsReadToolStripMenuItem.Name = "markAsReadToolStripMenuItem";
            resources.ApplyResources(this.markAsReadToolStripMenuItem, "markAsReadToolStripMenuItem");
            this.markAsReadToolStripMenuItem.Click += new System.EventHandler(this.MarkAsReadToolStripMenuItemClick);
            // 
            // markAsUnreadToolStripMenuItem
            // 
            this.markAsUnreadToolStripMenuItem.Name = "markAsUnreadToolStripMenuItem";
            resources.ApplyResources(this.markAsUnreadToolStripMenuItem, "markAsUnreadToolStripMenuItem");
            this.markAsUnreadToolStripMenuItem.Click += new System.EventHandler(this.MarkAsUnreadToolStripMenuItemClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.Delete;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.ButtonDeleteClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::Garrotro.ProjectMate.UI.Properties.Resources.RefreshImage;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItemClick);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // AnnouncementGadget
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = ((System.Drawing.Image)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(0, 100);
            this.Name = "AnnouncementGadget";
            this.Controls.SetChildIndex(this.panelContent, 0);
            this.panelContent.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private ListView listView;
        private ColumnHeader columnSubject;
        private ImageList imageList;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem markAsReadToolStripMenuItem;
        private ToolStripMenuItem markAsUnreadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
	}
}
