using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Represents a container control capable of managing
	/// its layers.
	/// </summary>
	public class LayeredControl : Control
	{
		private LayerCollection		layers;
		private LayeredLayoutManager	layoutManager;

		/// <summary>
		/// Initializes a new instance of the LayeredControl class.
		/// </summary>
		public LayeredControl()
		{
			// The collection is created before any handle exists, so layers added in a derived
			// constructor raise Changed and reach OnLayerAdded.
			layers = new LayerCollection(this);
			layers.Changed += new CollectionChangeEventHandler(layers_Changed);
		}

		/// <summary>
		/// Performs additional processing when a control is created.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			// The layout manager is created only once a window handle exists; before that it stays
			// null and no layout is set up.
			layoutManager = CreateLayoutManager();
			if( layoutManager != null )
			{
				layoutManager.InitLayout();
			}

			base.OnHandleCreated (e);
		}

		/// <summary>
		/// Override to provide custom <see cref="LayeredLayoutManager"/>
		/// instance for the given control.
		/// </summary>
		/// <returns>A new instance of <see cref="LayeredLayoutManager"/>.</returns>
		protected virtual LayeredLayoutManager CreateLayoutManager()
		{
			return null;
		}

		/// <summary>
		/// Gets the collection of layers.
		/// </summary>
		[Browsable(false)]
		public LayerCollection Layers
		{
			get { return layers; }
		}

		/// <summary>
		/// Paints the layers of this control.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// A failing layer must not leave the control blank or crash painting; the exception
			// text is drawn in its place instead.
			try
			{
				base.OnPaint(e);
				// Layers paint in collection order, so later layers draw over earlier ones.
				for( int i=0; i<layers.Count; i++ )
				{
					Layer layer = layers[i];
					layer.Paint( e.Graphics );
				}
			}
			catch( Exception ex )
			{
				Rectangle r = this.ClientRectangle;

				e.Graphics.FillRectangle( Brushes.White, r );
				e.Graphics.DrawRectangle( Pens.Red, 0, 0, r.Width-1, r.Height-1 );

				r.Inflate( -10, -10 );
				r.X -= 1; //Fix: For some reason, the text is drawn not exactly where it was intended.
				TextFormatFlags flags = TextFormatFlags.Default;
				TextRenderer.DrawText( e.Graphics, ex.ToString(), this.Font, r, Color.Black, flags );
			}
		}

		/// <summary>
		/// Called when a layer is added to the <see cref="Layers"/> collection.
		/// </summary>
		protected virtual void OnLayerAdded( CollectionChangeEventArgs e )
		{
		}

		/// <summary>
		/// Only additions are forwarded; removing a layer does not notify derived classes.
		/// </summary>
		private void layers_Changed(object sender, CollectionChangeEventArgs e)
		{
			try
			{
				if( e.Action == CollectionChangeAction.Add )
					OnLayerAdded(e);
			}
			catch( Exception ex )
			{
				// Critical exceptions are rethrown; any other is shown to the user so that adding
				// a layer does not fail.
				if( Common.IsCriticalException(ex) )
					throw;

				App.ShowError(ex);
			}
		}
	}
}
