/*
 * Final wizard page where passing validation creates the project from the template held in the
 * shared Data object. If creation reports failure, the page fails validation and base validation
 * is never reached.
 */
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.Data;
using Garrotro.Adf;
using Garrotro.ProjectMate.Notification;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
    public class StatusPage : StatusWizardPage
    {
        private System.ComponentModel.IContainer components;

        public StatusPage()
        {
            this.InitializeComponent();
        }

        public Data Data
        {
            get { return (Data) this.Wizard.StateData; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnActivate(ActionEventArgs e)
        {
            base.OnActivate(e);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPage));
            this.SuspendLayout();
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "StatusPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Project creation is a side effect of validation, so each call to this method calls
        /// CreateProjectByTemplate again.
        /// </summary>
        protected override bool ValidatePage()
        {
            if (!Data.CreateProjectByTemplate())
            {
                return false;
            }

            return base.ValidatePage();
        }
    }
}
