// Stand-in for Excel's Worksheet: its name and the text of its cells; UsedRange spans the first to the last used
// row and column.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
	public class Worksheet
	{
		private static readonly XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

		internal Worksheet(string name, XDocument sheet, List<string> strings)
		{
			Name = name;
			Dictionary<(int, int), string> cells = new Dictionary<(int, int), string>();
			int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
			foreach (XElement cell in sheet.Descendants(main + "c"))
			{
				Match reference = Regex.Match((string)cell.Attribute("r"), @"^([A-Z]+)(\d+)$");
				int column = 0;
				foreach (char letter in reference.Groups[1].Value)
					column = column * 26 + letter - 'A' + 1;
				int row = int.Parse(reference.Groups[2].Value);
				string value = (string)cell.Element(main + "v");
				switch ((string)cell.Attribute("t"))
				{
					case "s": value = strings[int.Parse(value)]; break;
					case "inlineStr": value = cell.Element(main + "is").Value; break;
				}
				if (string.IsNullOrEmpty(value))
					continue;
				cells[(row, column)] = value;
				top = System.Math.Min(top, row);
				left = System.Math.Min(left, column);
				bottom = System.Math.Max(bottom, row);
				right = System.Math.Max(right, column);
			}
			UsedRange = bottom == 0 ? new Range(cells, 1, 1, 1, 1) : new Range(cells, top, left, bottom - top + 1, right - left + 1);
		}

		public string Name { get; private set; }

		public Range UsedRange { get; private set; }
	}
}
