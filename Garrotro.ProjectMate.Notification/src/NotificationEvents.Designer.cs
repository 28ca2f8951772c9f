using System;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.Notification.Agent;

namespace Garrotro.ProjectMate.Notification
{
    partial class NotificationEvents
    {
        private System.ComponentModel.IContainer components;
        private GridRules gridRules1;
        private System.Windows.Forms.Label labelEvent;
        private ButtonEx buttonDismissAll;
        private ButtonEx buttonDismiss;
        private System.Windows.Forms.Label labelSnooze;
        private ButtonEx buttonSnooze;
        private ButtonEx buttonOpen;
        protected SnoozeIntervalControl reminderInterval;
        private EventPictureBox pictureBox1;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.ToolTip toolTip1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationEvents));
            Janus.Windows.GridEX.GridEXLayout gridRules1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.labelEvent = new System.Windows.Forms.Label();
            this.buttonDismissAll = new ButtonEx();
            this.buttonDismiss = new ButtonEx();
            this.labelSnooze = new System.Windows.Forms.Label();
            this.buttonSnooze = new ButtonEx();
            this.buttonOpen = new ButtonEx();
            this.labelTime = new System.Windows.Forms.Label();
            this.pictureBox1 = new EventPictureBox();
            this.reminderInterval = new SnoozeIntervalControl();
            this.gridRules1 = new GridRules();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRules1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelEvent
            // 
            resources.ApplyResources(this.labelEvent, "labelEvent");
            this.labelEvent.AutoEllipsis = true;
            this.labelEvent.BackColor = System.Drawing.Color.Transparent;
            this.labelEvent.Name = "labelEvent";
            // 
            // buttonDismissAll
            // 
            resources.ApplyResources(this.buttonDismissAll, "buttonDismissAll");
            this.buttonDismissAll.Name = "buttonDismissAll";
            this.buttonDismissAll.Click += new System.EventHandler(this.buttonDismissAll_Click);
            // 
            // buttonDismiss
            // 
            resources.ApplyResources(this.buttonDismiss, "buttonDismiss");
            this.buttonDismiss.Name = "buttonDismiss";
            this.buttonDismiss.Click += new System.EventHandler(this.buttonDismiss_Click);
            // 
            // labelSnooze
            // 
            resources.ApplyResources(this.labelSnooze, "labelSnooze");
            this.labelSnooze.BackColor = System.Drawing.Color.Transparent;
            this.labelSnooze.Name = "labelSnooze";
            // 
            // buttonSnooze
            // 
            resources.ApplyResources(this.buttonSnooze, "buttonSnooze");
            this.buttonSnooze.Name = "buttonSnooze";
            this.buttonSnooze.Click += new System.EventHandler(this.buttonSnooze_Click);
            // 
            // buttonOpen
            // 
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.AutoEllipsis = true;
            this.labelTime.BackColor = System.Drawing.Color.Transparent;
            this.labelTime.Name = "labelTime";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // reminderInterval
            // 
            resources.ApplyResources(this.reminderInterval, "reminderInterval");
            this.reminderInterval.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Default;
            this.reminderInterval.Name = "reminderInterval";
            // 
            // gridRules1
            // 
            this.gridRules1.AcceptsEscape = false;
            this.gridRules1.AllowColumnDrag = false;
            this.gridRules1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(this.gridRules1, "gridRules1");
            this.gridRules1.ColumnAutoResize = true;
            resources.ApplyResources(gridRules1_DesignTimeLayout, "gridRules1_DesignTimeLayout");
            this.gridRules1.DesignTimeLayout = gridRules1_DesignTimeLayout;
            this.gridRules1.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.gridRules1.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.None;
            this.gridRules1.FocusCellFormatStyle.BackColor = System.Drawing.Color.Silver;
            this.gridRules1.FocusCellFormatStyle.BackColorGradient = System.Drawing.Color.Silver;
            this.gridRules1.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridRules1.GridLines = Janus.Windows.GridEX.GridLines.None;
            this.gridRules1.GroupByBoxVisible = false;
            this.gridRules1.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridRules1.Name = "gridRules1";
            this.gridRules1.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.gridRules1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridRules1.SelectionChanged += new System.EventHandler(this.gridRules1_SelectionChanged);
            this.gridRules1.DoubleClick += new System.EventHandler(this.gridRules1_DoubleClick);
            this.gridRules1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridRules1_MouseDown);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.ReshowDelay = 100;
            // 
            // NotificationEvents
            // 
            this.AcceptButton = this.buttonSnooze;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.reminderInterval);
            this.Controls.Add(this.buttonSnooze);
            this.Controls.Add(this.buttonDismiss);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.buttonDismissAll);
            this.Controls.Add(this.labelSnooze);
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.labelEvent);
            this.Controls.Add(this.gridRules1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimizeBox = true;
            this.Name = "NotificationEvents";
            this.ShowInTaskbar = true;
            this.Load += new System.EventHandler(this.NotificationEvents_Load);
            this.VisibleChanged += new System.EventHandler(this.NotificationEvents_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRules1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private class CancelButtonDummy : System.Windows.Forms.IButtonControl
        {
            private Form owner;

            public CancelButtonDummy(Form owner)
            {
                this.owner = owner;
            }

            public System.Windows.Forms.DialogResult DialogResult
            {
                get
                {
                    return DialogResult.Cancel;
                }
                set
                {
                }
            }

            public void NotifyDefault(bool value)
            {
            }

            public void PerformClick()
            {
                if (owner != null)
                {
                    owner.Close();
                }
            }
        }
    }
}
