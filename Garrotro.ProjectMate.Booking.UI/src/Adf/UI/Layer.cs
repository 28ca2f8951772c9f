using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Layer represents the drawing layer of the <see cref="LayeredControl"/>.
	/// </summary>
	public abstract class Layer
	{
		Control	parent;
		Rectangle			bounds;

		/// <summary>
		/// Initializes the new instance of the Layer class.
		/// </summary>
		protected Layer()
		{
		}

		/// <summary>
		/// Gets/sets the parent to which this layer is assigned.
		/// </summary>
		public Control Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		/// <summary>
		/// Gets/sets the bounds of the layer.
		/// </summary>
		internal Rectangle	Bounds
		{
			get { return bounds; }
			set { bounds = value; }
		}

		/// <summary>
		/// Gets the bounds of the layer at (0,0) of the parent control.
		/// </summary>
		public Rectangle ClientRectangle
		{
			get { return new Rectangle( 0, 0, bounds.Width, bounds.Height ); }
		}

		/// <summary>
		/// Draws the <see cref="Layer"/> on the control it is assigned.
		/// </summary>
		internal void Paint( Graphics g )
		{
			// The graphics state is saved so that the translation and clip of one layer do not
			// affect the next.
			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			g.TranslateTransform( bounds.X, bounds.Y );
			// The clip is in layer coordinates after the translation, so drawing cannot spill
			// outside the bounds.
			g.SetClip( this.ClientRectangle );
			OnPaint( g );
			g.Restore( state );
		}

		/// <summary>
		/// Override to perform actual painting.
		/// </summary>
		protected abstract void OnPaint( Graphics g );
	}
}
