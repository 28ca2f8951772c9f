namespace Garrotro.ProjectMate.UI
{
	partial class TaskRequestTentativeDialog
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRequestTentativeDialog));
			this.SuspendLayout();
			// 
			// radioSendImmediate
			// 
			resources.ApplyResources(this.radioSendImmediate, "radioSendImmediate");
			// 
			// radioChangeResponse
			// 
			resources.ApplyResources(this.radioChangeResponse, "radioChangeResponse");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			// 
			// TaskRequestTentativeDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "TaskRequestTentativeDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
