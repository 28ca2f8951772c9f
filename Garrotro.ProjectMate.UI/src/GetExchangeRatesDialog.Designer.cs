namespace Garrotro.ProjectMate.UI
{
    partial class GetExchangeRatesDialog
    {
        private System.ComponentModel.IContainer components;
        private Garrotro.Adf.UI.CalendarCombo calendarDate;
        private Garrotro.Adf.UI.BasicControl.GridEx gridEX1;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRefresh;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Garrotro.Adf.UI.SystemIcon iconInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetExchangeRatesDialog));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.calendarDate = new Garrotro.Adf.UI.CalendarCombo();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.buttonRefresh = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.iconInfo = new Garrotro.Adf.UI.SystemIcon();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // calendarDate
            // 
            this.calendarDate.DropDownCalendar.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFont = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.HeaderFont")));
            this.calendarDate.DropDownCalendar.Name = "";
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.Nullable = true;
            this.calendarDate.Value = new System.DateTime(2003, 4, 18, 0, 0, 0, 0);
            this.calendarDate.Leave += new System.EventHandler(this.calendarDate_Leave);
            this.calendarDate.Enter += new System.EventHandler(this.calendarDate_Enter);
            // 
            // gridEX1
            // 
            this.gridEX1.AllowColumnDrag = false;
            this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridEX1.ColumnAutoResize = true;
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.None;
            this.gridEX1.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // iconInfo
            // 
            resources.ApplyResources(this.iconInfo, "iconInfo");
            this.iconInfo.Name = "iconInfo";
            // 
            // GetExchangeRatesDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.iconInfo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.gridEX1);
            this.Controls.Add(this.calendarDate);
            this.Name = "GetExchangeRatesDialog";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.gridEX1, 0);
            this.Controls.SetChildIndex(this.buttonRefresh, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.iconInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
