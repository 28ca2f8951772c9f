using System;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Asks an info panel to build its text again.
	/// </summary>
	public class RefreshInfoPanelEvent : EventArgs
	{
	}
}
