using System;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The filter pane control of a view.
	/// </summary>
	public interface IFilterControl
	{
		void Initialize(IContext context);

		event EventHandler Changed;
	}
}
