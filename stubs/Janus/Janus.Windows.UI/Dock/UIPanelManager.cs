// Stand-in for Janus.Windows.UI.Dock.UIPanelManager (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.UI.Dock
{
	/// <summary>
	/// Docks its panels on the edges of the container control by the dock information it is given.
	/// Panels do not float here; floating information is ignored.
	/// </summary>
	public class UIPanelManager : Component, ISupportInitialize
	{
		public UIPanelManager()
		{
			Panels = new UIPanelCollection(p => p.Manager = this);
		}

		public UIPanelManager(IContainer container) : this()
		{
			container?.Add(this);
		}

		public event PanelActionEventHandler PanelAutoHideChanged;
		public event PanelActionEventHandler PanelAutoHideActiveChanged;

		public Control ContainerControl { get; set; }
		public UIPanelCollection Panels { get; }
		public UIPanelSettings DefaultPanelSettings { get; } = new UIPanelSettings();
		public PanelVisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }

		public void BeginPanelInfo()
		{
		}

		public void AddDockPanelInfo(Guid id, PanelGroupStyle groupStyle, PanelDockStyle dockStyle, bool docked, Size size, bool visible)
		{
			UIPanelGroup group = Find(id) as UIPanelGroup;
			if (group != null) group.GroupStyle = groupStyle;
			Dock(group, dockStyle, size);
		}

		public void AddDockPanelInfo(Guid id, PanelDockStyle dockStyle, Size size, bool visible)
		{
			Dock(Find(id), dockStyle, size);
		}

		public void AddDockPanelInfo(Guid id, Guid groupId, int size, bool visible)
		{
		}

		public void AddFloatingPanelInfo(Guid id, PanelGroupStyle groupStyle, bool visible, Point location, Size size, bool floating)
		{
		}

		public void AddFloatingPanelInfo(Guid id, Point location, Size size, bool floating)
		{
		}

		public void EndPanelInfo()
		{
		}

		private UIPanelBase Find(Guid id)
		{
			foreach (UIPanelBase p in Panels)
				if (p.Id == id) return p;
			return null;
		}

		private void Dock(UIPanelBase panel, PanelDockStyle dockStyle, Size size)
		{
			if (panel == null) return;
			panel.Size = size;
			panel.Dock = dockStyle == PanelDockStyle.Left ? DockStyle.Left
				: dockStyle == PanelDockStyle.Right ? DockStyle.Right
				: dockStyle == PanelDockStyle.Top ? DockStyle.Top : DockStyle.Fill;
			if (ContainerControl != null && panel.Parent == null) ContainerControl.Controls.Add(panel);
			// Docking runs from the back of the z-order, so the panel filling the rest goes to the front.
			if (panel.Dock == DockStyle.Fill) panel.BringToFront();
		}

		internal void OnPanelAutoHideChanged(PanelActionEventArgs e)
		{
			PanelAutoHideChanged?.Invoke(this, e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
