using System;
using System.Collections;
using System.Collections.Generic;

namespace Garrotro.Adf.UI.ToolBar
{
	/// <summary>The buttons of a toolbar in display order.</summary>
	public class ToolBarButtonCollection : IEnumerable<ToolBarButton>
	{
		private readonly ToolBar owner;
		private readonly List<ToolBarButton> buttons = new List<ToolBarButton>();

		internal ToolBarButtonCollection(ToolBar owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return buttons.Count; }
		}

		public ToolBarButton this[int index]
		{
			get { return buttons[index]; }
		}

		/// <summary>The button of the command with that name, or null.</summary>
		public ToolBarButton this[string commandName]
		{
			get { return buttons.Find(b => b.Command.Name == commandName); }
		}

		public void Add(ToolBarButton button)
		{
			Insert(buttons.Count, button);
		}

		public void AddRange(ToolBarButton[] range)
		{
			foreach (ToolBarButton button in range)
				Insert(buttons.Count, button);
		}

		public void Insert(int index, ToolBarButton button)
		{
			buttons.Insert(index, button);
			button.Changed += owner.OnButtonChanged;
			owner.OnButtonsChanged();
		}

		/// <summary>Removes the buttons of a group.</summary>
		public void Remove(Guid group)
		{
			for (int i = buttons.Count - 1; i >= 0; i--)
			{
				if (buttons[i].Group == group)
				{
					buttons[i].Changed -= owner.OnButtonChanged;
					buttons[i].Detach();
					buttons.RemoveAt(i);
				}
			}
			owner.OnButtonsChanged();
		}

		public IEnumerator<ToolBarButton> GetEnumerator()
		{
			return buttons.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return buttons.GetEnumerator();
		}
	}
}
