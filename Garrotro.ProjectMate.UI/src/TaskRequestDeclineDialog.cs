/*
 * A response dialog that always answers with a decline: ResponseType returns Decline, and
 * InitializeComponent only applies this form's localized resources to the inherited label1 and the
 * form itself.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	public class TaskRequestDeclineDialog : Garrotro.ProjectMate.UI.TaskRequestResponseDialog
	{
		private System.ComponentModel.IContainer components = null;

		public TaskRequestDeclineDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Fixed to Decline whatever the base dialog would otherwise use.
		/// </summary>
		public override Garrotro.ProjectMate.Data.TaskRequestResponseType ResponseType
		{
			get { return Garrotro.ProjectMate.Data.TaskRequestResponseType.Decline;}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		//Required method for Designer support - do not modify
		//the contents of this method with the code editor.
		//
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRequestDeclineDialog));
			this.SuspendLayout();

			resources.ApplyResources(this.label1, "label1");

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "TaskRequestDeclineDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
