// Stand-in for Crystal Reports (CrystalDecisions.Windows.Forms assembly), written from the project's callers.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
	/// <summary>
	/// Shows the data of its report (a ReportDocument) as read-only tables, one tab per table;
	/// the report is one page.
	/// </summary>
	public class CrystalReportViewer : UserControl
	{
		private readonly TabControl pages = new TabControl();
		private object reportSource;

		public CrystalReportViewer()
		{
			pages.Dock = DockStyle.Fill;
			Controls.Add(pages);
		}

		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				RefreshReport();
			}
		}

		public int ActiveViewIndex { get; set; }
		public bool DisplayBackgroundEdge { get; set; }
		public bool DisplayToolbar { get; set; }
		public bool EnableDrillDown { get; set; }
		public ToolPanelViewType ToolPanelView { get; set; }
		public bool ShowCloseButton { get; set; }
		public bool ShowExportButton { get; set; }
		public bool ShowGotoPageButton { get; set; }
		public bool ShowGroupTreeButton { get; set; }
		public bool ShowPageNavigateButtons { get; set; }
		public bool ShowPrintButton { get; set; }
		public bool ShowRefreshButton { get; set; }
		public bool ShowTextSearchButton { get; set; }
		public bool ShowZoomButton { get; set; }

		public event NavigateEventHandler Navigate;

		public event ZoomEventHandler ViewZoom;

		/// <summary>Shows the report's data again.</summary>
		public void RefreshReport()
		{
			pages.TabPages.Clear();
			ReportDocument document = reportSource as ReportDocument;
			if (document == null || document.DataSource == null)
			{
				return;
			}
			foreach (DataTable table in document.DataSource.Tables)
			{
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Fill;
				grid.ReadOnly = true;
				grid.AllowUserToAddRows = false;
				grid.AllowUserToDeleteRows = false;
				grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
				grid.DataSource = table;
				grid.ContextMenu = ContextMenu;
				TabPage page = new TabPage(table.TableName);
				page.Controls.Add(grid);
				pages.TabPages.Add(page);
			}
		}

		public void ShowFirstPage()
		{
			OnNavigate(1);
		}

		public void ShowLastPage()
		{
			OnNavigate(1);
		}

		public void ShowNextPage()
		{
			OnNavigate(1);
		}

		public void ShowPreviousPage()
		{
			OnNavigate(1);
		}

		private void OnNavigate(int page)
		{
			if (Navigate != null)
			{
				Navigate(this, new NavigateEventArgs(page));
			}
		}

		/// <summary>Sets the zoom in percent; 1 and 2 mean whole page and page width.</summary>
		public void Zoom(int zoomFactor)
		{
			int percent = zoomFactor > 2 ? zoomFactor : 100;
			pages.Font = new Font(Font.FontFamily, Font.SizeInPoints * percent / 100F);
			if (ViewZoom != null)
			{
				ViewZoom(this, new ZoomEventArgs(zoomFactor));
			}
		}

		/// <summary>Prints the report on the default printer.</summary>
		public void PrintReport()
		{
			ReportDocument document = reportSource as ReportDocument;
			if (document != null)
			{
				document.PrintToPrinter(1, false, 0, 0);
			}
		}

		/// <summary>Lets the user save the report's data to a file.</summary>
		public void ExportReport()
		{
			ReportDocument document = reportSource as ReportDocument;
			if (document == null)
			{
				return;
			}
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Text (*.txt)|*.txt";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					DiskFileDestinationOptions destination = new DiskFileDestinationOptions();
					destination.DiskFileName = dialog.FileName;
					document.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
					document.ExportOptions.DestinationOptions = destination;
					document.Export();
				}
			}
		}
	}
}
