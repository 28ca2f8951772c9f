/*
 * Opening page of the change-prices wizard. When it loads, it checks that the current user holds
 * three access rights. If any is missing, it shows a message and closes the wizard dialog without
 * further prompts.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
    public class WelcomePage : WelcomeWizardPage
    {
        private IContainer components = null;
//                                                          Instantiate()
//  ********************************************************************
        public WelcomePage()
        {
            InitializeComponent();
        }

//                                                       Data - Function(get)
//  ********************************************************************
        public Data Data
        {
            // Casts the wizard's shared state object; the cast throws if StateData is not a Data.
            get { return (Data)Wizard.StateData; }
        }

        private void WelcomePage_Load(object sender, System.EventArgs e)
        {
            if (!CheckAccesRights())
            {
                Adf.App.ShowMessage(Resources.NotEnoughPermissions);
                Form form = this.ParentForm;
                // ParentForm is null when the page is not hosted; otherwise the host is cast to
                // WizardDialogBase to close it.
                if (form != null) ((WizardDialogBase)form).CloseSilent();
            }
        }
        /// <summary>
        /// Does the current user have proper access rights?
        /// </summary>
        /// <returns>true if the user has permission</returns>
        private bool CheckAccesRights()
        {
            // All three rights are required, and the check stops at the first one that is missing.
            return Adf.App.Session.User.HasAccess("ManageProject")
                && Adf.App.Session.User.HasAccess("ViewAllProjects")
                && Adf.App.Session.User.HasAccess("ViewAllFinance");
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
        /// The Load handler is attached here, so the rights check runs when the page first loads.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.MaximumSize = new System.Drawing.Size(340, 131);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.MaximumSize = new System.Drawing.Size(340, 78);
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.MaximumSize = new System.Drawing.Size(340, 131);
            // 
            // WelcomePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "WelcomePage";
            this.Load += new System.EventHandler(this.WelcomePage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
