// Stand-in for the vendor's Janus.Windows.GridEX.Export.GridEXExporter, written from the project's
// callers: writes the grid's records (those under its groups too), as shown, to a spreadsheet XML file that Excel opens.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Janus.Windows.GridEX.Export
{
	public class GridEXExporter
	{
		public GridEX GridEX { get; set; }
		public bool IncludeHeaders { get; set; } = true;
		public bool IncludeFormatStyle { get; set; }
		public bool IncludeCollapsedRows { get; set; }
		public bool IncludeChildTables { get; set; }

		public void Export(Stream stream)
		{
			const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
			var columns = GridEX.RootTable.Columns.Ordered.Where(c => c.Visible).ToList();
			using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false }))
			{
				writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				writer.WriteStartElement("Workbook", ss);
				writer.WriteAttributeString("xmlns", "ss", null, ss);
				writer.WriteStartElement("Worksheet", ss);
				writer.WriteAttributeString("Name", ss, "Sheet1");
				writer.WriteStartElement("Table", ss);
				if (IncludeHeaders)
					WriteRow(writer, ss, columns.Select(c => (object)c.Caption));
				foreach (GridEXRow row in GridEX.GetDataRows())
					WriteRow(writer, ss, columns.Select(c => row.Cells[c].Value is decimal || row.Cells[c].Value is int || row.Cells[c].Value is double
						? row.Cells[c].Value : row.Cells[c].Text));
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}

		static void WriteRow(XmlWriter writer, string ss, System.Collections.Generic.IEnumerable<object> values)
		{
			writer.WriteStartElement("Row", ss);
			foreach (object value in values)
			{
				writer.WriteStartElement("Cell", ss);
				writer.WriteStartElement("Data", ss);
				writer.WriteAttributeString("Type", ss, value is string ? "String" : "Number");
				writer.WriteValue(value);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
