namespace Garrotro.ProjectMate.Data.Import.Wizard 
{
	partial class ChooseOutlookFolder 
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseOutlookFolder));
            this.textFolder = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.buttonBrowse = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.checkUpdate = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.systemIcon1 = new Garrotro.Adf.UI.SystemIcon();
            this.labelComment = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textFolder
            // 
            resources.ApplyResources(this.textFolder, "textFolder");
            this.textFolder.Name = "textFolder";
            this.textFolder.ReadOnly = true;
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkUpdate
            // 
            resources.ApplyResources(this.checkUpdate, "checkUpdate");
            this.checkUpdate.Name = "checkUpdate";
            // 
            // systemIcon1
            // 
            resources.ApplyResources(this.systemIcon1, "systemIcon1");
            this.systemIcon1.Name = "systemIcon1";
            // 
            // labelComment
            // 
            resources.ApplyResources(this.labelComment, "labelComment");
            this.labelComment.Name = "labelComment";
            // 
            // ChooseOutlookFolder
            // 
            this.Controls.Add(this.systemIcon1);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.checkUpdate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textFolder);
            resources.ApplyResources(this, "$this");
            this.Name = "ChooseOutlookFolder";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonBrowse;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textFolder;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkUpdate;
		private Garrotro.Adf.UI.SystemIcon systemIcon1;
		private System.Windows.Forms.Label labelComment;
	}
}
