/*
 * A form with no logic of its own that shows one resource image, stretched to fill its client
 * area, in a maximized window.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.PjmSync
{
    public class SplashScreen : Form
    {
        private IContainer components = null;
        private PictureBox pictureBox1;

        public SplashScreen()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashScreen));
            this.pictureBox1 = new PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(176, 220);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(176, 220);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SplashScreen";
            this.Text = "SplashScreen";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
    }
}
