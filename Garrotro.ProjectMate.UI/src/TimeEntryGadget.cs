/*
 * A gadget with one link that runs the "Pjm5.CreateTimeEntry" command of the parent frame window's
 * command manager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for TimeEntryGadget.
	/// </summary>
	public class TimeEntryGadget : Gadget
	{
		public TimeEntryGadget()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        private void linkCreateTimeEntry_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The cast expects the gadget to sit in a FrameWindowBase; any other parent form
                // throws, and the error is shown by the catch below.
                Garrotro.Adf.UI.FrameWindowBase form = (FrameWindowBase)ParentForm;
                Garrotro.Adf.CommandBars.Command command = form.CommandManager.Commands["Pjm5.CreateTimeEntry"];
                // The command runs only when it exists in the command manager and is currently
                // enabled.
                if (command != null && command.Enabled)
                    command.Execute();
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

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
		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.linkCreateTimeEntry = new System.Windows.Forms.LinkLabel();
            this.panelContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.linkCreateTimeEntry);
            this.panelContent.Margin = new System.Windows.Forms.Padding(48, 22, 48, 22);
            this.panelContent.Size = new System.Drawing.Size(288, 177);
            // 
            // linkCreateTimeEntry
            // 
            this.linkCreateTimeEntry.AutoSize = true;
            this.linkCreateTimeEntry.LinkColor = System.Drawing.Color.Black;
            this.linkCreateTimeEntry.Location = new System.Drawing.Point(0, 12);
            this.linkCreateTimeEntry.Margin = new System.Windows.Forms.Padding(48, 0, 48, 0);
            this.linkCreateTimeEntry.Name = "linkCreateTimeEntry";
            this.linkCreateTimeEntry.Size = new System.Drawing.Size(141, 18);
            this.linkCreateTimeEntry.TabIndex = 3;
            this.linkCreateTimeEntry.TabStop = true;
            this.linkCreateTimeEntry.Text = "Создать запись о времени";
            this.linkCreateTimeEntry.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCreateTimeEntry_LinkClicked);
            // 
            // TimeEntryGadget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Icon = Garrotro.ProjectMate.UI.Properties.Resources.TimeEntryIcon;
            this.MinimumSize = new System.Drawing.Size(0, 200);
            this.Name = "TimeEntryGadget";
            this.Size = new System.Drawing.Size(288, 200);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.ResumeLayout(false);

		}

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkCreateTimeEntry;
		#endregion
	}
}
