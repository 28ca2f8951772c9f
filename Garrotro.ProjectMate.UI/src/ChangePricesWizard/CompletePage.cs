using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
    /// <summary>
    /// Last page of the change-prices wizard. It adds no logic beyond layout and access to the
    /// shared wizard state.
    /// </summary>
    public class CompletePage : CompleteWizardPage
    {
        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support, do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Size = new System.Drawing.Size(288, 207);
            // 
            // labelHeader
            // 
            this.labelHeader.Location = new System.Drawing.Point(172, 12);
            this.labelHeader.Size = new System.Drawing.Size(312, 44);
            // 
            // CompletePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ChangePricesWizardCompletePage";
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

        public CompletePage()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All wizard pages cast the same Wizard.StateData object, so values stored by earlier
        /// pages' Apply are visible here. A non-Data state throws InvalidCastException.
        /// </summary>
        public Data Data
        {
            get { return (Data)(Wizard.StateData); }
        }
    }
}
