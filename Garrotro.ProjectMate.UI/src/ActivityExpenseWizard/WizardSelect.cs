using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI;


namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    /// <summary>
    /// Lets the user pick update, add or remove. The choice is stored as three flags in the shared
    /// wizard Data, and StatusPage reads them when saving.
    /// </summary>
    public class WizardSelect:InteriorWizardPage
    {


        /// <summary>
        /// Container for the designer-created components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Instructions for the user to select the action to perform.
        /// </summary>
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Control to allow user to choose update of projects
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radiobutton1;

        /// <summary>
        /// Control to allow user to choose adding to projects
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radiobutton2;

        /// <summary>
        /// Control to allow user to choose deleting from projects
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radiobutton3;


        /// <summary>
        /// Class Constructor
        /// </summary>
        public WizardSelect()
        {
            // Required designer variable.
            InitializeComponent();

        }

        /// <summary>
        /// Property to access Wizard Data -- needed for code analysis
        /// </summary>
        public Data Data
        {
            // Shared wizard state. Throws InvalidCastException if StateData is not a Data
            // instance.
            get { return (Data)Wizard.StateData; }
        }

        /// <summary>
        /// Load handler handles initialisation
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad( e );
        }

        /// <summary>
        /// Apply the changes:
        /// </summary>
        protected override void Apply()
        {
            // radiobutton1 starts checked and all three sit in one container, so as standard radio
            // buttons exactly one flag ends up true. StatusPage tests AddData, then DeleteData,
            // then UpdateData.
            Data.UpdateData = radiobutton1.Checked;
            Data.AddData = radiobutton2.Checked;
            Data.DeleteData = radiobutton3.Checked;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardSelect));
            this.label2 = new System.Windows.Forms.Label();
            this.radiobutton3 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radiobutton2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radiobutton1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // radiobutton3
            // 
            resources.ApplyResources(this.radiobutton3, "radiobutton3");
            this.radiobutton3.Name = "radiobutton3";
            this.radiobutton3.UseVisualStyleBackColor = true;
            // 
            // radiobutton2
            // 
            resources.ApplyResources(this.radiobutton2, "radiobutton2");
            this.radiobutton2.Name = "radiobutton2";
            this.radiobutton2.UseVisualStyleBackColor = true;
            // 
            // radiobutton1
            // 
            resources.ApplyResources(this.radiobutton1, "radiobutton1");
            this.radiobutton1.Checked = true;
            this.radiobutton1.Name = "radiobutton1";
            this.radiobutton1.UseVisualStyleBackColor = true;
            // 
            // WizardSelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.radiobutton1);
            this.Controls.Add(this.radiobutton2);
            this.Controls.Add(this.radiobutton3);
            resources.ApplyResources(this, "$this");
            this.Name = "WizardSelect";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
