/*
 * Base class for objects that place the layers of a LayeredControl. The constructor subscribes to
 * the control's Layout event, and every Layout event or PerformLayout call runs the subclass's
 * OnLayout. InitLayout gives subclasses a separate startup hook. Disposing unsubscribes from the
 * event and drops the control.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Summary description for LayeredLayoutManager.
	/// </summary>
	public abstract class LayeredLayoutManager : IDisposable
	{
		private LayeredControl control;

		protected abstract void OnLayout();

		protected LayeredLayoutManager(LayeredControl control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			this.control = control;
			this.control.Layout += new LayoutEventHandler(this.control_Layout);
		}

		protected LayeredControl Owner
		{
			get { return this.control; }
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && this.control != null)
			{
				this.control.Layout -= new LayoutEventHandler(control_Layout);
				this.control = null;
			}
		}

		private void control_Layout(object sender, LayoutEventArgs e)
		{
			OnLayout();
		}

		public void PerformLayout()
		{
			OnLayout();
		}

		internal void InitLayout()
		{
			OnInitLayout();
		}

		protected virtual void OnInitLayout()
		{
		}

		/// <summary>
		/// Dispose can only be reached through an IDisposable reference, such as a using block.
		/// After it runs, Owner returns null.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);
		}
	}
}
