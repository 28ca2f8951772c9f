using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The child nodes of a selector node (or the dialog's root sources when the owner is null);
	/// adding a node makes the owner its parent, removing it detaches it.
	/// </summary>
	public class ItemSelectorNodeCollection : Collection<ItemSelectorNode>
	{
		private readonly ItemSelectorNode _owner;

		public ItemSelectorNodeCollection(ItemSelectorNode owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, ItemSelectorNode item)
		{
			item.Parent = _owner;
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, ItemSelectorNode item)
		{
			this[index].Parent = null;
			item.Parent = _owner;
			base.SetItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].Parent = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (ItemSelectorNode node in this)
			{
				node.Parent = null;
			}
			base.ClearItems();
		}
	}
}
