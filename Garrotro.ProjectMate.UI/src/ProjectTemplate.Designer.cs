namespace Garrotro.ProjectMate.UI
{
    partial class ProjectTemplate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTemplate));
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.label4 = new System.Windows.Forms.Label();
            this.comboProjectType = new Garrotro.Adf.UI.DropDownList();
            this.label5 = new System.Windows.Forms.Label();
            this.comboCurrencyCode = new Garrotro.Adf.UI.DropDownList();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition5 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition6 = new Garrotro.Adf.UI.ColumnDefinition();
            this.columnDefinition7 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition5 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition6 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition7 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition8 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition11 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition9 = new Garrotro.Adf.UI.RowDefinition();
            this.rowDefinition10 = new Garrotro.Adf.UI.RowDefinition();
            this.labelFolder = new System.Windows.Forms.Label();
            this.linkFolder = new Garrotro.Adf.StyledControls.LinkLabelEx();
            ((System.ComponentModel.ISupportInitialize)(this.separatorSupplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonSupplier
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonSupplier, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonSupplier, "columnDefinition1");
            resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
            this.gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.buttonSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listSupplierID
            // 
            this.gridLayoutManager1.SetAlignment(this.listSupplierID, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.listSupplierID, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listSupplierID, 6);
            resources.ApplyResources(this.listSupplierID, "listSupplierID");
            this.gridLayoutManager1.SetRowKey(this.listSupplierID, "rowDefinition4");
            this.gridLayoutManager1.SetStretch(this.listSupplierID, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // separatorSupplier
            // 
            this.gridLayoutManager1.SetColumnKey(this.separatorSupplier, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separatorSupplier, 7);
            resources.ApplyResources(this.separatorSupplier, "separatorSupplier");
            this.gridLayoutManager1.SetMargin(this.separatorSupplier, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
            this.gridLayoutManager1.SetRowKey(this.separatorSupplier, "rowDefinition3");
            this.gridLayoutManager1.SetStretch(this.separatorSupplier, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // comboCostCenter
            // 
            resources.ApplyResources(this.comboCostCenter, "comboCostCenter");
            this.gridLayoutManager1.SetRowKey(this.comboCostCenter, "rowDefinition2");
            this.gridLayoutManager1.SetStretch(this.comboCostCenter, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // labelCostCenter
            // 
            resources.ApplyResources(this.labelCostCenter, "labelCostCenter");
            this.gridLayoutManager1.SetRowKey(this.labelCostCenter, "rowDefinition2");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition5");
            // 
            // comboPriority
            // 
            this.gridLayoutManager1.SetAlignment(this.comboPriority, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboPriority, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.comboPriority, 2);
            resources.ApplyResources(this.comboPriority, "comboPriority");
            this.gridLayoutManager1.SetRowKey(this.comboPriority, "rowDefinition6");
            // 
            // numericDuration
            // 
            resources.ApplyResources(this.numericDuration, "numericDuration");
            this.numericDuration.FormatString = "#0.##";
            this.gridLayoutManager1.SetRowKey(this.numericDuration, "rowDefinition5");
            // 
            // label3
            // 
            this.gridLayoutManager1.SetAlignment(this.label3, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.label3, "columnDefinition1");
            resources.ApplyResources(this.label3, "label3");
            this.gridLayoutManager1.SetRowKey(this.label3, "rowDefinition6");
            // 
            // labelDate
            // 
            this.gridLayoutManager1.SetAlignment(this.labelDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelDate, "columnDefinition1");
            resources.ApplyResources(this.labelDate, "labelDate");
            this.gridLayoutManager1.SetRowKey(this.labelDate, "rowDefinition5");
            // 
            // calendarDate
            // 
            this.gridLayoutManager1.SetAlignment(this.calendarDate, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.calendarDate, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.calendarDate, 2);
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Blue;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.gridLayoutManager1.SetRowKey(this.calendarDate, "rowDefinition5");
            // 
            // labelNumber
            // 
            this.gridLayoutManager1.SetAlignment(this.labelNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelNumber, "columnDefinition1");
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.gridLayoutManager1.SetRowKey(this.labelNumber, "rowDefinition2");
            // 
            // textNumber
            // 
            this.gridLayoutManager1.SetAlignment(this.textNumber, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textNumber, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textNumber, 2);
            resources.ApplyResources(this.textNumber, "textNumber");
            this.gridLayoutManager1.SetRowKey(this.textNumber, "rowDefinition2");
            // 
            // labelName
            // 
            this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
            this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
            resources.ApplyResources(this.labelName, "labelName");
            this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition1");
            this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 5, 2, 2));
            // 
            // textComments
            // 
            this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.textComments, 7);
            resources.ApplyResources(this.textComments, "textComments");
            this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
            this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition9");
            this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
            // 
            // textFileAs
            // 
            this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 6);
            resources.ApplyResources(this.textFileAs, "textFileAs");
            this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition1");
            this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listContacts
            // 
            this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.listContacts, 2);
            resources.ApplyResources(this.listContacts, "listContacts");
            this.gridLayoutManager1.SetMargin(this.listContacts, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // listCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition6");
            this.gridLayoutManager1.SetColumnSpan(this.listCategories, 2);
            resources.ApplyResources(this.listCategories, "listCategories");
            this.gridLayoutManager1.SetMargin(this.listCategories, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonCategories
            // 
            this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition5");
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            this.gridLayoutManager1.SetMargin(this.buttonCategories, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.buttonCategories, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // buttonContacts
            // 
            this.gridLayoutManager1.SetAlignment(this.buttonContacts, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            this.gridLayoutManager1.SetMargin(this.buttonContacts, new Garrotro.Adf.UI.Thickness(2, 2, 2, 4));
            this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition10");
            this.gridLayoutManager1.SetStretch(this.buttonContacts, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // separator1
            // 
            this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 7);
            this.gridLayoutManager1.SetMargin(this.separator1, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition7");
            this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition8");
            // 
            // comboProjectType
            // 
            this.comboProjectType.DisplayMember = "Name";
            resources.ApplyResources(this.comboProjectType, "comboProjectType");
            this.comboProjectType.ItemSource = "ProjectType";
            this.comboProjectType.Name = "comboProjectType";
            this.gridLayoutManager1.SetRowKey(this.comboProjectType, "rowDefinition8");
            this.comboProjectType.SelectedIndex = -1;
            this.comboProjectType.ShowOpenButton = false;
            this.comboProjectType.Sort = "ID";
            this.gridLayoutManager1.SetStretch(this.comboProjectType, Garrotro.Adf.UI.Stretch.Horizontal);
            this.comboProjectType.ValueMember = "ID";
            // 
            // label5
            // 
            this.gridLayoutManager1.SetAlignment(this.label5, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.label5, "label5");
            this.gridLayoutManager1.SetColumnKey(this.label5, "columnDefinition1");
            this.label5.Name = "label5";
            this.gridLayoutManager1.SetRowKey(this.label5, "rowDefinition8");
            // 
            // comboCurrencyCode
            // 
            this.gridLayoutManager1.SetAlignment(this.comboCurrencyCode, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.comboCurrencyCode, "columnDefinition2");
            this.gridLayoutManager1.SetColumnSpan(this.comboCurrencyCode, 2);
            this.comboCurrencyCode.DisplayMember = "Code";
            resources.ApplyResources(this.comboCurrencyCode, "comboCurrencyCode");
            this.comboCurrencyCode.ItemSource = "Currency";
            this.comboCurrencyCode.Name = "comboCurrencyCode";
            this.comboCurrencyCode.RowFilter = "[State]=1";
            this.gridLayoutManager1.SetRowKey(this.comboCurrencyCode, "rowDefinition8");
            this.comboCurrencyCode.SelectedIndex = -1;
            this.comboCurrencyCode.ShowOpenButton = false;
            this.comboCurrencyCode.Sort = "Code ASC";
            this.comboCurrencyCode.ValueMember = "Code";
            // 
            // gridLayoutManager1
            // 
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2,
            this.columnDefinition3,
            this.columnDefinition4,
            this.columnDefinition5,
            this.columnDefinition6,
            this.columnDefinition7});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4,
            this.rowDefinition5,
            this.rowDefinition6,
            this.rowDefinition7,
            this.rowDefinition8,
            this.rowDefinition11,
            this.rowDefinition9,
            this.rowDefinition10});
            // 
            // columnDefinition1
            // 
            this.columnDefinition1.Key = "columnDefinition1";
            this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(96D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition2
            // 
            this.columnDefinition2.Key = "columnDefinition2";
            this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(24D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition3
            // 
            this.columnDefinition3.Key = "columnDefinition3";
            this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // columnDefinition4
            // 
            this.columnDefinition4.Key = "columnDefinition4";
            this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(8D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition5
            // 
            this.columnDefinition5.Key = "columnDefinition5";
            this.columnDefinition5.Width = new Garrotro.Adf.UI.GridLength(96D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition6
            // 
            this.columnDefinition6.Key = "columnDefinition6";
            this.columnDefinition6.Width = new Garrotro.Adf.UI.GridLength(24D, Garrotro.Adf.UI.GridUnitType.Pixel);
            // 
            // columnDefinition7
            // 
            this.columnDefinition7.Key = "columnDefinition7";
            this.columnDefinition7.Width = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
            // 
            // rowDefinition1
            // 
            this.rowDefinition1.Key = "rowDefinition1";
            // 
            // rowDefinition2
            // 
            this.rowDefinition2.Key = "rowDefinition2";
            // 
            // rowDefinition3
            // 
            this.rowDefinition3.Key = "rowDefinition3";
            // 
            // rowDefinition4
            // 
            this.rowDefinition4.Key = "rowDefinition4";
            // 
            // rowDefinition5
            // 
            this.rowDefinition5.Key = "rowDefinition5";
            // 
            // rowDefinition6
            // 
            this.rowDefinition6.Key = "rowDefinition6";
            // 
            // rowDefinition7
            // 
            this.rowDefinition7.Key = "rowDefinition7";
            // 
            // rowDefinition8
            // 
            this.rowDefinition8.Key = "rowDefinition8";
            // 
            // rowDefinition11
            // 
            this.rowDefinition11.Key = "rowDefinition11";
            // 
            // rowDefinition9
            // 
            this.rowDefinition9.Height = new Garrotro.Adf.UI.GridLength(0D, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowDefinition9.Key = "rowDefinition9";
            // 
            // rowDefinition10
            // 
            this.rowDefinition10.Key = "rowDefinition10";
            // 
            // labelFolder
            // 
            this.gridLayoutManager1.SetAlignment(this.labelFolder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.labelFolder, "labelFolder");
            this.gridLayoutManager1.SetColumnKey(this.labelFolder, "columnDefinition1");
            this.labelFolder.Name = "labelFolder";
            this.gridLayoutManager1.SetRowKey(this.labelFolder, "rowDefinition11");
            // 
            // linkFolder
            // 
            this.gridLayoutManager1.SetAlignment(this.linkFolder, System.Drawing.ContentAlignment.MiddleLeft);
            resources.ApplyResources(this.linkFolder, "linkFolder");
            this.gridLayoutManager1.SetColumnKey(this.linkFolder, "columnDefinition3");
            this.linkFolder.Name = "linkFolder";
            this.gridLayoutManager1.SetRowKey(this.linkFolder, "rowDefinition11");
            this.linkFolder.TabStop = true;
            this.linkFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFolder_LinkClicked);
            // 
            // ProjectTemplate
            // 
            this.Controls.Add(this.labelFolder);
            this.Controls.Add(this.linkFolder);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboProjectType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboCurrencyCode);
            this.Name = "ProjectTemplate";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.textNumber, 0);
            this.Controls.SetChildIndex(this.separatorSupplier, 0);
            this.Controls.SetChildIndex(this.buttonSupplier, 0);
            this.Controls.SetChildIndex(this.listSupplierID, 0);
            this.Controls.SetChildIndex(this.labelCostCenter, 0);
            this.Controls.SetChildIndex(this.comboCostCenter, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.comboPriority, 0);
            this.Controls.SetChildIndex(this.numericDuration, 0);
            this.Controls.SetChildIndex(this.comboCurrencyCode, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.comboProjectType, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.separator1, 0);
            this.Controls.SetChildIndex(this.linkFolder, 0);
            this.Controls.SetChildIndex(this.labelFolder, 0);
            ((System.ComponentModel.ISupportInitialize)(this.separatorSupplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected Garrotro.Adf.UI.Separator separator1;
        protected System.Windows.Forms.Label label4;
        protected Garrotro.Adf.UI.DropDownList comboProjectType;
        protected System.Windows.Forms.Label label5;
        protected Garrotro.Adf.UI.DropDownList comboCurrencyCode;
        private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition5;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition6;
        private Garrotro.Adf.UI.ColumnDefinition columnDefinition7;
        private Garrotro.Adf.UI.RowDefinition rowDefinition1;
        private Garrotro.Adf.UI.RowDefinition rowDefinition2;
        private Garrotro.Adf.UI.RowDefinition rowDefinition3;
        private Garrotro.Adf.UI.RowDefinition rowDefinition4;
        private Garrotro.Adf.UI.RowDefinition rowDefinition5;
        private Garrotro.Adf.UI.RowDefinition rowDefinition6;
        private Garrotro.Adf.UI.RowDefinition rowDefinition7;
        private Garrotro.Adf.UI.RowDefinition rowDefinition8;
        private Garrotro.Adf.UI.RowDefinition rowDefinition9;
        private Garrotro.Adf.UI.RowDefinition rowDefinition10;
        private System.Windows.Forms.Label labelFolder;
        private Garrotro.Adf.StyledControls.LinkLabelEx linkFolder;
        private Garrotro.Adf.UI.RowDefinition rowDefinition11;

    }
}
