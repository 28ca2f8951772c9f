/*
 * Lets the user enter a protocol, server and user name for a mailbox, and resolves them into that
 * mailbox's inbox URL. On load it reads the saved settings and fills any empty server or user-name
 * field from the directory entry of the current Windows account. GetInbox finds the inbox with a
 * WebDAV PROPFIND sent under the current user's credentials. The Test button calls it directly,
 * and OK reaches it through the Url property. OK saves every value, and a failed lookup keeps the
 * dialog open. An idle handler enables Test only while both fields have text, and Dispose detaches
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI
{
    public class MailBoxSettings : ModalDialog
    {
        /// <summary>
        /// Last result of GetInbox, written only by the Url getter.
        /// </summary>
        private string inboxUrl;
        private System.ComponentModel.IContainer components;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textServer;
        private System.Windows.Forms.Label label2;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textUserName;
        private Garrotro.Adf.UI.IconBox pictureBox;
        private System.Windows.Forms.Label label3;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonTest;
        private System.Windows.Forms.Label label4;
        private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboProtocol;

        public MailBoxSettings()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            Properties.Settings.Default.Reload();
            this.comboProtocol.Text = Properties.Settings.Default.MB_Protocol;

            this.textServer.Text = Properties.Settings.Default.MB_Server;
            this.textUserName.Text = Properties.Settings.Default.MB_UserName;

            // The directory lookup runs only when a field is empty, and it fills only the empty
            // fields, so saved values take precedence.
            if (string.IsNullOrEmpty(this.textServer.Text) || string.IsNullOrEmpty(this.textUserName.Text))
            {
                string server, mailbox;
                if (GetMailBoxName(out server, out mailbox))
                {
                    if (string.IsNullOrEmpty(this.textServer.Text))
                    {
                        this.textServer.Text = server;
                    }

                    if (string.IsNullOrEmpty(this.textUserName.Text))
                    {
                        this.textUserName.Text = mailbox;
                    }
                }
            }

            // Application.Idle is a static event, so this handler stays attached until Dispose
            // removes it.
            Application.Idle += new EventHandler(Application_Idle);
            base.OnLoad(e);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Re-evaluated on every idle pass, so Test follows the user's typing without per-field
            // change handlers.
            this.buttonTest.Enabled = !string.IsNullOrEmpty(this.textUserName.Text) && !string.IsNullOrEmpty(this.textServer.Text);
        }

        /// <summary>
        /// Finds the current user's directory object by SID and reads the account name and mailbox
        /// database. No match, or any exception, yields false with both outputs null.
        /// </summary>
        private bool GetMailBoxName(out string server, out string mailbox)
        {
            try
            {
                WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
                byte[] sidBinary = new byte[currentIdentity.User.BinaryLength];
                currentIdentity.User.GetBinaryForm(sidBinary, 0);

                Domain currentDomain = Domain.GetCurrentDomain();
                DirectoryEntry entry = currentDomain.GetDirectoryEntry();

                string search = string.Format("(&(ObjectSid={0}))", EncodeBinaryData(sidBinary));

                DirectorySearcher adSearch = new DirectorySearcher(entry, search);

                SearchResultCollection allUsers = adSearch.FindAll();
                if (allUsers.Count <= 0)
                {
                    mailbox = null;
                    server = null;
                    return false;
                }

                // Only the first match is used.
                entry = allUsers[0].GetDirectoryEntry();
                mailbox = (string)entry.Properties["sAMAccountName"].Value;

                string homeMDB = (string)entry.Properties["homeMDB"].Value;
                DirectoryEntry serverEntry = new DirectoryEntry("LDAP://" + homeMDB);
                // The server name is the cn of the entry three levels above the mailbox database
                // entry named by homeMDB.
                server = (string)serverEntry.Parent.Parent.Parent.Properties["cn"].Value;
                return true;
            }
            catch
            {
                mailbox = null;
                server = null;
                return false;
            }
        }

        /// <summary>
        /// Escapes each byte as a backslash plus two uppercase hex digits, the form LDAP filters
        /// take for binary values. For example, {0x0A, 0xFF} gives \0A\FF, and an empty array gives
        /// an empty string.
        /// </summary>
        private static string EncodeBinaryData(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.AppendFormat(@"\{0:X2}", b);
            }
            return sb.ToString();
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            try
            {
                string url = this.GetInbox();

                Uri inboxUri;
                // Only an absolute http or https URL is handed to Process.Start, so the shell
                // never launches any other scheme the server returns.
                if (Uri.TryCreate(url, UriKind.Absolute, out inboxUri)
                    && (inboxUri.Scheme == Uri.UriSchemeHttp || inboxUri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(url);
                }
            }
            catch (WebException ex)
            {
                // Network failures get a specific message resource; all other errors use the
                // generic report.
                App.ShowError(Resources.MB_Check, ex);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

        }

        public string Url
        {
            get
            {
                if (string.IsNullOrEmpty(this.textServer.Text) || string.IsNullOrEmpty(this.textUserName.Text))
                {
                    return string.Empty;
                }

                this.inboxUrl = this.GetInbox();

                if (!this.inboxUrl.EndsWith("/"))
                {
                    return string.Format("{0}/?Cmd=contents", this.inboxUrl);
                }

                return string.Format("{0}?Cmd=contents", this.inboxUrl);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings.Default.MB_Protocol = comboProtocol.Text;
                Properties.Settings.Default.MB_Server = this.textServer.Text;
                Properties.Settings.Default.MB_UserName = this.textUserName.Text;
                if (string.IsNullOrEmpty(this.textUserName.Text) || string.IsNullOrEmpty(this.textServer.Text))
                {
                    // An empty inbox makes the gadget show its placeholder instead of the browser.
                    Properties.Settings.Default.MB_Inbox = string.Empty;
                }
                else
                {
                    Properties.Settings.Default.MB_Inbox = this.Url;
                }

                Properties.Settings.Default.Save();
            }
            catch (WebException ex)
            {
                // buttonOK carries DialogResult.OK, so resetting it to None keeps the dialog open.
                // Because Url is read before Save, a failed lookup leaves the persisted settings
                // unchanged.
                this.DialogResult = DialogResult.None;
                App.ShowError(Resources.MB_Check, ex);
            }
            catch (Exception ex)
            {
                this.DialogResult = DialogResult.None;
                App.ShowError(ex);
            }
        }

        private string GetInbox()
        {
            string url = string.Format("{0}://{1}/Exchange/{2}",
                this.comboProtocol.Text,
                this.textServer.Text,
                this.textUserName.Text);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            // Requests only the httpmail inbox property of the mailbox resource.
            string query = "<?xml version=\"1.0\"?>\r\n" +
                           "<D:propfind xmlns:D=\"DAV:\" xmlns:H=\"urn:schemas:httpmail:\">\r\n" +
                              "   <D:prop><H:inbox/></D:prop>\r\n" +
                           "</D:propfind>";

            req.ContentType = "text/xml";
            req.Method = "PROPFIND";
            req.Credentials = CredentialCache.DefaultCredentials;
            // Depth 0 limits the PROPFIND to the resource itself rather than its children.
            req.Headers.Add("Depth", "0");

            byte[] b = Encoding.UTF8.GetBytes(query);
            req.ContentLength = b.Length;

            using (Stream post = req.GetRequestStream())
            {
                post.Write(b, 0, b.Length);
            }
            using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
            {
                using (Stream s = res.GetResponseStream())
                {
                    XmlDocument result = new XmlDocument();
                    // With a null resolver, no external DTDs or entities are fetched while the
                    // response is parsed.
                    result.XmlResolver = null;
                    result.Load(s);

                    XmlNamespaceManager mgr = new XmlNamespaceManager(result.NameTable);
                    mgr.AddNamespace("d", "DAV:");
                    mgr.AddNamespace("h", "urn:schemas:httpmail:");

                    // Follows the multistatus response down to the inbox property and returns its
                    // text content as the inbox URL.
                    XmlNode node = result.DocumentElement.SelectSingleNode("d:response/d:propstat/d:prop/h:inbox", mgr);
                    return node.FirstChild.Value;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Delegates compare equal by target and method, so this new instance removes the
                // handler added in OnLoad.
                Application.Idle -= new EventHandler(Application_Idle);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailBoxSettings));
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.textServer = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.textUserName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.pictureBox = new Garrotro.Adf.UI.IconBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonTest = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label4 = new System.Windows.Forms.Label();
            this.comboProtocol = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // textServer
            // 
            resources.ApplyResources(this.textServer, "textServer");
            this.textServer.Name = "textServer";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // textUserName
            // 
            resources.ApplyResources(this.textUserName, "textUserName");
            this.textUserName.Name = "textUserName";
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Icon = ((System.Drawing.Icon)(resources.GetObject("pictureBox.Icon")));
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // buttonTest
            // 
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // comboProtocol
            // 
            this.comboProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboProtocol.FormattingEnabled = true;
            this.comboProtocol.Items.AddRange(new object[] {
            resources.GetString("comboProtocol.Items"),
            resources.GetString("comboProtocol.Items1")});
            resources.ApplyResources(this.comboProtocol, "comboProtocol");
            this.comboProtocol.Name = "comboProtocol";
            // 
            // MailBoxSettings
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.comboProtocol);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.textUserName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textServer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "MailBoxSettings";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
