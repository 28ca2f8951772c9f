/*
 * A dialog form that collects a server, database, user name, password, a time-out choice and two
 * import options, with every value-holding control exposed as a public field so outside code can
 * fill and read it. Text, layout and the four time-out entries come from the form's resource file.
 * The two menu items close the dialog through DialogResult, and ticking auto-import switches the
 * create-deleted box off.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.PjmSync
{
    public class ConnectionSettings : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        public TextBox textServer;
        public TextBox textDatabase;
        public TextBox textPassword;
        public TextBox textUserName;
        public CheckBox checkCreateDeleted;
        private MenuItem menuItemConnectionOk;
        private MenuItem menuItemConnectionCancel;
        private Label label5;
        public ComboBox comboTimeOut;
        public CheckBox checkAutoImport;

        public ConnectionSettings()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All captions, positions and combo entries are loaded by resource key, so each key used
        /// here must exist in the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectionSettings));
            this.mainMenu1 = new MainMenu();
            this.menuItemConnectionOk = new MenuItem();
            this.menuItemConnectionCancel = new MenuItem();
            this.textServer = new TextBox();
            this.textDatabase = new TextBox();
            this.textPassword = new TextBox();
            this.textUserName = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.checkCreateDeleted = new CheckBox();
            this.comboTimeOut = new ComboBox();
            this.label5 = new Label();
            this.checkAutoImport = new CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemConnectionOk);
            this.mainMenu1.MenuItems.Add(this.menuItemConnectionCancel);
            // 
            // menuItemConnectionOk
            // 
            resources.ApplyResources(this.menuItemConnectionOk, "menuItemConnectionOk");
            this.menuItemConnectionOk.Click += new EventHandler(this.menuItemOk_Click);
            // 
            // menuItemConnectionCancel
            // 
            resources.ApplyResources(this.menuItemConnectionCancel, "menuItemConnectionCancel");
            this.menuItemConnectionCancel.Click += new EventHandler(this.menuItemCancel_Click);
            // 
            // textServer
            // 
            resources.ApplyResources(this.textServer, "textServer");
            this.textServer.Name = "textServer";
            // 
            // textDatabase
            // 
            resources.ApplyResources(this.textDatabase, "textDatabase");
            this.textDatabase.Name = "textDatabase";
            // 
            // textPassword
            // 
            resources.ApplyResources(this.textPassword, "textPassword");
            this.textPassword.Name = "textPassword";
            // 
            // textUserName
            // 
            resources.ApplyResources(this.textUserName, "textUserName");
            this.textUserName.Name = "textUserName";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkCreateDeleted
            // 
            resources.ApplyResources(this.checkCreateDeleted, "checkCreateDeleted");
            this.checkCreateDeleted.Name = "checkCreateDeleted";
            // 
            // comboTimeOut
            // 
            this.comboTimeOut.Items.Add(resources.GetString("comboTimeOut.Items"));
            this.comboTimeOut.Items.Add(resources.GetString("comboTimeOut.Items1"));
            this.comboTimeOut.Items.Add(resources.GetString("comboTimeOut.Items2"));
            this.comboTimeOut.Items.Add(resources.GetString("comboTimeOut.Items3"));
            resources.ApplyResources(this.comboTimeOut, "comboTimeOut");
            this.comboTimeOut.Name = "comboTimeOut";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // checkAutoImport
            // 
            resources.ApplyResources(this.checkAutoImport, "checkAutoImport");
            this.checkAutoImport.Name = "checkAutoImport";
            this.checkAutoImport.Click += new EventHandler(this.checkAutoImport_Click);
            // 
            // ConnectionSettings
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.checkAutoImport);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboTimeOut);
            this.Controls.Add(this.checkCreateDeleted);
            this.Controls.Add(this.textServer);
            this.Controls.Add(this.textDatabase);
            this.Controls.Add(this.textPassword);
            this.Controls.Add(this.textUserName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "ConnectionSettings";
            this.ResumeLayout(false);
        }

        private void menuItemOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult on a modal form closes it, and the caller sees OK.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Resetting to None keeps the dialog open after the error is shown.
                DialogResult = DialogResult.None;
                Common.ShowError(ex);
            }
        }


        private void menuItemCancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                Common.ShowError(ex);
            }
        }

        private void checkAutoImport_Click(object sender, EventArgs e)
        {
            // This runs on Click, not CheckedChanged, so setting Checked from code leaves Enabled
            // as it was.
            checkCreateDeleted.Enabled = !checkAutoImport.Checked;
        }
    }
}
