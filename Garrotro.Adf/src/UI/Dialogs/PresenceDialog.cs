/*
 * Shows a PresenceControl in a window owned by the main form, with the control's tool strip items
 * hosted in the dialog's own ToolStrip. The window's bounds are saved in App.Settings under
 * "Adf:PresenceDialog:Bounds" on every move or resize, and restored on load. Both directions go
 * through LocalBounds, which converts between screen pixels and monitor-relative values divided by
 * the system scale factors.
 */
namespace Garrotro.Adf.UI.Dialogs
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class PresenceDialog : Form
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip1;
        private PresenceControl presenceControl;

        #endregion Private Fields
        #region Public Constructors

        public PresenceDialog()
        {
            this.InitializeComponent();
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            // A saved rectangle puts the window back where it was; without one, the default start
            // position is kept.
            object obj = App.Settings["Adf:PresenceDialog:Bounds"];
            if (obj is Rectangle)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.LocalBounds = (Rectangle)obj;
            }

            this.Owner = App.Context.MainForm;

            this.toolStrip1.Items.AddRange(this.presenceControl.ToolStripItems);
            base.OnLoad(e);
            // Handlers are attached only after loading, so the restore above and any layout during
            // load do not write the setting back.
            this.Move += this.PresenceDialog_MoveResize;
            this.Resize += this.PresenceDialog_MoveResize;
        }

        private void PresenceDialog_MoveResize(object sender, EventArgs e)
        {
            App.Settings["Adf:PresenceDialog:Bounds"] = this.LocalBounds;
        }

        /// <summary>
        /// Bounds relative to a monitor origin and divided by the scale factors. For example, X
        /// 2120 on a monitor starting at 1920 with ScaleX 1.25 gives (2120 - 1920) / 1.25 = 160.
        /// </summary>
        private Rectangle LocalBounds
        {
            get
            {
                Monitor mon = Monitor.FromControl(this);
                Point point = new Point();

                if (mon != null)
                {
                    Rectangle workingArea = mon.Bounds;
                    point = new Point(workingArea.X, mon.Bounds.Y);
                }

                return new Rectangle(
                    (int)((this.Bounds.X - point.X) / SystemParameters.ScaleX),
                    (int)((this.Bounds.Y - point.Y) / SystemParameters.ScaleY),
                    (int)(this.Bounds.Width / SystemParameters.ScaleX),
                    (int)(this.Bounds.Height / SystemParameters.ScaleY));

            }

            set
            {
                // Scales back with rounding: 160 * 1.25 + 0.5 = 200.5, truncated to 200.
                value = new Rectangle(
                    (int)(value.Left * SystemParameters.ScaleX + 0.5f),
                    (int)(value.Top * SystemParameters.ScaleY + 0.5f),
                    (int)(value.Width * SystemParameters.ScaleY + 0.5f),
                    (int)(value.Height * SystemParameters.ScaleY + 0.5f));
                Rectangle workingArea;
                Point point;

                // The origin is taken from the main form's monitor. Without a main form, or when
                // this form is it, the primary working area at the screen origin is used.
                if (App.Context.MainForm != null && this != App.Context.MainForm)
                {
                    Monitor mon = Monitor.FromControl(App.Context.MainForm);
                    workingArea = mon.WorkingArea;
                    point = mon.Bounds.Location;
                }
                else
                {
                    workingArea = SystemInformation.WorkingArea;
                    point = Point.Empty;
                }

                int left = value.X + point.X;
                int top = value.Y + point.Y;
                int right = left + value.Width;
                int bottom = top + value.Height;
                // Bottom and right are pulled in first and top and left second, so a window larger
                // than the working area keeps its top-left corner visible. For example, top 900
                // with height 300 against a bottom edge of 1040 moves top to 740.
                if (bottom > workingArea.Bottom)
                {
                    top = workingArea.Bottom - value.Height;
                }

                if (right > workingArea.Right)
                {
                    left = workingArea.Right - value.Width;
                }

                if (top < workingArea.Top)
                {
                    top = workingArea.Top;
                }

                if (left < workingArea.Left)
                {
                    left = workingArea.Left;
                }

                this.SetBoundsCore(left, top, value.Width, value.Height, BoundsSpecified.All);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Protected Methods
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresenceDialog));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.presenceControl = new Garrotro.Adf.UI.PresenceControl();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // presenceControl
            // 
            resources.ApplyResources(this.presenceControl, "presenceControl");
            this.presenceControl.Name = "presenceControl";
            // 
            // PresenceDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.presenceControl);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresenceDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
