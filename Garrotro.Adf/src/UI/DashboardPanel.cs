using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Column panel of a dashboard that stacks its gadgets.
	/// </summary>
	public class DashboardPanel : StackPanel
	{
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created by Dashboard.Initialize, which docks it to fill one table cell and adds gadgets
		/// as child controls. The child order is the gadgets' row order.
		/// </summary>
		public DashboardPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DashboardPanel
			// 
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "DashboardPanel";
			this.Size = new System.Drawing.Size(262, 261);
			this.ResumeLayout(false);
		}
		
	}
}
