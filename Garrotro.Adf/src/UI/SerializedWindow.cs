/*
 * Windows Forms base window that saves its normal-state bounds to an XML file named from Key and
 * restores them later, keeping the window inside a monitor's working area. Saved positions are
 * relative to the window's own monitor and are restored onto the monitor showing
 * App.Context.MainForm, or the system working area. Nothing is saved or restored for ModalFrame
 * instances, when Key is null, or when a created App disables PersistLayout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.Adf.UI
{
	public class SerializedWindow : Form
	{
		private System.ComponentModel.IContainer components = null;

		public SerializedWindow()
		{
			InitializeComponent();
		}


		#region Layout Serialization
        /// <summary>
        /// Gets the key.
        /// </summary>
		[Browsable(false)]
		protected virtual string Key	{ get {return null;} }
		internal string SerializationFileName
		{
			get {return Key+".window-layout.xml";}
		}

		protected virtual void SerializeWindowLayout()
		{
			if (App.IsCreated && !App.Context.PersistLayout)
				return;
			if (this is ModalFrame)
				return;

			// Only the Normal state is saved, so maximized or minimized bounds never overwrite the
			// stored layout.
			if (WindowState == FormWindowState.Normal && Key != null) 
			{
				Monitor mon = Monitor.FromControl(this);
				Rectangle r = Bounds;
				if (mon != null) //correction for the initial location
				{
					// Makes the stored position monitor-relative: a window at X=2000 on a monitor
					// starting at X=1920 is saved as X=80.
					r.X = r.X - mon.Bounds.X;
					r.Y = r.Y - mon.Bounds.Y;
				}

				Utils.SerializeObject(r, SerializationFileName);
			}
		}

		protected virtual void DeserializeWindowLayout()
		{
			if (App.IsCreated && !App.Context.PersistLayout)
				return;
			if (this is ModalFrame)
				return;

			if (Key != null) 
			{
				object o = Utils.DeserializeObject(typeof(Rectangle), 
					SerializationFileName);
				Rectangle wa;
				Point mloc;
				if (App.Context.MainForm != null && this != App.Context.MainForm)
				{
					Monitor mon = Monitor.FromControl(App.Context.MainForm);
					wa = mon.WorkingArea;
					mloc = mon.Bounds.Location;
				}
				else
				{
					wa = SystemInformation.WorkingArea;
					mloc = Point.Empty;
				}

				if (o != null) 
				{
					StartPosition = FormStartPosition.Manual;
					Rectangle r = (Rectangle) o;
					int x = r.X + mloc.X;
					int y = r.Y + mloc.Y;
					int right = x + r.Width;
					int bottom = y + r.Height;
					// Bottom and right are clamped before top and left, so a window taller than
					// the area ends at wa.Top. With a working area 1080 high and a height of 1200,
					// y becomes -120, then 0.
					if (bottom > wa.Bottom) //сквозь низ
						y = wa.Bottom - r.Height;
					if (right > wa.Right) //сквозь правую стенку
						x = wa.Right - r.Width;
					if (y < wa.Top) //сквозь верх
						y = wa.Top;
					if (x < wa.Left) //сквозь левую стенку
						x = wa.Left;

					SetBoundsCore(x, y, r.Width, r.Height, BoundsSpecified.All);
				} 
				else
				{
					// No stored layout, so the window is centered on the chosen working area
					// instead.
					SetDefaultBounds();
				}
			}
		}

		protected virtual void SetDefaultBounds()
		{
			Rectangle wa;
			Point mloc;
			if (App.Context.MainForm != null && this != App.Context.MainForm)
			{
				Monitor mon = Monitor.FromControl(App.Context.MainForm);
				wa = mon.WorkingArea;
				mloc = mon.Bounds.Location;
			}
			else
			{
				wa = SystemInformation.WorkingArea;
				mloc = Point.Empty;
			}
			StartPosition = FormStartPosition.Manual;

			// Centers within the area: width 1920 and window width 800 give x = mloc.X + 560.
			int x = mloc.X + (wa.Width-Width)/2;
			int y = mloc.Y + (wa.Height-Height)/2;
			int right = x + Width;
			int bottom = y + Height;
			if (bottom > wa.Bottom) //сквозь низ
				y = wa.Bottom - Height;
			if (right > wa.Right) //сквозь правую стенку
				x = wa.Right - Width;
			if (y < wa.Top) //сквозь верх
				y = wa.Top;
			if (x < wa.Left) //сквозь левую стенку
				x = wa.Left;

			SetBoundsCore(x, y, Width, Height, BoundsSpecified.All);
		}
		#endregion

		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "SerializedWindow";
		}
		#endregion
	}
}
