/*
 * Shows a web page from the URL kept in the WP_Url setting, or a placeholder icon and settings
 * link when no URL is set. OnLoad reloads the settings and assigns Url, whose setter switches
 * between browser and placeholder and starts navigation. The navigatingToUrl flag is set before
 * each navigation to the configured URL and cleared when that page completes; while it is set, or
 * when the target equals Url, navigation stays in the browser. Any other navigation is cancelled,
 * and http, https or mailto targets without "facebook" in them are handed to the system instead.
 * The settings dialog replaces Url on OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for WebPageGadget.
	/// </summary>
	public class WebPageGadget : Gadget
	{
		public WebPageGadget()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Completions for other URLs, such as inner frames, leave the flag set; only the
            // top-level page ends the configured load.
            webBrowser1.DocumentCompleted += delegate(object sender, WebBrowserDocumentCompletedEventArgs e)
            {
                if (e.Url == webBrowser1.Url)
                    navigatingToUrl = false;
            };
		}

        /// <summary>
        /// Возвращает признак поддержки пользовательских настроек.
        /// </summary>
        protected override bool SupportsSettings
        {
            get { return true; }
        }

        /// <summary>
        /// Raises the <see cref="M:System.Windows.Forms.Form.OnLoad(System.EventArgs)"></see> method.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        /// <PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/></PermissionSet>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Reload reads the stored values again before WP_Url is read.
            Properties.Settings.Default.Reload();
            Url = Properties.Settings.Default.WP_Url;
        }

        private string url;
        private bool navigatingToUrl;
        private string Url
        {
            get { return url; }
            set
            {
                url = value;
                // Null or empty shows the placeholder icon and settings link instead of the
                // browser.
                if (string.IsNullOrEmpty(url))
                {
                    webBrowser1.Visible = false;
                    pictureBox.Visible = true;
                    linkLabelSettings.Visible = true;
                }
                else
                {
                    webBrowser1.Visible = true;
                    pictureBox.Visible = false;
                    linkLabelSettings.Visible = false;
                    // The flag is raised before Navigate so redirects during this load pass
                    // webBrowser1_Navigating instead of being cancelled.
                    navigatingToUrl = true;
                    webBrowser1.Navigate(url);
                }
            }
        }

        /// <summary>
        /// Вызывает диалоговое окно изменения настроек. 
        /// </summary>
        protected override void ChangeSettings()
        {
            // Url changes only when the dialog ends with OK, and the dialog is disposed either
            // way.
            using (WebPageSettings settings = new WebPageSettings())
            {
                if (settings.ShowDialog(this) == DialogResult.OK)
                    Url = settings.Url;
            }
        }

        private void linkLabelSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ChangeSettings();
            }
            catch (Exception x)
            {
                App.ShowError(x);
            }
        }

        #region Implementation of Requery

        /// <summary>
        /// Возвращает признак поддержки обновления.
        /// </summary>
        protected override bool SupportsRequery
        {
            get { return true; }
        }

        /// <summary>
        /// Обновляет данные гаджета.
        /// </summary>        
        protected override void OnRequery(EventArgs e)
        {
            // Reloads the page currently shown without raising navigatingToUrl.
            webBrowser1.Refresh();
        }

        #endregion


        /// <summary>
        /// Возвращает пустой массив инструментов.
        /// </summary>
        protected override ToolStripItem[] ToolStripItems
        {
            // No toolbar buttons; a new empty array is returned on each read.
            get { return new ToolStripItem[0]; }
        }

        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // The exact string form is compared with Url, so only the same string counts as the
            // configured page.
            string url = e.Url.ToString();
            // Only the load of the configured URL, including its redirects, stays inside the
            // gadget.
            if (!navigatingToUrl && url != Url) // разрешаем навигацию по странице
            {
                string scheme = e.Url.Scheme;
                // Targets with any other scheme are neither opened outside nor shown in the
                // gadget, since the navigation is still cancelled below.
                bool safeScheme = scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps || scheme == Uri.UriSchemeMailto;
                if (!url.Contains("facebook") && safeScheme)
                    System.Diagnostics.Process.Start(url);
                // Every navigation that reaches this block is cancelled, so the gadget keeps
                // showing its configured page.
                e.Cancel = true;
            }
        }

		#region Windows Forms Designer generated code
        /// <summary>
        /// Освобождает используемые ресурсы.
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
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebPageGadget));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.linkLabelSettings = new System.Windows.Forms.LinkLabel();
            this.pictureBox = new Garrotro.Adf.UI.IconBox();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.linkLabelSettings);
            this.panelContent.Controls.Add(this.pictureBox);
            this.panelContent.Controls.Add(this.webBrowser1);
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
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
            // WebPageGadget
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "WebPageGadget";
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

		}

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.LinkLabel linkLabelSettings;
        private Garrotro.Adf.UI.IconBox pictureBox;
		#endregion
	}
}
