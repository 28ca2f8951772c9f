namespace Garrotro.Adf.Dialogs
{
    partial class AcceleratorsSetupDialog
    {
        private Garrotro.Adf.UI.BasicControl.ButtonEx btnCancel;
        private Garrotro.Adf.UI.BasicControl.ButtonEx btnOK;
        private System.Windows.Forms.ListView listAccelerators;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListBox listCategories;
        protected Garrotro.Adf.UI.Separator separatorActions;
        protected Garrotro.Adf.UI.Separator separatorAccels;
        private System.Windows.Forms.Label lblAccels;
        private System.Windows.Forms.Label lblCats;
        private Garrotro.Adf.UI.BasicControl.ButtonEx btnByDefault;
        private Garrotro.Adf.UI.BasicControl.ButtonEx btnEnable;
        private System.Windows.Forms.Label lblHeader;

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.btnOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listAccelerators = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.listCategories = new System.Windows.Forms.ListBox();
            this.separatorActions = new Garrotro.Adf.UI.Separator();
            this.separatorAccels = new Garrotro.Adf.UI.Separator();
            this.lblAccels = new System.Windows.Forms.Label();
            this.lblCats = new System.Windows.Forms.Label();
            this.btnByDefault = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.btnEnable = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.lblHeader = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.separatorActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorAccels)).BeginInit();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(426, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 21);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(348, 286);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 21);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // listAccelerators
            //
            this.listAccelerators.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listAccelerators.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.listAccelerators.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listAccelerators.FullRowSelect = true;
            this.listAccelerators.HideSelection = false;
            this.listAccelerators.Location = new System.Drawing.Point(200, 58);
            this.listAccelerators.Name = "listAccelerators";
            this.listAccelerators.Size = new System.Drawing.Size(296, 170);
            this.listAccelerators.TabIndex = 20;
            this.listAccelerators.UseCompatibleStateImageBehavior = false;
            this.listAccelerators.View = System.Windows.Forms.View.Details;
            this.listAccelerators.SelectedIndexChanged += new System.EventHandler(this.listAccelerators_SelectedIndexChanged);
            this.listAccelerators.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listAccelerators_MouseDown);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Ускоритель";
            this.columnHeader1.Width = 190;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Состояние";
            this.columnHeader2.Width = 102;
            //
            // listCategories
            //
            this.listCategories.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.listCategories.FormattingEnabled = true;
            this.listCategories.IntegralHeight = false;
            this.listCategories.Location = new System.Drawing.Point(28, 58);
            this.listCategories.Name = "listCategories";
            this.listCategories.Size = new System.Drawing.Size(160, 169);
            this.listCategories.TabIndex = 18;
            this.listCategories.SelectedIndexChanged += new System.EventHandler(this.listCategories_SelectedIndexChanged);
            //
            // separatorActions
            //
            this.separatorActions.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.separatorActions.Location = new System.Drawing.Point(17, 273);
            this.separatorActions.Name = "separatorActions";
            this.separatorActions.Size = new System.Drawing.Size(485, 3);
            this.separatorActions.TabIndex = 21;
            //
            // separatorAccels
            //
            this.separatorAccels.Location = new System.Drawing.Point(12, 27);
            this.separatorAccels.Name = "separatorAccels";
            this.separatorAccels.Size = new System.Drawing.Size(486, 13);
            this.separatorAccels.TabIndex = 16;
            this.separatorAccels.Text = "Ускорители";
            //
            // lblAccels
            //
            this.lblAccels.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblAccels.AutoSize = true;
            this.lblAccels.BackColor = System.Drawing.Color.Transparent;
            this.lblAccels.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAccels.Location = new System.Drawing.Point(200, 43);
            this.lblAccels.Name = "lblAccels";
            this.lblAccels.Size = new System.Drawing.Size(71, 13);
            this.lblAccels.TabIndex = 19;
            this.lblAccels.Text = "Ускорители:";
            //
            // lblCats
            //
            this.lblCats.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblCats.AutoSize = true;
            this.lblCats.BackColor = System.Drawing.Color.Transparent;
            this.lblCats.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCats.Location = new System.Drawing.Point(28, 43);
            this.lblCats.Name = "lblCats";
            this.lblCats.Size = new System.Drawing.Size(65, 13);
            this.lblCats.TabIndex = 17;
            this.lblCats.Text = "Категории:";
            //
            // btnByDefault
            //
            this.btnByDefault.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnByDefault.Location = new System.Drawing.Point(193, 240);
            this.btnByDefault.Name = "btnByDefault";
            this.btnByDefault.Size = new System.Drawing.Size(225, 21);
            this.btnByDefault.TabIndex = 22;
            this.btnByDefault.Text = "Отменить использование по умолчанию";
            this.btnByDefault.Click += new System.EventHandler(this.btnByDefault_Click);
            //
            // btnEnable
            //
            this.btnEnable.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnEnable.Location = new System.Drawing.Point(424, 240);
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.Size = new System.Drawing.Size(72, 21);
            this.btnEnable.TabIndex = 23;
            this.btnEnable.Text = "Отключить";
            this.btnEnable.Click += new System.EventHandler(this.btnEnable_Click);
            //
            // lblHeader
            //
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(12, 9);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(405, 13);
            this.lblHeader.TabIndex = 24;
            this.lblHeader.Text = "В данном окне выполняется настройка параметров доступности ускорителей";
            //
            // AcceleratorsSetupDialog
            //
            this.ClientSize = new System.Drawing.Size(512, 320);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnEnable);
            this.Controls.Add(this.btnByDefault);
            this.Controls.Add(this.listAccelerators);
            this.Controls.Add(this.listCategories);
            this.Controls.Add(this.separatorActions);
            this.Controls.Add(this.separatorAccels);
            this.Controls.Add(this.lblAccels);
            this.Controls.Add(this.lblCats);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "AcceleratorsSetupDialog";
            this.Text = "Настройка ускорителей";
            this.Load += new System.EventHandler(this.AcceleratorsSetupDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.separatorActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorAccels)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
