using System.Collections.Generic;

namespace Garrotro.Adf.MiniHtmlParser
{
	/// <summary>
	/// A parsed piece of HTML: an element (Name, Attributes, Children) or, with no Name, a text run (Text).
	/// A new tree is the empty root.
	/// </summary>
	public class HtmlTagTree
	{
		public HtmlTagTree()
		{
			Attributes = new Dictionary<string, string>();
			Children = new List<HtmlTagTree>();
		}

		public string Name { get; set; }

		public string Text { get; set; }

		public Dictionary<string, string> Attributes { get; private set; }

		public List<HtmlTagTree> Children { get; private set; }
	}
}
