using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Garrotro.Adf.MiniHtmlParser
{
	/// <summary>
	/// Reads forgiving HTML (unclosed and stray tags allowed) into a tree: tag names in lower case, text
	/// and attribute values with their entities decoded.
	/// </summary>
	public class HtmlParser
	{
		private static readonly Regex tagPattern = new Regex(@"<(/?)([A-Za-z][\w:-]*)([^>]*?)(/?)>");
		private static readonly Regex attributePattern = new Regex(@"([\w:-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s""'>]+))");
		private static readonly string[] emptyTags = { "br", "hr", "img" };
		private readonly HtmlTagTree tree;

		public HtmlParser(HtmlTagTree tree)
		{
			this.tree = tree;
		}

		public void Parse(TextReader reader)
		{
			string html = reader.ReadToEnd();
			List<HtmlTagTree> open = new List<HtmlTagTree> { tree };
			int position = 0;
			foreach (Match tag in tagPattern.Matches(html))
			{
				AddText(open[open.Count - 1], html.Substring(position, tag.Index - position));
				position = tag.Index + tag.Length;
				string name = tag.Groups[2].Value.ToLowerInvariant();
				if (tag.Groups[1].Value.Length > 0)
				{
					int index = open.FindLastIndex(x => x.Name == name);
					if (index > 0)
						open.RemoveRange(index, open.Count - index);
					continue;
				}
				HtmlTagTree element = new HtmlTagTree { Name = name };
				foreach (Match attribute in attributePattern.Matches(tag.Groups[3].Value))
					element.Attributes[attribute.Groups[1].Value.ToLowerInvariant()] =
						WebUtility.HtmlDecode(attribute.Groups[2].Value + attribute.Groups[3].Value + attribute.Groups[4].Value);
				open[open.Count - 1].Children.Add(element);
				if (tag.Groups[4].Value.Length == 0 && Array.IndexOf(emptyTags, name) < 0)
					open.Add(element);
			}
			AddText(open[open.Count - 1], html.Substring(position));
		}

		private static void AddText(HtmlTagTree parent, string text)
		{
			if (text.Length > 0)
				parent.Children.Add(new HtmlTagTree { Text = WebUtility.HtmlDecode(text) });
		}
	}
}
