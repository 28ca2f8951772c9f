/*
 * A settings page user control with one group box holding a label and a button, whose layout and
 * text come from resources. Clicking the button calls App.Settings.ResetMessages while a wait
 * cursor is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
    public class GeneralSettings : UserControl
    {
        private ButtonEx button1;
        private GroupBoxEx groupBox1;
        private Label label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public GeneralSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // Only the designer container is disposed here; child controls are disposed through
            // the base call.
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (GeneralSettings));
            this.button1 = new ButtonEx ();
            this.groupBox1 = new GroupBoxEx ();
            this.label1 = new Label ();
            // Layout is suspended on both the group box and the control while children are added
            // and resources applied, then resumed at the end in reverse order.
            this.groupBox1.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // button1
            // 
            resources.ApplyResources (this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler (this.button1_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources (this.groupBox1, "groupBox1");
            // Transparent, so the group box shows this control's background.
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add (this.label1);
            this.groupBox1.Controls.Add (this.button1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources (this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // GeneralSettings
            // 
            this.Controls.Add (this.groupBox1);
            resources.ApplyResources (this, "$this");
            this.Name = "GeneralSettings";
            this.groupBox1.ResumeLayout (false);
            this.ResumeLayout (false);
        }
        #endregion

        /// <summary>
        /// Resets the stored message settings; nothing on the page changes afterwards.
        /// </summary>
        private void button1_Click (object sender, EventArgs e)
        {
            // The using block disposes the WaitCursor when the block exits, whether ResetMessages
            // returns or throws.
            using (new WaitCursor ())
            {
                App.Settings.ResetMessages ();
            }
        }
    }
}
