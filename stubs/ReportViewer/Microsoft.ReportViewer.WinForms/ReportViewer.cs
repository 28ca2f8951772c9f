// Stand-in for Microsoft.Reporting.WinForms (Microsoft.ReportViewer.WinForms assembly), written from the project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
	/// <summary>
	/// Shows a local report: each data source of the report as a read-only table (a tab per
	/// source), under a tool bar with a Print button.
	/// </summary>
	public class ReportViewer : UserControl
	{
		private readonly LocalReport localReport = new LocalReport();
		private readonly ToolStrip toolBar = new ToolStrip();
		private readonly ToolStripButton printButton = new ToolStripButton("Print");
		private readonly TabControl pages = new TabControl();
		private int zoomPercent = 100;

		public ReportViewer()
		{
			pages.Dock = DockStyle.Fill;
			toolBar.Dock = DockStyle.Top;
			toolBar.GripStyle = ToolStripGripStyle.Hidden;
			toolBar.Items.Add(printButton);
			printButton.Click += delegate { OnPrint(new ReportPrintEventArgs()); };
			Controls.Add(pages);
			Controls.Add(toolBar);
			ShowToolBar = true;
			ShowPrintButton = true;
		}

		public LocalReport LocalReport
		{
			get { return localReport; }
		}

		public ProcessingMode ProcessingMode { get; set; }

		public ZoomMode ZoomMode { get; set; }

		public int ZoomPercent
		{
			get { return zoomPercent; }
			set
			{
				zoomPercent = value;
				ApplyZoom();
			}
		}

		public int CurrentPage { get; set; }

		public bool ShowToolBar
		{
			get { return toolBar.Visible; }
			set { toolBar.Visible = value; }
		}

		public bool ShowPrintButton
		{
			get { return printButton.Visible; }
			set { printButton.Visible = value; }
		}

		public bool ShowContextMenu { get; set; }
		public bool ShowBackButton { get; set; }
		public bool ShowCredentialPrompts { get; set; }
		public bool ShowDocumentMapButton { get; set; }
		public bool ShowFindControls { get; set; }
		public bool ShowParameterPrompts { get; set; }
		public bool ShowPromptAreaButton { get; set; }
		public bool ShowRefreshButton { get; set; }
		public bool ShowStopButton { get; set; }
		public bool ShowProgress { get; set; }

		public event ReportPrintEventHandler Print;

		public event RenderingCompleteEventHandler RenderingComplete;

		public void SetDisplayMode(DisplayMode mode)
		{
		}

		public int GetTotalPages()
		{
			return localReport.GetTotalPages();
		}

		/// <summary>Shows the report's data sources again.</summary>
		public void RefreshReport()
		{
			pages.TabPages.Clear();
			foreach (ReportDataSource source in localReport.DataSources)
			{
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Fill;
				grid.ReadOnly = true;
				grid.AllowUserToAddRows = false;
				grid.AllowUserToDeleteRows = false;
				grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
				grid.DataSource = source.Value;
				grid.ContextMenuStrip = ContextMenuStrip;
				TabPage page = new TabPage(source.Name);
				page.Controls.Add(grid);
				pages.TabPages.Add(page);
			}
			CurrentPage = GetTotalPages();
			ApplyZoom();
			if (RenderingComplete != null)
			{
				RenderingComplete(this, new RenderingCompleteEventArgs());
			}
		}

		private void ApplyZoom()
		{
			pages.Font = new Font(Font.FontFamily, Font.SizeInPoints * Math.Max(25, zoomPercent) / 100F);
		}

		protected virtual void OnPrint(ReportPrintEventArgs e)
		{
			if (Print != null)
			{
				Print(this, e);
			}
		}
	}
}
