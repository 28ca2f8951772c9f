/*
 * Edits a role record with name, display name, comments and active and standard flags, laid out
 * from resources. Leaving the name field fills an empty display name with the name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	public class Role : EditorControl
	{
		private TextBoxEx textName;
		private System.Windows.Forms.Label label2;
		private TextBoxEx textComments;
		private TextBoxEx textDisplayName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkActive;
		private System.Windows.Forms.CheckBox checkStandard;
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region  Component Designer generated code 
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Role));
			this.textComments = new TextBoxEx();
			this.textName = new TextBoxEx();
			this.label2 = new System.Windows.Forms.Label();
			this.textDisplayName = new TextBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.checkActive = new System.Windows.Forms.CheckBox();
			this.checkStandard = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			//textComments
			//
			resources.ApplyResources(this.textComments, "textComments");
			this.textComments.Multiline = true;
			this.textComments.Name = "textComments";
			this.textComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			//
			//textName
			//
			resources.ApplyResources(this.textName, "textName");
			this.textName.MaxLength = 256;
			this.textName.Name = "textName";
			this.textName.Validated += new EventHandler(textName_Validated);
			//
			//label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			//textDisplayName
			//
			resources.ApplyResources(this.textDisplayName, "textDisplayName");
			this.textDisplayName.MaxLength = 256;
			this.textDisplayName.Name = "textDisplayName";
			//
			//label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			//checkActive
			//
			resources.ApplyResources(this.checkActive, "checkActive");
			this.checkActive.Name = "checkActive";
			this.checkActive.UseVisualStyleBackColor = true;
			//
			//checkStandard
			//
			resources.ApplyResources(this.checkStandard, "checkStandard");
			this.checkStandard.Name = "checkStandard";
			this.checkStandard.UseVisualStyleBackColor = true;
			//
			//Role
			//
			this.Controls.Add(this.checkStandard);
			this.Controls.Add(this.checkActive);
			this.Controls.Add(this.textDisplayName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textComments);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.label2);
			resources.ApplyResources(this, "$this");
			this.Name = "Role";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public Role()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only an empty display name is filled, so one the user typed is kept; errors are shown
		/// instead of escaping the Validated event.
		/// </summary>
		private void textName_Validated(object sender, EventArgs e)
		{
			try
			{
				if (textDisplayName.Text.Length == 0)
				{
					textDisplayName.Text = textName.Text;
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}
	}
}
