namespace Garrotro.Adf.Dialogs
{
	partial class AttachmentSelector
	{
		Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
		Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		Garrotro.Adf.UI.BasicControl.RadioButtonEx radioFile;
		Garrotro.Adf.UI.BasicControl.TextBoxEx textFile;
		Garrotro.Adf.UI.BasicControl.RadioButtonEx radioClipboard;
		System.Windows.Forms.Panel panel1;
		System.Windows.Forms.OpenFileDialog openFileDialog;
		System.ComponentModel.IContainer components;
		Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
		Garrotro.Adf.UI.BasicControl.RadioButtonEx radioItem;
		Garrotro.Adf.UI.DocumentReference refItem;
		Garrotro.Adf.UI.BasicControl.ButtonEx buttonSelectItem;
		Garrotro.Adf.UI.BasicControl.ButtonEx buttonBrowse;
		Garrotro.Adf.UI.DocumentReference refDocument;
		Garrotro.Adf.UI.BasicControl.RadioButtonEx radioDocument;
		Garrotro.Adf.UI.BasicControl.ButtonEx buttonSelectDocument;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentSelector));
			buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			radioFile = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			textFile = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			radioClipboard = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			panel1 = new System.Windows.Forms.Panel();
			openFileDialog = new System.Windows.Forms.OpenFileDialog();
			groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			buttonSelectDocument = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			refDocument = new Garrotro.Adf.UI.DocumentReference();
			radioDocument = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			buttonBrowse = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			buttonSelectItem = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			refItem = new Garrotro.Adf.UI.DocumentReference();
			radioItem = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			((System.ComponentModel.ISupportInitialize)(groupBox1)).BeginInit();
			groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
			resources.ApplyResources(buttonOK, "buttonOK");
			buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOK.Name = "buttonOK";
			buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// radioFile
			// 
			resources.ApplyResources(radioFile, "radioFile");
			radioFile.Name = "radioFile";
			// 
			// textFile
			// 
			textFile.AllowDrop = true;
			resources.ApplyResources(textFile, "textFile");
			textFile.Name = "textFile";
			textFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.textFile_DragDrop);
			textFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.textFile_DragEnter);
			textFile.DragOver += new System.Windows.Forms.DragEventHandler(this.textFile_DragOver);
			// 
			// radioClipboard
			// 
			resources.ApplyResources(radioClipboard, "radioClipboard");
			radioClipboard.Name = "radioClipboard";
			// 
			// panel1
			// 
			resources.ApplyResources(panel1, "panel1");
			panel1.Name = "panel1";
			panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// groupBox1
			// 
			groupBox1.BackColor = System.Drawing.Color.Transparent;
			groupBox1.Controls.Add(buttonSelectDocument);
			groupBox1.Controls.Add(refDocument);
			groupBox1.Controls.Add(radioDocument);
			groupBox1.Controls.Add(buttonBrowse);
			groupBox1.Controls.Add(buttonSelectItem);
			groupBox1.Controls.Add(refItem);
			groupBox1.Controls.Add(radioItem);
			groupBox1.Controls.Add(panel1);
			groupBox1.Controls.Add(radioFile);
			groupBox1.Controls.Add(textFile);
			groupBox1.Controls.Add(radioClipboard);
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Name = "groupBox1";
			// 
			// buttonSelectDocument
			// 
			buttonSelectDocument.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Blue;
			resources.ApplyResources(buttonSelectDocument, "buttonSelectDocument");
			buttonSelectDocument.Name = "buttonSelectDocument";
			buttonSelectDocument.Click += new System.EventHandler(this.buttonSelectDocument_Click);
			// 
			// refDocument
			// 
			resources.ApplyResources(refDocument, "refDocument");
			refDocument.Name = "refDocument";
			// 
			// radioDocument
			// 
			resources.ApplyResources(radioDocument, "radioDocument");
			radioDocument.Name = "radioDocument";
			// 
			// buttonBrowse
			// 
			buttonBrowse.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Blue;
			resources.ApplyResources(buttonBrowse, "buttonBrowse");
			buttonBrowse.Name = "buttonBrowse";
			buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// buttonSelectItem
			// 
			buttonSelectItem.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Blue;
			resources.ApplyResources(buttonSelectItem, "buttonSelectItem");
			buttonSelectItem.Name = "buttonSelectItem";
			buttonSelectItem.Click += new System.EventHandler(this.buttonSelectItem_Click);
			// 
			// refItem
			// 
			resources.ApplyResources(refItem, "refItem");
			refItem.Name = "refItem";
			// 
			// radioItem
			// 
			resources.ApplyResources(radioItem, "radioItem");
			radioItem.Checked = true;
			radioItem.Name = "radioItem";
			radioItem.TabStop = true;
			// 
			// AttachmentSelector
			// 
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(groupBox1);
			this.Controls.Add(buttonCancel);
			this.Controls.Add(buttonOK);
			this.Name = "AttachmentSelector";
			((System.ComponentModel.ISupportInitialize)(groupBox1)).EndInit();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
