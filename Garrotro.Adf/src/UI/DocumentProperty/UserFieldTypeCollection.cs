using System.Collections;

namespace Garrotro.Adf.UI.DocumentProperty
{
	/// <summary>
	/// The field types in the order they are offered, and by their stored key.
	/// </summary>
	internal class UserFieldTypeCollection
	{
		private readonly ArrayList items = new ArrayList();
		private readonly Hashtable itemsByKey = new Hashtable();

		public void Add(UserFieldType item)
		{
			itemsByKey.Add(item.Key, item);
			items.Add(item);
		}

		public int Count
		{
			get { return items.Count; }
		}

		public UserFieldType this[int index]
		{
			get { return (UserFieldType)items[index]; }
		}

		/// <summary>
		/// The type with the key, or null.
		/// </summary>
		public UserFieldType this[string key]
		{
			get { return (UserFieldType)itemsByKey[key]; }
		}
	}
}
