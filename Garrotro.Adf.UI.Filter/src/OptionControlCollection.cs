/*
 * Keeps the options of an OptionGroup in insertion order and by unique name, and places each new
 * one below the earlier ones inside the owner. Add names the control, indexes it, positions it and
 * then adds it to the owner's Controls, growing the owner's client height to fit.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.Drawing;

	/// <summary>
	/// Summary description for OptionControlCollection.
	/// </summary>
	public class OptionControlCollection : ICollection
	{
		private OptionGroup owner;
		private ArrayList list = new ArrayList();
		private Hashtable hashtable = new Hashtable();

		#region Constructor & method

		internal OptionControlCollection(OptionGroup owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The index returned by list.Add is the option's position; value must be a Control or the
		/// cast throws.
		/// </summary>
		public void Add(IOptionControl value)
		{
			// Set index
			int newIndex = list.Add(value);
			Control control = (Control)value;

			// Set name if not exist, because name is unique key in this collection
			if (control.Name.Length == 0)
			{
				// For example, an unnamed OptionDate added at index 2 is named "OptionDate2".
				control.Name = value.GetType().Name + newIndex;
			}

			// Add to hashtable for name lookup
			this.hashtable.Add(control.Name, value);

			// Initialize control
			this.InitializeOptionControl(value);

			// Add to control collection
			owner.Controls.Add((Control)value);
		}

		private void InitializeOptionControl(IOptionControl value)
		{
			Control control = (Control)value;

			// Starts 16 pixels down and adds the height of every earlier option; list.Count - 1
			// leaves out the one just added. With earlier heights of 41 and 20, top is 77.
			int top = 16;
			for (int i = 0; i < list.Count - 1; ++i)
			{
				top += this[i].PreferredSize.Height;
			}
			control.Location = new Point(8, top);

			control.Size = new Size(owner.Width - 16, value.PreferredSize.Height);
			control.Anchor |= AnchorStyles.Right;

			// The owner is resized so its client area ends 8 pixels below the new option.
			owner.ClientSize = new Size(owner.ClientSize.Width, 
				top + value.PreferredSize.Height + 8);
		}
		#endregion

		#region Properties
		public IOptionControl this[int index]
		{
			get{ return (IOptionControl)list[index]; }

		}

		public IOptionControl this[string name]
		{
			get{ return (IOptionControl)hashtable[name]; }
		}

		public int Count
		{
			get{ return list.Count; }
		}

		public int IndexOf(IOptionControl value)
		{
			return list.IndexOf(value);
		}
		#endregion

		#region Override Method
		public bool IsSynchronized
		{
			get{ return false; }
		}

		public void CopyTo(Array array, int index)
		{
			throw new NotSupportedException();
		}

		public object SyncRoot
		{
			get{ return null; }
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
		#endregion
	}
}
