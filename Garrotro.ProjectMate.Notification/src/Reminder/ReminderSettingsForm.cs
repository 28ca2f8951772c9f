/*
 * Dialog in which the user switches reminders on or off and sets their intervals, one group
 * control per document class, spread over three tabs. The constructor order matters: the
 * class-to-tab map and the subtype descriptions are built first, then the typed settings DataSet
 * is filled, then one ReminderDocumentControl per class is built from the rights rows, and finally
 * the controls are placed on tabs and the form is grown to fit. OK validates every control, then
 * writes each reminder card through an update procedure, and a validation ApplicationException
 * keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Notification.Reminder
{
    public class ReminderSettingsForm : Adf.UI.ModalDialog
    {
        private enum DocumentLayout
        {
            DocumentControlTab = 1,
            DocumentFinaceTab,
            DocumentContactsTab
        }

        /// <summary>
        /// Pairs the text shown for a reminder subtype with whether that reminder takes an interval
        /// value.
        /// </summary>
        private class ReminderDescription
        {
            private readonly string _description = string.Empty;
            private readonly bool _interval = true;
            public string Description { get { return _description; } }
            public bool Interval { get { return _interval; } }
            public ReminderDescription(string descr, bool interval)
            {
                _description = descr;
                _interval = interval;
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;
        private Garrotro.Adf.UI.BasicControl.UITabEx tabControl1;
        private Janus.Windows.UI.Tab.UITabPage tabPageControl;
        private Janus.Windows.UI.Tab.UITabPage tabPageFinance;
        private Janus.Windows.UI.Tab.UITabPage tabPageContacts;

        /// <summary>
        /// Typed DataSet filled by LoadSettings; InitReminders reads its ReminderSettingsRight rows
        /// and GetReminderClassSettings looks up and adds rows in _ReminderSettings.
        /// </summary>
        private ReminderSettings dataSource = new ReminderSettings();

        /// <summary>
        /// One control per document class, in the order the class first appears in the rights rows;
        /// MakeLayoutReminder stacks them on each tab in that same order.
        /// </summary>
        private List<ReminderDocumentControl> reminders = new List<ReminderDocumentControl>();
        /// <summary>
        /// Keyed by subtype code; a rights row whose subtype has no entry here gets no reminder
        /// card.
        /// </summary>
        private Dictionary<string, ReminderDescription> descriptions = new Dictionary<string, ReminderDescription>();
        /// <summary>
        /// Class id to tab; MakeLayoutReminder indexes this map, so a class that appears in the
        /// rights rows without an entry throws KeyNotFoundException, and Add throws if two names
        /// resolve to the same id or one resolves to 0.
        /// </summary>
        private Dictionary<short, DocumentLayout> docLayout = new Dictionary<short, DocumentLayout>();

        public ReminderSettingsForm()
        {
            InitializeComponent();

            InitDocumentLayout();
            InitDescription();
            LoadSettings();
            InitReminders();
            MakeLayoutReminder();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderSettingsForm));
            this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.tabControl1 = new Garrotro.Adf.UI.BasicControl.UITabEx();
            this.tabPageControl = new Janus.Windows.UI.Tab.UITabPage();
            this.tabPageFinance = new Janus.Windows.UI.Tab.UITabPage();
            this.tabPageContacts = new Janus.Windows.UI.Tab.UITabPage();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new EventHandler(this.ButtonOKClick);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.BackColor = System.Drawing.Color.Transparent;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Default;
            this.tabControl1.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabPageControl,
            this.tabPageFinance,
            this.tabPageContacts});
            // 
            // tabPageControl
            // 
            resources.ApplyResources(this.tabPageControl, "tabPageControl");
            this.tabPageControl.Name = "tabPageControl";
            this.tabPageControl.TabStop = true;
            // 
            // tabPageFinance
            // 
            resources.ApplyResources(this.tabPageFinance, "tabPageFinance");
            this.tabPageFinance.Name = "tabPageFinance";
            this.tabPageFinance.TabStop = true;
            // 
            // tabPageContacts
            // 
            resources.ApplyResources(this.tabPageContacts, "tabPageContacts");
            this.tabPageContacts.Name = "tabPageContacts";
            this.tabPageContacts.TabStop = true;
            // 
            // ReminderSettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "ReminderSettingsForm";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void InitDocumentLayout()
        {
            docLayout.Add(0, DocumentLayout.DocumentControlTab);
            docLayout.Add(App.DocumentManager.GetClass("Pjm5.TimeEntry"), DocumentLayout.DocumentControlTab);
            docLayout.Add(App.DocumentManager.GetClass("Pjm5.Issue"), DocumentLayout.DocumentControlTab);
            docLayout.Add(App.DocumentManager.GetClass("Pjm5.Task"), DocumentLayout.DocumentControlTab);
            docLayout.Add(App.DocumentManager.GetClass("Pjm5.TaskRequest"), DocumentLayout.DocumentControlTab);
            docLayout.Add(App.DocumentManager.GetClass("Pjm5.ServiceRequest"), DocumentLayout.DocumentControlTab);
            
            docLayout.Add(App.DocumentManager.GetClass("Pjm5.Invoice"), DocumentLayout.DocumentFinaceTab);
            docLayout.Add(App.DocumentManager.GetClass("Pjm5.Statement"), DocumentLayout.DocumentFinaceTab);
            docLayout.Add(App.DocumentManager.GetClass("Pjm6.Budget"), DocumentLayout.DocumentFinaceTab);

            docLayout.Add(App.DocumentManager.GetClass("Adf.Employee"), DocumentLayout.DocumentContactsTab);
        }

        private void InitDescription()
        {
            // Several subtypes share the same description text; the second argument says whether
            // the card shows an editable interval.
            descriptions.Add("UR", new ReminderDescription(Properties.Resources.ReminderDescriptionDueDate, false));
            descriptions.Add("ES", new ReminderDescription(Properties.Resources.ReminderDescriptionTimeEntry, true));
            descriptions.Add("ID", new ReminderDescription(Properties.Resources.ReminderDescriptionDueDate, true));
            descriptions.Add("RD", new ReminderDescription(Properties.Resources.ReminderDescriptionDueDate, true));
            descriptions.Add("TD", new ReminderDescription(Properties.Resources.ReminderDescriptionDueDate, false));
            descriptions.Add("SD", new ReminderDescription(Properties.Resources.ReminderDescriptionDueDate, true));
            descriptions.Add("VA", new ReminderDescription(Properties.Resources.ReminderDescriptionInvoicePlan, false));
            descriptions.Add("VP", new ReminderDescription(Properties.Resources.ReminderDescriptionInvoicePay, false));
            descriptions.Add("MD", new ReminderDescription(Properties.Resources.ReminderDescriptionStatement, false));
            descriptions.Add("BC", new ReminderDescription(Properties.Resources.ReminderDescriptionBudget, false));
            descriptions.Add("CB", new ReminderDescription(Properties.Resources.ReminderDescriptionEmployee, false));
        }

        private ReminderDocumentControl CreateReminderControl(short @class)
        {
            // Reuses the control already created for the class, so several subtypes of one class
            // end up on a single group control.
            ReminderDocumentControl ctrl = reminders.FirstOrDefault(ctrl1 => ctrl1.DocumentClass == @class);
            if (ctrl == null)
            {
                ctrl = new ReminderDocumentControl(@class);
                reminders.Add(ctrl);
            }
            return ctrl;
        }

        private void InitReminderControl(short @class, string subtype, int state, int interval)
        {
            // The class control is created before the description check, so a class whose subtypes
            // are all unknown still gets an empty control; state 1 means enabled and any other
            // value means disabled.
            ReminderDocumentControl ctrl = CreateReminderControl(@class);
            if (descriptions.ContainsKey(subtype))
            {
                ctrl.AddReminder(subtype, descriptions[subtype].Description, descriptions[subtype].Interval, state == 1, interval);
            }
        }

        /// <summary>
        /// For each permitted class and subtype, takes the defaults from the rights row unless a
        /// saved row exists. Example: with rights defaults state 1 and interval 30 and no saved
        /// row, GetReminderClassSettings adds a row with 0 and 15, its RowState is Added, and the
        /// control gets 1 and 30; a row loaded by Fill is not Added, so its saved values win.
        /// </summary>
        private void InitReminders()
        {
            ReminderSettings.ReminderSettingsRow row;
            int state;
            int interval;

            foreach (ReminderSettings.ReminderSettingsRightRow rightsRow in dataSource.ReminderSettingsRight)
            {
                row = GetReminderClassSettings(rightsRow.Class, rightsRow.Subtype);
                state = rightsRow.DefaultState;
                interval = rightsRow.DefaultInterval;
                if (row.RowState != DataRowState.Added)
                {
                    state = row.InitialState;
                    interval = row.InitialInterval;
                }

                InitReminderControl(rightsRow.Class, rightsRow.Subtype, state, interval);
            }
        }


        private void MakeLayoutReminder()
        {
            int width = 0;

            int h1 = 0, h2 = 0, h3 = 0;
            // Each tab stacks its controls from (8, 8); Point is a value type, so moving p1, p2 or
            // p3 down does not move a control that was already placed.
            Point p1 = new Point(8, 8), p2 = new Point(8, 8), p3 = new Point(8, 8);
            foreach (ReminderDocumentControl ctrl in reminders)
            {
                ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                // Any layout other than finance or control falls through to the contacts tab.
                if (docLayout[ctrl.DocumentClass] == DocumentLayout.DocumentFinaceTab)
                {
                    ctrl.Location = p2;
                    tabPageFinance.Controls.Add(ctrl);
                    // Index 0 puts the newly added control at the front of the page's z-order.
                    tabPageFinance.Controls.SetChildIndex(ctrl, 0);

                    p2.Y += ctrl.Height;
                    h2 += ctrl.Height;
                }
                else if (docLayout[ctrl.DocumentClass] == DocumentLayout.DocumentControlTab)
                {
                    ctrl.Location = p1;
                    tabPageControl.Controls.Add(ctrl);
                    tabPageControl.Controls.SetChildIndex(ctrl, 0);

                    p1.Y += ctrl.Height;
                    h1 += ctrl.Height;
                }
                else
                {
                    ctrl.Location = p3;
                    tabPageContacts.Controls.Add(ctrl);
                    tabPageContacts.Controls.SetChildIndex(ctrl, 0);

                    p3.Y += ctrl.Height;
                    h3 += ctrl.Height;
                }

                if (width < ctrl.Width)
                {
                    width = ctrl.Width;
                }
            }

            // The form grows by the tallest tab's stacked height and widens only if the widest
            // control plus a 16-pixel margin does not fit. Example: a tab control 400 wide and a
            // widest control of 420 gives dw = 420 + 16 - 400 = 36; stacked heights of 120, 60 and
            // 0 add 120.
            int height = Math.Max(h3, Math.Max(h1, h2));
            int dw = tabControl1.Width > width + 16 ? 0 : width + 16 - tabControl1.Width;
            Size = new Size (Size.Width + dw, Size.Height + height);

            // Empty finance and contacts tabs are removed; the control tab always stays, even when
            // empty.
            if (tabPageFinance.Controls.Count == 0) tabControl1.TabPages.Remove(tabPageFinance);
            if (tabPageContacts.Controls.Count == 0) tabControl1.TabPages.Remove(tabPageContacts);
        }

        private ReminderSettings.ReminderSettingsRow GetReminderClassSettings(short @class, string subtype)
        {
            // Finds the saved row for the class and subtype, or adds a new one with state 0 and
            // interval 15. The new row's Added RowState is what InitReminders uses to tell
            // defaults from saved values.
            ReminderSettings.ReminderSettingsRow row = dataSource._ReminderSettings.FirstOrDefault(settingsRow => (settingsRow.Class == @class && settingsRow.Subtype == subtype));
            if (row == null)
            {
                row = dataSource._ReminderSettings.NewReminderSettingsRow();
                row.Class = @class;
                row.Subtype = subtype;
                row.InitialState = 0;
                row.InitialInterval = 15;
                dataSource._ReminderSettings.AddReminderSettingsRow(row);
            }
            return row;
        }

        private void LoadSettings()
        {
            try
            {
                using (AdfCommand cmd = App.DataManager.GetCommand("pjm7ReminderSettingsGet"))
                {
                    using (AdfConnection connection = App.Session.CreateConnection())
                    {
                        connection.Open();
                        cmd.Connection = connection;
                        using (AdfDataAdapter adapter = new AdfDataAdapter(cmd))
                        {
                            // The adapter names result sets Table, Table1, Table2 and so on, so
                            // these mappings send the i-th result set into the i-th typed table.
                            // The procedure must therefore return its result sets in the same
                            // order as the DataSet's tables.
                            adapter.TableMappings.Add("Table", dataSource.Tables[0].TableName);
                            for (int i = 1; i < dataSource.Tables.Count; i++)
                            {
                                adapter.TableMappings.Add(string.Format("Table{0}", i), dataSource.Tables[i].TableName);
                            }
                            adapter.Fill(dataSource);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Load errors are shown and swallowed, so the dialog still opens, with no reminder
                // controls.
                App.ShowError(e);
            }
        }

        private void ValidateReminders ()
        {
            // Any exception from one control stops the loop, and since validation runs before any
            // update, nothing is written.
            foreach (ReminderDocumentControl control in reminders)
            {
                control.ValidateReminder();
            }
        }

        private void ButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // Cards are written one at a time, each with its own command and connection, so
                // cards written before a failure stay written.
                ValidateReminders();
                foreach (ReminderDocumentControl control in reminders)
                {
                    foreach (ReminderControl card in control.Reminders)
                    {
                        UpdateReminderSettings(card.Subtype, card.State, card.Interval);                        
                    }
                }
            }
            catch (ApplicationException ex)
            {
                App.ShowMessage(ex.Message);
                // Resetting DialogResult to None stops the close that buttonOK's DialogResult.OK
                // would otherwise cause; after any other exception the error is shown and the
                // dialog still closes.
                DialogResult = DialogResult.None;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        private void UpdateReminderSettings(string subtype, bool state, int interval)
        {
            // Only the subtype is passed, so the procedure identifies the setting by subtype
            // alone. The state goes back as 1 or 0, matching the state == 1 test used when
            // loading.
            using (AdfCommand cmd = App.DataManager.GetCommand("pjm7ReminderSettingsUpdate"))
            {
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    connection.Open();
                    cmd.Connection = connection;
                    cmd.Parameters["@Subtype"].Value = subtype;
                    cmd.Parameters["@InitialState"].Value = state ? 1 : 0;
                    cmd.Parameters["@InitialInterval"].Value = interval;

                    cmd.ExecuteNonQuery();
                }
            }
        }

    }
}
