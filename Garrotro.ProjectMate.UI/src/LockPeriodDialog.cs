/*
 * Dialog that locks or unlocks a finance period for one company. On OK it reads the Lock/Unlock
 * choice, the two calendar dates and the company combo value, and passes them as parameters to the
 * pjm6LockFinancePeriod command. It runs that command on a freshly opened session connection and
 * then shows a confirmation. On Load it preselects the combo with the company of the current
 * user's employee record, found through two lookups on the Employee source.
 */
using System;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;

using Garrotro.ProjectMate.UI.Properties;
namespace Garrotro.ProjectMate.UI
{
    /// <summary>
	/// Summary description for LockPeriodDialog.
	/// </summary>
	public class LockPeriodDialog : Garrotro.Adf.UI.DialogBase
	{
		private System.ComponentModel.IContainer components;

        #region Form components

        /// <summary>
		/// Required designer variable.
		/// </summary>
        protected Label labelCompany;
        protected Garrotro.Adf.UI.DropDownList comboSupplier;
        private Adf.UI.BasicControl.RadioButtonEx radioLock;
        private Adf.UI.BasicControl.RadioButtonEx radioUnlock;
        private Adf.UI.CalendarCombo calendarStart;
        private Adf.UI.CalendarCombo calendarEnd;
        private Label labelFrom;
        private Label labelTo;
        private Adf.UI.BasicControl.GroupBoxEx groupBox1;
        private Adf.UI.Separator separator1;

        #endregion

        public LockPeriodDialog() : base()
        {
            InitializeComponent();

        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Lock is checked by default and both radios share one group, so this is false only
            // when Unlock is selected.
            bool locked = this.radioLock.Checked;

            DateTime startDate = this.calendarStart.Value;
            DateTime endDate = this.calendarEnd.Value;

            using (AdfConnection cn = App.Session.CreateConnection())
            {
                cn.Open();
                // The command is bound to the opened connection before execution. The using blocks
                // dispose the command and the connection even when ExecuteNonQuery throws.
                using (AdfCommand cmd = App.DataManager.GetCommand("pjm6LockFinancePeriod"))
                {
                    cmd.Connection = cn;

                    // Parameters are looked up by name, so these keys must match the names the
                    // command defines.
                    cmd.Parameters["@StartDate"].Value = startDate;
                    cmd.Parameters["@EndDate"].Value = endDate;
                    // An empty combo value means no company is chosen, so it is sent as DBNull
                    // instead of an empty string.
                    cmd.Parameters["@SupplierID"].Value = (this.comboSupplier.Value.ToString() == "" ? DBNull.Value: this.comboSupplier.Value);
                                    
                    cmd.Parameters["@Locked"].Value = locked;
                    
                    cmd.ExecuteNonQuery();
                }
            }


            // This runs only after ExecuteNonQuery returns, so a failing command shows no
            // confirmation.
            if (locked)
                App.ShowMessage(Resources.PeriodSuccessfullyLocked);
            else
                App.ShowMessage(Resources.PeriodSuccessfullyUnlocked);
        }

        /// <summary>
        /// Defaults are applied on Load, after InitializeComponent has set the combo's item source,
        /// filter and value member.
        /// </summary>
        private void LockPeriodDialog_Load(object sender, EventArgs e)
        {
            InitializeDefaultValues();
        }

        private void InitializeDefaultValues()
        {
            this.comboSupplier.NullText = Resources.comboSupplier_NullText;

            // NullText is set first so a DBNull default shows the prompt.
            this.comboSupplier.Value = this.GetDefaultSupplierId();
        }

        /// <summary>
        /// Chains two lookups: user ID to employee ID, then employee ID to that employee's
        /// CompanyID. For example, user 7 with employee row 42 whose CompanyID is 3 yields 3.
        /// </summary>
        protected object GetDefaultSupplierId()
        {
            object ownerEmployee = App.ComboDataSources.LookUp("Employee", "ID", string.Format("[UserID]={0}", App.Session.User.ID));
            // Despite its name, this holds the returned company ID and stays DBNull unless the
            // second lookup runs.
            object session = DBNull.Value;

            // LookUp yields DBNull when the current user has no employee row; the company lookup
            // is then skipped and DBNull is returned, leaving the combo on its NullText.
            if (ownerEmployee != DBNull.Value)
            {
                session = App.ComboDataSources.LookUp("Employee", "CompanyID", string.Format("[ID]={0}", ownerEmployee));
            }
            return session;
        }


				/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The null check covers the case where the designer container was never created.
			if (disposing && components != null)
			{
				components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LockPeriodDialog));
            this.labelCompany = new System.Windows.Forms.Label();
            this.comboSupplier = new Garrotro.Adf.UI.DropDownList();
            this.radioLock = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioUnlock = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.calendarStart = new Garrotro.Adf.UI.CalendarCombo();
            this.calendarEnd = new Garrotro.Adf.UI.CalendarCombo();
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // labelCompany
            // 
            resources.ApplyResources(this.labelCompany, "labelCompany");
            this.labelCompany.BackColor = System.Drawing.Color.Transparent;
            this.labelCompany.Name = "labelCompany";
            // 
            // comboSupplier
            // 
            this.comboSupplier.DisplayMember = "Name";
            resources.ApplyResources(this.comboSupplier, "comboSupplier");
            this.comboSupplier.ItemSource = "OwnCompanyExchange";
            this.comboSupplier.Name = "comboSupplier";
            this.comboSupplier.RowFilter = "[ExchangeBanned]=0";
            this.comboSupplier.ShowOpenButton = false;
            this.comboSupplier.Sort = "Name ASC";
            this.comboSupplier.ValueMember = "ID";
            // 
            // radioLock
            // 
            resources.ApplyResources(this.radioLock, "radioLock");
            this.radioLock.BackColor = System.Drawing.Color.Transparent;
            this.radioLock.Checked = true;
            this.radioLock.Name = "radioLock";
            this.radioLock.TabStop = true;
            this.radioLock.UseVisualStyleBackColor = false;
            // 
            // radioUnlock
            // 
            resources.ApplyResources(this.radioUnlock, "radioUnlock");
            this.radioUnlock.BackColor = System.Drawing.Color.Transparent;
            this.radioUnlock.Name = "radioUnlock";
            this.radioUnlock.UseVisualStyleBackColor = false;
            // 
            // calendarStart
            // 
            this.calendarStart.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.Font")));
            this.calendarStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.HeaderFont")));
            this.calendarStart.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarStart, "calendarStart");
            this.calendarStart.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarStart.Name = "calendarStart";
            this.calendarStart.Nullable = true;
            // 
            // calendarEnd
            // 
            this.calendarEnd.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarEnd.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.Font")));
            this.calendarEnd.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarEnd.DropDownCalendar.HeaderFont")));
            this.calendarEnd.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarEnd, "calendarEnd");
            this.calendarEnd.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarEnd.Name = "calendarEnd";
            this.calendarEnd.Nullable = true;
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.BackColor = System.Drawing.Color.Transparent;
            this.labelFrom.Name = "labelFrom";
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.BackColor = System.Drawing.Color.Transparent;
            this.labelTo.Name = "labelTo";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.separator1);
            this.groupBox1.Controls.Add(this.calendarEnd);
            this.groupBox1.Controls.Add(this.labelTo);
            this.groupBox1.Controls.Add(this.labelFrom);
            this.groupBox1.Controls.Add(this.calendarStart);
            this.groupBox1.Controls.Add(this.radioUnlock);
            this.groupBox1.Controls.Add(this.radioLock);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // separator1
            // 
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            // 
            // LockPeriodDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.comboSupplier);
            this.Controls.Add(this.groupBox1);
            this.Name = "LockPeriodDialog";
            this.Load += new System.EventHandler(this.LockPeriodDialog_Load);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.comboSupplier, 0);
            this.Controls.SetChildIndex(this.labelCompany, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
