// Stand-in for the vendor's GridEXLayout, written from the project's callers. The layout string is
// XML of the shape the callers' references name (GridEXLayoutData.RootTable.Columns.Column0...):
// the root table's data member, its columns (key, caption, data member, width, visibility,
// position, format), sort keys and groups.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Janus.Windows.Common.Layouts;

namespace Janus.Windows.GridEX
{
	public class GridEXLayout
	{
		public GridEXLayout() { }

		public string Key { get; set; }
		public string LayoutString { get; set; }
		public bool IsCurrentLayout { get; set; }
		public JanusLayoutReferenceCollection LayoutReferences { get; } = new JanusLayoutReferenceCollection();

		internal static string Write(GridEXTable table)
		{
			var columns = new XElement("Columns", new XAttribute("Collection", "true"));
			int index = 0;
			foreach (GridEXColumn column in table.Columns)
				columns.Add(new XElement("Column" + index++, new XAttribute("ID", column.Key ?? string.Empty),
					new XElement("Key", column.Key),
					new XElement("Caption", column.Caption),
					new XElement("DataMember", column.DataMember),
					new XElement("Width", column.Width),
					new XElement("Visible", column.Visible),
					new XElement("Position", column.Position),
					new XElement("FormatString", column.FormatString),
					new XElement("ColumnType", column.IsLink ? "Link" : column.ColumnType.ToString()),
					new XElement("EditType", column.EditType),
					new XElement("TextAlignment", column.TextAlignment),
					new XElement("ImageIndex", column.ImageIndex),
					column.Type == typeof(bool) ? new XElement("DataTypeCode", "Boolean") : null,
					column.HasButton ? new XElement("ButtonStyle", "Button") : null));
			var root = new XElement("RootTable", new XElement("DataMember", table.DataMember), columns);
			root.Add(new XElement("SortKeys", table.SortKeys.Where(k => k.Column != null).Select((k, i) =>
				new XElement("SortKey" + i, new XElement("ColumnKey", k.Column.Key), new XElement("SortOrder", k.SortOrder)))));
			root.Add(new XElement("GroupCondition"), new XElement("Groups", table.Groups.Where(g => g.Column != null).Select((g, i) =>
				new XElement("Group" + i, new XElement("ColumnKey", g.Column.Key), new XElement("SortOrder", g.SortOrder)))));
			return new XElement("GridEXLayoutData", root).ToString(SaveOptions.DisableFormatting);
		}

		/// <summary>Sets the table from a layout string; parts the string lacks stay as they are.</summary>
		internal static void Apply(GridEXTable table, string layoutString)
		{
			if (string.IsNullOrEmpty(layoutString))
				return;
			XElement root = XElement.Parse(layoutString).Element("RootTable");
			if (root == null)
				return;
			if (root.Element("DataMember") != null)
				table.DataMember = (string)root.Element("DataMember");
			XElement columns = root.Element("Columns");
			if (columns != null)
			{
				// A column the table has already (same key) keeps its other settings (Tag, value list...).
				var added = columns.Elements().Select(e => new
				{
					E = e,
					Column = table.Columns[(string)e.Element("Key") ?? (string)e.Attribute("ID")] ?? new GridEXColumn((string)e.Element("Key") ?? (string)e.Attribute("ID")),
					Position = (int?)e.Element("Position") ?? int.MaxValue
				}).ToList();
				table.Columns.Clear();
				foreach (var item in added)
				{
					XElement e = item.E;
					GridEXColumn c = item.Column;
					c.Caption = (string)e.Element("Caption");
					c.DataMember = (string)e.Element("DataMember");
					c.Width = (int?)e.Element("Width") ?? 100;
					c.Visible = !string.Equals((string)e.Element("Visible"), "false", StringComparison.OrdinalIgnoreCase);
					c.FormatString = (string)e.Element("FormatString");
					c.HasButton = !string.IsNullOrEmpty((string)e.Element("ButtonStyle")) && (string)e.Element("ButtonStyle") != "NoButton";
					c.IsLink = (string)e.Element("ColumnType") == "Link";
					c.ColumnType = Parse((string)e.Element("ColumnType"), ColumnType.Text);
					c.EditType = Parse((string)e.Element("EditType"), EditType.TextBox);
					c.TextAlignment = Parse((string)e.Element("TextAlignment"), TextAlignment.Empty);
					c.ImageIndex = (int?)e.Element("ImageIndex") ?? -1;
					if ((string)e.Element("DataTypeCode") == "Boolean")
						c.Type = typeof(bool);
					table.Columns.Add(c);
				}
				foreach (var item in added.OrderBy(c => c.Position))
					item.Column.Position = table.Columns.Count;
			}
			if (root.Element("SortKeys") != null)
			{
				table.SortKeys.Clear();
				foreach (XElement key in root.Element("SortKeys").Elements())
					if (table.Columns[(string)key.Element("ColumnKey")] != null)
						table.SortKeys.Add(table.Columns[(string)key.Element("ColumnKey")], ParseOrder(key));
			}
			if (root.Element("Groups") != null)
			{
				table.Groups.Clear();
				foreach (XElement group in root.Element("Groups").Elements())
					if (table.Columns[(string)group.Element("ColumnKey")] != null)
						table.Groups.Add(new GridEXGroup(table.Columns[(string)group.Element("ColumnKey")], ParseOrder(group)));
			}
		}

		static SortOrder ParseOrder(XElement element) { return Parse((string)element.Element("SortOrder"), SortOrder.Ascending); }

		static T Parse<T>(string text, T fallback) where T : struct
		{
			T value;
			return Enum.TryParse(text, out value) ? value : fallback;
		}
	}

	public class GridEXLayoutCollection : GridEXItemCollection<GridEXLayout>
	{
		public GridEXLayout this[string key] { get { return this.FirstOrDefault(l => l.Key == key); } }
	}
}
