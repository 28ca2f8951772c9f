namespace Garrotro.ProjectMate.UI
{
    partial class ProjectSelectorDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectSelectorDialog));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddFreqUsed = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveFreqUsed = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonSourcePin = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.columnDefinition11 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition12 = new Garrotro.Adf.UI.ColumnDefinition();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorSelectorCaption)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonProperties
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonProperties, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.buttonProperties, 2);
            resources.ApplyResources(this.buttonProperties, "buttonProperties");
            this.gridLayoutManager1.SetRowKey(this.buttonProperties, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.buttonProperties, Garrotro.Adf.UI.Stretch.None);
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition11,
            this.columnDefinition12});
            // 
            // listSelector3
            // 
            this.gridLayoutManager1.SetColumnSpan(this.listSelector3, 10);
            resources.ApplyResources(this.listSelector3, "listSelector3");
            // 
            // buttonSelector3
            // 
            resources.ApplyResources(this.buttonSelector3, "buttonSelector3");
            // 
            // labelSource
            // 
            this.gridLayoutManager1.SetMargin(this.labelSource, new Garrotro.Adf.UI.Thickness(2, 1, 2, 2));
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.gridLayoutManager1.SetColumnSpan(this.listView1, 12);
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
            // 
            // separatorSelectorCaption
            // 
            resources.ApplyResources(this.separatorSelectorCaption, "separatorSelectorCaption");
            // 
            // listSelector1
            // 
            this.gridLayoutManager1.SetColumnSpan(this.listSelector1, 10);
            resources.ApplyResources(this.listSelector1, "listSelector1");
            // 
            // buttonSelector1
            // 
            resources.ApplyResources(this.buttonSelector1, "buttonSelector1");
            // 
            // buttonSelector2
            // 
            resources.ApplyResources(this.buttonSelector2, "buttonSelector2");
            // 
            // listSelector2
            // 
            this.gridLayoutManager1.SetColumnSpan(this.listSelector2, 10);
            resources.ApplyResources(this.listSelector2, "listSelector2");
            // 
            // comboSource
            // 
            this.gridLayoutManager1.SetAlignment(this.comboSource, System.Drawing.ContentAlignment.MiddleRight);
            this.gridLayoutManager1.SetColumnSpan(this.comboSource, 4);
            this.gridLayoutManager1.SetMargin(this.comboSource, new Garrotro.Adf.UI.Thickness(2, 2, 0, 2));
            resources.ApplyResources(this.comboSource, "comboSource");
            this.comboSource.SelectedIndexChanged += new System.EventHandler(this.comboSource_SelectedIndexChanged);
            // 
            // ViewLabel
            // 
            this.gridLayoutManager1.SetMargin(this.ViewLabel, new Garrotro.Adf.UI.Thickness(2, 1, 2, 2));
            // 
            // StateLabel
            // 
            this.gridLayoutManager1.SetMargin(this.StateLabel, new Garrotro.Adf.UI.Thickness(2, 1, 2, 2));
            // 
            // buttonOK
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonOK, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonOK, "columnDefinition9");
            resources.ApplyResources(this.buttonOK, "buttonOK");
            // 
            // buttonCancel
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonCancel, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonCancel, "columnDefinition11");
            this.gridLayoutManager1.SetColumnSpan(this.buttonCancel, 2);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");

            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddFreqUsed,
            this.RemoveFreqUsed});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // AddFreqUsed
            // 
            this.AddFreqUsed.Name = "AddFreqUsed";
            resources.ApplyResources(this.AddFreqUsed, "AddFreqUsed");
            this.AddFreqUsed.Click += new System.EventHandler(this.AddFreqUsed_Click);
            // 
            // RemoveFreqUsed
            // 
            this.RemoveFreqUsed.Name = "RemoveFreqUsed";
            resources.ApplyResources(this.RemoveFreqUsed, "RemoveFreqUsed");
            this.RemoveFreqUsed.Click += new System.EventHandler(this.RemoveFreqUsed_Click);
            // 
            // buttonSourcePin
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonSourcePin, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonSourcePin, "columnDefinition12");
            resources.ApplyResources(this.buttonSourcePin, "buttonSourcePin");
            this.gridLayoutManager1.SetMargin(this.buttonSourcePin, new Garrotro.Adf.UI.Thickness(0, 2, 2, 2));
            this.buttonSourcePin.MinimumSize = new System.Drawing.Size(0, 22);
            this.buttonSourcePin.Name = "buttonSourcePin";
            this.gridLayoutManager1.SetRowKey(this.buttonSourcePin, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.buttonSourcePin, Garrotro.Adf.UI.Stretch.None);
            this.buttonSourcePin.Click += new System.EventHandler(this.buttonSourcePin_Click);
            // 
            // columnDefinition11
            // 
            this.columnDefinition11.Key = "columnDefinition11";
            this.columnDefinition11.Width = new Garrotro.Adf.UI.GridLength(55, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition12
            // 
            this.columnDefinition12.Key = "columnDefinition12";
            this.columnDefinition12.Width = new Garrotro.Adf.UI.GridLength(24, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // ProjectSelectorDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonSourcePin);
            this.Name = "ProjectSelectorDialog";
            this.Controls.SetChildIndex(this.listView1, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.labelSource, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.comboSource, 0);
            this.Controls.SetChildIndex(this.separatorSelectorCaption, 0);
            this.Controls.SetChildIndex(this.buttonSelector1, 0);
            this.Controls.SetChildIndex(this.listSelector1, 0);
            this.Controls.SetChildIndex(this.buttonSelector2, 0);
            this.Controls.SetChildIndex(this.listSelector2, 0);
            this.Controls.SetChildIndex(this.buttonProperties, 0);
            this.Controls.SetChildIndex(this.buttonSelector3, 0);
            this.Controls.SetChildIndex(this.listSelector3, 0);
            this.Controls.SetChildIndex(this.ViewComboBox, 0);
            this.Controls.SetChildIndex(this.StateComboBox, 0);
            this.Controls.SetChildIndex(this.ViewLabel, 0);
            this.Controls.SetChildIndex(this.StateLabel, 0);
            this.Controls.SetChildIndex(this.buttonSourcePin, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorSelectorCaption)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem AddFreqUsed;
        private System.Windows.Forms.ToolStripMenuItem RemoveFreqUsed;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonSourcePin;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition11;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition12;
    }
}
