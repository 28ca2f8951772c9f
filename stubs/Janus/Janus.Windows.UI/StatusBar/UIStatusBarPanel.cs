// Stand-in for Janus.Windows.UI.StatusBar.UIStatusBarPanel (Janus.Windows.UI assembly), written from the project's callers.
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.StatusBar
{
	/// <summary>A panel of a UIStatusBar; a hidden panel takes no room.</summary>
	public class UIStatusBarPanel : StatusBarPanel
	{
		private bool visible = true;
		private int shownWidth;
		private StatusBarPanelAutoSize shownAutoSize;

		public string Key { get; set; }
		public Color BorderColor { get; set; }
		public int ProgressBarValue { get; set; }
		public UIFormatStyle FormatStyle { get; } = new UIFormatStyle();

		/// <summary>The panel's text; the text it already has is not set again, which on Mono would lay the bar out and
		/// raise another idle pass (MainFrame sets the server's name on each one).</summary>
		public new string Text
		{
			get { return base.Text; }
			set { if (base.Text != value) base.Text = value; }
		}

		public bool DrawBorder
		{
			get { return BorderStyle != StatusBarPanelBorderStyle.None; }
			set { BorderStyle = value ? StatusBarPanelBorderStyle.Sunken : StatusBarPanelBorderStyle.None; }
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible == value) return;
				visible = value;
				if (!value)
				{
					shownWidth = Width;
					shownAutoSize = AutoSize;
					AutoSize = StatusBarPanelAutoSize.None;
					MinWidth = 0;
					Width = 0;
				}
				else
				{
					Width = shownWidth;
					AutoSize = shownAutoSize;
				}
			}
		}
	}
}
