/*
 * A TableLayoutPanel with optimized double buffering, all painting done in WM_PAINT, and user
 * painting turned on. It owns a private components container that InitializeComponent creates and
 * Dispose releases. The container constructor registers the panel with the given container before
 * initializing, so passing null throws.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace Garrotro.Adf.UI
{
    public class DBTableLayoutPanel: TableLayoutPanel
    {
        private IContainer components;
        public DBTableLayoutPanel(): base()
        {
			InitializeComponent();
			//add some double buffering stuff to improve responsiveness 
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}
        public DBTableLayoutPanel(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
			//add some double buffering stuff to improve responsiveness 
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
