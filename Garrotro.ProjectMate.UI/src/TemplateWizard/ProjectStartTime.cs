/*
 * Wizard page where the user picks the project start date in a calendar combo. On activation it
 * loads StartDate from the wizard's shared Data object. On leaving by any action other than
 * Cancel, it writes the chosen date back, so a cancelled step leaves the stored date unchanged.
 */
using System;
using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
    public class ProjectStartTime : InteriorWizardPage
    {
        private Garrotro.Adf.UI.CalendarCombo calendarStart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Garrotro.Adf.UI.SystemIcon systemIcon1;
        private System.ComponentModel.IContainer components;

        public ProjectStartTime()
        {
            this.InitializeComponent();
        }

        #region Disposed

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Disposed

        #region Data

        public Data Data
        {
            get { return (Data) this.Wizard.StateData; }
        }

        #endregion Data

        #region Designer code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectStartTime));
            this.calendarStart = new Garrotro.Adf.UI.CalendarCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.systemIcon1 = new Garrotro.Adf.UI.SystemIcon();
            this.SuspendLayout();
            // 
            // calendarStart
            // 
            this.calendarStart.BindableValue = new System.DateTime(2005, 3, 14, 0, 0, 0, 0);
            this.calendarStart.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.Font")));
            this.calendarStart.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarStart.DropDownCalendar.HeaderFont")));
            this.calendarStart.DropDownCalendar.Location = ((System.Drawing.Point)(resources.GetObject("calendarStart.DropDownCalendar.Location")));
            this.calendarStart.DropDownCalendar.Name = "";
            this.calendarStart.DropDownCalendar.Size = ((System.Drawing.Size)(resources.GetObject("calendarStart.DropDownCalendar.Size")));
            this.calendarStart.DropDownCalendar.TabIndex = ((int)(resources.GetObject("calendarStart.DropDownCalendar.TabIndex")));
            resources.ApplyResources(this.calendarStart, "calendarStart");
            this.calendarStart.Name = "calendarStart";
            this.calendarStart.Value = new System.DateTime(2005, 3, 14, 0, 0, 0, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // systemIcon1
            // 
            resources.ApplyResources(this.systemIcon1, "systemIcon1");
            this.systemIcon1.Name = "systemIcon1";
            // 
            // ProjectStartTime
            // 
            this.Controls.Add(this.systemIcon1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.calendarStart);
            this.Controls.Add(this.label2);
            resources.ApplyResources(this, "$this");
            this.Name = "ProjectStartTime";
            this.ResumeLayout(false);

        }

        #endregion Designer code

        protected override void OnActivate(ActionEventArgs e)
        {
            // The control is reloaded on every activation, so coming back to this page shows the
            // value last saved in Data rather than what the control held before.
            calendarStart.Value = this.Data.StartDate;

            base.OnActivate(e);
        }

        protected override void OnDeactivate(ActionEventArgs e)
        {
            if (e.Action != WizardAction.Cancel)
            {
                this.Data.StartDate = this.calendarStart.Value;
            }
            
            base.OnDeactivate(e);
        }

        public override WizardAction AllowedActions
        {
            get
            {
                // Passes the base actions through unchanged, so this page never withholds Finish.
                return base.AllowedActions;
            }
        }

    }
}
