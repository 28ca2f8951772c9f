/*
 * A gadget that shows a two-level tree, with projects at the root and their issues beneath. Unread
 * issues and projects with a nonzero count are drawn bold, and overdue issues are drawn red. On
 * the first Load the tree is built, and the gadget then listens for completed document operations
 * on issues to rebuild it; that subscription is dropped when the handle is destroyed. The Open
 * button, a double click and the Enter key all go through Open, which marks an opened issue as
 * read. When the opened issue was bold, UpdatePnode then re-queries the count shown on its parent
 * project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
	public class IssueGadget : Gadget
	{
        /// <summary>
        /// Returned by ToolStripItems; it stays null until Initialize has run.
        /// </summary>
        private ToolStripItem[] items;
        private ToolStripButton buttonAdd;
        private ToolStripButton buttonOpen;
        private IContainer components;

		public IssueGadget()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it uses treeView and imageList1 created
			// there.
			Initialize();
		}

		private void Initialize()
		{
            buttonAdd = new ToolStripButton(
                Resources.Command_New, Resources.PlusGreen);
            buttonAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonAdd.Enabled = false;
            buttonAdd.Click += new EventHandler(buttonAdd_Click);
            buttonOpen = new ToolStripButton(
                Resources.Command_Open, Resources.OpenImage);
            buttonOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonOpen.Enabled = false;
            buttonOpen.Click += new EventHandler(buttonOpen_Click);
            this.treeView.DoubleClick += new EventHandler(
                this.treeView_DoubleClick);
            this.treeView.KeyDown += new KeyEventHandler(
                this.treeView_KeyDown);
            // Added in this order so that "issue" gets index 1, the ImageIndex that RefreshTree
            // gives issue nodes.
            this.imageList1.Images.Add("project",
                App.DocumentManager.Documents["Pjm5.Project"].SmallImage);
            this.imageList1.Images.Add("issue",
                App.DocumentManager.Documents["Pjm5.Issue"].SmallImage);
            this.treeView.ImageList = this.imageList1;
            this.items = new ToolStripItem[] { this.buttonAdd, this.buttonOpen };
		}

		private void IssueGadget_Load(object sender, EventArgs e)
		{
			// Detaching the handler limits the build to the first Load.
			Load -= new EventHandler(IssueGadget_Load);
			try
			{
				RefreshTree();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				// Placed in finally so the gadget still subscribes when the first refresh throws.
				App.DocumentOperationCompleted += new DocumentOperationEventHandler(App_DocumentOperationCompleted);
			}
		}

        protected override void OnHandleDestroyed( EventArgs e )
        {
            base.OnHandleDestroyed( e );
            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in IssueGadget_Load.
            App.DocumentOperationCompleted -= new
                DocumentOperationEventHandler(App_DocumentOperationCompleted);
        }

		void App_DocumentOperationCompleted(object sender, DocumentOperationEventArgs e)
		{
			try
			{
				// Rebuilds only when the operation is on the issue document type, and never for
				// deletes.
				if (e.Operation != Operation.Delete
					&& e.DocumentGuid == App.DocumentManager.Documents["Pjm5.Issue"].Guid)
				{
					RefreshTree();
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void RefreshTree()
		{
			// The query returns two tables: table 0 has a ProjectID and Count per project, and
			// table 1 has the issue rows with ProjectID, ID, FileAs, Read and DueDate.
			this.treeView.Nodes.Clear( );
			Font fbold = new Font( this.Font, FontStyle.Bold );
			Font fnormal = this.Font;
			DataSet ds1 = App.DataManager.ExecuteDataSet( "pjm5GadgetIssueBrowse", 0, true );
			this.treeView.Font = fbold;
			Dictionary< int, TreeNode > ndict = new Dictionary< int, TreeNode >( );
			foreach ( DataRow row in ds1.Tables[0].Rows )
			{
				int id = (int)row["ProjectID"];
				int cnt = (int)row["Count"];
				// For example, code "ABC" with a count of 3 gives "ABC (3)" in bold, while a count
				// of 0 gives just "ABC" in the normal font.
				string pc = (string)App.ComboDataSources.LookUp( "Project", "Code", "[ID]=" + id );
				string nm;
				if ( cnt > 0 )
				{
					nm = string.Format( "{0} ({1})", pc, cnt );
				}
				else
				{
					nm = pc;
				}
				TreeNode node1 = new TreeNode( nm );
				node1.Tag = id;
				if ( cnt > 0 )
					node1.NodeFont = fbold;
				else
					node1.NodeFont = fnormal;
                this.treeView.Nodes.Add( node1 );
				// A ProjectID that repeats in table 0 makes Add throw.
				ndict.Add( id, node1 );
			}
			foreach ( DataRow row in ds1.Tables[1].Rows )
			{
				int id = (int)row["ProjectID"];
				TreeNode pnode;
				// Issue rows whose project is missing from table 0 are skipped.
				if ( ndict.TryGetValue( id, out pnode ) )
				{
					bool read = (bool)row["Read"];
					TreeNode node = new TreeNode( (string)row["FileAs"] );
					// Open later unboxes this Tag as int, so the ID column must hold int values.
					node.Tag = row["ID"];
					pnode.Nodes.Add( node );
					if ( !read )
						node.NodeFont = fbold;
					else
						node.NodeFont = fnormal;
					// A null due date becomes MaxValue, so such an issue is never shown as
					// overdue.
					var dt = (row["DueDate"] != DBNull.Value) ? (DateTime)row["DueDate"] : DateTime.MaxValue;
					if (dt < DateTime.Now)
						node.ForeColor = Color.Red;
					node.ImageIndex = 1;
					node.SelectedImageIndex = 1;
					node.ToolTipText = node.Text;
				}
			}
		}


		protected override System.Windows.Forms.ToolStripItem[] ToolStripItems
		{
			get { return items; }
		}

		protected override void OnUpdateUI()
		{
			base.OnUpdateUI();
			if (buttonAdd != null)
			{
				buttonAdd.Enabled = true;
			}
			// Open needs a selected node; a minimized gadget disables it.
			buttonOpen.Enabled = (treeView.SelectedNode != null) && !this.Minimized;
		}

		private void buttonAdd_Click( object sender, EventArgs e )
		{
			try
			{
				// Passing null creates a new, empty issue, which is then opened in a window.
				IDataItem item = App.DocumentManager.Documents["Pjm5.Issue"].CreateDataItem( null );
				App.WindowManager.Open( item, null );
			}
			catch ( Exception exc )
			{
				App.ShowError( exc );
			}
		}

		private void buttonOpen_Click(object sender, EventArgs e)
		{
			try
			{
				TreeNode node = this.treeView.SelectedNode;
				// Read before Open, because Open resets the node to the normal font; bold here
				// means the issue was unread, so its parent count must change.
				bool bold = node.NodeFont.Bold;
				// Level 0 is a project node and level 1 is an issue node.
				this.Open( node.Level, (int)node.Tag );
				if ( node.Parent != null )
				{
					if ( bold )
					{
						this.UpdatePnode( node );
					}
				}
			}
			catch ( Exception exc )
			{
				App.ShowError( exc );
			}
		}

		private void treeView_KeyDown(object sender, KeyEventArgs e)
		{
			if( e.KeyData == Keys.Return)
			{
				try
				{ 
					TreeNode node = this.treeView.SelectedNode;
					bool bold = node.NodeFont.Bold;
					this.Open( node.Level, (int)node.Tag );
					if ( node.Parent != null )
					{
						if ( bold )
						{
							this.UpdatePnode( node );
						}
					}
				}
				catch ( Exception exc )
				{
					App.ShowError( exc );
				}
			}
		}

		/// <summary>
		/// Runs the full browse query again, but updates only the parent's label. If no row in
		/// table 0 matches, cnt and projID stay 0, so the lookup uses "[ID]=0" and the normal font.
		/// </summary>
		private void UpdatePnode( TreeNode node )
		{
			Font fbold = new Font( this.Font, FontStyle.Bold );
			Font fnormal = this.Font;
			DataSet ds1 = App.DataManager.ExecuteDataSet( "pjm5GadgetIssueBrowse", 0, true );
			int cnt = 0;
			int projID = 0;
			foreach ( DataRow row in ds1.Tables[0].Rows )
			{
				if ( (int)row["ProjectID"] == (int)node.Parent.Tag )
				{
					cnt = (int)row["Count"];
					projID = (int)row["ProjectID"];
					break;
				}
			}
			string pc = (string)App.ComboDataSources.LookUp( "Project", "Code", "[ID]=" + projID );
			string nm;
			if ( cnt > 0 )
			{
				nm = string.Format( "{0} ({1})", pc, cnt );
				node.Parent.Text = nm;
				node.Parent.NodeFont = fbold;
			}
			else
			{
				nm = pc;
				node.Parent.Text = nm;
				node.Parent.NodeFont = fnormal;
			}
		}

		private void treeView_DoubleClick( object sender, EventArgs e )
		{
			try
			{
				TreeNode node = this.treeView.SelectedNode;
				if ( node != null )
				{
					bool bold = node.NodeFont.Bold;
					this.Open( node.Level, (int)node.Tag );
					if ( node.Parent != null )
					{
						if ( bold )
						{
							this.UpdatePnode( node );
						}
					}
				}
			}
			catch ( Exception exc )
			{
				App.ShowError( exc );
			}
		}

		/// <summary>
		/// Only issues (level 1) are marked read. The font reset applies to treeView.SelectedNode,
		/// so callers must pass the selected node's level and ID.
		/// </summary>
		private void Open( int level, int id )
		{
			Document doc = null;
			IDataItem item;
			if ( level == 1 )
			{
				doc = App.DocumentManager.Documents["Pjm5.Issue"];
				item = doc.GetByID( id );
			}
			else if ( level == 0 )
			{
				item = App.DocumentManager.Documents["Pjm5.Project"].GetByID( id );
			}
			else
				throw new ArgumentException( "invalid level value", "level" );

			App.WindowManager.Open( item, null );

			if ( doc != null )
			{
				doc.SetRead( id, true );
				this.treeView.SelectedNode.NodeFont = this.Font;
			}
		}

		/// <summary>
		///     Gets a value indicating whether this gadget content supports re-query.</summary>
		///
		/// <returns>
		///     True if supports requery, false if does not.</returns>

		protected override bool SupportsRequery
		{
			get { return true; }
		}

		/// <summary>
		///     Re-queries data.</summary>
		///
		/// <param name="e">
		///     Event data.</param>

		protected override void OnRequery(EventArgs e)
		{
			// A requery rebuilds the whole tree, so existing expansion and selection are lost.
			RefreshTree();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Component Designer generated code
        private TreeView treeView;
        private ImageList imageList1;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.treeView = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            this.panelContent.Controls.Add(this.treeView);
            this.panelContent.Size = new Size(400, 276);
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.HotTracking = true;
            this.treeView.Location = new Point(0, 0);
            this.treeView.Margin = new Padding(48, 22, 48, 22);
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = false;
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new Size(400, 276);
            this.treeView.TabIndex = 5;
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(16, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.Icon = Resources.IssueIcon;
            this.MinimumSize = new Size(0, 150);
            base.Name = "IssueGadget";
            base.Size = new Size(400, 299);
            this.Load += new EventHandler(this.IssueGadget_Load);
            this.panelContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
	}
}
