/*
 * Shows the user's to-do items in a grid beside a calendar and reloads them whenever the selected
 * date, the settings or a document operation changes. OnRequery builds a typed DataTable, fills it
 * from a stored procedure with a class bit mask and the calendar date, and binds it to the grid.
 * If the SQL call fails and reconnecting fails too, the application is marked offline. A left
 * press on a row whose class is in the time-entry list arms a drag, which starts after a 16-unit
 * move. A right click loads that row's item into dataItem and builds a menu with Open plus the
 * create-time-entry and create-expense commands that the row's class allows. The class GUID lists
 * come from the application's XML configuration, filtered by the user's rights.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Globalization;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.Security;
using Garrotro.Adf.UI;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.Dialogs;

using Garrotro.ProjectMate;
using Garrotro.ProjectMate.UI.Properties;

using Janus.Windows.GridEX;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// As an IFrameWindow it exposes the item loaded by the last right click as DataItem, so
	/// commands started from its context menu can act on that item.
	/// </summary>
	public class ToDoGadget : Garrotro.Adf.UI.Gadget, IFrameWindow
	{
		/// <summary>
		/// Client coordinates of the left press that armed a drag; MouseMove measures the drag
		/// distance from here.
		/// </summary>
		private Point startDragPosition;
		/// <summary>
		/// Row captured when the drag was armed; cleared on mouse-up.
		/// </summary>
		private GridEXRow dragRow;
		/// <summary>
		/// Row context menu; InitializeContextMenu rebuilds its items on every right click on a
		/// row.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextItemMenuStrip =
			new System.Windows.Forms.ContextMenuStrip();
		private ToolStripItem[] _toolStripItems;
		private ToolStripButton _buttonAutoPreview;
		/// <summary>
		/// True only between a qualifying left press and either the mouse-up or the start of the
		/// drag.
		/// </summary>
		private bool canDrag=false;
		/// <summary>
		/// Set by the application-wide document event and consumed in OnUpdateUI, so the reload
		/// waits for the next UI update.
		/// </summary>
		private bool _needRequery;
		/// <summary>
		/// Button of the last press, kept because the DoubleClick event does not report which
		/// button was used.
		/// </summary>
		private MouseButtons _button;
		/// <summary>
		/// Sorted column whose header was right-clicked; the remove-sorting menu item acts on it.
		/// </summary>
		private GridEXColumn _column;
		private System.ComponentModel.IContainer components;
		private GridEXPopup gridEX1;
		private Janus.Windows.Schedule.Calendar calendar1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripColumnHeader;
		private ToolStripMenuItem deleteSortingToolStripMenuItem;
		private CommandManager commandManager;
		/// <summary>
		/// Item loaded on right click; the Open and command handlers reset it to null when they
		/// finish.
		/// </summary>
		private IDataItem dataItem;
		private ICommandHandler commandHandler;
		
		/// <summary>
		/// Class GUIDs that may create time entries or expenses; filled by LoadLists and empty
		/// until then.
		/// </summary>
		private ArrayList _timeEntryGuids=new ArrayList();
		private ArrayList _timeExpenseGuids=new ArrayList();
		/// <summary>
		/// Only DynamicItem makes LoadLists fill the GUID lists; with StaticItem they keep their
		/// current contents.
		/// </summary>
		private ItemSourceType itemSourceType=ItemSourceType.DynamicItem;
		/// <summary>
		/// Value matched against the name attribute of a document element in the configuration XML;
		/// see LoadSubList.
		/// </summary>
		private string _timeEntrySource="TimeEntry";
		private string _timeExpenseSource="Expense";


		[DefaultValue(ItemSourceType.StaticItem)]
		public ItemSourceType ItemSourceType
		{
			get
			{
				return this.itemSourceType;
			}
			set
			{
				if(this.itemSourceType != value)
				{
					this.itemSourceType = value;
				}
			}
		}

		[DefaultValue("")]
		public string TimeEntrySource
		{
			get{return _timeEntrySource;}
			set
			{
				if(_timeEntrySource!=value)
				{
					_timeEntrySource=value;
				}
			}
		}

		[DefaultValue("")]
		public string TimeExpenseSource
		{
			get{return _timeExpenseSource;}
			set
			{
				if(_timeExpenseSource!=value)
				{
					_timeExpenseSource=value;
				}
			}
		}
		
		[Browsable(false)]
		public IDataItem PrimarySelection
		{
			get{return dataItem;}
		}

		internal ICommandHandler CommandHandler
		{
			get
			{
				return commandHandler;
			}
		}

		/// <summary>
		/// Creates a CommandHandler for this gadget on the first executed command and forwards that
		/// event and every later one to it; InitializeContextMenu subscribes this to both create
		/// commands.
		/// </summary>
		protected virtual void OnCommandExecuted(object sender, CommandEventArgs e)
		{
			if(commandHandler==null)
				commandHandler=new CommandHandler(this);
			commandHandler.OnCommandExecuted(e);
		}


		#region class constructors
		/// <summary>
		/// Designer controls and the auto-preview button are built here; data is only read later,
		/// in the Load handler.
		/// </summary>
		public ToDoGadget()
		{		
			InitializeComponent();
			Initialize();
		}
		/// <summary>
		/// Without a manager, CanExecuteCommand(CommandID) and ExecuteCommand return false.
		/// </summary>
		public ToDoGadget(CommandManager manager):this()
		{
			commandManager=manager;
		}
		#endregion

		private CommandManager CommManager
		{
			set{commandManager=value;}
		}


		public bool commandManagerIsInitialized()
		{
			if(commandManager == null)
			{
				return false;
			}
			else
				return true;
		}
		
		/// <summary>
		/// Runs once, because it detaches itself first. The project column gets a value list that
		/// maps project IDs to codes, sorted by Code.
		/// </summary>
		private void ToDoGadget_Load(object sender, EventArgs e)
		{
			gridEX1.Tooltip = new ToDoEntryPopup();
			this.Load -= new EventHandler(ToDoGadget_Load);
			try
			{
				calendar1.CurrentDate = DateTime.Today;
				GridEXColumn projectIdColumn = gridEX1.RootTable.Columns["ProjectID"];
				projectIdColumn.HasValueList = true;
				DataView project_dataview = App.ComboDataSources["Project"].GetDataView(null, "[Code]");
				projectIdColumn.ValueList.PopulateValueList(project_dataview, "ID", "Code");
				// Data is queried before the GUID lists load; if LoadLists throws, the lists stay
				// empty, so no drag or create commands are offered.
				OnRequery(null);
				LoadLists();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				// In finally, so the calendar and document events are hooked even when the initial
				// load failed; the calendar event is attached only after CurrentDate is set, so
				// that assignment cannot trigger a requery through this handler.
				calendar1.FirstMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
				calendar1.SelectionChanged += new System.EventHandler(this.calendar1_SelectionChanged);
				App.DocumentOperationCompleted += new Garrotro.Adf.DocumentOperationEventHandler(App_DocumentOperationCompleted);

				// Set the Auto-Preview setting
				this.gridEX1.RootTable.PreviewRow = this._buttonAutoPreview.Checked;
			}
		}
		/// <summary>
		/// A missing or non-bool setting leaves preview off. CheckedChanged is attached after
		/// Checked is set, so restoring the setting does not write it back.
		/// </summary>
		private void Initialize()
		{
			_buttonAutoPreview = new ToolStripButton(Resources.AutoPreviewText, Resources.autopreview);
			_buttonAutoPreview.CheckOnClick = true;
			_buttonAutoPreview.DisplayStyle = ToolStripItemDisplayStyle.Image;
			
			// Load the settings
			object autoPreview = App.Settings["TODOLIST_AUTOPREVIEW"];
			if (autoPreview is bool)
				_buttonAutoPreview.Checked = (bool)autoPreview;
			else
				_buttonAutoPreview.Checked = false;
			
			_buttonAutoPreview.CheckedChanged += new System.EventHandler(this._buttonAutoPreview_CheckedChanged);
			
			_toolStripItems = new ToolStripItem[] {_buttonAutoPreview};
		}


		/// <summary>
		/// Saves the toggle and shows or hides the grid's preview row right away.
		/// </summary>
		private void _buttonAutoPreview_CheckedChanged(object sender, System.EventArgs e)
		{
			// Save the setting
			App.Settings["TODOLIST_AUTOPREVIEW"] = _buttonAutoPreview.Checked;

			// Update the grid view
			this.gridEX1.RootTable.PreviewRow = this._buttonAutoPreview.Checked;
		}

		protected override ToolStripItem[] ToolStripItems
		{
			get
			{
				return _toolStripItems;
			}
		}
		/// <summary>
		/// Requeries only once the gadget has a parent form. Until then _needRequery stays true, so
		/// the reload happens on the first update after the gadget is hosted.
		/// </summary>
		protected override void OnUpdateUI()
		{
			if (!ParentForm.IsNull() && _needRequery)
			{
				OnRequery(null);
				_needRequery = false;
			}
			base.OnUpdateUI();
		}
		
		/// <summary>
		/// Only raises the flag; the reload itself runs later in OnUpdateUI.
		/// </summary>
		private void App_DocumentOperationCompleted(object sender, DocumentOperationEventArgs e)
		{
			try
			{
				_needRequery = true;
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}
		protected override bool SupportsRequery
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Reads the user's items of the classes the settings select, up to the day picked in the calendar.
		/// </summary>
		protected override void OnRequery(EventArgs e)
		{
			try
			{
				// A fresh table with a fixed schema is built on each query. The procedure receives
				// the Classes mask and only the date part of the calendar selection. A successful
				// fill sets App.Offline back to false.
				DataTable table = CreateDataTable();
				App.DataManager.FillDataTable(table, "pjm5ToDoBrowse", Classes, calendar1.SelectionStart.Date);
				App.Offline = false;
				gridEX1.SetDataBinding(table, string.Empty);
			}
			catch (SqlException)
			{
				// On an SQL failure the grid keeps its previous binding. A reconnect is tried only
				// if the application is not already offline, and it is marked offline only when
				// that attempt fails.
				if (!App.Offline)
					if (!App.TrySetOnline())
						App.Offline = true;
			}
		}
		protected override bool SupportsSettings
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Requeries only when the dialog returns OK, which makes Classes read the setting again.
		/// </summary>
		protected override void ChangeSettings()
		{
			using (ToDoSettings dlg = new ToDoSettings())
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					OnRequery(EventArgs.Empty);
				}
			}
		}
		private int Classes
		{
			get
			{
				object value = App.Settings["TODO_List_Settings"];
				if (value is int)
				{
					int settings = (int)value;
					bool? tasks = App.Session.EnabledTasks;
					if (!tasks.Value)
						settings &= ~4;
					if (!App.Session.EnabledServiceRequest.Value)
						settings &= ~32;
					return settings;
				}
				return 143;
			}
		}
		/// <summary>
		/// Column types must match the casts elsewhere: Class is unboxed as short and Flag as byte,
		/// so any other stored type makes those casts throw.
		/// </summary>
		private DataTable CreateDataTable()
		{
			return new DataTable()
			{
				Columns =
				{
					{ "Class", typeof(short) },
					{ "ID", typeof(int) },
					{ "State", typeof(int) },
					{ "Flag", typeof(Byte) },
					{ "Priority", typeof(int) },
					{ "DueDate", typeof(DateTime) },
					{ "ProjectID", typeof(int) },
					{ "FileAs", typeof(string) },
					{ "Comments", typeof(string) },
					{ "Created", typeof(DateTime) },
					{ "CreatedBy", typeof(int) },
					{ "Modified", typeof(DateTime) },
					{ "ModifiedBy", typeof(int) },
					{ "Timestamp", typeof(byte[]) },
					{ "Completed", typeof(int) }
				}
			};
		}
		private void calendar1_SelectionChanged(object sender, System.EventArgs e)
		{
			OnRequery(EventArgs.Empty);
		}
		/// <summary>
		/// Custom-paints the State and Flag columns. An icon is centered in a 16-pixel square; for
		/// example, a cell 40 wide puts the icon at X + 12. Handled is set only when an icon was
		/// found, so otherwise the grid paints normally.
		/// </summary>
		private void gridEX1_DrawGridArea(object sender, Janus.Windows.GridEX.DrawGridAreaEventArgs e)
		{
			// draw column header icon
			try
			{
				if (e.GridArea == OwnerDrawnArea.Cell)
				{
					if (e.Column.ColumnType == Janus.Windows.GridEX.ColumnType.Data && e.Row.RowType == Janus.Windows.GridEX.RowType.Record)
					{
						if (e.Row.DataRow.IsNotNull())
						{
							Graphics g = e.Graphics;
							GridEXCell cell = e.Row.Cells[e.Column];
							Rectangle r = e.Bounds;
							Image image = null;

							if (e.Column.DataMember == "State")
							{
								DataRowView data = (DataRowView)e.Row.DataRow;
								// The short class code selects the document, and the cell's State
								// value indexes that document's states to pick the icon.
								short cls = (short)data["Class"];
								Document document = App.DocumentManager.Documents[cls];
								image = document.States[(int)cell.Value].Image;

								// Paint the background
								g.FillRectangle(e.BackBrush, r);
							}
							else
							{
								if (e.Column.DataMember == "Flag")
								{
									// The same flag byte indexes both the color table and the flag
									// image table.
									int flag = (byte)cell.Value;
									Color c = DocumentSelector.GridImages.FlagColors[flag];
									using (SolidBrush b = new SolidBrush(c))
									{
										g.FillRectangle(b, r);
									}
									image = DocumentSelector.GridImages.Flags[flag];
								}
							}
							if (!image.IsNull())
							{
								g.DrawImageUnscaled(image, r.X + (r.Width - 16) / 2, r.Y + (r.Height - 16) / 2);
								e.Handled = true;
							}
						}
					}
				}
				else
				{
					if (e.GridArea == OwnerDrawnArea.Header)
					{
						Graphics g = e.Graphics;
						Rectangle r = e.Bounds;

						Bitmap bmp = null;
						// In the header, State gets the shared column-header bitmap and Flag gets
						// the first flag image; other headers are left to the grid.
						if (e.Column.DataMember == "State")
						{
							bmp = DocumentSelector.GridImages.ColumnHeader;
						}
						else
							if (e.Column.DataMember == "Flag")
						{
							bmp = DocumentSelector.GridImages.Flags[0];
						}

						if (!bmp.IsNull())
						{
							e.PaintBackground();
							int x = r.X + (r.Width - 16) / 2;
							int y = r.Y + (r.Height - 16) / 2;
							g.DrawImageUnscaled(bmp, x, y);
							e.Handled = true;
						}
					}
				}
			}
			catch (SqlException)
			{
				if (!App.Offline)
					if (!App.TrySetOnline())
						App.Offline = true;
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}
		/// <summary>
		/// Maps the short class code to a class GUID, loads the item by ID and opens it in a
		/// window; does nothing while offline.
		/// </summary>
		private void OpenSelectedItem(DataRowView dataRow)
		{
			if (!App.Offline)
			{
				object id = dataRow["ID"];
				short cls = (short)dataRow["Class"];
				Guid classGuid = App.DocumentManager.GetClassGuid(cls);
				IDataItem item = App.DocumentManager.Documents[classGuid].GetByID(id);
				App.WindowManager.Open(item, null);
			}
		}
		
		private void gridEX1_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Only left double clicks on a cell or caption text with a row under the cursor
				// open an item. Critical exceptions are rethrown; others are shown to the user.
				if (_button == MouseButtons.Left)
				{
					GridArea area = gridEX1.HitTest();
					// 9 - Cell, 16 - CaptionText
					if (area == GridArea.Cell || area == GridArea.CaptionText)
					{
						Point pt = gridEX1.PointToClient(Control.MousePosition);
						int pos = gridEX1.RowPositionFromPoint(pt.X, pt.Y);
						if (pos >= 0)
						{
							GridEXRow row = gridEX1.GetRow(pos);
							DataRowView data = (DataRowView)row.DataRow;
							OpenSelectedItem(data);
						}
					}
				}
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}
		
		private void gridEX1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				this._button = e.Button;

				// A drag is armed only when the create-time-entry command exists and is enabled,
				// the press hits a row, and that row's class GUID is in _timeEntryGuids.
				if(e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					Command cmdCreateTimeEntry = ApplicationCommandCollection.Instance["Pjm5.CreateTimeEntry"];
					if(cmdCreateTimeEntry != null
						&& cmdCreateTimeEntry.Enabled)
					{
						Point pt = new Point(e.X, e.Y);
						int pos = this.gridEX1.RowPositionFromPoint(pt.X, pt.Y);

						// 9 - Cell, 16 - CaptionText
						if (this.gridEX1.HitTest() == GridArea.Cell || this.gridEX1.HitTest() == GridArea.CaptionText)
						{
							if (pos >= 0)
							{
								GridEXRow row = this.gridEX1.GetRow(pos);
								DataRowView data = (DataRowView)row.DataRow;
								object id = data["ID"];
								short cls = (short)data["Class"];
								Guid classGuid = App.DocumentManager.GetClassGuid(cls);
								if(_timeEntryGuids.Contains(classGuid))
								{
									GridEXRow dragCol = this.gridEX1.GetRow();
									if(dragCol!= null && dragCol.RowType == RowType.Record)
									{
										this.canDrag = true;
										this.dragRow = dragCol;
										startDragPosition = new Point(e.X, e.Y);
									}
								}
							}
						}
					}
				} 
				
				if(e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					GridArea area = this.gridEX1.HitTest();
					//9 - Cell area (new row)
					//16 - CaptionText area (data row)
					//4 - ColumnHeader
					//Do not check for datarow rowtype metadata row when calculating mouse click position !!!
					switch (area)
					{
						case GridArea.Cell:
						case GridArea.CaptionText:
							Point pt = new Point(e.X, e.Y);
							int pos = this.gridEX1.RowPositionFromPoint(pt.X, pt.Y);
							if (pos >= 0)
							{
								GridEXRow row = this.gridEX1.GetRow(pos);
								DataRowView data = (DataRowView)row.DataRow;
								object id = data["ID"];
								short cls = (short)data["Class"];
								Guid classGuid = App.DocumentManager.GetClassGuid(cls);

								// While offline no item is loaded, so dataItem keeps its previous
								// value, but the menu is still built and shown for the class.
								if (!App.Offline)
								{
									dataItem = App.DocumentManager.Documents[classGuid].GetByID(id);
								}
								//enable Open, create time entry and expense items
								InitializeContextMenu(this.contextItemMenuStrip, classGuid);
								this.contextItemMenuStrip.Show(this.gridEX1, pt, ToolStripDropDownDirection.BelowRight);
							}
							break;
						case GridArea.ColumnHeader:
							this._column = this.gridEX1.ColumnFromPoint(e.X, e.Y);
							// The header menu appears only for a column that is currently sorted,
							// since its one item removes that sort.
							if (this._column.SortOrder != Janus.Windows.GridEX.SortOrder.None)
								this.contextMenuStripColumnHeader.Show(this.gridEX1, this.gridEX1.PointToClient(Control.MousePosition));
							break;
					}
				}
			}
			catch (SqlException)
			{
				if (!App.Offline)
					if (!App.TrySetOnline())
						App.Offline = true;
			}
		}

		/// <summary>
		/// Runs on every layout pass. DueDate is shown only when the grid is wider than 300, and it
		/// is sized to the current date-time in "g" format plus 4. ProjectID needs room for both;
		/// for example, a due width of 96 means a grid wider than 400.
		/// </summary>
		private void gridEX1_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			try
			{
				GridEXColumn dueDateColumn = gridEX1.RootTable.Columns["DueDate"];
				dueDateColumn.Visible = gridEX1.Width > 300;
				Size sizeDue = TextRenderer.MeasureText(DateTime.Now.ToString("g", CultureInfo.CurrentCulture), gridEX1.Font);
				dueDateColumn.Width = sizeDue.Width + 4;

				GridEXColumn projectIDColumn = gridEX1.RootTable.Columns["ProjectID"];
				bool projectVisible = gridEX1.Width > 300 + sizeDue.Width + 4;

				// The project width is reset to a quarter of FileAs only when the column changes
				// from hidden to shown, so a width the user set while it was visible is kept.
				if (!projectIDColumn.Visible)
				{
					if (projectVisible)
					{
						projectIDColumn.Width = gridEX1.RootTable.Columns["FileAs"].Width / 4;
					}
				}

				projectIDColumn.Visible = projectVisible;
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Removes the sort key of the column recorded by the last header right click.
		/// </summary>
		private void deleteSortingToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				//remove sorting from the column
				if (this._column != null && this._column.SortKey != null)
					this.gridEX1.RootTable.SortKeys.Remove(this._column.SortKey);
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
		}
	
		/// <summary>
		/// Each list is cleared and reloaded only when its source name is non-empty; an empty name
		/// leaves that list unchanged.
		/// </summary>
		private void LoadLists()
		{
			switch(this.itemSourceType)
			{
				case ItemSourceType.DynamicItem:
					string cultureName = Common.GetUICulture().Name;
					if(!String.IsNullOrEmpty(TimeEntrySource))
					{
						_timeEntryGuids.Clear();
						_timeEntryGuids.AddRange(LoadSubList(TimeEntrySource));
					}
					if(!String.IsNullOrEmpty(TimeExpenseSource))
					{
						_timeExpenseGuids.Clear();
						_timeExpenseGuids.AddRange(LoadSubList(TimeExpenseSource));
					}
					break;
					
				case ItemSourceType.StaticItem:
					break;
			}
		}
		
		/// <summary>
		/// Returns the GUIDs of the type nodes under the document element named by source. A type
		/// with no requires children is included, and so is one where the user has access to the
		/// right attribute of at least one requires. Types without a guid attribute are skipped.
		/// </summary>
		private ArrayList LoadSubList(string source)
		{
			ArrayList toolbarItems = new ArrayList();

			// Load Document types for the source given in the folder config file
			XmlDocument xml = Resolver.GetXmlDocument(App.BaseUri);

			XmlNodeList docTypes = xml.SelectNodes(string.Format("/*/document-types/document[@name='{0}']/type", source));

			foreach(XmlNode node in docTypes)
			{
				// Get a list of requirements for this feature
				XmlNodeList reqs = node.SelectNodes("requires");
				// By default, it meets the requirements...
				bool hasRights = (reqs.Count == 0);

				foreach(XmlNode req in reqs)
				{
					XmlAttribute attr = req.Attributes["right"];
					if((attr != null) && User.Current.HasAccess(attr.Value))
					{
						hasRights = true;
						break;
					}
				}

				if (hasRights)
				{
					XmlAttribute guid = node.Attributes["guid"];
					if (guid != null)
						toolbarItems.Add(new Guid(guid.Value));
				}
			}
			return toolbarItems;
		}


	
		/// <summary>
		/// Open is always the first item. A separator follows only when the class is in either
		/// list, even if the matching commands turn out to be disabled.
		/// </summary>
		private void InitializeContextMenu(ContextMenuStrip menu, Guid guid)
		{
			menu.Items.Clear();
			Command command = null;
			ToolStripMenuItem menuItem = null;

			menuItem = new ToolStripMenuItem(Resources.Command_Open, Resources.OpenImage);
			menuItem.Click += new EventHandler(itemOpenDocument_Click);
			menu.Items.Add(menuItem);
			if(_timeEntryGuids.Contains(guid) || _timeExpenseGuids.Contains(guid))
			{
				menu.Items.Add(new ToolStripSeparator());
			}
			
			if(_timeEntryGuids.Contains(guid))
			{
				command = ApplicationCommandCollection.Instance["Pjm5.CreateTimeEntry"];

				if (command != null && command.Enabled)
				{
					// Removing the handler before adding it keeps a single subscription no matter
					// how many times the menu is rebuilt.
					command.Executed -= new Garrotro.Adf.CommandBars.CommandEventHandler(this.OnCommandExecuted);
					command.Executed += new Garrotro.Adf.CommandBars.CommandEventHandler(this.OnCommandExecuted);
					menuItem = new ToolStripMenuItem(command.Text, command.Image);
					// The command is stored in Tag so that OnActionExecute can run it.
					menuItem.Tag = command;
					menuItem.Click += new EventHandler(OnActionExecute);
					menu.Items.Add(menuItem);
				}
			}	

			if(_timeExpenseGuids.Contains(guid))
			{
				command = ApplicationCommandCollection.Instance["Pjm5.CreateExpense"];

				if (command != null && command.Enabled)
				{
					command.Executed -= new Garrotro.Adf.CommandBars.CommandEventHandler(this.OnCommandExecuted);
					command.Executed += new Garrotro.Adf.CommandBars.CommandEventHandler(this.OnCommandExecuted);
					menuItem = new ToolStripMenuItem(command.Text, command.Image);
					menuItem.Tag = command;
					menuItem.Click += new EventHandler(OnActionExecute);
					menu.Items.Add(menuItem);
				}
			}
		}
		/// <summary>
		/// dataItem is cleared in finally whether or not opening succeeded, so opening again needs
		/// another right click.
		/// </summary>
		private void itemOpenDocument_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!App.Offline)
				{
					App.WindowManager.Open(dataItem, null);
				}
			}
			catch(Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				dataItem = null;
			}
		}
		
		/// <summary>
		/// dataItem is cleared only after Execute returns, so the item stays available as DataItem
		/// while the command runs.
		/// </summary>
		private void OnActionExecute(object sender, EventArgs e)
		{
			try
			{
				ToolStripMenuItem mnu = (ToolStripMenuItem)sender;
				if(mnu != null)
				{
					Command command = (Command)mnu.Tag;
					command.Execute();
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
			finally
			{
				dataItem = null;
			}
		}
		
		#region IFrameWindow Members
		public bool IsDisposing
		{
			get
			{
				return false;
			}
		}
		public IDataItem DataItem
		{
			get
			{
				return dataItem;
			}
		}
		public Control PresentationControl
		{
			get
			{
				return null;
			}
		}
		public string PresentationName
		{
			get
			{
				return String.Empty;
			}
		}

		Point IFrameWindow.Location
		{
			get
			{
				return this.Location;
			}
		}

		/// <summary>
		/// True only when a manager is set and the command is registered in it and enabled.
		/// </summary>
		public bool CanExecuteCommand(CommandID commandID)
		{
			return commandManager != null && commandManager.Commands.ContainsKey(commandID) &&
				commandManager.Commands[commandID].Enabled;
		}

		/// <summary>
		/// Checks only that the name resolves to a command ID; it does not consult the manager or
		/// the command's enabled state.
		/// </summary>
		public bool CanExecuteCommand(string commandName)
		{
			CommandID commandID = Garrotro.Adf.CommandBars.Command.GetCommandID(commandName);
			if (commandID == null)
				return false;
		
			return true;
		}

		public bool ExecuteCommand(string commandName)
		{
			CommandID commandID = Command.GetCommandID(commandName);
			return ExecuteCommand(commandID);
		}

		public bool ExecuteCommand(CommandID commandID)
		{
			return ExecuteCommand(commandManager, commandID);
		}

		/// <summary>
		/// Returns false when the manager is null or the command is missing or disabled; otherwise
		/// returns the command's own Execute result.
		/// </summary>
		internal bool ExecuteCommand(CommandManager cm, CommandID commandID)
		{
			if (cm != null)
			{
				CommandCollection commands = cm.Commands;
				if (commands.ContainsKey(commandID))
				{
					Command cmd = commands[commandID];
					if (cmd.Enabled)
						return cmd.Execute();
				}
			}
			return false;
		}

		
		public bool IsWindowKey(Keys keyData)
		{
			IEditor editor = this.PresentationControl as IEditor;
			return editor != null && editor.IsEditorKey(keyData);
		}

		#endregion

		#region Exchange logic
		/// <summary>
		/// The drag distance is divided by the system scale factors, so the 16-unit threshold is
		/// DPI-independent. For example, at a scale of 1.5 a 24-pixel move gives 16 and starts the
		/// drag. canDrag is cleared first, so each press starts at most one drag.
		/// </summary>
		private void gridEX1_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				if (this.canDrag && e.Button == MouseButtons.Left)
				{
					float dx = (e.X - startDragPosition.X) / SystemParameters.ScaleX;
					float dy = (e.Y - startDragPosition.Y) / SystemParameters.ScaleY;
					double distance = Math.Sqrt(dx * dx + dy * dy);
					if (distance >= 16)
					{
						this.canDrag = false;
						DataRowView dataRow = (DataRowView)this.dragRow.DataRow;
						DocumentRecord item = null;
						try
						{
							// If the record cannot be built, the error is logged rather than
							// shown, and no drag starts.
							item = new DocumentRecord(dataRow.Row);
						}
						catch (Exception ex)
						{
							App.LogError(ex);
						}
						if (!item.IsNull())
						{
							DragObjectUI.StartDrag(item);
							gridEX1.DoDragDrop(item, DragDropEffects.All);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex)) throw;

				App.ShowError(ex);
			}
			base.OnMouseMove (e);
		}

		/// <summary>
		/// Disarms any pending drag, so a press and release without enough movement never starts
		/// one.
		/// </summary>
		private void gridEX1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.canDrag = false;
			this.dragRow = null;
			base.OnMouseUp (e);
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The application event and the shared commands hold delegates to this gadget, so they
			// are detached here to stop later events from reaching a disposed gadget.
			if( disposing )
			{
				App.DocumentOperationCompleted -= new Garrotro.Adf.DocumentOperationEventHandler(App_DocumentOperationCompleted);
				Command command = ApplicationCommandCollection.Instance["Pjm5.CreateTimeEntry"];
				if (command != null)
					command.Executed -= new Garrotro.Adf.CommandBars.CommandEventHandler(this.OnCommandExecuted);
				command = ApplicationCommandCollection.Instance["Pjm5.CreateExpense"];
				if (command != null)
					command.Executed -= new Garrotro.Adf.CommandBars.CommandEventHandler(this.OnCommandExecuted);
			}
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			Janus.Windows.Common.Layouts.JanusLayoutReference gridEXLayout1_Layout_0_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column1.HeaderImage");
			Janus.Windows.Common.Layouts.JanusLayoutReference gridEXLayout1_Layout_0_Reference_1 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column1.ValueList.Item0.Image");
			Janus.Windows.Common.Layouts.JanusLayoutReference gridEXLayout1_Layout_0_Reference_2 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column1.ValueList.Item2.Image");
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToDoGadget));
			this.gridEX1 = new GridEXPopup();
			this.calendar1 = new Janus.Windows.Schedule.Calendar();
			this.contextMenuStripColumnHeader = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.deleteSortingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panelContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calendar1)).BeginInit();
			this.contextMenuStripColumnHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContent
			// 
			this.panelContent.Controls.Add(this.calendar1);
			this.panelContent.Controls.Add(this.gridEX1);
			resources.ApplyResources(this.panelContent, "panelContent");
			// 
			// gridEX1
			// 
			this.gridEX1.AllowColumnDrag = false;
			this.gridEX1.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			resources.ApplyResources(this.gridEX1, "gridEX1");
			this.gridEX1.ColumnAutoResize = true;
			gridEXLayout1_Layout_0_Reference_0.Instance = ((object)(resources.GetObject("gridEX1_DesignTimeLayout_Reference_0.Instance")));
			gridEXLayout1_Layout_0_Reference_1.Instance = ((object)(resources.GetObject("gridEX1_DesignTimeLayout_Reference_1.Instance")));
			gridEXLayout1_Layout_0_Reference_2.Instance = ((object)(resources.GetObject("gridEX1_DesignTimeLayout_Reference_2.Instance")));
			gridEX1_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
            gridEXLayout1_Layout_0_Reference_0,
            gridEXLayout1_Layout_0_Reference_1,
            gridEXLayout1_Layout_0_Reference_2});
			resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
			this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
			this.gridEX1.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
			this.gridEX1.GridLines = Janus.Windows.GridEX.GridLines.Both;
			this.gridEX1.GroupByBoxVisible = false;
			this.gridEX1.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			this.gridEX1.Name = "gridEX1";
			this.gridEX1.Tooltip = null;
			this.gridEX1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridEX1_MouseUp);
			this.gridEX1.DrawGridArea += new Janus.Windows.GridEX.DrawGridAreaEventHandler(this.gridEX1_DrawGridArea);
			this.gridEX1.Layout += new System.Windows.Forms.LayoutEventHandler(this.gridEX1_Layout);
			this.gridEX1.DoubleClick += new System.EventHandler(this.gridEX1_DoubleClick);
			this.gridEX1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridEX1_MouseMove);
			this.gridEX1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridEX1_MouseDown);
			// 
			// calendar1
			// 
			resources.ApplyResources(this.calendar1, "calendar1");
			this.calendar1.FirstMonth = new System.DateTime(2006, 7, 1, 0, 0, 0, 0);
			this.calendar1.Name = "calendar1";
			this.calendar1.VisualStyle = Janus.Windows.Schedule.VisualStyle.Office2007;
			this.calendar1.Office2007ColorScheme = Janus.Windows.Schedule.Office2007ColorScheme.Silver;
			// 
			// contextMenuStripColumnHeader
			// 
			this.contextMenuStripColumnHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteSortingToolStripMenuItem});
			this.contextMenuStripColumnHeader.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStripColumnHeader, "contextMenuStripColumnHeader");
			// 
			// deleteSortingToolStripMenuItem
			// 
			this.deleteSortingToolStripMenuItem.Name = "deleteSortingToolStripMenuItem";
			resources.ApplyResources(this.deleteSortingToolStripMenuItem, "deleteSortingToolStripMenuItem");
			this.deleteSortingToolStripMenuItem.Click += new System.EventHandler(this.deleteSortingToolStripMenuItem_Click);
			// 
			// ToDoGadget
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ToDoGadget";
			this.Load += new System.EventHandler(this.ToDoGadget_Load);
			this.Controls.SetChildIndex(this.panelContent, 0);
			this.panelContent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calendar1)).EndInit();
			this.contextMenuStripColumnHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
