#pragma warning disable 1591
namespace Garrotro.ProjectMate.UI {
    sealed partial class ProjectSync {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectSync));
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowFinExchange = new Garrotro.Adf.UI.RowDefinition();
            this.rowExchangeContractName = new Garrotro.Adf.UI.RowDefinition();
            this.rowAgent = new Garrotro.Adf.UI.RowDefinition();
            this.rowAgentContract = new Garrotro.Adf.UI.RowDefinition();
            this.rowHasAgent = new Garrotro.Adf.UI.RowDefinition();
            this.rowMSP = new Garrotro.Adf.UI.RowDefinition();
            this.rowMSFile = new Garrotro.Adf.UI.RowDefinition();
            this.rowSyncEmployee = new Garrotro.Adf.UI.RowDefinition();
            this.separatorMsInfo = new Garrotro.Adf.UI.Separator();
            this.labelMsSyncText = new System.Windows.Forms.Label();
            this.labelMsModified = new System.Windows.Forms.Label();
            this.documentReferenceItemID = new Garrotro.Adf.UI.DocumentReference();
            this.pictureButtonFile = new Garrotro.Adf.UI.PictureButton();
            this.separatorFin = new Garrotro.Adf.UI.Separator();
            this.consignorButton = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.contractConsignorTextBox = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.checkAgencyServices = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.consContractLabel = new System.Windows.Forms.Label();
            this.consignorDocument = new Garrotro.Adf.UI.DocumentReference();
            this.labelContract = new System.Windows.Forms.Label();
            this.textExchangeContract = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.contextMenuFile = new System.Windows.Forms.ContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorMsInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFin)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowFinExchange,
            this.rowExchangeContractName,
            this.rowAgent,
            this.rowAgentContract,
            this.rowHasAgent,
            this.rowMSP,
            this.rowMSFile,
            this.rowSyncEmployee});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(130, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(26, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(26, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // rowFinExchange
            // 
            this.rowFinExchange.Key = "rowFinExchange";
            // 
            // rowExchangeContractName
            // 
            this.rowExchangeContractName.Key = "rowExchangeContractName";
            // 
            // rowAgent
            // 
            this.rowAgent.Key = "rowAgent";
            // 
            // rowAgentContract
            // 
            this.rowAgentContract.Key = "rowAgentContract";
            // 
            // rowHasAgent
            // 
            this.rowHasAgent.Key = "rowHasAgent";
            // 
            // rowMSP
            // 
            this.rowMSP.Key = "rowMSP";
            // 
            // rowMSFile
            // 
            this.rowMSFile.Key = "rowMSFile";
            // 
            // rowSyncEmployee
            // 
            this.rowSyncEmployee.Key = "rowSyncEmployee";
            // 
            // separatorMsInfo
            // 
            this.gridLayoutManager1.SetAlignment(this.separatorMsInfo, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separatorMsInfo, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorMsInfo, 4);
            resources.ApplyResources(this.separatorMsInfo, "separatorMsInfo");
            this.separatorMsInfo.Name = "separatorMsInfo";
            this.gridLayoutManager1.SetRowKey(this.separatorMsInfo, "rowMSP");
            this.gridLayoutManager1.SetStretch(this.separatorMsInfo, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelMsSyncText
            // 
            this.gridLayoutManager1.SetAlignment(this.labelMsSyncText, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelMsSyncText, "labelMsSyncText");
            this.gridLayoutManager1.SetColumnKey(this.labelMsSyncText, "columnDefinition1");
            this.labelMsSyncText.Name = "labelMsSyncText";
            this.gridLayoutManager1.SetRowKey(this.labelMsSyncText, "rowSyncEmployee");
            // 
            // labelMsModified
            // 
            this.gridLayoutManager1.SetAlignment(this.labelMsModified, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelMsModified, "labelMsModified");
            this.labelMsModified.CausesValidation = false;
            this.gridLayoutManager1.SetColumnKey(this.labelMsModified, "columnDefinition2");
            this.labelMsModified.Name = "labelMsModified";
            this.gridLayoutManager1.SetRowKey(this.labelMsModified, "rowSyncEmployee");
            // 
            // documentReferenceItemID
            // 
            this.gridLayoutManager1.SetAlignment(this.documentReferenceItemID, System.Drawing.ContentAlignment.MiddleLeft);
            this.documentReferenceItemID.AutoCompleteList = "Employee";
            resources.ApplyResources(this.documentReferenceItemID, "documentReferenceItemID");
            this.documentReferenceItemID.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridLayoutManager1.SetColumnKey(this.documentReferenceItemID, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.documentReferenceItemID, 3);
            this.documentReferenceItemID.Cursor = System.Windows.Forms.Cursors.Hand;
            this.documentReferenceItemID.DocumentClass = "Pjm5.DocumentItem";
            this.gridLayoutManager1.SetMargin(this.documentReferenceItemID, new Garrotro.Adf.UI.Thickness(3, 2, 2, 2));
            this.documentReferenceItemID.Name = "documentReferenceItemID";
            this.documentReferenceItemID.ReadOnly = true;
            this.gridLayoutManager1.SetRowKey(this.documentReferenceItemID, "rowMSFile");
            this.gridLayoutManager1.SetStretch(this.documentReferenceItemID, Garrotro.Adf.UI.Stretch.Horizontal);
            this.documentReferenceItemID.ObjectOpening += new System.ComponentModel.CancelEventHandler(this.documentReferenceItemID_ObjectOpening);
            // 
            // pictureButtonFile
            // 
            this.gridLayoutManager1.SetAlignment(this.pictureButtonFile, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.pictureButtonFile, "columnDefinition1");
            resources.ApplyResources(this.pictureButtonFile, "pictureButtonFile");
            this.pictureButtonFile.Name = "pictureButtonFile";
            this.pictureButtonFile.PictureAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.gridLayoutManager1.SetRowKey(this.pictureButtonFile, "rowMSFile");
            this.gridLayoutManager1.SetStretch(this.pictureButtonFile, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // separatorFin
            // 
            this.gridLayoutManager1.SetAlignment(this.separatorFin, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separatorFin, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorFin, 4);
            resources.ApplyResources(this.separatorFin, "separatorFin");
            this.separatorFin.Name = "separatorFin";
            this.gridLayoutManager1.SetRowKey(this.separatorFin, "rowFinExchange");
            this.gridLayoutManager1.SetStretch(this.separatorFin, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // consignorButton
            // 
            this.gridLayoutManager1.SetColumnKey(this.consignorButton, "columnDefinition1");
            resources.ApplyResources(this.consignorButton, "consignorButton");
            this.consignorButton.Name = "consignorButton";
            this.gridLayoutManager1.SetRowKey(this.consignorButton, "rowAgent");
            this.gridLayoutManager1.SetStretch(this.consignorButton, Garrotro.Adf.UI.Stretch.Horizontal);
            this.consignorButton.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.consignorButton.Click += new System.EventHandler(this.consignorButton_Click);
            // 
            // contractConsignorTextBox
            // 
            this.gridLayoutManager1.SetColumnKey(this.contractConsignorTextBox, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.contractConsignorTextBox, 3);
            resources.ApplyResources(this.contractConsignorTextBox, "contractConsignorTextBox");
            this.gridLayoutManager1.SetMargin(this.contractConsignorTextBox, new Garrotro.Adf.UI.Thickness(3, 2, 2, 2));
            this.contractConsignorTextBox.Name = "contractConsignorTextBox";
            this.gridLayoutManager1.SetRowKey(this.contractConsignorTextBox, "rowAgentContract");
            this.gridLayoutManager1.SetStretch(this.contractConsignorTextBox, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // checkAgencyServices
            // 
            this.gridLayoutManager1.SetAlignment(this.checkAgencyServices, System.Drawing.ContentAlignment.MiddleLeft);
            this.checkAgencyServices.BackColor = System.Drawing.Color.Transparent;
            this.gridLayoutManager1.SetColumnKey(this.checkAgencyServices, "columnDefinition2");
            resources.ApplyResources(this.checkAgencyServices, "checkAgencyServices");
            this.gridLayoutManager1.SetMargin(this.checkAgencyServices, new Garrotro.Adf.UI.Thickness(3, 2, 2, 2));
            this.checkAgencyServices.Name = "checkAgencyServices";
            this.gridLayoutManager1.SetRowKey(this.checkAgencyServices, "rowHasAgent");
            // 
            // consContractLabel
            // 
            this.gridLayoutManager1.SetAlignment(this.consContractLabel, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.consContractLabel, "consContractLabel");
            this.gridLayoutManager1.SetColumnKey(this.consContractLabel, "columnDefinition1");
            this.consContractLabel.Name = "consContractLabel";
            this.gridLayoutManager1.SetRowKey(this.consContractLabel, "rowAgentContract");
            // 
            // consignorDocument
            // 
            this.gridLayoutManager1.SetAlignment(this.consignorDocument, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.consignorDocument, "consignorDocument");
            this.consignorDocument.BackColor = System.Drawing.SystemColors.Window;
            this.gridLayoutManager1.SetColumnKey(this.consignorDocument, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.consignorDocument, 3);
            this.consignorDocument.Cursor = System.Windows.Forms.Cursors.Hand;
            this.consignorDocument.DocumentClass = "Adf.BusinessCard";
            this.gridLayoutManager1.SetMargin(this.consignorDocument, new Garrotro.Adf.UI.Thickness(3, 2, 2, 2));
            this.consignorDocument.Name = "consignorDocument";
            this.gridLayoutManager1.SetRowKey(this.consignorDocument, "rowAgent");
            this.gridLayoutManager1.SetStretch(this.consignorDocument, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelContract
            // 
            this.gridLayoutManager1.SetAlignment(this.labelContract, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelContract, "labelContract");
            this.gridLayoutManager1.SetColumnKey(this.labelContract, "columnDefinition1");
            this.labelContract.Name = "labelContract";
            this.gridLayoutManager1.SetRowKey(this.labelContract, "rowExchangeContractName");
            // 
            // textExchangeContract
            // 
            this.gridLayoutManager1.SetAlignment(this.textExchangeContract, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textExchangeContract, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textExchangeContract, 3);
            resources.ApplyResources(this.textExchangeContract, "textExchangeContract");
            this.gridLayoutManager1.SetMargin(this.textExchangeContract, new Garrotro.Adf.UI.Thickness(3, 2, 2, 2));
            this.textExchangeContract.MaxLength = 50;
            this.textExchangeContract.Name = "textExchangeContract";
            this.gridLayoutManager1.SetRowKey(this.textExchangeContract, "rowExchangeContractName");
            this.gridLayoutManager1.SetStretch(this.textExchangeContract, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // ProjectSync
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textExchangeContract);
            this.Controls.Add(this.labelContract);
            this.Controls.Add(this.consignorDocument);
            this.Controls.Add(this.consContractLabel);
            this.Controls.Add(this.checkAgencyServices);
            this.Controls.Add(this.contractConsignorTextBox);
            this.Controls.Add(this.consignorButton);
            this.Controls.Add(this.separatorFin);
            this.Controls.Add(this.pictureButtonFile);
            this.Controls.Add(this.documentReferenceItemID);
            this.Controls.Add(this.labelMsModified);
            this.Controls.Add(this.labelMsSyncText);
            this.Controls.Add(this.separatorMsInfo);
            resources.ApplyResources(this, "$this");
            this.Name = "ProjectSync";
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorMsInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorFin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
        private Garrotro.Adf.UI.RowDefinition rowMSP;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
        private Garrotro.Adf.UI.Separator separatorMsInfo;
        private System.Windows.Forms.Label labelMsSyncText;
        private Garrotro.Adf.UI.RowDefinition rowMSFile;
        private Garrotro.Adf.UI.RowDefinition rowSyncEmployee;
        private System.Windows.Forms.Label labelMsModified;
        private Garrotro.Adf.UI.DocumentReference documentReferenceItemID;
        private Garrotro.Adf.UI.PictureButton pictureButtonFile;
        private System.Windows.Forms.ContextMenu contextMenuFile;
        private Garrotro.Adf.UI.RowDefinition rowFinExchange;
        private Garrotro.Adf.UI.RowDefinition rowAgent;
        private Garrotro.Adf.UI.RowDefinition rowAgentContract;
        private Garrotro.Adf.UI.RowDefinition rowHasAgent;
        private Garrotro.Adf.UI.Separator separatorFin;
        private System.Windows.Forms.Label consContractLabel;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkAgencyServices;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx contractConsignorTextBox;
        private Garrotro.Adf.UI.BasicControl.ButtonEx consignorButton;
        private Garrotro.Adf.UI.RowDefinition rowExchangeContractName;
        private System.Windows.Forms.Label labelContract;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textExchangeContract;
        private object _folderID = System.DBNull.Value;
        private Garrotro.Adf.UI.DocumentReference consignorDocument;
        private int projectTypeID;
    }
}
#pragma warning restore 1591
