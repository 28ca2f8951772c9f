using System;
using System.Collections.Generic;
using System.Text;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Which pages of a tabbed window the user has hidden, by the page link's URI. It is kept in
	/// the settings as text: one line per page, "1" or "0" followed by the URI.
	/// </summary>
	internal class PageState
	{
		private readonly Dictionary<string, bool> pages = new Dictionary<string, bool>();

		public PageState(string serialized)
		{
			if (!string.IsNullOrEmpty(serialized))
			{
				foreach (string line in serialized.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (line.Length > 1)
					{
						pages[line.Substring(1)] = line[0] == '1';
					}
				}
			}
		}

		/// <summary>
		/// Whether the page is shown; a page not stored yet is.
		/// </summary>
		public bool this[string uri]
		{
			get
			{
				bool available;
				return !pages.TryGetValue(uri, out available) || available;
			}
			set { pages[uri] = value; }
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			foreach (KeyValuePair<string, bool> page in pages)
			{
				builder.Append(page.Value ? '1' : '0').Append(page.Key).Append('\n');
			}
			return builder.ToString();
		}
	}
}
