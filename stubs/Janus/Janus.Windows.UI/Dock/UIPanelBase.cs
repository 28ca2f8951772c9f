// Stand-in for Janus.Windows.UI.Dock.UIPanelBase (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
	/// <summary>A docked panel with a caption bar; a closed panel is hidden.</summary>
	public class UIPanelBase : Control, ISupportInitialize
	{
		private bool closed;
		private bool autoHide;
		private int captionHeight = 20;
		private InheritableBoolean captionVisible = InheritableBoolean.True;
		private Image image;
		private UIPanelManager manager;

		public UIPanelBase()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateCaption();
		}

		public Guid Id { get; set; }
		public PanelCaptionStyle CaptionStyle { get; set; }
		public PanelImageAlignment ImageAlignment { get; set; }
		public InheritableBoolean BorderPanel { get; set; }
		public InheritableBoolean AllowPanelDrag { get; set; }
		public InheritableBoolean AllowPanelDrop { get; set; }
		public InheritableBoolean AllowResize { get; set; }
		public UIFormatStyle CaptionFormatStyle { get; } = new UIFormatStyle();
		public UIStateStyles TabStateStyles { get; } = new UIStateStyles();
		public bool AutoHideActive => false;

		internal UIPanelManager Manager
		{
			get { return manager ?? Group?.Manager; }
			set { manager = value; }
		}

		internal UIPanelGroup Group { get; set; }

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		public int CaptionHeight
		{
			get { return captionHeight; }
			set { captionHeight = value; UpdateCaption(); }
		}

		public InheritableBoolean CaptionVisible
		{
			get { return captionVisible; }
			set { captionVisible = value; UpdateCaption(); }
		}

		public bool Closed
		{
			get { return closed; }
			set
			{
				closed = value;
				if (Group != null) Group.Relayout();
				else Visible = !value;
			}
		}

		public bool AutoHide
		{
			get { return autoHide; }
			set
			{
				if (autoHide == value) return;
				autoHide = value;
				Manager?.OnPanelAutoHideChanged(new PanelActionEventArgs(this));
			}
		}

		public bool IsActive => ContainsFocus;

		public void Activate()
		{
			Closed = false;
			if (Group != null) Group.SelectedPanel = this;
			Focus();
		}

		internal virtual bool ShowsCaption => captionVisible == InheritableBoolean.True && captionHeight > 0;

		internal void UpdateCaption()
		{
			Padding = new Padding(0, ShowsCaption ? captionHeight : 0, 0, 0);
			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (ShowsCaption)
			{
				Rectangle r = new Rectangle(0, 0, Width, captionHeight);
				e.Graphics.FillRectangle(SystemBrushes.ControlDark, r);
				int x = 4;
				if (image != null)
				{
					int ix = ImageAlignment == PanelImageAlignment.Far ? Width - image.Width - 4 : x;
					e.Graphics.DrawImage(image, ix, (captionHeight - image.Height) / 2, image.Width, image.Height);
					if (ix == x) x += image.Width + 4;
				}
				Font font = CaptionFormatStyle.Font ?? Font;
				using (Font f = CaptionFormatStyle.FontBold == TriState.True ? new Font(font, FontStyle.Bold) : (Font)font.Clone())
					TextRenderer.DrawText(e.Graphics, Text, f, new Rectangle(x, 0, Width - x, captionHeight), SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
			base.OnPaint(e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
