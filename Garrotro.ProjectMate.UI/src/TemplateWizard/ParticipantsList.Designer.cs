using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
	partial class ParticipantsList
	{
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddParticipant;
		private Garrotro.Adf.UI.BasicControl.GridEx gridEx1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDeleteSelected;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout gridEx1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParticipantsList));
            this.gridEx1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.buttonAddParticipant = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDeleteSelected = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.gridEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEx1
            // 
            this.gridEx1.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridEx1.ColumnAutoResize = true;
            resources.ApplyResources(gridEx1_DesignTimeLayout, "gridEx1_DesignTimeLayout");
            this.gridEx1.DesignTimeLayout = gridEx1_DesignTimeLayout;
            this.gridEx1.GroupByBoxVisible = false;
            resources.ApplyResources(this.gridEx1, "gridEx1");
            this.gridEx1.Name = "gridEx1";
            this.gridEx1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Default;
            this.gridEx1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridEx1.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridEx1_FormattingRow);
            this.gridEx1.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEx1_ColumnButtonClick);
            this.gridEx1.SelectionChanged += new System.EventHandler(this.gridEx1_SelectionChanged);
            // 
            // buttonAddParticipant
            // 
            resources.ApplyResources(this.buttonAddParticipant, "buttonAddParticipant");
            this.buttonAddParticipant.Name = "buttonAddParticipant";
            this.buttonAddParticipant.Click += new System.EventHandler(this.buttonAddParticipant_Click);
            // 
            // buttonDeleteSelected
            // 
            resources.ApplyResources(this.buttonDeleteSelected, "buttonDeleteSelected");
            this.buttonDeleteSelected.Name = "buttonDeleteSelected";
            this.buttonDeleteSelected.Click += new System.EventHandler(this.buttonDeleteSelected_Click);
            // 
            // ParticipantsList
            // 
            this.Controls.Add(this.buttonDeleteSelected);
            this.Controls.Add(this.buttonAddParticipant);
            this.Controls.Add(this.gridEx1);
            this.Name = "ParticipantsList";
            ((System.ComponentModel.ISupportInitialize)(this.gridEx1)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion
	}
}
