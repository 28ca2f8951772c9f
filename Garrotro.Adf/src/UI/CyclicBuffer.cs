namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A stack of limited size: pushing onto a full buffer drops the oldest item.
	/// </summary>
	internal class CyclicBuffer
	{
		private readonly object[] items;
		private int top;
		private int count;

		public CyclicBuffer(int capacity)
		{
			items = new object[capacity];
		}

		public int Count
		{
			get { return count; }
		}

		public void Push(object item)
		{
			items[top] = item;
			top = (top + 1) % items.Length;
			if (count < items.Length)
			{
				count++;
			}
		}

		/// <summary>
		/// Removes and returns the newest item; null when the buffer is empty.
		/// </summary>
		public object Pop()
		{
			if (count == 0)
			{
				return null;
			}
			top = (top - 1 + items.Length) % items.Length;
			object item = items[top];
			items[top] = null;
			count--;
			return item;
		}
	}
}
