using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.Notification
{
    partial class NotificationWayEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelEmail;
        private System.Windows.Forms.LinkLabel linkEmail;
        private System.Windows.Forms.Panel panelDesktop;
        private System.Windows.Forms.LinkLabel linkDesktop;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkEmail;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkDesktop;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationWayEditor));
            this.panelEmail = new System.Windows.Forms.Panel();
            this.linkEmail = new System.Windows.Forms.LinkLabel();
            this.panelDesktop = new System.Windows.Forms.Panel();
            this.linkDesktop = new System.Windows.Forms.LinkLabel();
            this.checkEmail = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkDesktop = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.panelEmail.SuspendLayout();
            this.panelDesktop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEmail
            // 
            this.panelEmail.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panelEmail.Controls.Add(this.linkEmail);
            resources.ApplyResources(this.panelEmail, "panelEmail");
            this.panelEmail.Name = "panelEmail";
            // 
            // linkEmail
            // 
            resources.ApplyResources(this.linkEmail, "linkEmail");
            this.linkEmail.Name = "linkEmail";
            this.linkEmail.TabStop = true;
            // 
            // panelDesktop
            // 
            this.panelDesktop.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panelDesktop.Controls.Add(this.linkDesktop);
            resources.ApplyResources(this.panelDesktop, "panelDesktop");
            this.panelDesktop.Name = "panelDesktop";
            // 
            // linkDesktop
            // 
            resources.ApplyResources(this.linkDesktop, "linkDesktop");
            this.linkDesktop.Name = "linkDesktop";
            this.linkDesktop.TabStop = true;
            // 
            // checkEmail
            // 
            resources.ApplyResources(this.checkEmail, "checkEmail");
            this.checkEmail.BackColor = System.Drawing.Color.Transparent;
            this.checkEmail.Name = "checkEmail";
            this.checkEmail.UseVisualStyleBackColor = false;
            this.checkEmail.CheckedChanged += new System.EventHandler(this.checkEmail_CheckedChanged);
            // 
            // checkDesktop
            // 
            resources.ApplyResources(this.checkDesktop, "checkDesktop");
            this.checkDesktop.BackColor = System.Drawing.Color.Transparent;
            this.checkDesktop.Name = "checkDesktop";
            this.checkDesktop.UseVisualStyleBackColor = false;
            this.checkDesktop.CheckedChanged += new System.EventHandler(this.checkDesktop_CheckedChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // NotificationWayEditor
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelEmail);
            this.Controls.Add(this.panelDesktop);
            this.Controls.Add(this.checkEmail);
            this.Controls.Add(this.checkDesktop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "NotificationWayEditor";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.NotificationWayEditor_Load);
            this.panelEmail.ResumeLayout(false);
            this.panelEmail.PerformLayout();
            this.panelDesktop.ResumeLayout(false);
            this.panelDesktop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
