/*
 * Provides the shared editing surface for a project document, adding supplier, cost-center,
 * priority and duration fields to the numbered-document base control. The base control's data
 * source supplies the record: PreInitialize reads its CostCenterID to filter the cost-center list
 * before base initialization runs, and CheckFrequentlyUsed reads the first row's ID to set the
 * state of two frequently-used commands on the parent frame.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.Data;
using System.Windows.Forms;
using System.Data;
using Garrotro.Adf.CommandBars;

namespace Garrotro.ProjectMate.UI
{
    public class ProjectBase : NumberedDocumentControl
    {
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonSupplier;
        protected DocumentReference listSupplierID;
        protected Separator separatorSupplier;
        protected DropDownList comboCostCenter;
        protected Label labelCostCenter;
        protected Label label1;
        private IContainer components;
        protected DropDownList comboPriority;
        protected NumericEditEx numericDuration;
        protected Label label3;

        public ProjectBase()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Does nothing unless the control is on a form whose command manager has both commands and
        /// the data source has a first row. An ID of -1 disables both commands; otherwise
        /// pjm6CheckFrequentlyUsed is run for the ID, and a result of 3 enables only removal while
        /// any other result enables only adding.
        /// </summary>
        public void CheckFrequentlyUsed()
        {
            if (ParentForm != null)
            {
                Command FUadd = (ParentForm as FrameWindowBase).CommandManager.Commands["Pjm6.AddFrequentlyUsed"];
                Command FUremove = (ParentForm as FrameWindowBase).CommandManager.Commands["Pjm6.RemoveFrequentlyUsed"];
                if (FUadd != null && FUremove != null)
                {
                    System.Data.DataSet ds = (System.Data.DataSet)base.DataSource.DataSource;
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        int id = (int)ds.Tables[0].Rows[0]["ID"];
                        if (id != -1)
                        {
                            int result = App.DataManager.Execute("pjm6CheckFrequentlyUsed", id);

                            if (result == 3)
                            {
                                FUadd.Enabled = false;
                                FUremove.Enabled = true;
                            }
                            else
                            {
                                FUadd.Enabled = true;
                                FUremove.Enabled = false;
                            }
                        }
                        else
                        {
                            FUremove.Enabled = false;
                            FUadd.Enabled = false;
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Beyond layout, the supplier reference offers only Adf.Company documents matching
        /// [Own]=1, the cost-center and priority lists show Name and store ID, and a cleared
        /// duration counts as zero.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjectBase));
            this.separatorSupplier = new Separator();
            this.buttonSupplier = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listSupplierID = new Garrotro.Adf.UI.DocumentReference();
            this.comboCostCenter = new Garrotro.Adf.UI.DropDownList();
            this.labelCostCenter = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboPriority = new Garrotro.Adf.UI.DropDownList();
            this.label3 = new System.Windows.Forms.Label();
            this.numericDuration = new Garrotro.Adf.UI.NumericEditEx();
            ((ISupportInitialize)(this.separatorSupplier)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // calendarDate
            // 
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Name = "";
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            // 
            // textNumber
            // 
            resources.ApplyResources(this.textNumber, "textNumber");
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            // 
            // textComments
            // 
            resources.ApplyResources(this.textComments, "textComments");
            // 
            // textFileAs
            // 
            resources.ApplyResources(this.textFileAs, "textFileAs");
            // 
            // listContacts
            // 
            resources.ApplyResources(this.listContacts, "listContacts");
            // 
            // listCategories
            // 
            resources.ApplyResources(this.listCategories, "listCategories");
            // 
            // buttonCategories
            // 
            resources.ApplyResources(this.buttonCategories, "buttonCategories");
            // 
            // buttonContacts
            // 
            resources.ApplyResources(this.buttonContacts, "buttonContacts");
            // 
            // separatorSupplier
            // 
            resources.ApplyResources(this.separatorSupplier, "separatorSupplier");
            this.separatorSupplier.Name = "separatorSupplier";
            // 
            // buttonSupplier
            // 
            resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
            this.buttonSupplier.Name = "buttonSupplier";
            this.buttonSupplier.Click += new System.EventHandler(this.buttonSupplier_Click);
            // 
            // listSupplierID
            // 
            this.listSupplierID.AutoCompleteList = "Company";
            resources.ApplyResources(this.listSupplierID, "listSupplierID");
            this.listSupplierID.DocumentClass = "Adf.Company";
            this.listSupplierID.Name = "listSupplierID";
            this.listSupplierID.RowFilter = "[Own]=1";
            // 
            // comboCostCenter
            // 
            this.comboCostCenter.DisplayMember = "Name";
            resources.ApplyResources(this.comboCostCenter, "comboCostCenter");
            this.comboCostCenter.ItemSource = "CostCenter";
            this.comboCostCenter.Name = "comboCostCenter";
            this.comboCostCenter.ShowOpenButton = false;
            this.comboCostCenter.Sort = "Name";
            this.comboCostCenter.ValueMember = "ID";
            // 
            // labelCostCenter
            // 
            resources.ApplyResources(this.labelCostCenter, "labelCostCenter");
            this.labelCostCenter.Name = "labelCostCenter";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboPriority
            // 
            this.comboPriority.DisplayMember = "Name";
            resources.ApplyResources(this.comboPriority, "comboPriority");
            this.comboPriority.ItemSource = "Priority";
            this.comboPriority.Name = "comboPriority";
            this.comboPriority.ShowOpenButton = false;
            this.comboPriority.Sort = "ID";
            this.comboPriority.Sorted = false;
            this.comboPriority.ValueMember = "ID";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // numericDuration
            // 
            this.numericDuration.FormatString = "0.##";
            resources.ApplyResources(this.numericDuration, "numericDuration");
            this.numericDuration.Name = "numericDuration";
            this.numericDuration.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Zero;
            // 
            // ProjectBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.numericDuration);
            this.Controls.Add(this.comboPriority);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboCostCenter);
            this.Controls.Add(this.labelCostCenter);
            this.Controls.Add(this.listSupplierID);
            this.Controls.Add(this.buttonSupplier);
            this.Controls.Add(this.separatorSupplier);
            this.Name = "ProjectBase";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.textFileAs, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textComments, 0);
            this.Controls.SetChildIndex(this.buttonCategories, 0);
            this.Controls.SetChildIndex(this.buttonContacts, 0);
            this.Controls.SetChildIndex(this.listCategories, 0);
            this.Controls.SetChildIndex(this.listContacts, 0);
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.textNumber, 0);
            this.Controls.SetChildIndex(this.separatorSupplier, 0);
            this.Controls.SetChildIndex(this.buttonSupplier, 0);
            this.Controls.SetChildIndex(this.listSupplierID, 0);
            this.Controls.SetChildIndex(this.labelCostCenter, 0);
            this.Controls.SetChildIndex(this.comboCostCenter, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.comboPriority, 0);
            this.Controls.SetChildIndex(this.numericDuration, 0);
            ((ISupportInitialize)(this.separatorSupplier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Returns the chosen supplier's ID, or -1 when the reference holds DBNull.
        /// </summary>
        private int SupplierID
        {
            get
            {
                if (listSupplierID.Value != System.DBNull.Value)
                    return (int)listSupplierID.Value;
                else
                    return -1;
            }
        }
        /// <summary>
        /// Lists cost centers with State 1 plus the record's current one, so a stored center
        /// outside that filter still displays: CostCenterID 7 gives "[State]=1 OR [ID]=7".
        /// </summary>
        protected override void PreInitialize()
        {
            string filter = "[State]=1";
            if (base.DataSource["CostCenterID"] != DBNull.Value)
                filter += string.Format(" OR [ID]={0}", base.DataSource["CostCenterID"]);
            comboCostCenter.RowFilter = filter;

            base.PreInitialize();
        }

        /// <summary>
        /// Builds the same State-1 filter for a company list, adding the given ID unless it is
        /// DBNull.
        /// </summary>
        private string CompanyRowFilter(object value)
        {
            if (value == System.DBNull.Value)
                return "[State]=1";
            return string.Format("[State]=1 OR [ID]={0}", value);
        }

        /// <summary>
        /// Lets the user pick a company; on OK its ID goes into the supplier reference.
        /// </summary>
        private void buttonSupplier_Click(object sender, EventArgs e)
        {
            using (ContactSelectorDialog dialog = new ContactSelectorDialog())
            {
                dialog.ContactType = Garrotro.Adf.UI.ContactType.Company;
                try
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        listSupplierID.Value = dialog.Selected.ID;
                    }
                }
                catch (Exception err)
                {
                    if (Common.IsCriticalException(err))
                        throw;
                    App.ShowError(err);
                }
            }
        }
        /// <summary>
        /// Replaces a negative duration with zero after telling the user; the value is cast to int
        /// before the check.
        /// </summary>
        private void numericDuration_ValueChanged(object sender, EventArgs e)
        {
            if ((int)numericDuration.Value < 0)
            {
                App.ShowMessage(Garrotro.ProjectMate.UI.Properties.Resources.DurationCannotBeLessThanZero);
                numericDuration.Value = 0;
            }
        }

        /// <summary>
        /// Any change of this selection marks the document as modified.
        /// </summary>
        private void comboRoundInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.Dirty = true;
        }
    }
}
