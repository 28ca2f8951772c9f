namespace Garrotro.ProjectMate.UI
{
	public sealed class ServiceControl : Garrotro.Adf.UI.DictionaryItemWithPriceControl
	{
		#region Private Members, Auto-Generated

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label4;
		private Garrotro.Adf.UI.DropDownList comboPaymentTerm;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.DropDownList comboUOM;
		private System.Windows.Forms.Label label2;
		private Garrotro.Adf.UI.DropDownList comboServiceType;

		#endregion Private Members, Auto-Generated

		#region ServiceControl(), Auto-Generated

		public ServiceControl()
		{
			this.InitializeComponent();
			float dpiX;
			using (System.Drawing.Graphics graphics =
				System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
			{
				dpiX = graphics.DpiX;
			}

			if (dpiX == 120)
			{
				this.gridLayoutManager1.SetMargin(this.textComments,
					new Garrotro.Adf.UI.Thickness(0, 2, 0, 3));
			}

			this.gridLayoutManager1.SetMargin(this.labelName,
				new Garrotro.Adf.UI.Thickness(2, 3, 2, 2));
		}

		#endregion ServiceControl(), Auto-Generated

		#region Standard Methods, Auto-Generated

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Standard Methods, Auto-Generated

		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout gridRates_Layout_0 =
				new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(ServiceControl));
			this.label4 = new System.Windows.Forms.Label();
			this.comboPaymentTerm = new Garrotro.Adf.UI.DropDownList();
			this.label1 = new System.Windows.Forms.Label();
			this.comboUOM = new Garrotro.Adf.UI.DropDownList();
			this.label2 = new System.Windows.Forms.Label();
			this.comboServiceType = new Garrotro.Adf.UI.DropDownList();
			((System.ComponentModel.ISupportInitialize)(this.gridRates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridRates
			// 
			this.gridLayoutManager1.SetColumnKey(this.gridRates, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.gridRates, 9);
			this.gridRates.DataMember = "ServicePrice";
			resources.ApplyResources(gridRates_Layout_0, "gridRates_DesignTimeLayout");
			this.gridRates.DesignTimeLayout = gridRates_Layout_0;
			resources.ApplyResources(this.gridRates, "gridRates");
			this.gridLayoutManager1.SetRowKey(this.gridRates, "rowDefinition5");
			this.gridLayoutManager1.SetStretch(this.gridRates, ((Garrotro.Adf.UI.Stretch)((Garrotro.Adf.UI.Stretch.Horizontal | Garrotro.Adf.UI.Stretch.Vertical))));
			// 
			// separator1
			// 
			this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
			this.gridLayoutManager1.SetColumnSpan(this.separator1, 9);
			resources.ApplyResources(this.separator1, "separator1");
			this.gridLayoutManager1.SetRowKey(this.separator1, "rowDefinition3");
			this.gridLayoutManager1.SetStretch(this.separator1, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// checkVATIsIncluded
			// 
			this.gridLayoutManager1.SetAlignment(this.checkVATIsIncluded, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.checkVATIsIncluded, "checkVATIsIncluded");
			this.gridLayoutManager1.SetRowKey(this.checkVATIsIncluded, "rowDefinition4");
			// 
			// textCode
			// 
			this.gridLayoutManager1.SetColumnSpan(this.textCode, 2);
			resources.ApplyResources(this.textCode, "textCode");
			this.gridLayoutManager1.SetStretch(this.textCode, Garrotro.Adf.UI.Stretch.Horizontal);
			// 
			// textComments
			// 
			resources.ApplyResources(this.textComments, "textComments");
			this.gridLayoutManager1.SetMargin(this.textComments, new Garrotro.Adf.UI.Thickness(0, 2, 0, 2));
			// 
			// listContacts
			// 
			resources.ApplyResources(this.listContacts, "listContacts");
			// 
			// listCategories
			// 
			resources.ApplyResources(this.listCategories, "listCategories");
			// 
			// buttonCategories
			// 
			resources.ApplyResources(this.buttonCategories, "buttonCategories");
			// 
			// buttonContacts
			// 
			resources.ApplyResources(this.buttonContacts, "buttonContacts");
			// 
			// label4
			// 
			this.gridLayoutManager1.SetAlignment(this.label4, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label4, "label4");
			this.gridLayoutManager1.SetColumnKey(this.label4, "columnDefinition1");
			this.label4.Name = "label4";
			this.gridLayoutManager1.SetRowKey(this.label4, "rowDefinition4");
			// 
			// comboPaymentTerm
			// 
			this.gridLayoutManager1.SetAlignment(this.comboPaymentTerm, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboPaymentTerm, "columnFixed1");
			this.gridLayoutManager1.SetColumnSpan(this.comboPaymentTerm, 2);
			this.comboPaymentTerm.DisplayMember = "Name";
			resources.ApplyResources(this.comboPaymentTerm, "comboPaymentTerm");
			this.comboPaymentTerm.ItemSource = "PaymentTerm";
			this.comboPaymentTerm.Name = "comboPaymentTerm";
			this.gridLayoutManager1.SetRowKey(this.comboPaymentTerm, "rowDefinition4");
			this.comboPaymentTerm.ShowOpenButton = false;
			this.comboPaymentTerm.Sort = "Name ASC";
			this.comboPaymentTerm.ValueMember = "ID";
			// 
			// label1
			// 
			this.gridLayoutManager1.SetAlignment(this.label1, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label1, "label1");
			this.gridLayoutManager1.SetColumnKey(this.label1, "columnEmpty");
			this.label1.Name = "label1";
			this.gridLayoutManager1.SetRowKey(this.label1, "rowDefinition8");
			// 
			// comboUOM
			// 
			this.gridLayoutManager1.SetColumnKey(this.comboUOM, "columnDefinition3");
			this.gridLayoutManager1.SetColumnSpan(this.comboUOM, 2);
			this.comboUOM.DisplayMember = "Name";
			resources.ApplyResources(this.comboUOM, "comboUOM");
			this.comboUOM.ItemSource = "UOM";
			this.comboUOM.Name = "comboUOM";
			this.gridLayoutManager1.SetRowKey(this.comboUOM, "rowDefinition8");
			this.comboUOM.ShowOpenButton = false;
			this.comboUOM.Sort = "Name ASC";
			this.gridLayoutManager1.SetStretch(this.comboUOM, Garrotro.Adf.UI.Stretch.Horizontal);
			this.comboUOM.ValueMember = "Code";
			// 
			// label2
			// 
			this.gridLayoutManager1.SetAlignment(this.label2, System.Drawing.ContentAlignment.MiddleLeft);
			resources.ApplyResources(this.label2, "label2");
			this.gridLayoutManager1.SetColumnKey(this.label2, "columnDefinition1");
			this.label2.Name = "label2";
			this.gridLayoutManager1.SetRowKey(this.label2, "rowDefinition8");
			// 
			// comboServiceType
			// 
			this.gridLayoutManager1.SetAlignment(this.comboServiceType, System.Drawing.ContentAlignment.MiddleLeft);
			this.gridLayoutManager1.SetColumnKey(this.comboServiceType, "columnFixed1");
			this.gridLayoutManager1.SetColumnSpan(this.comboServiceType, 2);
			this.comboServiceType.DisplayMember = "Name";
			resources.ApplyResources(this.comboServiceType, "comboServiceType");
			this.comboServiceType.ItemSource = "ServiceType";
			this.comboServiceType.Name = "comboServiceType";
			this.gridLayoutManager1.SetRowKey(this.comboServiceType, "rowDefinition8");
			this.comboServiceType.ShowOpenButton = false;
			this.comboServiceType.Sort = "Name ASC";
			this.gridLayoutManager1.SetStretch(this.comboServiceType, Garrotro.Adf.UI.Stretch.Horizontal);
			this.comboServiceType.ValueMember = "ID";
			// 
			// ServiceControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboServiceType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboUOM);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboPaymentTerm);
			this.Name = "ServiceControl";
			this.PriceDataMember = "ServicePrice";
			this.Controls.SetChildIndex(this.gridRates, 0);
			this.Controls.SetChildIndex(this.listContacts, 0);
			this.Controls.SetChildIndex(this.listCategories, 0);
			this.Controls.SetChildIndex(this.buttonCategories, 0);
			this.Controls.SetChildIndex(this.buttonContacts, 0);
			this.Controls.SetChildIndex(this.textCode, 0);
			this.Controls.SetChildIndex(this.textFileAs, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.labelCode, 0);
			this.Controls.SetChildIndex(this.labelName, 0);
			this.Controls.SetChildIndex(this.separator1, 0);
			this.Controls.SetChildIndex(this.comboPaymentTerm, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.comboUOM, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.checkVATIsIncluded, 0);
			this.Controls.SetChildIndex(this.comboServiceType, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			((System.ComponentModel.ISupportInitialize)(this.gridRates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected override void PreInitialize()
		{
			//Setup filters when showing control
			if (this.DataSource["UOMID"] != System.DBNull.Value)
			{
				this.comboUOM.RowFilter = string.Format("[State] IN (1, 100) OR [ID]={0}", this.DataSource["UOMID"]);
			}
			else
			{
				this.comboUOM.RowFilter = "[State] IN (1, 100)";
			}
			if (this.DataSource.State == 0 || this.DataSource["ServiceTypeID"] == System.DBNull.Value)
			{
				this.comboServiceType.RowFilter = "[State]=1";
			}
			else
			{
				this.comboServiceType.RowFilter = string.Format("[State]=1 OR [ID]={0}", this.DataSource["ServiceTypeID"]);
			}
			base.PreInitialize();
		}

		protected override void PostInitialize()
		{
			//Set defaults if new record
			if (this.DataSource.State == 0 && this.comboServiceType.Value == System.DBNull.Value)
			{
				this.comboServiceType.Value = Adf.App.Session.GetParameterValue("Pjm5", "DefaultServiceType", System.DBNull.Value);
			}
			base.PostInitialize();
		}
	}
}
