using System.ComponentModel;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Raised before the selected page of a presentation bar changes; Cancel keeps the current page.
	/// </summary>
	public class SelectionChangingEventArgs : CancelEventArgs
	{
	}
}
