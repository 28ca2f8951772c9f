/*
 * Shows a project's balance in one grid that fills the control, with columns from a layout stored
 * in resources; Initialize fills the grid by running a named query for the given project.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;


namespace Garrotro.ProjectMate.UI
{
	public class BalanceControl : System.Windows.Forms.UserControl
	{
		private Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
		private System.ComponentModel.IContainer components;

		public BalanceControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// The grid's columns come from the resource layout string, not from code here.
		/// </summary>
		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout gridEXLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BalanceControl));
			this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridEX1
			// 
			this.gridEX1.AcceptsEscape = false;
			this.gridEX1.AllowColumnDrag = false;
			this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridEX1.ColumnAutoResize = true;
			gridEXLayout.LayoutString = resources.GetString("gridEX1_DesignTimeLayout.LayoutString");
			this.gridEX1.DesignTimeLayout = gridEXLayout;
			this.gridEX1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridEX1.GroupByBoxVisible = false;
			this.gridEX1.Location = new System.Drawing.Point(0, 0);
			this.gridEX1.Name = "gridEX1";
			this.gridEX1.Size = new System.Drawing.Size(154, 150);
			this.gridEX1.TabIndex = 0;
			// 
			// BalanceControl
			// 
			this.Controls.Add(this.gridEX1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "BalanceControl";
			this.Size = new System.Drawing.Size(154, 150);
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loads the balance rows for projectId from the named query. Each call replaces the grid's
		/// previous data.
		/// </summary>
		public void Initialize(object projectId)
		{
				this.gridEX1.DataSource=Adf.App.DataManager.ExecuteDataTable("pjm5ProjectBalanceBrowse", projectId);
		}
	}
}
