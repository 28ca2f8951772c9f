// Stand-in for Janus.Windows.EditControls.UIComboBoxItemCollection (Janus.Windows.UI assembly), written from the project's callers.
using System.Collections;
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
	/// <summary>The items of a UIComboBox; an object that is not an item is wrapped in one when it is added.</summary>
	public class UIComboBoxItemCollection : IEnumerable
	{
		private readonly UIComboBox owner;
		private readonly ComboBox.ObjectCollection items;

		internal UIComboBoxItemCollection(UIComboBox owner, ComboBox.ObjectCollection items)
		{
			this.owner = owner;
			this.items = items;
		}

		public int Count => items.Count;

		public UIComboBoxItem this[int index] => (UIComboBoxItem)items[index];

		public int Add(object value)
		{
			return items.Add(Wrap(value));
		}

		public void Insert(int index, object value)
		{
			items.Insert(index, Wrap(value));
		}

		public void Remove(object value)
		{
			items.Remove(Wrap(value));
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		private UIComboBoxItem Wrap(object value)
		{
			UIComboBoxItem item = value as UIComboBoxItem ?? new UIComboBoxItem(value);
			item.Owner = owner;
			return item;
		}
	}
}
