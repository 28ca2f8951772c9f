using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Document grid for task requests; adds only command-state handling on top of the base grid.
	/// </summary>
	public class TaskRequestDocumentGrid : Grid
	{
        public TaskRequestDocumentGrid()
		{
			InitializeComponent();
        }

        protected override void OnUpdateUI(Adf.CommandBars.CommandManager cm)
        {
            base.OnUpdateUI(cm);
            // Opening a document card needs a target, so the command stays disabled until a row is
            // selected.
            cm.EnableCommand("Pjm5.OpenDocumentCard", (PrimarySelection != null));
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// 
			// TaskRequestDocumentGrid
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

		}
		#endregion
	}
}
