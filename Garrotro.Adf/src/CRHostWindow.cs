/*
 * Prints a Crystal Reports document without showing it on screen. The form is a borderless host
 * with no taskbar entry around a viewer whose toolbar and buttons are all hidden. The static Print
 * method is the only entry point: it builds a window, moves it off-screen, shows it, then loads,
 * formats and prints the report before closing the window.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.Adf
{
	/// <summary>
	/// Crystal Reports host window
	/// </summary>
	internal class CRHostWindow : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public CRHostWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crystalReportViewer1
			// 
			this.crystalReportViewer1.ActiveViewIndex = -1;
			this.crystalReportViewer1.DisplayBackgroundEdge = false;
			this.crystalReportViewer1.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.GroupTree;
			this.crystalReportViewer1.DisplayToolbar = false;
			this.crystalReportViewer1.EnableDrillDown = false;
			this.crystalReportViewer1.Location = new System.Drawing.Point(0, 0);
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			this.crystalReportViewer1.ReportSource = null;
			this.crystalReportViewer1.ShowCloseButton = false;
			this.crystalReportViewer1.ShowExportButton = false;
			this.crystalReportViewer1.ShowGotoPageButton = false;
			this.crystalReportViewer1.ShowGroupTreeButton = false;
			this.crystalReportViewer1.ShowPageNavigateButtons = false;
			this.crystalReportViewer1.ShowPrintButton = false;
			this.crystalReportViewer1.ShowRefreshButton = false;
			this.crystalReportViewer1.ShowTextSearchButton = false;
			this.crystalReportViewer1.ShowZoomButton = false;
			this.crystalReportViewer1.Size = new System.Drawing.Size(724, 548);
			this.crystalReportViewer1.TabIndex = 0;
			// 
			// CRHostWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(724, 548);
			this.ControlBox = false;
			this.Controls.Add(this.crystalReportViewer1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CRHostWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Send report to default printer
		/// </summary>
		public static void Print(CrystalDecisions.CrystalReports.Engine.ReportDocument document)
		{
			CRHostWindow w = new CRHostWindow();
			w.crystalReportViewer1.ReportSource = document;
			// Puts the window twice its own size past the top-left corner, for example (-1448,
			// -1096) for the 724x548 client size, so it never appears on screen; the Manual start
			// position is what makes this location take effect.
			w.Location = new Point(-w.Width * 2, -w.Height * 2);
			// The window must be shown and its controls created before the viewer can render and
			// print.
			w.Show();
			w.CreateControl();
			w.crystalReportViewer1.RefreshReport();
			// Moving to the last page and back to the first makes the viewer format every page, so
			// the whole report is ready before PrintReport runs.
			w.crystalReportViewer1.ShowLastPage();
			w.crystalReportViewer1.ShowFirstPage();
			w.crystalReportViewer1.PrintReport();
			w.Close();
		}
	}
}
