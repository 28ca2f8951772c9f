namespace Garrotro.ProjectMate.UI.PriceWizard
{
    partial class Projects
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Projects));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEX1
            // 
            this.gridEX1.AcceptsEscape = false;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridEX1.BoundMode = Janus.Windows.GridEX.BoundMode.Bound;
            this.gridEX1.ColumnAutoResize = true;
            this.gridEX1.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Normal;
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Silver;
            this.gridEX1.TableHeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Normal;
            this.gridEX1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // Projects
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gridEX1);
            this.Name = "Projects";
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
        protected System.Collections.Generic.List<Project> projectList = new System.Collections.Generic.List<Project>();

        protected System.Collections.Generic.Dictionary<ProjectService, Project> projectDict = new System.Collections.Generic.Dictionary<ProjectService, Project>();
    }
}
