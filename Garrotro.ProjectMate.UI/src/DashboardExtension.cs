/*
 * A small user control that shows an icon and a link; clicking the link asks the owning Dashboard
 * to change its settings. Any exception from that request is reported through App.ShowError
 * instead of escaping the event handler. The owner passed to the constructor is cast to Dashboard
 * anew on each click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    public class DashboardExtension : UserControl
    {
        private Control owner;
        private IContainer components;
        private LinkLabel linkLabel1;
        private Garrotro.Adf.UI.IconBox pictureBox;

        public override string Text
        {
            get { return Resources.Today; }
            // The caption always comes from the Today resource, so assigning Text throws.
            set { throw new NotSupportedException(); }
        }

        public DashboardExtension()
        {
            // With this constructor owner stays null, and Dashboard then returns null.
            InitializeComponent();
        }

        public DashboardExtension(Control owner)
        {
            this.owner = owner;
            InitializeComponent();
        }

        private Dashboard Dashboard
        {
            // The cast goes through object and throws InvalidCastException unless owner is a
            // Dashboard or null.
            get { return (Dashboard)(object)owner; }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A null or non-Dashboard owner fails here, and that exception is caught below.
                Dashboard.ChangeSettings();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( this.components != null ) )
            {
                this.components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DashboardExtension));
            this.linkLabel1 = new LinkLabel();
            this.pictureBox = new Garrotro.Adf.UI.IconBox();
            this.pictureBox.BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.pictureBox.Icon = (Icon) resources.GetObject("pictureBox.Icon");
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.linkLabel1);
            resources.ApplyResources(this, "$this");
            this.Name = "DashboardExtension";
            this.pictureBox.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
