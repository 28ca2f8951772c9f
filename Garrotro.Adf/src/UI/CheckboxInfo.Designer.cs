namespace Garrotro.Adf.UI
{
	partial class CheckboxInfo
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
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBox = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.pictureInfo = new System.Windows.Forms.PictureBox();
			this.gridLayoutManager1 = new GridLayoutManager(this.components);
			this.columnDefinition1 = new ColumnDefinition();
			this.columnDefinition2 = new ColumnDefinition();
			this.rowDefinition1 = new RowDefinition();
			((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBox
			// 
			this.checkBox.AutoSize = true;
			this.checkBox.BackColor = System.Drawing.Color.Transparent;
			this.gridLayoutManager1.SetColumnKey(this.checkBox, "columnDefinition1");
			this.checkBox.Location = new System.Drawing.Point(2, 2);
			this.checkBox.Name = "checkBox";
			this.gridLayoutManager1.SetRowKey(this.checkBox, "rowDefinition1");
			this.checkBox.Size = new System.Drawing.Size(69, 17);
			this.checkBox.TabIndex = 2;
			this.checkBox.Text = "checkBox";
			// 
			// pictureInfo
			// 
			this.gridLayoutManager1.SetAlignment(this.pictureInfo, System.Drawing.ContentAlignment.BottomLeft);
			this.pictureInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.gridLayoutManager1.SetColumnKey(this.pictureInfo, "columnDefinition2");
			this.pictureInfo.Image = global::Garrotro.Adf.Properties.Resources.badge_information_32;
			this.pictureInfo.Location = new System.Drawing.Point(73, 11);
			this.pictureInfo.Margin = new System.Windows.Forms.Padding(0);
			this.pictureInfo.Name = "pictureInfo";
			this.gridLayoutManager1.SetRowKey(this.pictureInfo, "rowDefinition1");
			this.pictureInfo.Size = new System.Drawing.Size(12, 12);
			this.pictureInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureInfo.TabIndex = 1;
			this.pictureInfo.TabStop = false;
			this.pictureInfo.MouseLeave += new System.EventHandler(this.Content_MouseLeave);
			this.pictureInfo.MouseHover += new System.EventHandler(this.Content_MouseMove);
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new ColumnDefinition[] {
				this.columnDefinition1,
				this.columnDefinition2});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new RowDefinition[] {
				this.rowDefinition1});
			this.gridLayoutManager1.SetMargin(this.pictureInfo, new Thickness(2, 4, 2, 2));
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// CheckboxInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.checkBox);
			this.Controls.Add(this.pictureInfo);
			this.Name = "CheckboxInfo";
			this.Size = new System.Drawing.Size(85, 23);
			((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.PictureBox pictureInfo;
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private RowDefinition rowDefinition1;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox;
	}
}
