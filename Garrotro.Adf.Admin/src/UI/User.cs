/*
 * Provides the editor panel for one user record: it shows the user's name, display name, comments,
 * product key and lock/permanent flags, and lets the user attach a Windows account and a SQL
 * login. When the data source changes, it connects to the session's SQL server and fills the SQL
 * login list. Checking or unchecking the login boxes enables or clears the matching inputs. The
 * panel enables registration commands from the current field values, and it handles those commands
 * by calling a stored procedure or opening dialogs and then refreshing the parent frame.
 */
using System;

using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

using Janus.Windows.EditControls;

using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.Data.Admin;
using Garrotro.Adf.DirectoryServices.UI;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.Admin.UI
{
    public class User : EditorControl
    {
        #region UI Variables
        private TextBoxEx textName;
        private Label label2;
        private GroupBoxEx groupBox1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkLocked;
        private Label labelWindows;
        private Label labelSQL;
        private CheckBoxEx checkWindows;
        private CheckBoxEx checkSQL;
        private ComboBoxEx comboSQL;
        private TextBoxEx textComments;
        private TextBoxEx textWindows;
        private TextBoxEx textDisplayName;
        private Label label1;
        private ButtonEx buttonBrowseAccounts;
        private TextBoxEx textProductKey;
        private Label label3;
        private CheckBoxEx checkPermanent;
        /// <summary>
        /// Designer container for non-control components; Dispose releases it together with the
        /// control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        public User()
        {
            // This call is required by the Windows.Forms Designer.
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
        /// Re-evaluates command availability from the current field values each time the frame asks
        /// for a UI update.
        /// </summary>
        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();

            var manager = ParentFrame.CommandManager;

            // Clearing needs both a product key and the permanent flag; for example, key "ABC"
            // with permanent checked enables it, and an empty key disables it regardless.
            manager.EnableCommand("UD.ClearUserRegistration", !string.IsNullOrEmpty(textProductKey.Text) && checkPermanent.Checked);
            // Setting a key is allowed only when the user is neither locked nor permanent.
            manager.EnableCommand("UD.SetRegistrationKey", !checkLocked.Checked && !checkPermanent.Checked);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(User));
            this.checkLocked = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.textComments = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.textName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.labelWindows = new System.Windows.Forms.Label();
            this.labelSQL = new System.Windows.Forms.Label();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.textWindows = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.comboSQL = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.checkSQL = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkWindows = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.buttonBrowseAccounts = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.textDisplayName = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.textProductKey = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.checkPermanent = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkLocked
            // 
            resources.ApplyResources(this.checkLocked, "checkLocked");
            this.checkLocked.Name = "checkLocked";
            // 
            // textComments
            // 
            resources.ApplyResources(this.textComments, "textComments");
            this.textComments.Name = "textComments";
            this.textComments.ReadOnly = true;
            // 
            // textName
            // 
            resources.ApplyResources(this.textName, "textName");
            this.textName.Name = "textName";
            this.textName.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelWindows
            // 
            resources.ApplyResources(this.labelWindows, "labelWindows");
            this.labelWindows.Name = "labelWindows";
            // 
            // labelSQL
            // 
            resources.ApplyResources(this.labelSQL, "labelSQL");
            this.labelSQL.Name = "labelSQL";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.textWindows);
            this.groupBox1.Controls.Add(this.comboSQL);
            this.groupBox1.Controls.Add(this.checkSQL);
            this.groupBox1.Controls.Add(this.checkWindows);
            this.groupBox1.Controls.Add(this.labelWindows);
            this.groupBox1.Controls.Add(this.labelSQL);
            this.groupBox1.Controls.Add(this.buttonBrowseAccounts);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // textWindows
            // 
            resources.ApplyResources(this.textWindows, "textWindows");
            this.textWindows.Name = "textWindows";
            // 
            // comboSQL
            // 
            resources.ApplyResources(this.comboSQL, "comboSQL");
            this.comboSQL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSQL.Name = "comboSQL";
            // 
            // checkSQL
            // 
            resources.ApplyResources(this.checkSQL, "checkSQL");
            this.checkSQL.Name = "checkSQL";
            this.checkSQL.CheckedChanged += new System.EventHandler(this.checkSQL_CheckedChanged);
            // 
            // checkWindows
            // 
            resources.ApplyResources(this.checkWindows, "checkWindows");
            this.checkWindows.Name = "checkWindows";
            this.checkWindows.CheckedChanged += new System.EventHandler(this.checkWindows_CheckedChanged);
            // 
            // buttonBrowseAccounts
            // 
            this.buttonBrowseAccounts.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Grid;
            resources.ApplyResources(this.buttonBrowseAccounts, "buttonBrowseAccounts");
            this.buttonBrowseAccounts.Name = "buttonBrowseAccounts";
            this.buttonBrowseAccounts.Click += new System.EventHandler(this.buttonBrowseAccounts_Click);
            // 
            // textDisplayName
            // 
            resources.ApplyResources(this.textDisplayName, "textDisplayName");
            this.textDisplayName.Name = "textDisplayName";
            this.textDisplayName.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textProductKey
            // 
            resources.ApplyResources(this.textProductKey, "textProductKey");
            this.textProductKey.Name = "textProductKey";
            this.textProductKey.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // checkPermanent
            // 
            resources.ApplyResources(this.checkPermanent, "checkPermanent");
            this.checkPermanent.Name = "checkPermanent";
            // 
            // User
            // 
            this.Controls.Add(this.checkPermanent);
            this.Controls.Add(this.textProductKey);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textDisplayName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkLocked);
            this.Controls.Add(this.textComments);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label2);
            this.Name = "User";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Commands are handled here only when their name matches and the data source state is not
        /// zero; anything else falls through to the base class.
        /// </summary>
        protected override void OnCommandExecuted(CommandEventArgs e)
        {
            if (e.Command.Name == "UD.ClearUserRegistration" && DataSource.State != 0)
            {
                try
                {
                    // The command is marked handled before the question is asked, so answering No
                    // still stops it from reaching the base handler.
                    e.Handled = true;
                    if (App.Question(Properties.Resources.ClearUserRegistrationQuestion) == DialogResult.Yes)
                    {
                        using (AdfConnection conn = App.Session.CreateConnection())
                        {
                            conn.Open();

                            using (AdfCommand cm = AdfCommand.CreateCommand("adfUserLicenseDelete", conn))
                            {
                                cm.CommandType = CommandType.StoredProcedure;

                                // The delete is keyed by the current record's ID column.
                                cm.Parameters["@ID"].Value = DataSource["ID"];

                                cm.ExecuteNonQuery();
                            }

                            conn.Close();

                            // Refreshes the frame so the cleared registration shows up in the grid
                            // and this editor.
                            ParentFrame.DoRefresh();
                        }
                    }
                }
                catch (Exception ex)
                {
                    App.ShowError(ex);
                }
            }
            else if (e.Command.Name == "UD.SetRegistrationKey" && DataSource.State != 0)
            {

                // The form receives the current record; after OK, the frame is refreshed first and
                // then one of two activation messages is picked by the form's newkey flag.
                using (RegisterProductKeyForm rpkForm = new RegisterProductKeyForm(DataSource))
                {
                    if (rpkForm.ShowDialog() == DialogResult.OK)
                    {
                        ParentFrame.DoRefresh();

                        if (rpkForm.newkey)
                        {
                            App.ShowMessage(Admin.Properties.Resources.NewKey_Activation);

                        }
                        else
                        {
                            App.ShowMessage(Admin.Properties.Resources.OldKey_Activation);

                        }
                    }
                }
            }
            else if (e.Command.Name == "UD.ShowUserMapping" && DataSource.State != 0)
            {
                // The mapping dialog is opened for the current record's ID and its result is not
                // used.
                using (UserMappingForm umfm = new UserMappingForm(this.DataSource["ID"]))
                {
                    umfm.ShowDialog();
                }
            }
            else
            {
                base.OnCommandExecuted(e);
            }
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            // Registers the server with integrated security when the session identity is a
            // WindowsIdentity; otherwise it treats the identity as a SqlIdentity and passes its
            // name and password.
            string serverName = App.Session.Server;
            var identity = App.Session.GetIdentity(this.GetType().Assembly.Evidence);
            var sqlServer = identity is System.Security.Principal.WindowsIdentity ?
                Garrotro.Adf.Data.Admin.SqlServer.Application.RegisterServer(serverName) :
                Garrotro.Adf.Data.Admin.SqlServer.Application.RegisterServer(serverName, ((SqlIdentity)identity).Name,
                    ((SqlIdentity)identity).Password);

            var logins = sqlServer.Logins;
            var database = sqlServer.Databases[sqlServer.DB_Name];
            comboSQL.Items.Clear();

            // Collects every non-null SQLLogin value from the rows of the owning grid's first
            // table, so logins already given to users can be left out of the list.
            DataSet ds = (this.DataSource.Context.Owner.PresentationControl as Grid).GridDataSource;
            var list = from row in ds.Tables[0].Rows.Cast<DataRow>()
                       where !(row["SQLLogin"] is DBNull)
                       select row["SQLLogin"].ToString();

            foreach (Garrotro.Adf.Data.Admin.SqlServer.User user in database.Users)
            {
                var login = user.Login;
                if (login != null)
                {
                    switch (login.LoginType)
                    {
                        case Garrotro.Adf.Data.Admin.SqlServer.LoginType.SqlLogin:
                            {
                                // Only SQL-type logins of database users are offered, and the
                                // current record's own login stays available; for example, if the
                                // grid holds "alice" and "bob" and this record is "bob", then
                                // logins alice, bob and carol yield bob and carol.
                                if (!list.Contains(login.Name) || login.Name == this.DataSource["SQLLogin"].ToString())
                                {
                                    comboSQL.Items.Add(login.Name);
                                }
                                break;
                            }
                    }
                }
            }
            // The server registration is released once the combo is filled, so no server objects
            // are used after this point.
            sqlServer.Unregister();

            // Setting these flags fires the CheckedChanged handlers, which enable the matching
            // inputs or clear them; the combo is filled before this so its state is settled first.
            checkSQL.Checked = !(this.DataSource["SQLLogin"] == DBNull.Value);
            checkWindows.Checked = !(this.DataSource["NTLogin"] == DBNull.Value);

            // The base call comes last, after the combo items and check boxes are in place.
            base.OnDataSourceChanged(e);
        }

        #region UI Event Handlers
        private void checkWindows_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkWindows.Checked)
                {
                    textWindows.Enabled = true;
                    buttonBrowseAccounts.Enabled = true;
                }
                else
                {
                    textWindows.Enabled = false;
                    // Unchecking discards the typed account so a disabled box carries no stale
                    // value.
                    textWindows.Text = string.Empty;
                    buttonBrowseAccounts.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void checkSQL_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkSQL.Checked)
                {
                    comboSQL.Enabled = true;
                }
                else
                {
                    // Index -1 removes the selection, leaving no SQL login chosen while the box is
                    // unchecked.
                    comboSQL.SelectedIndex = -1;
                    comboSQL.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void buttonBrowseAccounts_Click(object sender, EventArgs e)
        {
            try
            {
                // Limits the directory picker to user objects and shows it modally over the parent
                // form.
                ObjectPicker picker = new ObjectPicker();
                picker.UsersOnly = true;
                if (picker.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    System.DirectoryServices.DirectoryEntry entry = new System.DirectoryServices.DirectoryEntry(picker.ADsPath);
                    System.DirectoryServices.PropertyValueCollection values = null;
                    // Name and display name are filled from the directory entry only when empty,
                    // so existing values are kept; a failed property read is logged and the
                    // remaining steps still run.
                    if (textName.Text.Length == 0)
                    {
                        try
                        {
                            values = entry.Properties["Name"];
                            textName.Text = values[0].ToString();
                        }
                        catch (Exception ex)
                        {
                            App.LogError(ex);
                        }
                    }
                    if (textDisplayName.Text.Length == 0)
                    {
                        try
                        {
                            values = entry.Properties["FullName"];
                            textDisplayName.Text = values[0].ToString();
                        }
                        catch (Exception ex)
                        {
                            App.LogError(ex);
                        }
                    }
                    // The Windows account text is replaced after every OK, even when reading the
                    // name properties failed.
                    textWindows.Text = picker.NtName;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }
        #endregion
    }
}
