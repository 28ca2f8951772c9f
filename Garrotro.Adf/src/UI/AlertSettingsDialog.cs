/*
 * Lets the user set how long an alert stays up and how transparent it is, using two track bars,
 * and shows a sample alert window with those settings. At most one preview is open at a time.
 * Dragging the preview updates AlertLocation so the caller can read back the new position. The
 * preview clears its own reference when disposed, and closing the dialog closes any preview still
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI
{
	public partial class AlertSettingsDialog : DialogBase
	{
		#region Fields (2) 

		private Point alertLocation = new Point( 0, 0 );
		private SampleAlertWindow window;

		#endregion Fields 

		#region Constructors (1) 

		public AlertSettingsDialog( )
		{
			InitializeComponent( );
		}

		#endregion Constructors 

		#region Properties (3) 

		public Point AlertLocation
		{
			get { return alertLocation; }
			set { alertLocation = value; }
		}

		public int Timeout
		{
			get { return trackTimeout.Value; }
			// TrackBar.Value throws outside Minimum..Maximum (3..30 in the designer), so the value
			// is clamped first, e.g. 45 becomes 30 and 1 becomes 3.
			set { trackTimeout.Value = Math.Min( 30, Math.Max( 3, value ) ); }
		}

		public int Transparency
		{
			get { return trackTransparency.Value; }
			// Clamped to the track bar's 0..80 range, e.g. -5 becomes 0.
			set { trackTransparency.Value = Math.Min( 80, Math.Max( 0, value ) ); }
		}

		#endregion Properties 

		#region Methods (6) 

		// Private Methods (6) 

		private void buttonPreview_Click( object sender, EventArgs e )
		{
			// The old preview is closed so a new click replaces it rather than adding a second
			// window.
			if( window != null )
			{
				window.Close( );
				window = null;
			}

			window = new SampleAlertWindow( );
			window.Location = alertLocation;
			// The slider holds a percentage, so 20 becomes 0.2.
			window.Transparency = Transparency / 100.0;
			window.AppearTime = Timeout;
			window.Disposed += new EventHandler( window_Disposed );
			window.Move += new EventHandler( window_Move );
			window.Show( );
		}

		private void window_Move( object sender, EventArgs e )
		{
			// Recorded on every move, so the next preview and AlertLocation both use the last
			// dragged position.
			alertLocation = new Point( window.Bounds.Left, window.Bounds.Top );
		}

		private void window_Disposed( object sender, EventArgs e )
		{
			// Cleared so a later preview click or OnClosed does not call Close on a disposed
			// window.
			window = null;
		}

		protected override void OnClosed( EventArgs e )
		{
			if( window != null )
			{
				window.Close( );
			}

			base.OnClosed( e );
		}

		private void trackTimeout_ValueChanged( object sender, EventArgs e )
		{
			labelTimeout.Text = string.Format( Resources.DAS_Duration, trackTimeout.Value );
		}

		private void trackTransparency_ValueChanged( object sender, EventArgs e )
		{
			labelTransparency.Text = string.Format( Resources.DAS_Transparency, trackTransparency.Value );
		}

		#endregion Methods 
	}
}
