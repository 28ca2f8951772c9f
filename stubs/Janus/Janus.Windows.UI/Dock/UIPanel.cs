// Stand-in for Janus.Windows.UI.Dock.UIPanel (Janus.Windows.UI assembly), written from the project's callers.
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
	/// <summary>A panel showing its inner container under its caption.</summary>
	public class UIPanel : UIPanelBase
	{
		private UIPanelInnerContainer innerContainer;

		public PanelInnerAreaStyle InnerAreaStyle { get; set; }

		public UIPanelInnerContainer InnerContainer
		{
			get { return innerContainer; }
			set
			{
				if (innerContainer != null) Controls.Remove(innerContainer);
				innerContainer = value;
				if (value != null)
				{
					value.Dock = DockStyle.Fill;
					Controls.Add(value);
				}
			}
		}
	}
}
