/*
 * Wizard page where the user picks the kind of document to import and one of seven flag options
 * loaded from resources. It reads both choices from the wizard's shared Data object when shown,
 * and writes them back when left. A description label follows the chosen type, and Next is
 * withheld until a type is selected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import.Wizard 
{

	public class ChooseAction : WizardBase 
	{
		private System.Windows.Forms.Label labelComment;
		private Garrotro.Adf.UI.SystemIcon systemIcon1;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboType;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboFlag;
		private System.Windows.Forms.Label label2;

		private System.ComponentModel.IContainer components = null;

		public ChooseAction() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseAction));
            this.labelComment = new System.Windows.Forms.Label();
            this.systemIcon1 = new Garrotro.Adf.UI.SystemIcon();
            this.label1 = new System.Windows.Forms.Label();
            this.comboType = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.comboFlag = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelComment
            // 
            resources.ApplyResources(this.labelComment, "labelComment");
            this.labelComment.Name = "labelComment";
            // 
            // systemIcon1
            // 
            resources.ApplyResources(this.systemIcon1, "systemIcon1");
            this.systemIcon1.Name = "systemIcon1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.Name = "comboType";
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // comboFlag
            // 
            this.comboFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFlag.Items.AddRange(new object[] {
            resources.GetString("comboFlag.Items"),
            resources.GetString("comboFlag.Items1"),
            resources.GetString("comboFlag.Items2"),
            resources.GetString("comboFlag.Items3"),
            resources.GetString("comboFlag.Items4"),
            resources.GetString("comboFlag.Items5"),
            resources.GetString("comboFlag.Items6")});
            resources.ApplyResources(this.comboFlag, "comboFlag");
            this.comboFlag.Name = "comboFlag";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ChooseAction
            // 
            this.Controls.Add(this.comboFlag);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.systemIcon1);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.label2);
            resources.ApplyResources(this, "$this");
            this.Name = "ChooseAction";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Casts the wizard's shared state on every access, so the wizard's StateData must be a
        /// Data instance or the cast fails.
        /// </summary>
        protected Data Data
        {
            get { return (Data)Wizard.StateData; }
        }

		protected override void OnActivate(ActionEventArgs e) {

            // Type names are loaded only on the first activation. The same combo index is used for
            // DocNames, DocComment and the ImportDocument value, so all three must be in the same
            // order.
            if (comboType.Items.Count == 0)
            {
                foreach (string docName in this.Data.DocNames)
                {
                    comboType.Items.Add(docName);
                }
                comboType.SelectedIndex = 0;
            }
            
            // Setting SelectedIndex raises comboType_SelectedIndexChanged, which also updates
            // labelComment. The next line sets the label directly for the case where the index did
            // not change and no event fired.
            comboType.SelectedIndex = (int)this.Data.ImportType;
            labelComment.Text = this.Data.DocComment[(int)this.Data.ImportType];
            comboFlag.SelectedIndex = this.Data.FlagIndex;
            base.OnActivate(e);
		}

        protected override void OnDeactivate(ActionEventArgs e)
        {
            // Storing the choices back lets later pages, and a return to this page, see them.
            this.Data.ImportType = (Data.ImportDocument)comboType.SelectedIndex;
            this.Data.FlagIndex = comboFlag.SelectedIndex;

            base.OnDeactivate(e);
        }


        public override WizardAction AllowedActions
        {
            get
            {
                // An index of -1 means no type is selected, and clearing the Next bit keeps the
                // user on this page.
                if (comboType.SelectedIndex == -1)
                    return base.AllowedActions & ~WizardAction.Next;

                return base.AllowedActions;
            }
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the description in step with the selection by indexing DocComment with the
            // combo position.
            labelComment.Text = this.Data.DocComment[comboType.SelectedIndex];
        }

    }
}
