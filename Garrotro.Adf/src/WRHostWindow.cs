using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Microsoft.Reporting.WinForms;

namespace Garrotro.Adf
{
	/// <summary>
	/// Prints local reports: a document's printed form (previewed first, unless printed
	/// immediately) or a report shown in a report viewer. The report's data are printed as
	/// tables, one line per row.
	/// </summary>
	public static class WRHostWindow
	{
		/// <summary>
		/// Prints the item with the report of the print adapter, or opens its preview.
		/// </summary>
		public static void Print(PrintAdapter pa, IDataItem dataItem, bool immediate)
		{
			if (!immediate)
			{
				FrameWindowBase frame = Form.ActiveForm as FrameWindowBase;
				if (frame == null && App.Context != null)
				{
					frame = App.Context.MainForm as FrameWindowBase;
				}
				IReportPreview preview = new ReportPreviewMicrosoft();
				preview.Show(frame, pa);
				return;
			}

			LocalReport report = new LocalReport();
			report.ReportPath = Resolver.UriToTempFile(pa.ReportSource);
			report.DisplayName = pa.Caption;
			DataSet data = pa.DataSet;
			pa.RetrieveData(data, dataItem);
			foreach (DataTable table in data.Tables)
			{
				report.DataSources.Add(new ReportDataSource(table.TableName, table));
			}
			Print(report, true);
		}

		/// <summary>
		/// Prints the report; unless immediate, the user chooses the printer first.
		/// </summary>
		public static void Print(LocalReport report, bool immediate)
		{
			List<string> lines = new List<string>();
			lines.Add(report.DisplayName);
			foreach (ReportDataSource source in report.DataSources)
			{
				DataTable table = source.Value as DataTable;
				if (table == null)
				{
					continue;
				}
				lines.Add(string.Empty);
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
			}

			using (PrintDocument document = new PrintDocument())
			{
				document.DocumentName = report.DisplayName;
				if (!immediate)
				{
					using (PrintDialog dialog = new PrintDialog())
					{
						dialog.Document = document;
						dialog.UseEXDialog = true;
						if (dialog.ShowDialog() != DialogResult.OK)
						{
							return;
						}
					}
				}

				int next = 0;
				using (Font font = new Font(FontFamily.GenericMonospace, 9F))
				{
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
}
