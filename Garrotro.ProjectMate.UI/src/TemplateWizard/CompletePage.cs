/*
 * The last page of the template wizard. Its designer code only renames and resizes the labels
 * inherited from CompleteWizardPage. The Data property exposes the wizard's shared StateData cast
 * to Data.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
    public class CompletePage : Garrotro.Adf.UI.Wizard.CompleteWizardPage
    {
        #region Construction

        private IContainer components;

        public CompletePage()
        {
            InitializeComponent();
        }

        #endregion

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(288, 224);
            // 
            // labelHeader
            // 
            this.labelHeader.Name = "labelHeader";
            // 
            // CompletePage
            // 
            this.Name = "CompletePage";
            this.ResumeLayout(false);

        }

        #endregion

        public Data Data
        {
            // The cast throws if StateData holds another type, and gives null when StateData is
            // null.
            get { return (Data)Wizard.StateData; }
        }
    }
}
