/*
 * Keeps a type's display formats in insertion order and also by key, so they can be listed for
 * choosing and found again from a stored key.
 */
using System.Collections;

namespace Garrotro.Adf.UI.DocumentProperty
{
	internal class TypeFormat
	{
    private string text;
    private string formatString;
    private string key;

    public TypeFormat(string key, string text, string formatString)
    {
      this.key = key;
      this.text = text;
      this.formatString = formatString;
    }

    public string Key
    {
      get { return key; }
    }

		public string Text 
		{
			get { return text; }
		}

    public string FormatString
    {
      get { return formatString; }
    }

		/// <summary>
		/// List controls therefore show the example text, not the key.
		/// </summary>
		public override string ToString()
		{
			return text;
		}
	}

	internal class TypeFormatCollection
	{
		private ArrayList items = new ArrayList();
    private Hashtable itemsByKey = new Hashtable();

    public TypeFormatCollection()
		{
		}

		public void Add(TypeFormat item)
		{
      // The key table is filled first, so a duplicate or null key throws before the list changes,
      // and the two stay in step.
      itemsByKey.Add(item.Key, item);
      items.Add(item);
		}

		public int Count
		{
			get { return items.Count; }
		}

		public TypeFormat this[int index]
		{
			get { return (TypeFormat)items[index]; }
		}

    public TypeFormat this[string key]
    {
      // A missing key returns null instead of throwing.
      get { return (TypeFormat)itemsByKey[key]; }
    }
	}
}
