/*
 * Shows a local report in an AdvanceReportViewer that takes the place of the base viewer's own
 * control. CreateViewerControl hides the base toolbar `tb`, turns off most of the control's
 * built-in buttons and prompts, hooks its Print event, and assigns the control to `viewer` before
 * calling the base. RefreshReport loads the report file and the browsed data, and ShowReport then
 * renders it in print layout. Paging and zoom commands from the command bar act on the control
 * directly. Every override uses previewControl, so CreateViewerControl must run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.Reporting.WinForms;
using DataTable = System.Data.DataTable;
using DataSet = System.Data.DataSet;
using StandardCommandID = Garrotro.Adf.CommandBars.StandardCommandID;
namespace Garrotro.Adf.UI
{
	public class ReportViewerMicrosoft: ReportViewer
	{

		private AdvanceReportViewer previewControl;

		private SaveFileDialog saveExcelFile;
		private SaveFileDialog saveWordFile;

		public ReportViewerMicrosoft()
		{
			InitializeComponent();
		}

		#region Designer code

		/// <summary>
		/// Both save dialogs take their file filters and titles from the resource strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.saveExcelFile = new SaveFileDialog();
			this.saveWordFile = new SaveFileDialog();
			this.saveExcelFile.Filter = Garrotro.Adf.Properties.Resources.Filter_Excel;
			this.saveExcelFile.Title = Garrotro.Adf.Properties.Resources.Export_Excel;
			this.saveWordFile.Filter = Garrotro.Adf.Properties.Resources.Filter_Word;
			this.saveWordFile.Title = Garrotro.Adf.Properties.Resources.Export_Word;
		}

		#endregion //Designer code

		/// <summary>
		/// Create standard report viewer control replacement
		/// </summary>
		protected override void CreateViewerControl()
		{
			// hide old user control
			tb.Visible = false;

			// prepare new custom control
			previewControl = new AdvanceReportViewer();
			previewControl.ShowToolBar = true;
			previewControl.ShowContextMenu = false;
			previewControl.ShowBackButton = false;
			previewControl.ShowPrintButton = false;

			// add additional customzation
			previewControl.ShowContextMenu = false;			
			previewControl.ShowCredentialPrompts = false;
			previewControl.ShowDocumentMapButton = false;
			previewControl.ShowFindControls = false;
			previewControl.ShowParameterPrompts = false;
			previewControl.ShowPromptAreaButton = false;
			previewControl.ShowRefreshButton = false;
			previewControl.ShowStopButton = false;

			// print event handler
			previewControl.Print += new ReportPrintEventHandler(PreviewControlPrint);

			// create viewer control by base
			viewer = previewControl;
			// `viewer` is set before the base call so that the base implementation works with this
			// replacement control.
			base.CreateViewerControl();
		}
	
	
		
		/// <summary>
		/// load local report definition and its data sources
		/// </summary>
		protected override void RefreshReport()
		{
			// The cast throws InvalidCastException if the presentation's layout is not a
			// StandaloneLayout.
			Layout.StandaloneLayout stdLayout = (Layout.StandaloneLayout)presentation.Layout;
			// make sure control is local
			previewControl.ProcessingMode = ProcessingMode.Local;

			// load report
			previewControl.LocalReport.ReportPath = stdLayout.ReportSource;

			// prepare report data
			DataSet dataSource = this.Presentation.BrowseData(this.ParentFrame.DataItem, this.DataBrowseCommand);
			// The report is named after the chained link's text when a chain link exists, and
			// otherwise after the link's own text.
			previewControl.LocalReport.DisplayName = this.presentation.Link.ChainLink == null ? this.presentation.Link.Text : this.presentation.Link.ChainLink.Text;
			
			// insert data sources
			previewControl.LocalReport.DataSources.Clear();
			// Sources are cleared first so none remain from an earlier refresh, and each table is
			// registered under its TableName, which the report definition's dataset names must
			// match.
			for(int i=0; i < dataSource.Tables.Count; i++) {                
				ReportDataSource rds = new ReportDataSource(dataSource.Tables[i].TableName, dataSource.Tables[i]);
				previewControl.LocalReport.DataSources.Add(rds);                
			}
		}
	

		/// <summary>
		/// preapare report viewer and shows report
		/// </summary>
		protected override void ShowReport()
		{
			previewControl.SetDisplayMode(DisplayMode.PrintLayout);
			previewControl.RefreshReport();

			// assign report viewer own custom context menu
			previewControl.ContextMenuStrip = tb.CreateContextMenuStrip();

			// Index 2 is removed before index 1, so the first removal does not shift the item
			// still to be removed.
			previewControl.ContextMenuStrip.Items.RemoveAt(2);
			previewControl.ContextMenuStrip.Items.RemoveAt(1);
			previewControl.ZoomMode = ZoomMode.PageWidth;

		}

		/// <summary>
		/// total number of report pages (after pages are counted)
		/// </summary>
		private int TotalPages
		{
			get 
			{
				// Reports 0 pages until the control exists.
				if (previewControl != null) 
					return previewControl.GetTotalPages();
				else
					return 0;
			}
		}

		protected override bool ExecuteCommandBarCommand(Garrotro.Adf.CommandBars.CommandEventArgs e)
		{
			// Only commands in the print-preview group are handled here, and all others go to the
			// base.
			if (e.Command.CommandID.Guid == Garrotro.Adf.CommandBars.Commands.PrintPreviewGroup)
			{
				int totalPages = TotalPages;
				switch ((StandardCommandID)e.Command.CommandID.ID)
				{
					case StandardCommandID.PrintPreviewFirst:
						previewControl.CurrentPage = 1;
						break;

					case StandardCommandID.PrintPreviewLast:
						previewControl.CurrentPage = totalPages;
						break;

					case StandardCommandID.PrintPreviewPrevious:
						if (previewControl.CurrentPage > 1)
							previewControl.CurrentPage--;
						break;

					case StandardCommandID.PrintPreviewNext:
						if (previewControl.CurrentPage < totalPages)
							previewControl.CurrentPage++;
						break;

					case StandardCommandID.PrintPreviewZoomOut:
						previewControl.ZoomMode = ZoomMode.Percent;
						// Integer division snaps the zoom down to a multiple of 25 before
						// stepping, with a floor of 25: for example, 110 becomes 100 and then 75.
						previewControl.ZoomPercent = Math.Max(25, previewControl.ZoomPercent / 25 * 25 - 25);
						break;

					case StandardCommandID.PrintPreviewZoomIn:
						previewControl.ZoomMode = ZoomMode.Percent;
						// The zoom is snapped the same way and capped at 200: 110 becomes 100 and
						// then 125.
						previewControl.ZoomPercent = Math.Min(200, previewControl.ZoomPercent / 25 * 25 + 25);
						break;

					case StandardCommandID.PrintPreviewOnePage:
						// When unchecked, the zoom mode switches to Percent and the current
						// ZoomPercent is left as it is.
						previewControl.ZoomMode = e.Command.Checked ? ZoomMode.PageWidth : ZoomMode.Percent;
						break;					

					case StandardCommandID.PrintPreviewZoom100:
						previewControl.ZoomMode = ZoomMode.Percent;
						previewControl.ZoomPercent = 100;
						break;
				}
		// True is returned for every command in the group, including IDs that no case matches, so
		// the base never receives them.
		return true;
			}
			return base.ExecuteCommandBarCommand(e);
		}

		#region Printing
		/// <summary>
		/// Print report
		/// </summary>
		/// <param name="immediate">print immediatelly without print dialog</param>
		protected override void PrintReport(bool immediate)
		{
			Adf.WRHostWindow.Print(previewControl.LocalReport, immediate);
		}

		/// <summary>
		/// print event handler to replace standard print dialog
		/// </summary>		
		private void PreviewControlPrint(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				this.PrintReport(false);
				// Cancel is set only after PrintReport succeeds, which keeps the control's own
				// print handling from running.
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}
		#endregion //Printing

		/// <summary>
		/// Return true if report can print its content
		/// </summary>
		/// <returns></returns>
		protected override bool CanPrintReport()
		{
			// Printing is allowed only while the replacement control is visible.
			return this.previewControl.Visible;
		}

	}
}
