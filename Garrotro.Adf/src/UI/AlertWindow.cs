using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A desktop alert: a small borderless window that shows without taking focus, stays on top
	/// for AppearTime seconds (longer while the mouse is over it) and then closes. The user can
	/// drag it to another place.
	/// </summary>
	public class AlertWindow : Form
	{
		private double transparency;
		private int appearTime = 7;
		private Timer closeTimer;
		private Point dragStart;
		private bool dragging;

		public AlertWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			closeTimer = new Timer();
			closeTimer.Tick += new EventHandler(closeTimer_Tick);
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Transparency from 0 (opaque) to 1 (invisible).
		/// </summary>
		[DefaultValue(0D)]
		public double Transparency
		{
			get { return transparency; }
			set
			{
				transparency = Math.Min(1D, Math.Max(0D, value));
				Opacity = 1D - transparency;
			}
		}

		/// <summary>
		/// How many seconds the alert stays on the screen.
		/// </summary>
		[DefaultValue(7)]
		public int AppearTime
		{
			get { return appearTime; }
			set { appearTime = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			RestartTimer();
		}

		private void RestartTimer()
		{
			closeTimer.Stop();
			closeTimer.Interval = Math.Max(1, appearTime) * 1000;
			closeTimer.Start();
		}

		private void closeTimer_Tick(object sender, EventArgs e)
		{
			if (Bounds.Contains(Cursor.Position) || dragging)
			{
				return;
			}
			closeTimer.Stop();
			Close();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.MouseDown += new MouseEventHandler(child_MouseDown);
			e.Control.MouseMove += new MouseEventHandler(child_MouseMove);
			e.Control.MouseUp += new MouseEventHandler(child_MouseUp);
		}

		private void child_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		private void child_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		private void child_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				dragging = true;
				dragStart = Cursor.Position;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragging)
			{
				Point now = Cursor.Position;
				Location = new Point(Left + now.X - dragStart.X, Top + now.Y - dragStart.Y);
				dragStart = now;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (dragging)
			{
				dragging = false;
				RestartTimer();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				closeTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
