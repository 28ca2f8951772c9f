/*
 * Editor page that shows an exchange-contract text box with its label under a separator, placed by
 * a GridLayoutManager on a grid of four columns and eight keyed rows. Each control is tied to a
 * cell by string keys that must equal the Key of a ColumnDefinition or RowDefinition, and its text
 * and sizes come from the page's resources. OnLoad adds nothing beyond the base behavior.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Page for synchronization project template properties. Page contains: Exchange contract.
	/// </summary>
	public class ProjectTemplateSynchronize : Garrotro.Adf.UI.EditorControl
	{
		#region Windows form designer generated code

		private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
		/// <summary>
		/// Column widths are 100 px, star, 26 px and 26 px, so on a 400-px-wide page the star
		/// column gets about 248 px; the contract text box starts in this column and spans three,
		/// covering it and both 26-px columns.
		/// </summary>
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition3;
		private Garrotro.Adf.UI.RowDefinition rowMSP;
		private System.ComponentModel.IContainer components;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition4;
		private Garrotro.Adf.UI.RowDefinition rowMSFile;
		private Garrotro.Adf.UI.Separator separatorFin;
		private Garrotro.Adf.UI.RowDefinition rowSyncEmployee;
		private Garrotro.Adf.UI.RowDefinition rowFinExchange;
		private Garrotro.Adf.UI.RowDefinition rowAgent;
		private Garrotro.Adf.UI.RowDefinition rowAgentContract;
		private Garrotro.Adf.UI.RowDefinition rowHasAgent;
		private Garrotro.Adf.UI.RowDefinition rowExchangeContractName;
		private System.Windows.Forms.Label labelContract;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textExchangeContract;

		public ProjectTemplateSynchronize()
		{
			InitializeComponent();
		}

		#endregion

		#region OnLoad Event

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTemplateSynchronize));
			this.textExchangeContract = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.labelContract = new System.Windows.Forms.Label();
			this.separatorFin = new Garrotro.Adf.UI.Separator();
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
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorFin)).BeginInit();
			this.SuspendLayout();
			// 
			// textExchangeContract
			// 
			resources.ApplyResources(this.textExchangeContract, "textExchangeContract");
			gridLayoutManager1.SetAlignment(this.textExchangeContract, System.Drawing.ContentAlignment.MiddleLeft);
			gridLayoutManager1.SetColumnKey(this.textExchangeContract, "columnDefinition2");
			gridLayoutManager1.SetColumnSpan(this.textExchangeContract, 3);
			gridLayoutManager1.SetMargin(this.textExchangeContract, new Garrotro.Adf.UI.Thickness(3, 2, 2, 2));
			this.textExchangeContract.MinimumSize = new System.Drawing.Size(0, 21);
			this.textExchangeContract.Name = "textExchangeContract";
			gridLayoutManager1.SetRowKey(this.textExchangeContract, "rowExchangeContractName");
			gridLayoutManager1.SetStretch(this.textExchangeContract, ((Garrotro.Adf.UI.Stretch)(Stretch.Fill)));
			// 
			// labelContract
			// 
			resources.ApplyResources(this.labelContract, "labelContract");
			gridLayoutManager1.SetAlignment(this.labelContract, System.Drawing.ContentAlignment.MiddleLeft);
			gridLayoutManager1.SetColumnKey(this.labelContract, "columnDefinition1");
			this.labelContract.Name = "labelContract";
			gridLayoutManager1.SetRowKey(this.labelContract, "rowExchangeContractName");
			this.labelContract.Width = 100;
			// 
			// separatorFin
			// 
			resources.ApplyResources(this.separatorFin, "separatorFin");
			gridLayoutManager1.SetAlignment(this.separatorFin, System.Drawing.ContentAlignment.MiddleLeft);
			gridLayoutManager1.SetColumnKey(this.separatorFin, "columnDefinition1");
			gridLayoutManager1.SetColumnSpan(this.separatorFin, 4);
			this.separatorFin.Name = "separatorFin";
			gridLayoutManager1.SetRowKey(this.separatorFin, "rowFinExchange");
			gridLayoutManager1.SetStretch(this.separatorFin, ((Garrotro.Adf.UI.Stretch)(Stretch.Fill)));
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			this.columnDefinition1.Width = new Garrotro.Adf.UI.GridLength(100, Garrotro.Adf.UI.GridUnitType.Pixel);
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
			// ProjectTemplateSynchronize
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.textExchangeContract);
			this.Controls.Add(this.labelContract);
			this.Controls.Add(this.separatorFin);
			this.Name = "ProjectTemplateSynchronize";
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separatorFin)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
