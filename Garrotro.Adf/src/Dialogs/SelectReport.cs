/*
 * Lets the user pick one report from a flat tree, optionally preceded by a table entry. The nodes
 * are built in OnLoad from the array given to the constructor, so ShowTableStyle must be set
 * before the dialog is shown. SelectedReport maps the selected node back to the array, offsetting
 * by one when the table entry is present and returning null for that entry.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.Dialogs
{
    class SelectReport : ModalDialog
    {
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private ImageList imageList;
        private System.ComponentModel.IContainer components;
        private TreeView treeView;
        private Report[] reports;
        /// <summary>
        /// When true, node 0 is the table entry with image 1, and reports follow from node 1, each
        /// with image 0.
        /// </summary>
        private bool showTableStyle = false;

        public SelectReport(Report[] reports)
        {
            InitializeComponent();
            this.reports = reports;
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectReport));
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.treeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // treeView
            // 
            this.treeView.FullRowSelect = true;
            this.treeView.HideSelection = false;
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.ImageList = this.imageList;
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = false;
            this.treeView.ShowPlusMinus = false;
            this.treeView.ShowRootLines = false;
            this.treeView.DoubleClick += new System.EventHandler(this.treeView_DoubleClick);
            // 
            // SelectReport
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "SelectReport";
            this.ResumeLayout(false);

        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                this.treeView.Nodes.Clear();
                if (showTableStyle)
                {
                    this.treeView.Nodes.Add(new TreeNode(Resources.RS_Table, 1, 1));
                }
                foreach (Report report in this.reports)
                {
                    this.treeView.Nodes.Add(new TreeNode(report.Caption, 0, 0));
                }
                if (showTableStyle)
                {
                    // Preselects the first report rather than the table entry: with three reports,
                    // nodes 0 to 3 exist and node 1 holds reports[0].
                    this.treeView.SelectedNode = this.treeView.Nodes[1];
                }
                else
                {
                    this.treeView.SelectedNode = this.treeView.Nodes[0];
                }
            }
            catch (Exception err)
            {
                // Any failure while filling the tree is reported here, and base.OnLoad still runs
                // in finally so the Load event fires.
                App.ShowError(err);
            }
            finally
            {
                base.OnLoad(e);
            }
        }

        private void treeView_DoubleClick(object sender, EventArgs e)
        {
            // Hit-testing the mouse position means a double-click on empty space below the nodes
            // does not accept the dialog.
            System.Drawing.Point pt = this.treeView.PointToClient(System.Windows.Forms.Control.MousePosition);
            TreeNode node = this.treeView.GetNodeAt(pt);
            if (node != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        public Report SelectedReport
        {
            get
            {
                // Requires a selected node. With the table entry shown, index 2 returns
                // reports[1]; without it, reports[2].
                int index = this.treeView.SelectedNode.Index;
                if (this.showTableStyle)
                {
                    if (index == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return this.reports[index - 1];
                    }
                }
                else
                {
                    return this.reports[index];
                }
            }
        }

        public bool ShowTableStyle
        {
            get { return this.showTableStyle; }
            set { this.showTableStyle = value; }
        }

    }
}
