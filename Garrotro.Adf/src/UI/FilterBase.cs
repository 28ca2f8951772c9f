using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Base of filter pane controls: keeps the context it was initialized with and raises
	/// Changed when a filter value changes.
	/// </summary>
	public class FilterBase : UserControl, IFilterControl
	{
		private IContext context;

		public FilterBase()
		{
			AutoScroll = true;
		}

		public IContext Context
		{
			get { return context; }
		}

		public virtual void Initialize(IContext context)
		{
			this.context = context;
		}

		public event EventHandler Changed;

		protected virtual void OnChanged(EventArgs e)
		{
			EventHandler handler = Changed;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}
