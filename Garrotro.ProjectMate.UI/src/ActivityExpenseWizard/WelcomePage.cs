using Garrotro.Adf.UI;
using System.Windows.Forms;
using Garrotro.Adf.UI.Wizard;


namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    /// <summary>
    /// Summary description for WelcomePage.
    /// </summary>
    public class WelcomePage : WelcomeWizardPage
    {
        /// <summary>
        /// Container for the designer-created components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Class Constructor
        /// </summary>
        public WelcomePage()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Property to access Wizard Data -- needed for code analysis
        /// </summary>
        public Data Data
        {
            // Same cast as on the other pages: all pages share one Data object, and anything else
            // in StateData throws InvalidCastException.
            get { return (Data)Wizard.StateData; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only designer components are disposed here; the base class disposes the rest.
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "WelcomePage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
