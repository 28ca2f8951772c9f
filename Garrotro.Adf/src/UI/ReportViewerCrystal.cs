/*
 * Shows a Crystal Reports document inside the framework's report view and connects it to the
 * command bar toolbar tb. CreateViewerControl must run first because it creates crv, which every
 * other member uses. RefreshReport binds freshly browsed data to the report and its subreports,
 * installs the document in the viewer and releases the one it replaces. ShowReport then formats
 * it, and ExecuteCommandBarCommand turns toolbar commands into paging, zoom, print and export
 * calls. The viewer's zoom and navigation events write back into tb, and an idle handler edits the
 * viewer's internal status bar and tab once they exist.
 */
using System.Management;
using System.Windows.Forms;
using System.Data;
using Garrotro.Adf.UI.Layout;
using Garrotro.Adf.CommandBars;
using System.Resources;
using System;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The ReportViewerCrystal class is a view for a CrystalReport, it provides
	/// navigation and printing facilities. It is based on vendor's Crystal Reports control
	/// </summary>
	public class ReportViewerCrystal : ReportViewer
	{
		#region private fileds
        /// <summary>
        /// The viewer's ReportSource holds the one ReportDocument this view owns; that document is
        /// closed and disposed when it is replaced or when the view is disposed.
        /// </summary>
        private CrystalReportViewer    crv;
        /// <summary>
        /// The two save dialogs are created once and reused for every export, with filter and title
        /// taken from resources.
        /// </summary>
        private SaveFileDialog saveExcelFile;
        private SaveFileDialog saveWordFile;
		#endregion

		#region public section

		/// <summary>
		/// ReportViewerCrystal original constructor
		/// </summary>
		public ReportViewerCrystal()
		{
			InitializeComponent();
		}

		#endregion

		#region designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.saveExcelFile = new System.Windows.Forms.SaveFileDialog();
            this.saveWordFile = new System.Windows.Forms.SaveFileDialog();
            this.saveExcelFile.Filter = Garrotro.Adf.Properties.Resources.Filter_Excel;
            this.saveExcelFile.Title = Garrotro.Adf.Properties.Resources.Export_Excel;
            this.saveWordFile.Filter = Garrotro.Adf.Properties.Resources.Filter_Word;
            this.saveWordFile.Title = Garrotro.Adf.Properties.Resources.Export_Word;
		}
		#endregion

		#region implementation

		/// <summary>
		/// Create Crystal Reports viewer control inside viewer
		/// </summary>
		protected override void CreateViewerControl()
		{
			crv = new CrystalReportViewer();
			crv.EnableDrillDown = false;
			crv.DisplayBackgroundEdge = false;
			crv.DisplayToolbar = false;
			crv.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
			crv.Navigate += new CrystalDecisions.Windows.Forms.NavigateEventHandler(OnNavigate);
			crv.ViewZoom += new CrystalDecisions.Windows.Forms.ZoomEventHandler(OnViewZoom);
			// The viewer's right-click menu comes from the toolbar, so it offers the same
			// commands.
			crv.ContextMenu = tb.CreateContextMenu();
			// viewer is assigned before the base call so that the base implementation works on
			// this control.
			viewer = crv;
			base.CreateViewerControl();
		}

		/// <summary>
		/// Loads the report and binds it and its subreports to the browsed data
		/// </summary>
        protected override void RefreshReport()
        {
            // The idle handler removes itself only after it finds a tab page to rename. Removing
            // with a new delegate works because delegates with the same target and method compare
            // equal.
            System.Windows.Forms.Application.Idle += new System.EventHandler(this.Application_Idle);
            DataSet dataSet = Presentation.BrowseData(ParentFrame.DataItem, DataBrowseCommand);
            // The cast assumes a StandaloneLayout; any other layout type throws
            // InvalidCastException here.
            StandaloneLayout layout = (StandaloneLayout)presentation.Layout;
            ReportDocument document = new ReportDocument();
            document.Load(layout.ReportSource, OpenReportMethod.OpenReportByDefault);
            document.SetDataSource(dataSet);
            CrystalDecisions.CrystalReports.Engine.ReportObject ro;
            SubreportObject srpo;
            // Only the main report's own report objects are scanned. Each subreport found gets the
            // same DataSet as the main report.
            foreach (CrystalDecisions.CrystalReports.Engine.ReportObject robj 
     in document.ReportDefinition.ReportObjects)
                    {
                      ro = robj;
                      if(ro is SubreportObject)
                        {
                          srpo = (SubreportObject)ro;
                          srpo.OpenSubreport(srpo.SubreportName).SetDataSource(dataSet);
                         }
                     }
            // The old document is taken before the new one is assigned, so the viewer never points
            // at a document that has already been closed and disposed.
            ReportDocument previous = crv.ReportSource as ReportDocument;
            crv.ReportSource = document;
            if (previous != null)
            {
                previous.Close();
                previous.Dispose();
            }
        }

        /// <summary>
        /// If view is ready to show existing data, show it
        /// </summary>
		protected override void ShowReport()
		{
            // Zoom value 2 is the same value the page-width command sends, rather than a
            // percentage.
            crv.Zoom(2);
            // The try/finally pairs BeginUpdate with EndUpdate, so updating resumes even if paging
            // throws.
            Adf.Common.BeginUpdate(this);
            try
            {
                //Show first and last pages of report to force formatting
                crv.ShowLastPage();
                crv.ShowFirstPage();
            }
            finally
            {
                Adf.Common.EndUpdate(this);
            }
		}

		/// <summary>
		/// Handle commandbar commands
		/// </summary>
        protected override bool ExecuteCommandBarCommand(CommandEventArgs e)
        {
            // Every command in the print preview group is handled here, and the method returns
            // true even for IDs the switch does not list.
            if (e.Command.CommandID.Guid == Commands.PrintPreviewGroup)
            {
                switch ((StandardCommandID)e.Command.CommandID.ID)
                {
                    case StandardCommandID.CrystalFirstPage:
                        crv.ShowFirstPage();
                        break;
                    case StandardCommandID.CrystalLastPage:
                        crv.ShowLastPage();
                        break;
                    case StandardCommandID.CrystalPreviousPage:
                        crv.ShowPreviousPage();
                        break;
                    case StandardCommandID.CrystalNextPage:
                        crv.ShowNextPage();
                        break;
                    case StandardCommandID.CrystalZoomOut:
                        // Zoom steps snap to multiples of 25. For example, 110 becomes 100 and
                        // then 75. The result never drops below 25.
                        int zoom = tb.ZoomFactor / 25 * 25 - 25;
                        if (zoom < 25)
                        {
                            zoom = 25;
                        }
                        crv.Zoom(zoom);
                        break;
                    case StandardCommandID.CrystalZoomIn:
                        // For example, 110 becomes 100 and then 125, and 200 would become 225,
                        // which is capped at 200.
                        zoom = tb.ZoomFactor / 25 * 25 + 25;
                        if (zoom > 200)
                        {
                            zoom = 200;
                        }
                        crv.Zoom(zoom);
                        break;
                    case StandardCommandID.CrystalPageWidth:
                        // A checked command switches to page-width mode; an unchecked one restores
                        // the last percentage stored in the toolbar.
                        if (e.Command.Checked)
                        {
                            crv.Zoom(2);
                        }
                        else
                        {
                            crv.Zoom(tb.ZoomFactor);
                        }
                        break;
                    case StandardCommandID.CrystalPageHeight:
                        crv.Zoom(100);
                        break;
                }
                return true;
            }
            else if (e.Command.CommandID == Commands.ExportID)
            {
                // This uses the viewer's built-in export, unlike the Excel and Word commands,
                // which go through ExportToDisk.
                crv.ExportReport();
                return true;
            }
            else if (e.Command.CommandID == Commands.ExportToExcelID)
            {
                ExportToExcel();
                return true;
            }
            else if (e.Command.CommandID == Commands.ExportToWordID)
            {
                ExportToWord();
                return true;
            }
            else
            {
                return false;
            }
        }

        private void ExportToExcel()
        {
            // The suggested file name is the presentation link text plus the extension. Cancelling
            // the dialog exports nothing.
            this.saveExcelFile.FileName = this.ParentFrame.ActivePresentation.Link.Text + ".xls";
            if (this.saveExcelFile.ShowDialog(this) == DialogResult.OK)
            {
                using (WaitCursor wc = new WaitCursor())
                {
                    string fileName = this.saveExcelFile.FileName;
                    ExportToDisk(ExportFormatType.Excel, fileName);
                }
            }
        }

        /// <summary>
        /// Exports the displayed report to the specified file.
        /// </summary>
        /// <param name="formatType">The export format to use when writing the file.</param>
        /// <param name="fileName">The name of the file to save the report to.</param>
        private void  ExportToDisk(ExportFormatType formatType, string fileName)
        {
            // Create the DiskFileDestinationOptions structure, and specify the output file name.
            ExportOptions crCurrentExportOption = new ExportOptions();
            DiskFileDestinationOptions crExportDestination = new DiskFileDestinationOptions();
             	 
            // Use the report's export options to determine where and 
            // how to save the export file.
            crCurrentExportOption = ((CrystalDecisions.CrystalReports.Engine.ReportDocument)this.crv.ReportSource).ExportOptions;
            crCurrentExportOption.ExportFormatType = formatType;
            crCurrentExportOption.ExportDestinationType = ExportDestinationType.DiskFile;
    
            crExportDestination.DiskFileName = fileName;
    
            crCurrentExportOption.DestinationOptions = crExportDestination;
            ((CrystalDecisions.CrystalReports.Engine.ReportDocument)this.crv.ReportSource).Export();
        }

        private void ExportToWord()
        {
            this.saveWordFile.FileName = this.ParentFrame.ActivePresentation.Link.Text + ".doc";
            if (this.saveWordFile.ShowDialog(this) == DialogResult.OK)
            {
                using (WaitCursor wc = new WaitCursor())
                {
                    string fileName = this.saveWordFile.FileName;
                    ExportToDisk(ExportFormatType.WordForWindows, fileName);
                }
            }
        }

		/// <summary>
		/// Print report
		/// </summary>
        protected override void PrintReport(bool immediate)
        {
            if (immediate)
            {
                ReportDocument p = this.crv.ReportSource as ReportDocument;
                // This test only checks that p is not null. If it is not null, one uncollated copy
                // goes straight to the printer with start and end pages both 0; otherwise printing
                // falls back to the viewer.
                if (p is ReportDocument)
                {
                    p.PrintToPrinter(1, false, 0, 0);
                }
                else
                {
                    crv.PrintReport();
                }
            }
            else
            {
                crv.PrintReport();
            }
        }

        /// <summary>
        /// Can print report.
        /// </summary>
        /// <returns>A value indicating whether report print should be available</returns>
        protected override bool CanPrintReport()
        {
            // Printing is enabled only after RefreshReport has given the viewer a report.
            return crv.ReportSource != null;
        }

        /// <summary>
        /// Releases the displayed report document.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // crv is null when CreateViewerControl never ran. The document is detached from the
            // viewer before it is closed and disposed.
            if (disposing && crv != null)
            {
                ReportDocument document = crv.ReportSource as ReportDocument;
                crv.ReportSource = null;
                if (document != null)
                {
                    document.Close();
                    document.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Hack

        /// <summary>
        /// Runs on every idle cycle until HackCrystalReportViewer unsubscribes it.
        /// </summary>
        private void Application_Idle(object sender, System.EventArgs e)
        {
            HackCrystalReportViewer(this.crv);
        }

        /// <summary>
        /// Walks the viewer's child controls depth first, children before the control itself. It
        /// hides any StatusBar it finds. The first TabControl that has at least one tab gets its
        /// first tab renamed to the presentation's link text, and that rename also stops the idle
        /// handler.
        /// </summary>
        private void HackCrystalReportViewer(Control c)
        {
            foreach (Control cc in c.Controls)
            {
                HackCrystalReportViewer(cc);
                if (cc is StatusBar)
                {
                    cc.Visible = false;
                }
                else
                if (cc is TabControl)
                {
                    TabControl tc = (TabControl)cc;
                    if (tc.TabCount > 0)
                    {
                        tc.TabPages[0].Text = this.presentation.Link.Text;
                        System.Windows.Forms.Application.Idle -= new EventHandler(Application_Idle);
                    }
                }
            }
        }

        #endregion

        private void OnViewZoom(object source, CrystalDecisions.Windows.Forms.ZoomEventArgs e)
        {
            // Values of 2 or below are zoom mode codes such as page width, not percentages, so
            // they do not replace the percentage kept in the toolbar.
            if (e.NewZoomFactor > 2)
            {
                tb.ZoomFactor = e.NewZoomFactor;
            }
        }

        private void OnNavigate(object source, CrystalDecisions.Windows.Forms.NavigateEventArgs e)
        {
            // The page count grows as higher pages are reached. For example, the ShowLastPage call
            // in ShowReport sets it to the last page number.
            if (e.NewPageNumber > tb.PageCount)
            {
                tb.PageCount = e.NewPageNumber;
            }
            tb.PageNumber = e.NewPageNumber;
        }
        #endregion
	}
}
