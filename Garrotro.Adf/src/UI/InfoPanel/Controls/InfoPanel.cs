using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.InfoPanel.Controls
{
	/// <summary>
	/// The control of an info panel: a line of text that can be clicked.
	/// </summary>
	internal class InfoPanel : Label
	{
		public InfoPanel()
		{
			AutoEllipsis = true;
			Dock = DockStyle.Top;
			Height = 22;
			TextAlign = ContentAlignment.MiddleLeft;
			BackColor = SystemColors.Info;
			ForeColor = SystemColors.InfoText;
		}

		public event MouseEventHandler InfoPanelClick;

		/// <summary>
		/// Shows the data's text; null clears the panel. A visible condition hides or shows it.
		/// </summary>
		internal void SetTextAndImage(InfoData data)
		{
			Text = data != null ? data.Text : string.Empty;
			if (data != null && data.Visible.HasValue)
			{
				Visible = data.Visible.Value;
			}
		}

		internal void SetClickableProperty(bool clickable)
		{
			Cursor = clickable ? Cursors.Hand : Cursors.Default;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (Cursor == Cursors.Hand && InfoPanelClick != null)
			{
				InfoPanelClick(this, e);
			}
		}
	}
}
