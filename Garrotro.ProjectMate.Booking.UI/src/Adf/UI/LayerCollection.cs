/*
 * Keeps an ordered list of Layer objects for one owning control. Each added layer gets that
 * control as its Parent, and Changed is raised after every Add. Items are read by index or by
 * enumeration.
 */
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Summary description for LayerCollection.
	/// </summary>
	public class LayerCollection : IEnumerable
	{
		private ArrayList layers = new ArrayList();
		private Control owner;
		private CollectionChangeEventHandler changedEvent;

		public LayerCollection(Control owner)
		{
			this.owner = owner;
		}

		public void Add(Layer value)
		{
			layers.Add(value);
			// Parent is set before Changed fires, so handlers already see the layer attached to
			// the owner.
			value.Parent = owner;
			OnChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
		}

		protected virtual void OnChanged(CollectionChangeEventArgs e)
		{
			if (changedEvent != null)
			{
				changedEvent(this, e);
			}
		}

		public event CollectionChangeEventHandler Changed
		{
			add { this.changedEvent += value; }
			remove { this.changedEvent -= value; }
		}

		public int Count
		{
			get { return layers.Count; }
		}

		public Layer this[int index]
		{
			get { return (Layer) layers[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return layers.GetEnumerator();
		}
	}
}
