/*
 * Dialog for editing notification message templates. It loads a data set from a scheme and fills
 * it with a stored command, scoped to one project when a project id is given. It then binds the
 * notification ways, the message tokens and the document classes found in the subscription types.
 * Choosing a class filters the subscription list; choosing a subscription and a way filters the
 * template view to which the theme and body boxes are bound. The insert button puts the chosen
 * token into whichever box was entered last. Saving sends each modified template row through an
 * update command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.Notification
{
	public class NotificationTemplates : Adf.UI.ModalDialog
	{
        private DataSet ds;
        private DataView dvTemplate;
        private DataView dvSubscription;
        private DataView dvTemplateToken;
        /// <summary>
        /// When null, both the class and id parameters go to the command as DBNull.
        /// </summary>
        private object projectID;
        /// <summary>
        /// Text box that the insert button writes into; starts as the theme box and follows
        /// whichever box last received focus.
        /// </summary>
        private Adf.UI.BasicControl.TextBoxEx textBoxInsert;

        private System.ComponentModel.IContainer components;
        private Adf.UI.BasicControl.ButtonEx buttonOk;
        private Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Label label1;
        private Label label2;
        private Label label3;
        private Adf.UI.BasicControl.ComboBoxEx comboDocument;
        private Label label4;
        private Adf.UI.BasicControl.ComboBoxEx comboParameter;
        private Adf.UI.BasicControl.ButtonEx buttonInsert;
        private Adf.UI.BasicControl.ComboBoxEx comboNotificationWay;
        private Adf.UI.Separator separator1;
        private Label label5;
        private Adf.UI.BasicControl.TextBoxEx textOrdinaryTheme;
        private ListBox listSubscription;
        private Adf.UI.BasicControl.ButtonEx buttonApply;
        private Adf.UI.BasicControl.TextBoxEx textOrdinaryBody;

        /// <summary>
        /// InitializeComponent must run first because LoadTemplates binds its controls. The
        /// selection handlers it wires fire while binding, which is why SelectSubscription and
        /// SelectTemplate return early while their views are still null.
        /// </summary>
        public NotificationTemplates(object projectID)
        {
            this.projectID = projectID;

            this.InitializeComponent();

            this.LoadTemplates();

            textBoxInsert = this.textOrdinaryTheme;
            textOrdinaryTheme.Enter += new EventHandler(textOrdinaryTheme_Enter);
            textOrdinaryBody.Enter += new EventHandler(textOrdinaryBody_Enter);
        }

        void textOrdinaryBody_Enter(object sender, EventArgs e)
        {
            textBoxInsert = textOrdinaryBody;
            // Both boxes apply the same filter, removing the token whose Code is 'Count' from the
            // parameter list.
            dvTemplateToken.RowFilter = "[Code]<>'Count'";
        }

        void textOrdinaryTheme_Enter(object sender, EventArgs e)
        {
            textBoxInsert = textOrdinaryTheme;
            dvTemplateToken.RowFilter = "[Code]<>'Count'";
        }

        #region LoadTemplates

        private void LoadTemplates()
        {
            this.LoadData();
            this.BindData(this.ds);
        }        

        private void LoadData()
        {
            // A null scheme URI returns with ds still null, and BindData then binds nothing.
            Uri uri = Singleton<HelperService>.Instance.GetDataSchemeUri("NotificationTemplateGet");
            if (uri == null)
            {
                return;
            }
            this.ds = Adf.Resolver.GetDataSet(uri);
            using (Adf.Data.AdfCommand command = Adf.App.DataManager.GetCommand("pjm5NotificationTemplateGet"))
            {
                using (Adf.Data.AdfConnection connection = Adf.App.Session.CreateConnection())
                {
                    connection.Open();
                    command.Connection = connection;
                    // The class number is boxed so both branches of the conditional have type
                    // object.
                    command.Parameters["@DocumentClass"].Value = (this.projectID == null) ? DBNull.Value : (object)Adf.App.DocumentManager.GetClass("Pjm5.Project");
                    command.Parameters["@DocumentID"].Value = (this.projectID == null) ? DBNull.Value : this.projectID;
                    using (Adf.Data.AdfDataAdapter adapter = new Adf.Data.AdfDataAdapter(command))
                    {
                        // The adapter names its result sets Table, Table1, Table2 and so on.
                        // Mapping them in order means the command must return its result sets in
                        // the same order as the scheme's tables.
                        adapter.TableMappings.Add("Table", this.ds.Tables[0].TableName);
                        for (int i = 1; i < ds.Tables.Count; i++)
                        {
                            adapter.TableMappings.Add(string.Format("Table{0}", i), this.ds.Tables[i].TableName);
                        }
                        adapter.Fill(this.ds);
                    }
                }
            }
        }

        private void BindData(DataSet ds)
        {
            if (ds == null)
            {
                return;
            }
            this.comboNotificationWay.DataSource = Adf.App.ComboDataSources["NotificationWay"].GetDataView(string.Empty, string.Empty);
            this.comboNotificationWay.DisplayMember = "FileAs";
            this.comboNotificationWay.ValueMember = "ID";
            // Setting SelectedIndex to 0 needs at least one item in the source.
            this.comboNotificationWay.SelectedIndex = 0;

            this.dvTemplateToken = Adf.App.ComboDataSources["NotificationMessageToken"].GetDataView(string.Empty, string.Empty);
            this.comboParameter.DataSource = this.dvTemplateToken;
            this.comboParameter.DisplayMember = "FileAs";
            this.comboParameter.ValueMember = "TokenText";
            this.comboParameter.SelectedIndex = 0;

            Dictionary<short, DocumentClass> documents = new Dictionary<short, DocumentClass>();

            // The dictionary keeps one entry per class even though many subscription rows share a
            // class.
            foreach (DataRow dataRow in ds.Tables["SubscriptionType"].Rows)
            {
                if (!documents.ContainsKey((short)dataRow["DocumentClass"]))
                {
                    // Task and service-request classes are dropped while the session has those
                    // features turned off.
                    if (Adf.App.DocumentManager.GetClassName((short)dataRow["DocumentClass"]) == "Pjm5.Task")
                    {
                        if (!(bool)Adf.App.Session.EnabledTasks)
                        {
                            continue;
                        }
                    }
                    if (Adf.App.DocumentManager.GetClassName((short)dataRow["DocumentClass"]) == "Pjm5.ServiceRequest")
                    {
                        if (!(bool)Adf.App.Session.EnabledServiceRequest)
                        {
                            continue;
                        }
                    }
                        documents.Add((short)dataRow["DocumentClass"], new DocumentClass((short)dataRow["DocumentClass"]));
                }
            }

            List<DocumentClass> list = new List<DocumentClass>(documents.Values);

            list.Sort(delegate(DocumentClass value1, DocumentClass value2)
            {
                // Orders by caption, case-insensitive in the current culture.
                return String.Compare(value1.Name, value2.Name, StringComparison.CurrentCultureIgnoreCase);
            });

            this.comboDocument.DataSource = list;
            this.comboDocument.DisplayMember = "Name";
            this.comboDocument.ValueMember = "Class";
            // Needs at least one class to have passed the filter above.
            this.comboDocument.SelectedIndex = 0;

            this.dvSubscription = this.ds.Tables["SubscriptionType"].DefaultView;
            this.listSubscription.DataSource = this.dvSubscription;
            this.listSubscription.DisplayMember = "FileAs";
            this.listSubscription.ValueMember = "ID";

            // Runs before the template binding, so the list already has a selected subscription
            // when SelectTemplate builds its filter.
            this.SelectSubscription();

            // Marks the loaded rows unchanged, so the later GetChanges(Modified) in SaveTemplates
            // returns only the user's edits.
            this.ds.Tables["NotificationMessageTemplate"].AcceptChanges();
            this.dvTemplate = this.ds.Tables["NotificationMessageTemplate"].DefaultView;
            this.textOrdinaryTheme.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dvTemplate, "SimpleMessageTheme"));
            this.textOrdinaryBody.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dvTemplate, "SimpleMessageBody"));
            this.SelectTemplate();
        }

        private void SelectSubscription()
        {
            if (this.dvSubscription == null)
            {
                return;
            }
            // Example: class 12 gives the filter "[DocumentClass]=12".
            this.dvSubscription.RowFilter = string.Format("[DocumentClass]={0}", this.comboDocument.SelectedValue);
            this.listSubscription.SelectedIndex = 0;
        }

        private void SelectTemplate()
        {
            if (this.dvTemplate == null)
            {
                return;
            }
            // Ends the current edit before the filter changes which template row is current.
            this.BindingContext[this.ds.Tables["NotificationMessageTemplate"]].EndCurrentEdit();
            // Example: subscription 5 and way 2 give "[SubscriptionTypeID]=5 AND
            // [NotificationWayID]=2". When no row matches, both boxes are disabled.
            this.dvTemplate.RowFilter = string.Format("[SubscriptionTypeID]={0} AND [NotificationWayID]={1}", this.listSubscription.SelectedValue, this.comboNotificationWay.SelectedValue);
            this.EnableUpdateTemplate(dvTemplate.Count > 0);
        }

        private void EnableUpdateTemplate(bool enable)
        {
            this.textOrdinaryTheme.Enabled = enable;
            this.textOrdinaryBody.Enabled = enable;
        }

        #endregion LoadTemplates

        #region Comboboxes

        private void listSubscription_SelectedValueChanged(object sender, EventArgs e)
        {
            this.SelectTemplate();
        }

        private void comboNotificationWay_SelectedValueChanged(object sender, EventArgs e)
        {
            bool isMessaging = false;
            // Only the first way makes the body read-only; the theme stays editable for every way.
            if (this.comboNotificationWay.SelectedIndex == 0)
            {
                isMessaging = true;
            }
            this.textOrdinaryBody.ReadOnly = isMessaging;
            this.SelectTemplate();
        }

        private void comboDocument_SelectedValueChanged(object sender, EventArgs e)
        {
            this.SelectSubscription();
            // If the index actually changes, the way handler also runs SelectTemplate, so
            // templates may be selected twice here.
            this.comboNotificationWay.SelectedIndex = 0;
            this.SelectTemplate();
        }

        #endregion Comboboxes

        #region Buttons
        
        /// <summary>
        /// The OK button carries DialogResult.OK, so the dialog closes after saving, while Apply
        /// leaves it open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.SaveTemplates();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            this.SaveTemplates();
        }

        private void SaveTemplates()
        {
            this.BindingContext[this.ds.Tables["NotificationMessageTemplate"]].EndCurrentEdit();
            // Returns null when no row was modified, and the method then exits before the cursor
            // is changed.
            DataTable dataTable = this.ds.Tables["NotificationMessageTemplate"].GetChanges(DataRowState.Modified);
            if (dataTable == null)
            {
                return;
            }
            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            // Each row uses its own command and connection. A failing row shows its error and the
            // loop goes on with the rest.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                try
                {
                    using (Adf.Data.AdfCommand command = Adf.App.DataManager.GetCommand("pjm5NotificationTemplateUpdate"))
                    {
                        using (Adf.Data.AdfConnection connection = Adf.App.Session.CreateConnection())
                        {
                            connection.Open();
                            command.Connection = connection;
                            command.Parameters["@ID"].Value = dataRow["ID"];
                            command.Parameters["@SimpleMessageTheme"].Value = dataRow["SimpleMessageTheme"];
                            command.Parameters["@SimpleMessageBody"].Value = dataRow["SimpleMessageBody"];
                            // The aggregated fields are sent as loaded, because no control in this
                            // dialog is bound to them.
                            command.Parameters["@AggregatedMessageTheme"].Value = dataRow["AggregatedMessageTheme"];
                            command.Parameters["@AggregatedMessageBody"].Value = dataRow["AggregatedMessageBody"];
                            command.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Adf.App.ShowError(ex);
                }
            }
            this.Cursor = cursor;
            // Marks every row unchanged after the loop, so the same edits are not sent again.
            this.ds.Tables["NotificationMessageTemplate"].AcceptChanges();
        }

        private void buttonInsert_Click(object sender, EventArgs e)
        {
            if (this.textBoxInsert != null)
            {
                // Example: text "Dear ," with the caret at 5 and token "abc" gives "Dear abc,"
                // with the caret at 8. Any selected text stays in place, because nothing is
                // replaced.
                int start = this.textBoxInsert.SelectionStart;
                string value = (string)this.comboParameter.SelectedValue;
                string text = this.textBoxInsert.Text;
                text = text.Insert(start, value);
                this.textBoxInsert.Text = text;
                this.textBoxInsert.SelectionStart = start + value.Length;
            }
        }

        #endregion Buttons

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides building the layout, it wires the three selection handlers that LoadTemplates
        /// triggers during binding.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationTemplates));
            this.buttonOk = new Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Adf.UI.BasicControl.ButtonEx();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.comboDocument = new Adf.UI.BasicControl.ComboBoxEx();
            this.label4 = new Label();
            this.comboParameter = new Adf.UI.BasicControl.ComboBoxEx();
            this.buttonInsert = new Adf.UI.BasicControl.ButtonEx();
            this.comboNotificationWay = new Adf.UI.BasicControl.ComboBoxEx();
            this.separator1 = new Adf.UI.Separator();
            this.label5 = new Label();
            this.textOrdinaryTheme = new Adf.UI.BasicControl.TextBoxEx();
            this.listSubscription = new ListBox();
            this.buttonApply = new Adf.UI.BasicControl.ButtonEx();
            this.textOrdinaryBody = new Adf.UI.BasicControl.TextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);

            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";

            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";

            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";

            resources.ApplyResources(this.comboDocument, "comboDocument");
            this.comboDocument.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDocument.FormattingEnabled = true;
            this.comboDocument.Name = "comboDocument";
            this.comboDocument.SelectedValueChanged += new EventHandler(this.comboDocument_SelectedValueChanged);

            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";

            resources.ApplyResources(this.comboParameter, "comboParameter");
            this.comboParameter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboParameter.FormattingEnabled = true;
            this.comboParameter.Name = "comboParameter";

            resources.ApplyResources(this.buttonInsert, "buttonInsert");
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.UseVisualStyleBackColor = true;
            this.buttonInsert.Click += new EventHandler(this.buttonInsert_Click);

            resources.ApplyResources(this.comboNotificationWay, "comboNotificationWay");
            this.comboNotificationWay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboNotificationWay.FormattingEnabled = true;
            this.comboNotificationWay.Name = "comboNotificationWay";
            this.comboNotificationWay.SelectedValueChanged += new EventHandler(this.comboNotificationWay_SelectedValueChanged);

            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";

            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";

            resources.ApplyResources(this.textOrdinaryTheme, "textOrdinaryTheme");
            this.textOrdinaryTheme.Name = "textOrdinaryTheme";

            resources.ApplyResources(this.listSubscription, "listSubscription");
            this.listSubscription.FormattingEnabled = true;
            this.listSubscription.Name = "listSubscription";
            this.listSubscription.SelectedValueChanged += new EventHandler(this.listSubscription_SelectedValueChanged);

            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);

            resources.ApplyResources(this.textOrdinaryBody, "textOrdinaryBody");
            this.textOrdinaryBody.Name = "textOrdinaryBody";

            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listSubscription);
            this.Controls.Add(this.textOrdinaryBody);
            this.Controls.Add(this.textOrdinaryTheme);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.comboParameter);
            this.Controls.Add(this.comboNotificationWay);
            this.Controls.Add(this.comboDocument);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonInsert);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "NotificationTemplates";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer

        #region NestedTypes

        /// <summary>
        /// Pairs a class number with its caption, read once at construction; the document combo
        /// shows Name and uses Class as the value.
        /// </summary>
        protected class DocumentClass
        {
            private short @class = -1;
            private string name = string.Empty;

            public DocumentClass(short @class)
            {
                this.@class = @class;
                this.name = Adf.App.DocumentManager.Documents[@class].Caption;
            }

            public short Class
            {
                get { return this.@class; }
            }

            public string Name
            {
                get { return this.name; }
            }
        }
        
        #endregion NestedTypes                
	}
}
