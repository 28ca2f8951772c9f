// Stand-in for Excel's Workbook: the worksheets of an .xlsx file (Office Open XML), in the workbook's order.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
	public class Workbook : _Workbook
	{
		private static readonly XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
		private static readonly XNamespace relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		private static readonly XNamespace packageRelationships = "http://schemas.openxmlformats.org/package/2006/relationships";

		internal Workbook(string fileName)
		{
			Name = Path.GetFileName(fileName);
			List<Worksheet> sheets = new List<Worksheet>();
			using (ZipArchive zip = ZipFile.OpenRead(fileName))
			{
				List<string> strings = Part(zip, "xl/sharedStrings.xml")?.Root.Elements(main + "si")
					.Select(x => string.Concat(x.Descendants(main + "t").Select(t => t.Value))).ToList() ?? new List<string>();
				Dictionary<string, string> targets = Part(zip, "xl/_rels/workbook.xml.rels").Root.Elements(packageRelationships + "Relationship")
					.ToDictionary(x => (string)x.Attribute("Id"), x => (string)x.Attribute("Target"));
				foreach (XElement sheet in Part(zip, "xl/workbook.xml").Root.Element(main + "sheets").Elements(main + "sheet"))
				{
					string target = targets[(string)sheet.Attribute(relationships + "id")].TrimStart('/');
					sheets.Add(new Worksheet((string)sheet.Attribute("name"), Part(zip, target.StartsWith("xl/") ? target : "xl/" + target), strings));
				}
			}
			Sheets = new Sheets(sheets);
		}

		public string Name { get; private set; }

		public Sheets Sheets { get; private set; }

		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
		}

		private static XDocument Part(ZipArchive zip, string name)
		{
			ZipArchiveEntry entry = zip.GetEntry(name);
			if (entry == null)
				return null;
			using (Stream stream = entry.Open())
				return XDocument.Load(stream);
		}
	}
}
