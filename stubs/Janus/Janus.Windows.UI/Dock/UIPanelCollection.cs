// Stand-in for the panel collection of Janus.Windows.UI.Dock (Janus.Windows.UI assembly), written from the project's callers.
using System;
using System.Collections.ObjectModel;

namespace Janus.Windows.UI.Dock
{
	/// <summary>The panels of a manager or a group; the owner is told of each panel added.</summary>
	public class UIPanelCollection : Collection<UIPanelBase>
	{
		private readonly Action<UIPanelBase> added;

		internal UIPanelCollection(Action<UIPanelBase> added)
		{
			this.added = added;
		}

		protected override void InsertItem(int index, UIPanelBase item)
		{
			base.InsertItem(index, item);
			added(item);
		}
	}
}
