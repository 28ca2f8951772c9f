/*
 * Shows a print document in a preview window that takes the place of the main form, with a toolbar
 * of paging, zoom, print and page-setup commands. The form creates a CommandManager, gives it to a
 * PrintPreviewToolBar and handles its Executed event to move the preview control's start page,
 * change the zoom, print, or rerun page setup. The toolbar listens to the same manager to keep its
 * page label, zoom text and command enabled states in step. Page settings accepted in the setup
 * dialog are kept in session state and applied to the next document shown. Show(Form,
 * PrintDocument) hides the caller's form, and closing the preview shows it again with the
 * preview's window state and bounds.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Printing;
using System.Windows.Forms;

using ComponentResourceManager = System.ComponentModel.ComponentResourceManager;
using ContextMenu = System.Windows.Forms.ContextMenu;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using GridEXPrintDocument = Janus.Windows.GridEX.GridEXPrintDocument;
using Icon = System.Drawing.Icon;
using Label = System.Windows.Forms.Label;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using RightToLeft = System.Windows.Forms.RightToLeft;
using SchedulePrintDocument = Janus.Windows.Schedule.SchedulePrintDocument;
using SystemColors = System.Drawing.SystemColors;
using TimeLinePrintDocument = Janus.Windows.TimeLine.TimeLinePrintDocument;
using ToolBarButton = Garrotro.Adf.UI.ToolBar.ToolBarButton;

using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.ToolBar;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.UI
{
	#region PrintPreview

	/// <summary>
	/// Preview window. It must be opened through Show(Form, PrintDocument), because OnClosed uses
	/// the main form stored there.
	/// </summary>
	internal class PrintPreview : Form
	{
		public PrintPreview()
		{
            InitializeComponent();

			// The toolbar must be built after the manager exists, because its constructor attaches
			// its commands to this manager and subscribes to its events.
			commandManager = new CommandManager(this, App.ValidateRuntimeInfo());
			tb = new PrintPreviewToolBar(commandManager);
			tb.PageSetupVisible = true;
			Controls.Add(tb);

			// The toolbar subscribed to the same event in its constructor, so one command
			// execution reaches both handlers.
			commandManager.Executed += new CommandEventHandler(commandManager_Executed);
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// Disposing the manager first means the toolbar, disposed later by base.Dispose as
				// a child control, can see the manager's Disposed flag and skip removing its
				// command group.
				commandManager.Executed -= new CommandEventHandler(commandManager_Executed);
				commandManager.Dispose();
                commandManager = null;
			}
			
            base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( PrintPreview ) );
            this.previewControl = new System.Windows.Forms.PrintPreviewControl( ) ;
            this.PageSetupDialog1 = new System.Windows.Forms.PageSetupDialog( ) ;
            this.SuspendLayout( ) ;
            // 
            // previewControl
            // 
            this.previewControl.AutoZoom = false ;
            this.previewControl.BackColor = System.Drawing.SystemColors.ControlLight ;
            resources.ApplyResources( this.previewControl, "previewControl" ) ;
            this.previewControl.Name = "previewControl" ;
            this.previewControl.UseAntiAlias = true ;
            this.previewControl.Zoom = 1 ;
            // 
            // PageSetupDialog1
            // 
            this.PageSetupDialog1.EnableMetric = true ;
            // 
            // PrintPreview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None ;
            resources.ApplyResources( this, "$this" ) ;
            this.Controls.Add( this.previewControl ) ;
            this.Name = "PrintPreview" ;
            this.ResumeLayout( false ) ;
        }

        /// <summary>
        /// Rebuilds the preview control after page setup has re-laid-out a document. The new
        /// control has the same settings as InitializeComponent, so the view returns to zoom 1 on
        /// page 1. Unlike Show, this keeps a page count of 0 as it is, so the label then shows
        /// "(нет)".
        /// </summary>
        private void RecreatePreviewControl(PrintDocument printDocument)
        {
            if( this.previewControl != null )
            {
                // The old control is removed from Controls before it is disposed, so the form
                // never keeps a disposed child.
                Controls.Remove(previewControl);
                previewControl.Dispose();
                previewControl = null;
            }
            ComponentResourceManager resources = new ComponentResourceManager( typeof( PrintPreview ) );
            this.previewControl = new PrintPreviewControl( ) ;
            this.previewControl.AutoZoom = false ;
            this.previewControl.BackColor = System.Drawing.SystemColors.ControlLight ;
            resources.ApplyResources( this.previewControl, "previewControl" ) ;
            this.previewControl.Name = "previewControl" ;
            this.previewControl.UseAntiAlias = true ;
            this.previewControl.Zoom = 1 ;

            Controls.Add(previewControl);

			// The new control gets a fresh context menu, because the old menu went away with the
			// disposed control.
			previewControl.ContextMenu = tb.CreateContextMenu();

			tb.PageNumber = 1;
            IPrintDocument ipd = printDocument as IPrintDocument;
			if (ipd != null)
				tb.PageCount = ipd.PageCount;
            // The document is assigned last, after the page count is known, so the toolbar state
            // is ready when the control starts rendering pages.
            previewControl.Document = printDocument;	
        }

		/// <summary>
		/// Opens the preview for a document in place of the main form. Saved page settings are
		/// applied to the document before the control receives it, so the first rendering already
		/// uses them.
		/// </summary>
		public void Show(Form mainForm, PrintDocument printDocument)
		{
			this.mainForm = mainForm;
			this.printDocument = printDocument;
		    // This is the same session key that the page-setup handler writes a cloned
		    // PageSettings to, so settings carry over between previews within the session.
		    object printPreviewPageSettings = App.Session.State["Adf:PrintPreview:PageSettings"];
            if (printPreviewPageSettings != null)
            {
                this.printDocument.DefaultPageSettings = (PageSettings) printPreviewPageSettings;
            }
		    previewControl.Document = printDocument;
			previewControl.AutoZoom = true;

			Text = SR.GetString("PreviewTitle") + " - " + printDocument.DocumentName;

			// The main form's size is copied after scaling, so a normal-state preview opens
			// exactly over the main form.
			SystemParameters.Scale(this);

			if( mainForm.WindowState == FormWindowState.Normal )
			{
				Location = mainForm.Location;
				Size = mainForm.Size;
			}
			else
			{
				WindowState = mainForm.WindowState;
			}

			tb.PageNumber = 1;
			IPrintDocument ipd = this.printDocument as IPrintDocument;
            // A page count of 0 is mapped to -1, which means "unknown". Example: ipd.PageCount of
            // 0 gives tb.PageCount -1, so Next/Last stay enabled and the label shows only the page
            // number.
            if(ipd != null)
			    tb.PageCount = ipd.PageCount == 0 ? -1:ipd.PageCount;
			else
				tb.PageCount = -1;

			// The preview is shown before the main form is hidden, so the application is not left
			// with no visible form in between.
			Show();

			mainForm.Hide();

			// ExportVisible is cleared before the context menu is built, so this menu has no
			// Export item. The preview control's context menu is set here because none was
			// attached in the constructor.
			tb.ExportVisible = false;

			previewControl.ContextMenu = tb.CreateContextMenu();
		}

		/// <summary>
		/// Hands the window state and, in normal state, the bounds back to the main form. It then
		/// shows the main form between BeginUpdate and EndUpdate, and EndUpdate runs even if Show
		/// throws.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			mainForm.WindowState = WindowState;

			if( WindowState == FormWindowState.Normal )
			{
				mainForm.Bounds = Bounds;
			}

			Common.BeginUpdate(mainForm);
			try
			{
				mainForm.Show();
			}
			finally
			{
				Common.EndUpdate(mainForm);
			}
		}

		/// <summary>
		/// Handles every command this manager executes. Only the preview group, Print and PageSetup
		/// are handled here, and each is marked Handled. Any non-critical exception is shown to the
		/// user instead of propagating, and critical ones are rethrown.
		/// </summary>
		private void commandManager_Executed(object sender, CommandEventArgs e)
		{
			try
			{
				if (e.Command.CommandID.Guid == Commands.PrintPreviewGroup)
				{
					switch ((StandardCommandID) e.Command.CommandID.ID)
					{
						case StandardCommandID.GotoFirstPage:
							previewControl.StartPage = 0;
							// StartPage is zero-based while the toolbar page number is one-based,
							// so every navigation case adds 1.
							tb.PageNumber = previewControl.StartPage + 1;
							break;

						case StandardCommandID.GotoLastPage:
							// When the count is known, the last page is reached directly. Example:
							// PageCount 7 gives StartPage 6 and label "7 из 7".
							if (tb.PageCount >= 0)
							{
								previewControl.StartPage = tb.PageCount - 1;
								tb.PageNumber = previewControl.StartPage + 1;
							}
							else
							{
								// When the count is unknown, StartPage is stepped forward until
								// the control stops accepting larger values. The last value
								// reached then gives both the page number and the now-known count,
								// which also disables Next/Last.
								int currentPage = previewControl.StartPage;
								while (true)
								{
									previewControl.StartPage++;
									int newPage = previewControl.StartPage;
									if (newPage == currentPage) break;
									currentPage = newPage;
								}

								tb.PageNumber = currentPage + 1;
								tb.PageCount = currentPage + 1;
							}
							break;

						case StandardCommandID.GotoPreviousPage:
							previewControl.StartPage--;
							tb.PageNumber = previewControl.StartPage + 1;
							break;

						case StandardCommandID.GotoNextPage:
							previewControl.StartPage++;
							tb.PageNumber = previewControl.StartPage + 1;
							break;

						case StandardCommandID.ZoomOut:
							// The factor is first rounded down to a multiple of 25, then moved one
							// step. Example: 110 gives 110/25*25 = 100, then 75. The ZoomFactor
							// setter clamps the result to 25..200, and the control zoom is then
							// read back from it.
							tb.ZoomFactor = ((tb.ZoomFactor / 25) * 25) - 25;
							previewControl.AutoZoom = false;
							previewControl.Zoom = tb.ZoomFactor / 100.0;
							break;

						case StandardCommandID.ZoomIn:
							// Example: 110 gives 100 + 25 = 125. From 200 the result 225 is
							// clamped back to 200, though ZoomIn is disabled at that value.
							tb.ZoomFactor = ((tb.ZoomFactor / 25) * 25) + 25;
							previewControl.AutoZoom = false;
							previewControl.Zoom = tb.ZoomFactor / 100.0;
							break;

						case StandardCommandID.BestFit:
							// When the BestFit command is checked, the control fits one whole page
							// with AutoZoom. Otherwise it returns to the zoom shown in the
							// toolbar.
							if (commandManager.Commands[Commands.BestFitID].Checked)
							{
								previewControl.AutoZoom = true;
								previewControl.Rows = 1;
								previewControl.Columns = 1;
							}
							else
							{
								previewControl.AutoZoom = false;
								previewControl.Zoom = tb.ZoomFactor / 100.0;
							}
							break;

						case StandardCommandID.ActualSize:
							previewControl.AutoZoom = false;
							previewControl.Zoom = 1;
							// The toolbar handler for ActualSize, ZoomIn and ZoomOut also clears
							// the BestFit check, so both views of the zoom agree.
							tb.ZoomFactor = 100;
							break;

						case StandardCommandID.ClosePreview:
							Close();
							break;
					}
					e.Handled = true;
				}
				else if (e.Command.CommandID == Commands.PrintID)
				{
					try
					{
						// The document printed is the one currently in the control. A print
						// failure is shown here and still marked handled, so the outer catch does
						// not see it.
						previewControl.Document.Print();
					}
					catch (Exception exc)
					{
						App.ShowError(exc);
					}
					e.Handled = true;
				}
				else if (e.Command.CommandID == Commands.PageSetupID)
				{
					// The dialog edits the document's own settings. The Document link is cleared
					// after OK and before the settings are cloned, so the clone stored in the
					// session is a separate copy that later edits will not change.
					PageSetupDialog1.Document = previewControl.Document;
					if (PageSetupDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						PageSetupDialog1.Document = null;
						App.Session.State["Adf:PrintPreview:PageSettings"] = PageSetupDialog1.PageSettings.Clone();
						PrintDocument document = previewControl.Document;
						// GridEX and TimeLine documents must be prepared again to lay out pages
						// under the new settings. The control is detached first and then rebuilt
						// by RecreatePreviewControl, which resets the page number and count.
						// Schedule documents are only assigned again below.
						GridEXPrintDocument d = document as GridEXPrintDocument;
						if (d != null)
						{
							previewControl.Document = null;
							d.PrepareDocument();
							RecreatePreviewControl(document);
						}
						else if (document is SchedulePrintDocument)
						{
						}
						else if (document is TimeLinePrintDocument)
						{
							previewControl.Document = null;
							((TimeLinePrintDocument)document).PrepareDocument();
							RecreatePreviewControl(document);
						}
						else
						    throw new InvalidOperationException();
						previewControl.Document = document;
					}
					e.Handled = true;
				}
			}
			catch( Exception ex )
			{
				// Critical exceptions are rethrown with the original stack. All others become an
				// error message, so a failing command never closes the preview.
				if( Common.IsCriticalException(ex) )
				{
					throw;
				}

				App.ShowError(ex);
			}
		}

        /// <summary>
        /// Dialog used by the PageSetup command. Its EnableMetric setting is turned on in
        /// InitializeComponent.
        /// </summary>
        private PageSetupDialog PageSetupDialog1;
		private Garrotro.Adf.CommandBars.CommandManager  commandManager;
		private PrintPreviewControl          previewControl;
		private PrintPreviewToolBar          tb;
		/// <summary>
		/// The document passed to Show. Later commands read the document from
		/// previewControl.Document instead, because page setup may rebuild the control.
		/// </summary>
		private PrintDocument                printDocument;
		private Form                         mainForm;
	}

	#endregion

	#region PrintPreviewToolBar

	/// <summary>
	/// Toolbar for the preview. It works on its own clones of the application commands, so
	/// enabling, disabling or checking them here does not affect the application-wide commands. The
	/// page label and zoom text box are real controls placed over placeholder buttons.
	/// </summary>
	public class PrintPreviewToolBar : ToolBar.ToolBar
	{
		public PrintPreviewToolBar(CommandManager commandManager)
		{
			this.commandManager = commandManager;

			// Attach the cloned toolbar commands to our own private command group.
			CommandCollection commands = commandManager.Commands;
			// The clones are attached under a group GUID that is new for each toolbar instance, so
			// Dispose can remove exactly this toolbar's commands from a shared manager.
			foreach (Command command in toolBarCommands)
				commands.Attach(command, groupGuid);

			// Create the button objects.
			this.buttonPrint        = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.PrintID]);
			this.buttonPageSetup    = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.PageSetupID]);
			buttonPageSetup.ShowText = true;
			buttonPageSetup.Visible = false;
			this.buttonGotoFirstPage = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.GotoFirstPageID]);
			buttonGotoFirstPage.BeginGroup = true;
			ToolBarButton buttonGotoPreviousPage = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.GotoPreviousPageID]);
			// The buttons bound to the Empty command are placeholders. Page text first, an unnamed
			// middle one and page text last make up the area for labelPageNumber, and the two zoom
			// placeholders make up the area for textZoomFactor.
			buttonPageTextFirst     = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.EmptyID]);
			buttonPageTextLast      = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.EmptyID]);
			ToolBarButton buttonGotoNextPage = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.GotoNextPageID]);
			ToolBarButton buttonGotoLastPage = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.GotoLastPageID]);
			this.buttonZoomOut      = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.ZoomOutID]);
			buttonZoomOut.BeginGroup = true;
			buttonZoomFirst         = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.EmptyID]);
			buttonZoomLast          = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.EmptyID]);
			this.buttonZoomIn       = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.ZoomInID]);
			this.buttonActualSize   = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.ActualSizeID]);
			this.buttonBestFit      = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.BestFitID]);
			this.buttonClose        = new Garrotro.Adf.UI.ToolBar.ToolBarButton(commands[Commands.ClosePreviewID]);
			buttonClose.BeginGroup = true;
			buttonClose.ShowText = true;

			// Add the buttons.
			Buttons.AddRange( new ToolBarButton[] { this.buttonPrint,        this.buttonPageSetup,
													this.buttonGotoFirstPage, buttonGotoPreviousPage, buttonPageTextFirst, new ToolBarButton(commands[Commands.EmptyID]), buttonPageTextLast, 
                                                    buttonGotoNextPage,	      buttonGotoLastPage,     buttonZoomOut,
													buttonZoomFirst,          buttonZoomLast,         buttonZoomIn,
													this.buttonActualSize,    this.buttonBestFit,     this.buttonClose } );

			textZoomFactor  = new TextBoxEx();
			labelPageNumber = new Label();
			Controls.AddRange(new System.Windows.Forms.Control[] { textZoomFactor, labelPageNumber });
			textZoomFactor.AutoSize = false;
			textZoomFactor.Name = "textZoomFactor";
			textZoomFactor.ReadOnly = true;
			textZoomFactor.BackColor = SystemColors.Window;
			// A 1x1 size is only a starting value. OnLayout sets the real bounds from the
			// placeholder buttons once they have rectangles.
			textZoomFactor.Size = new System.Drawing.Size(1, 1);
			textZoomFactor.TabIndex = 0;
			textZoomFactor.TabStop = false;
			textZoomFactor.Text = "100%";
			labelPageNumber.Name = "labelPageNumber";
			labelPageNumber.TabIndex = 1;
			labelPageNumber.Size = new System.Drawing.Size(1, 1);
			labelPageNumber.Text = "(нет)";
			labelPageNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			commandManager.Executed += new CommandEventHandler(this.commandManager_Executed);
			commandManager.Disposed += new EventHandler(commandManager_Disposed);
			
			// Set last, because adding buttons and controls above can cause layout before the
			// placeholder fields are all assigned.
			initialized = true;
		}

		/// <summary>
		/// Remove the group we attached.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Skipped when the manager has raised Disposed. PrintPreview disposes the manager
			// before its child controls, so the group would otherwise be removed from a disposed
			// manager.
			if (disposing && CommandManager != null && !commandManagerDisposed)
				CommandManager.Commands.RemoveGroup(groupGuid);

			base.Dispose(disposing);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			if (initialized)
			{
				try
				{
					Rectangle rectZoomFirst   = this.buttonZoomFirst.Rectangle;
					Rectangle rectZoomLast    = this.buttonZoomLast.Rectangle;
					// Each overlay spans from the left edge of its first placeholder to the right
					// edge of its last, inset by 1 pixel on every side. Example: first X=100 and
					// last Right=160 give X=101 and width 58.
					textZoomFactor.SetBounds(rectZoomFirst.X + 1, rectZoomFirst.Y + 1, rectZoomLast.Right - rectZoomFirst.X - 2, rectZoomLast.Bottom - rectZoomFirst.Y - 2);
					Rectangle rectPageTextFirst = buttonPageTextFirst.Rectangle;
					Rectangle rectPageTextLast  = buttonPageTextLast.Rectangle;
					labelPageNumber.SetBounds(rectPageTextFirst.X + 1, rectPageTextFirst.Y + 1, rectPageTextLast.Right - rectPageTextFirst.X - 2, rectPageTextLast.Bottom - rectPageTextFirst.Y - 2);
				}
				catch {}
			}
		}
		
		/// <summary>
		/// A negative count means the total is unknown. Setting an equal value does not refresh the
		/// label or command states.
		/// </summary>
		public int PageCount
		{
			get { return pageCount; }
			set { if (pageCount != value) { pageCount = value; UpdatePageNumberText(); } }
		}
		
		public int PageNumber
		{
			get { return pageNumber; }
			set { if (pageNumber != value) { pageNumber = value; UpdatePageNumberText(); } }
		}

		/// <summary>
		/// Percent zoom, clamped to 25..200 before comparison. At each limit the command that would
		/// pass it is disabled, and the text box shows the stored value, for example "125%".
		/// </summary>
		public int ZoomFactor
		{
			get { return zoomFactor; }

			set
			{
				if (value > 200) value = 200;
				if (value <  25) value =  25;

				if (zoomFactor != value)
				{
					zoomFactor = value;
					commandManager.EnableCommand(Commands.ZoomInID,  zoomFactor < 200);
					commandManager.EnableCommand(Commands.ZoomOutID, zoomFactor >  25);

					textZoomFactor.Text = string.Format("{0}%", zoomFactor);
				}
			}
		}

		/// <summary>
		/// Recomputes paging command states and the label from pageNumber and pageCount. Next and
		/// Last stay enabled while the count is unknown (negative). The label shows "(нет)" for
		/// page or count 0, only the number for an unknown count, and "3 из 7" style text
		/// otherwise.
		/// </summary>
		private void UpdatePageNumberText()
		{
			commandManager.EnableCommand( Commands.GotoFirstPageID, pageNumber > 1 );
			commandManager.EnableCommand( Commands.GotoPreviousPageID, pageNumber > 1 );
			commandManager.EnableCommand( Commands.GotoNextPageID, pageNumber < pageCount || pageCount < 0 );
			commandManager.EnableCommand( Commands.GotoLastPageID, pageNumber < pageCount || pageCount < 0 );

			if (pageNumber == 0 || pageCount == 0)
				labelPageNumber.Text = "(нет)";
			else
				if (pageCount < 0)
					labelPageNumber.Text = string.Format("{0}", pageNumber);
				else
					labelPageNumber.Text = string.Format("{0} из {1}", pageNumber, pageCount);
		}

		/// <summary>
		/// Builds a new menu from this toolbar's cloned commands on each call, so each preview
		/// control gets its own items. Export and Close items follow ExportVisible and CloseVisible
		/// at the moment of the call.
		/// </summary>
		public ContextMenu CreateContextMenu()
		{
			CommandCollection commands = commandManager.Commands;

			ContextMenu contextMenu = new ContextMenu();
			contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.PrintID   ]),
				MenuItem.Separator });

			if (ExportVisible)
				contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
					new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.ExportID   ]),
					MenuItem.Separator });

			contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.GotoFirstPageID    ]),
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.GotoPreviousPageID ]),
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.GotoNextPageID     ]),
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.GotoLastPageID     ]),
				MenuItem.Separator,
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.ZoomOutID    ]),
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.ZoomInID     ]),
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.ActualSizeID ]),
				new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.BestFitID    ])});

			if (CloseVisible)
				contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
					MenuItem.Separator,
					new Garrotro.Adf.CommandBars.MenuItem(commands[ Commands.ClosePreviewID ])});

			return contextMenu;
		}

        /// <summary>
        /// Same layout as CreateContextMenu, but built from ToolStrip items for hosts that use
        /// ContextMenuStrip.
        /// </summary>
        public ContextMenuStrip CreateContextMenuStrip()
		{
			CommandCollection commands = commandManager.Commands;

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            contextMenuStrip.Items.Add(new MainMenuStrip.TSMenuItem(commands[Commands.PrintID]));
            contextMenuStrip.Items.Add(new MainMenuStrip.TSSeparator());

            if (ExportVisible)
            {
                contextMenuStrip.Items.Add(new MainMenuStrip.TSMenuItem(commands[Commands.ExportID]));
                contextMenuStrip.Items.Add(new MainMenuStrip.TSSeparator());
            }

            contextMenuStrip.Items.AddRange(new MainMenuStrip.TSMenuItem[] {
                new MainMenuStrip.TSMenuItem(commands[ Commands.GotoFirstPageID    ]),
                new MainMenuStrip.TSMenuItem(commands[ Commands.GotoPreviousPageID ]),
                new MainMenuStrip.TSMenuItem(commands[ Commands.GotoNextPageID     ]),
                new MainMenuStrip.TSMenuItem(commands[ Commands.GotoLastPageID     ])});

            contextMenuStrip.Items.Add(new MainMenuStrip.TSSeparator());

            contextMenuStrip.Items.AddRange(new MainMenuStrip.TSMenuItem[] {
                new MainMenuStrip.TSMenuItem(commands[ Commands.ZoomOutID    ]),
                new MainMenuStrip.TSMenuItem(commands[ Commands.ZoomInID     ]),
                new MainMenuStrip.TSMenuItem(commands[ Commands.ActualSizeID ]),
                new MainMenuStrip.TSMenuItem(commands[ Commands.BestFitID    ])});

            if (CloseVisible)
            {
                contextMenuStrip.Items.Add(new MainMenuStrip.TSSeparator());
                contextMenuStrip.Items.Add(new MainMenuStrip.TSMenuItem(commands[ Commands.ClosePreviewID ]));
            }

            return contextMenuStrip;
		}

		/// <summary>
		/// Any explicit zoom command clears the BestFit check. A later BestFit execution then tests
		/// that check to decide between auto zoom and the toolbar zoom factor.
		/// </summary>
		private void commandManager_Executed(object sender, CommandEventArgs e)
		{
			CommandID commandID = e.Command.CommandID;
			if (commandID == Commands.ZoomInID || commandID == Commands.ZoomOutID || commandID == Commands.ActualSizeID)
				commandManager.Commands[Commands.BestFitID].Checked = false;
		}

		public CommandManager	CommandManager	{ get { return commandManager; } }

		public bool				CloseVisible	{ get { return buttonClose.Visible; } set { buttonClose.Visible = value; } }

		/// <summary>
		/// There is no Export button, so this flag only changes context menus built after it is
		/// set.
		/// </summary>
		public bool				ExportVisible	{ get { return exportVisible; } set { exportVisible = value; } }

		/// <summary>
		/// The group break before the navigation buttons follows the Print button's visibility.
		/// </summary>
		public bool				PrintVisible	{ get { return buttonPrint.Visible; } set { buttonPrint.Visible = value; buttonGotoFirstPage.BeginGroup = value; } }

		public bool				PageSetupVisible{ get { return buttonPageSetup.Visible; } set { buttonPageSetup.Visible = value; } }

		/// <summary>
		/// Recorded so that Dispose does not touch a manager that has already been disposed.
		/// </summary>
		private void commandManager_Disposed(object sender, EventArgs e)
		{
			commandManagerDisposed = true;
		}

		/// <summary>
		/// Per-instance clones of the application commands, made when the toolbar is constructed.
		/// They include Empty for the placeholders and Export for the context menus.
		/// </summary>
		private Command[] toolBarCommands = new Command[]
		{
			ApplicationCommandCollection.Instance[Commands.EmptyID].Clone(),
			ApplicationCommandCollection.Instance[Commands.PrintID].Clone(),
			ApplicationCommandCollection.Instance[Commands.PageSetupID].Clone(),
			ApplicationCommandCollection.Instance[Commands.GotoFirstPageID].Clone(),
			ApplicationCommandCollection.Instance[Commands.GotoPreviousPageID].Clone(),
			ApplicationCommandCollection.Instance[Commands.GotoNextPageID].Clone(),
			ApplicationCommandCollection.Instance[Commands.GotoLastPageID].Clone(),
			ApplicationCommandCollection.Instance[Commands.ZoomOutID].Clone(),
			ApplicationCommandCollection.Instance[Commands.ZoomInID].Clone(),
			ApplicationCommandCollection.Instance[Commands.BestFitID].Clone(),
			ApplicationCommandCollection.Instance[Commands.ActualSizeID].Clone(),
			ApplicationCommandCollection.Instance[Commands.ClosePreviewID].Clone(),
			ApplicationCommandCollection.Instance[Commands.ExportID].Clone()
		};

		private ToolBarButton        buttonPrint;
		private ToolBarButton        buttonPageSetup;
		private ToolBarButton        buttonGotoFirstPage;
		private ToolBarButton        buttonPageTextFirst;
		private ToolBarButton        buttonPageTextLast;
		private ToolBarButton        buttonZoomFirst;
		private ToolBarButton        buttonZoomLast;
		private ToolBarButton        buttonZoomIn;
		private ToolBarButton        buttonZoomOut;
		private ToolBarButton        buttonActualSize;
		private ToolBarButton        buttonBestFit;
		private ToolBarButton        buttonClose;

		/// <summary>
		/// A fresh GUID per toolbar keeps its attached command group distinct from any other
		/// toolbar on the same manager.
		/// </summary>
		private Guid                 groupGuid = Guid.NewGuid();
		private bool                 initialized;
		private CommandManager       commandManager;
        private System.Windows.Forms.Label labelPageNumber;
        private TextBoxEx textZoomFactor;

		/// <summary>
		/// Both counters start at 0, which the label shows as "(нет)" until the preview sets them.
		/// A negative pageCount means the total is unknown.
		/// </summary>
		private int   pageCount;
		private int   pageNumber;
		/// <summary>
		/// Starts at 100 to match the "100%" text set in the constructor.
		/// </summary>
		private int   zoomFactor = 100;
		/// <summary>
		/// True by default, so context menus include Export unless the owner clears this, as Show
		/// does.
		/// </summary>
		private bool  exportVisible = true;
		private bool  commandManagerDisposed;
	}

	#endregion
}
