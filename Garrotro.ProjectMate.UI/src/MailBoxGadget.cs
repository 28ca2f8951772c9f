/*
 * Displays a mailbox's contents page inside an embedded web browser. On load it rereads the
 * persisted user settings and applies the stored inbox URL. If that URL is empty, an icon and a
 * settings link are shown instead of the browser. Choosing settings, from the link or through the
 * settings override, opens MailBoxSettings modally. When that dialog returns OK, the gadget
 * applies the URL the dialog builds, and that URL navigates the browser.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI
{
    public class MailBoxGadget : Gadget
    {
        private string url;
        private System.Windows.Forms.LinkLabel linkLabelSettings;
        private Garrotro.Adf.UI.IconBox pictureBox;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.ComponentModel.IContainer components;

        public MailBoxGadget()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Reload discards in-memory values and rereads the persisted ones, so an inbox URL
            // saved by the settings dialog since startup is picked up.
            Properties.Settings.Default.Reload();

            string server = Properties.Settings.Default.MB_Server;
            string mailbox = Properties.Settings.Default.MB_UserName;
            this.Url = Properties.Settings.Default.MB_Inbox;

            base.OnLoad(e);
        }

        protected override bool SupportsSettings
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Write-only. Each assignment switches between the browser and the placeholder icon plus
        /// link, with null and empty both counting as unset. A non-empty value also starts
        /// navigation.
        /// </summary>
        private string Url
        {
            set
            {
                this.url = value;

                if (string.IsNullOrEmpty(url))
                {
                    this.webBrowser1.Visible = false;
                    this.pictureBox.Visible = true;
                    this.linkLabelSettings.Visible = true;
                }
                else
                {
                    this.webBrowser1.Visible = true;
                    this.pictureBox.Visible = false;
                    this.linkLabelSettings.Visible = false;
                    this.webBrowser1.Navigate(this.url);
                }
            }
        }

        protected override void ChangeSettings()
        {
            using (MailBoxSettings dlg = new MailBoxSettings())
            {
                // Reading dlg.Url queries the mail server again, so it can throw here. Those
                // exceptions reach the caller of this override.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.Url = dlg.Url;
                }
            }
        }

        private void linkLabelSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.ChangeSettings();
            }
            catch (Exception ex)
            {
                // Failures from the dialog or the URL lookup are reported here rather than
                // escaping the click event.
                App.ShowError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailBoxGadget));
            this.linkLabelSettings = new System.Windows.Forms.LinkLabel();
            this.pictureBox = new Garrotro.Adf.UI.IconBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.linkLabelSettings);
            this.panelContent.Controls.Add(this.pictureBox);
            this.panelContent.Controls.Add(this.webBrowser1);
            resources.ApplyResources(this.panelContent, "panelContent");
            // 
            // linkLabelSettings
            // 
            resources.ApplyResources(this.linkLabelSettings, "linkLabelSettings");
            this.linkLabelSettings.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelSettings.LinkColor = System.Drawing.Color.Black;
            this.linkLabelSettings.Name = "linkLabelSettings";
            this.linkLabelSettings.TabStop = true;
            this.linkLabelSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSettings_LinkClicked);
            // 
            // pictureBox
            // 
            this.pictureBox.Icon = ((System.Drawing.Icon)(resources.GetObject("pictureBox.Icon")));
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new System.Drawing.Size(320, 148);
            this.webBrowser1.Name = "webBrowser1";
            // 
            // MailBoxGadget
            // 
            resources.ApplyResources(this, "$this");
            this.Icon = ((System.Drawing.Image)(Garrotro.ProjectMate.UI.Properties.Resources.InboxIcon));
            this.Name = "MailBoxGadget";
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
