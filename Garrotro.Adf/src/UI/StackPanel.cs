using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A panel that stacks its visible children from top to bottom in child order, each as wide
	/// as the panel and as tall as it is; it scrolls when they do not fit.
	/// </summary>
	public class StackPanel : Panel
	{
		public StackPanel()
		{
			AutoScroll = true;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			Rectangle area = DisplayRectangle;
			int width = ClientSize.Width - Padding.Horizontal;
			int top = area.Top + Padding.Top;
			foreach (Control child in Controls)
			{
				if (!child.Visible)
				{
					continue;
				}
				top += child.Margin.Top;
				child.SetBounds(area.Left + Padding.Left + child.Margin.Left, top,
					width - child.Margin.Horizontal, child.Height);
				top += child.Height + child.Margin.Bottom;
			}
			AutoScrollMinSize = new Size(0, top - area.Top + Padding.Bottom);
		}
	}
}
