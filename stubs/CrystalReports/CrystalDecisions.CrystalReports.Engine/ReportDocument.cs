// Stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine assembly), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>
	/// A report and its data. The stand-in does not read the report file: it prints and exports
	/// the data set as tables (tab separated text, one line per row).
	/// </summary>
	public class ReportDocument
	{
		private readonly ReportDefinition reportDefinition = new ReportDefinition();
		private readonly ExportOptions exportOptions = new ExportOptions();
		public DataSet DataSource { get; private set; }

		public ReportDefinition ReportDefinition
		{
			get { return reportDefinition; }
		}

		public ExportOptions ExportOptions
		{
			get { return exportOptions; }
		}

		public void Load(string filename, OpenReportMethod openMethod)
		{
		}

		/// <summary>Lets go of the data.</summary>
		public void Close()
		{
			DataSource = null;
		}

		public void Dispose()
		{
			Close();
		}

		public void SetDataSource(DataSet dataSet)
		{
			DataSource = dataSet;
		}

		/// <summary>The data as text lines: for each table its name, the column names and the rows.</summary>
		public List<string> GetLines()
		{
			List<string> lines = new List<string>();
			if (DataSource == null)
			{
				return lines;
			}
			foreach (DataTable table in DataSource.Tables)
			{
				lines.Add(table.TableName);
				List<string> cells = new List<string>();
				foreach (DataColumn column in table.Columns)
				{
					cells.Add(column.ColumnName);
				}
				lines.Add(string.Join("\t", cells.ToArray()));
				foreach (DataRow row in table.Rows)
				{
					cells.Clear();
					foreach (object value in row.ItemArray)
					{
						cells.Add(Convert.ToString(value));
					}
					lines.Add(string.Join("\t", cells.ToArray()));
				}
				lines.Add(string.Empty);
			}
			return lines;
		}

		/// <summary>Writes the data to the disk file of the export options.</summary>
		public void Export()
		{
			DiskFileDestinationOptions destination = exportOptions.DestinationOptions as DiskFileDestinationOptions;
			if (exportOptions.ExportDestinationType != ExportDestinationType.DiskFile || destination == null)
			{
				throw new InvalidOperationException("Only export to a disk file is supported.");
			}
			File.WriteAllLines(destination.DiskFileName, GetLines().ToArray(), Encoding.UTF8);
		}

		/// <summary>Prints the data on the default printer.</summary>
		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			List<string> lines = GetLines();
			using (PrintDocument document = new PrintDocument())
			using (Font font = new Font(FontFamily.GenericMonospace, 9F))
			{
				document.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
				int next = 0;
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					float y = e.MarginBounds.Top;
					float height = font.GetHeight(e.Graphics);
					while (next < lines.Count && y + height <= e.MarginBounds.Bottom)
					{
						e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
						y += height;
					}
					e.HasMorePages = next < lines.Count;
				};
				document.Print();
			}
		}
	}
}
