using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Base of the report presentations: a print preview tool bar over the report control a
	/// subclass creates (CreateViewerControl). The report is built (RefreshReport, ShowReport)
	/// when the presentation is set, or, for a report with a filter, when the filter is applied
	/// (Generated), and again on each Requery.
	/// </summary>
	public class ReportViewer : UserControl, IBrowserControl, IPresentationControl, IPrintable, ICommandHandler
	{
		protected PrintPreviewToolBar tb;
		protected Control viewer;
		protected Presentation presentation;

		private CommandManager commandManager;
		private AdfCommand dataBrowseCommand;
		private bool generated;

		public ReportViewer()
		{
			if (App.IsCreated)
			{
				commandManager = new CommandManager(this, App.ValidateRuntimeInfo());
				tb = new PrintPreviewToolBar(commandManager);
				tb.Dock = DockStyle.Top;
				Controls.Add(tb);
				commandManager.Executed += new CommandEventHandler(commandManager_Executed);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Presentation Presentation
		{
			get { return presentation; }
			set
			{
				presentation = value;
				dataBrowseCommand = null;
				if (presentation != null)
				{
					if (viewer == null)
					{
						CreateViewerControl();
					}
					// a report with a filter waits until the filter is applied
					if (presentation.Layout == null || presentation.Layout.Filter == null)
					{
						generated = true;
					}
					Requery();
				}
			}
		}

		/// <summary>
		/// Whether the report is built on Requery; set when the user applies the filter.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Generated
		{
			get { return generated; }
			set { generated = value; }
		}

		protected FrameWindowBase ParentFrame
		{
			get { return FindForm() as FrameWindowBase; }
		}

		/// <summary>
		/// The presentation's browse command, which gets the report's data.
		/// </summary>
		public AdfCommand DataBrowseCommand
		{
			get
			{
				if (dataBrowseCommand == null && presentation != null && presentation.DataProvider != null)
				{
					dataBrowseCommand = presentation.DataProvider.GetCommand(DataCommandRole.Browse);
				}
				return dataBrowseCommand;
			}
		}

		/// <summary>
		/// Puts the control a subclass has created in viewer under the tool bar.
		/// </summary>
		protected virtual void CreateViewerControl()
		{
			if (viewer != null)
			{
				viewer.Dock = DockStyle.Fill;
				Controls.Add(viewer);
				viewer.BringToFront();
			}
		}

		/// <summary>
		/// Loads the report and its data.
		/// </summary>
		protected virtual void RefreshReport()
		{
		}

		/// <summary>
		/// Shows the loaded report.
		/// </summary>
		protected virtual void ShowReport()
		{
		}

		protected virtual void PrintReport(bool immediate)
		{
		}

		protected virtual bool CanPrintReport()
		{
			return false;
		}

		/// <summary>
		/// Handles a command of the tool bar or the frame; true when handled.
		/// </summary>
		protected virtual bool ExecuteCommandBarCommand(CommandEventArgs e)
		{
			return false;
		}

		private void commandManager_Executed(object sender, CommandEventArgs e)
		{
			try
			{
				if (!e.Handled && ExecuteCommandBarCommand(e))
				{
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		#region IBrowserControl

		/// <summary>
		/// Builds the report again from fresh data (when it is generated).
		/// </summary>
		public void Requery()
		{
			if (!generated || presentation == null || ParentFrame == null)
			{
				return;
			}
			using (new WaitCursor())
			{
				if (DataBrowseCommand != null)
				{
					ParentFrame.InvokeDataRequest(DataBrowseCommand);
				}
				RefreshReport();
				ShowReport();
			}
		}

		public int RecordCount
		{
			get { return 0; }
		}

		public bool HasSelection
		{
			get { return false; }
		}

		public int SelectionCount
		{
			get { return 0; }
		}

		public int Row
		{
			get { return 0; }
			set { }
		}

		public ICollection GetSelectedItems()
		{
			return new IDataItem[0];
		}

		public void Reset()
		{
		}

		public event EventHandler SelectionChanged
		{
			add { }
			remove { }
		}

		#endregion

		#region IPresentationControl

		public IDataItem PrimarySelection
		{
			get { return null; }
		}

		public IDictionary PresentationDefaults
		{
			get { return null; }
		}

		public Command[] Actions
		{
			get { return null; }
		}

		#endregion

		#region IPrintable

		public bool CanPreview()
		{
			return false;
		}

		public bool CanPrint()
		{
			return viewer != null && CanPrintReport();
		}

		public void Print(bool immediate)
		{
			PrintReport(immediate);
		}

		public void PrintPreview()
		{
			throw new NotSupportedException();
		}

		#endregion

		#region ICommandHandler

		void ICommandHandler.OnCommandExecuted(CommandEventArgs e)
		{
			commandManager_Executed(this, e);
		}

		void ICommandHandler.OnQueryCommandText(QueryCommandTextEventArgs e)
		{
		}

		void ICommandHandler.OnUpdateUI()
		{
			FrameWindowBase frame = ParentFrame;
			if (frame != null && frame.CommandManager != null)
			{
				bool ready = viewer != null && CanPrintReport();
				frame.CommandManager.EnableCommand(Commands.ExportID, ready);
				frame.CommandManager.EnableCommand(Commands.ExportToExcelID, ready);
				frame.CommandManager.EnableCommand(Commands.ExportToWordID, ready);
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && commandManager != null)
			{
				commandManager.Executed -= new CommandEventHandler(commandManager_Executed);
				commandManager.Dispose();
				commandManager = null;
			}
			base.Dispose(disposing);
		}
	}
}
