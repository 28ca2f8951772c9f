using System.ComponentModel.Design;

namespace Garrotro.ProjectMate.UI
{
   partial class ServiceTypeControl
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceTypeControl));
         this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
         this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
         this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
         this.columnDefinition3 = new Garrotro.Adf.UI.ColumnDefinition();
         this.columnDefinition4 = new Garrotro.Adf.UI.ColumnDefinition();
         this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
         this.rowDefinition2 = new Garrotro.Adf.UI.RowDefinition();
         this.rowDefinition3 = new Garrotro.Adf.UI.RowDefinition();
         this.rowDefinition4 = new Garrotro.Adf.UI.RowDefinition();
         this.checkBoxRates = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
         this.checkBoxEqualFileAs = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
         ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
         this.SuspendLayout();
         // 
         // labelCode
         // 
         this.gridLayoutManager1.SetAlignment(this.labelCode, System.Drawing.ContentAlignment.MiddleLeft);
         this.gridLayoutManager1.SetColumnKey(this.labelCode, "columnDefinition1");
         resources.ApplyResources(this.labelCode, "labelCode");
         this.gridLayoutManager1.SetRowKey(this.labelCode, "rowDefinition2");
         // 
         // textCode
         // 
         this.gridLayoutManager1.SetAlignment(this.textCode, System.Drawing.ContentAlignment.MiddleLeft);
         this.gridLayoutManager1.SetColumnKey(this.textCode, "columnDefinition2");
         resources.ApplyResources(this.textCode, "textCode");
         this.gridLayoutManager1.SetRowKey(this.textCode, "rowDefinition2");
         this.gridLayoutManager1.SetStretch(this.textCode, Garrotro.Adf.UI.Stretch.Horizontal);
         this.textCode.TextChanged += new System.EventHandler(this.textCode_TextChanged);
         // 
         // labelName
         // 
         this.gridLayoutManager1.SetAlignment(this.labelName, System.Drawing.ContentAlignment.TopLeft);
         this.gridLayoutManager1.SetColumnKey(this.labelName, "columnDefinition1");
         resources.ApplyResources(this.labelName, "labelName");
         this.gridLayoutManager1.SetMargin(this.labelName, new Garrotro.Adf.UI.Thickness(2, 5, 2, 2));
         this.gridLayoutManager1.SetRowKey(this.labelName, "rowDefinition1");
         // 
         // textComments
         // 
         resources.ApplyResources(this.textComments, "textComments");
         this.gridLayoutManager1.SetColumnKey(this.textComments, "columnDefinition1");
         this.gridLayoutManager1.SetColumnSpan(this.textComments, 4);
         this.gridLayoutManager1.SetRowKey(this.textComments, "rowDefinition3");
         this.gridLayoutManager1.SetStretch(this.textComments, Garrotro.Adf.UI.Stretch.Both);
         // 
         // textFileAs
         // 
         this.gridLayoutManager1.SetAlignment(this.textFileAs, System.Drawing.ContentAlignment.MiddleLeft);
         this.gridLayoutManager1.SetColumnKey(this.textFileAs, "columnDefinition2");
         this.gridLayoutManager1.SetColumnSpan(this.textFileAs, 3);
         resources.ApplyResources(this.textFileAs, "textFileAs");
         this.gridLayoutManager1.SetRowKey(this.textFileAs, "rowDefinition1");
         this.gridLayoutManager1.SetStretch(this.textFileAs, Garrotro.Adf.UI.Stretch.Horizontal);
         this.textFileAs.TextChanged += new System.EventHandler(this.textFileAs_TextChanged);
         // 
         // listContacts
         // 
         this.gridLayoutManager1.SetColumnKey(this.listContacts, "columnDefinition2");
         resources.ApplyResources(this.listContacts, "listContacts");
         this.gridLayoutManager1.SetRowKey(this.listContacts, "rowDefinition4");
         this.gridLayoutManager1.SetStretch(this.listContacts, Garrotro.Adf.UI.Stretch.Horizontal);
         // 
         // listCategories
         // 
         this.gridLayoutManager1.SetColumnKey(this.listCategories, "columnDefinition4");
         resources.ApplyResources(this.listCategories, "listCategories");
         this.gridLayoutManager1.SetRowKey(this.listCategories, "rowDefinition4");
         this.gridLayoutManager1.SetStretch(this.listCategories, Garrotro.Adf.UI.Stretch.Horizontal);
         // 
         // buttonContacts
         // 
         this.gridLayoutManager1.SetAlignment(this.buttonContacts, System.Drawing.ContentAlignment.MiddleLeft);
         this.gridLayoutManager1.SetColumnKey(this.buttonContacts, "columnDefinition1");
         this.gridLayoutManager1.SetRowKey(this.buttonContacts, "rowDefinition4");
         // 
         // buttonCategories
         // 
         this.gridLayoutManager1.SetAlignment(this.buttonCategories, System.Drawing.ContentAlignment.MiddleRight);
         this.gridLayoutManager1.SetColumnKey(this.buttonCategories, "columnDefinition3");
         this.gridLayoutManager1.SetRowKey(this.buttonCategories, "rowDefinition4");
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
            this.rowDefinition1,
            this.rowDefinition2,
            this.rowDefinition3,
            this.rowDefinition4});
         // 
         // columnDefinition1
         // 
         this.columnDefinition1.Key = "columnDefinition1";
         this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
         // 
         // columnDefinition2
         // 
         this.columnDefinition2.Key = "columnDefinition2";
         this.columnDefinition2.Width = new Garrotro.Adf.UI.GridLength(150, Garrotro.Adf.UI.GridUnitType.Pixel);
         // 
         // columnDefinition3
         // 
         this.columnDefinition3.Key = "columnDefinition3";
         this.columnDefinition3.Width = new Garrotro.Adf.UI.GridLength(150, Garrotro.Adf.UI.GridUnitType.Pixel);
         // 
         // columnDefinition4
         // 
         this.columnDefinition4.Key = "columnDefinition4";
         this.columnDefinition4.Width = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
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
         this.rowDefinition3.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
         this.rowDefinition3.Key = "rowDefinition3";
         // 
         // rowDefinition4
         // 
         this.rowDefinition4.Key = "rowDefinition4";
         // 
         // checkBoxRates
         // 
         this.gridLayoutManager1.SetAlignment(this.checkBoxRates, System.Drawing.ContentAlignment.MiddleLeft);
         resources.ApplyResources(this.checkBoxRates, "checkBoxRates");
         this.checkBoxRates.BackColor = System.Drawing.Color.Transparent;
         this.gridLayoutManager1.SetColumnKey(this.checkBoxRates, "columnDefinition4");
         this.checkBoxRates.Name = "checkBoxRates";
         this.gridLayoutManager1.SetRowKey(this.checkBoxRates, "rowDefinition2");
         // 
         // checkBoxEqualFileAs
         // 
         this.gridLayoutManager1.SetAlignment(this.checkBoxEqualFileAs, System.Drawing.ContentAlignment.MiddleLeft);
         resources.ApplyResources(this.checkBoxEqualFileAs, "checkBoxEqualFileAs");
         this.checkBoxEqualFileAs.BackColor = System.Drawing.Color.Transparent;
         this.checkBoxEqualFileAs.Checked = true;
         this.checkBoxEqualFileAs.CheckState = System.Windows.Forms.CheckState.Checked;
         this.gridLayoutManager1.SetColumnKey(this.checkBoxEqualFileAs, "columnDefinition3");
         this.checkBoxEqualFileAs.Name = "checkBoxEqualFileAs";
         this.gridLayoutManager1.SetRowKey(this.checkBoxEqualFileAs, "rowDefinition2");
         this.checkBoxEqualFileAs.CheckedChanged += new System.EventHandler(this.checkBoxEqualFileAs_CheckedChanged);
         // 
         // ServiceTypeControl
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
         this.Controls.Add(this.checkBoxEqualFileAs);
         this.Controls.Add(this.checkBoxRates);
         this.Name = "ServiceTypeControl";
         resources.ApplyResources(this, "$this");
         this.Load += new System.EventHandler(this.ServiceTypeControl_Load);
         this.Controls.SetChildIndex(this.checkBoxRates, 0);
         this.Controls.SetChildIndex(this.listContacts, 0);
         this.Controls.SetChildIndex(this.listCategories, 0);
         this.Controls.SetChildIndex(this.buttonCategories, 0);
         this.Controls.SetChildIndex(this.buttonContacts, 0);
         this.Controls.SetChildIndex(this.textCode, 0);
         this.Controls.SetChildIndex(this.textFileAs, 0);
         this.Controls.SetChildIndex(this.textComments, 0);
         this.Controls.SetChildIndex(this.labelCode, 0);
         this.Controls.SetChildIndex(this.labelName, 0);
         this.Controls.SetChildIndex(this.checkBoxEqualFileAs, 0);
         ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

      private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
      private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
      private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
      private Garrotro.Adf.UI.RowDefinition rowDefinition1;
      private Garrotro.Adf.UI.RowDefinition rowDefinition2;
      private Garrotro.Adf.UI.RowDefinition rowDefinition3;
      private Garrotro.Adf.UI.RowDefinition rowDefinition4;
      private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
      private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxRates;
      private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxEqualFileAs;
      private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
   }
}
