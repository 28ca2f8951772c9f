using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A control that wraps a Janus control (Target) and wants the grid command handler.
	/// </summary>
	public interface IJanusControl
	{
		Control Target { get; }
	}
}
