// Stand-in for Janus.Windows.UI.Dock.UIPanelGroup (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
	/// <summary>
	/// A panel holding other panels: as tabs (one shown, picked from a strip of buttons) or as tiles side by side
	/// (HorizontalTiles) or one above the other (VerticalTiles), where the first open panel takes the room left.
	/// </summary>
	public class UIPanelGroup : UIPanelBase
	{
		private readonly ToolStrip selector = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
		private PanelGroupStyle groupStyle;
		private UIPanelBase selectedPanel;

		public UIPanelGroup()
		{
			Panels = new UIPanelCollection(p =>
			{
				p.Group = this;
				p.TextChanged += (s, e) => Relayout();
				Controls.Add(p);
				if (selectedPanel == null) selectedPanel = p;
				Relayout();
			});
			Controls.Add(selector);
		}

		public event PanelActionEventHandler SelectedPanelChanged;

		public UIPanelCollection Panels { get; }
		public bool StaticGroup { get; set; }

		public PanelGroupStyle GroupStyle
		{
			get { return groupStyle; }
			set { groupStyle = value; Relayout(); }
		}

		public UIPanelBase SelectedPanel
		{
			get { return selectedPanel; }
			set
			{
				if (selectedPanel == value) return;
				selectedPanel = value;
				Relayout();
				SelectedPanelChanged?.Invoke(this, new PanelActionEventArgs(value));
			}
		}

		private bool Tiled => groupStyle == PanelGroupStyle.HorizontalTiles || groupStyle == PanelGroupStyle.VerticalTiles;

		internal override bool ShowsCaption => Tiled && base.ShowsCaption;

		internal void Relayout()
		{
			SuspendLayout();
			UpdateCaption();
			UIPanelBase[] open = Panels.Where(p => !p.Closed).ToArray();
			if (!Tiled && (selectedPanel == null || selectedPanel.Closed)) selectedPanel = open.FirstOrDefault();
			selector.Items.Clear();
			selector.Visible = !Tiled;
			foreach (UIPanelBase p in Panels)
			{
				p.Visible = !p.Closed && (Tiled || p == selectedPanel);
				p.Dock = p == open.FirstOrDefault() || !Tiled ? DockStyle.Fill
					: groupStyle == PanelGroupStyle.HorizontalTiles ? DockStyle.Right : DockStyle.Bottom;
				if (!Tiled && !p.Closed)
				{
					UIPanelBase panel = p;
					selector.Items.Add(new ToolStripButton(p.Text, p.Image, (s, e) => SelectedPanel = panel) { Checked = p == selectedPanel });
				}
			}
			// Docking runs from the back of the z-order, so the panel filling the room goes to the front.
			open.FirstOrDefault()?.BringToFront();
			if (!Tiled) selectedPanel?.BringToFront();
			ResumeLayout();
		}
	}
}
