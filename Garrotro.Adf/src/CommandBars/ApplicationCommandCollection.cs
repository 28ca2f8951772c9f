/*
 * Holds one process-wide registry of menu and toolbar commands, reached through Instance, whose
 * private constructor registers the built-in commands with their shortcut keys, images and initial
 * check states when the type is first used. Later callers extend it with user-defined commands,
 * either from XML nodes filtered by the current user's access rights or from data reader rows
 * filtered by excluded guids and two feature flags, turning each row's action id into a verb.
 * Every command goes through Add, which keeps a name map, an ID map and an ordered list in step,
 * so lookups by name, ID or position all see the same set. Guids passed to WithOutGuid only affect
 * reader rows loaded after the call, and a separate list of create-command names with "-" group
 * markers is built from another reader.
 */
namespace Garrotro.Adf.CommandBars
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;
	using Garrotro.Adf.Data;
	using Garrotro.Adf.Security;

	/// <summary>коллекция приложений команд</summary>
	public class ApplicationCommandCollection : IEnumerable<Command>
	{
		/// <summary>команды создания</summary>
		private string[] createCommands;
		/// <summary>коллекция команд</summary>
		private Dictionary<string, Command> commandsByName = new Dictionary<string, Command>();
		/// <summary>коллекция команд</summary>
		private Dictionary<CommandID, Command> commandsByID = new Dictionary<CommandID, Command>();
		/// <summary>список команд</summary>
		private List<Command> commands = new List<Command>();
		/// <summary>
		/// Guids registered through WithOutGuid; reader rows whose Guid column matches any entry
		/// are skipped, so this list must be filled before the reader-based
		/// InitializeUserDefinedCommands runs, and it has no effect on commands already added.
		/// </summary>
		private List<Guid> _withOutGuid = new List<Guid>();
		/// <summary>Инициализирует новый экземпляр класса <b>ApplicationCommandCollection</b>.</summary>
		private ApplicationCommandCollection()
		{
			// Runs once, from the static instance field initializer, so every built-in command
			// exists before Instance returns. The Add order here is the order seen through the
			// integer indexer and enumeration, with this first command at index 0. Because
			// instance is declared before CreateItemOverlay, this constructor runs while that
			// bitmap field is still null and must not use it.
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.EmptyID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.SeparatorID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.FileID));
			this.Add(new Command(Keys.None, StandardImageIndex.New, Commands.NewID));
			this.Add(new Command(Keys.N | Keys.Control, StandardImageIndex.None, Commands.CreateID));
			this.Add(new Command(Keys.O | Keys.Control, StandardImageIndex.Open, Commands.OpenID));
			this.Add(new Command(Keys.Alt | Keys.Back | Keys.LButton | Keys.MButton, StandardImageIndex.Properties, Commands.PropertiesID));
			this.Add(new Command(Keys.S | Keys.Control, StandardImageIndex.Save, Commands.SaveID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.PageSetupID));
			this.Add(new Command(Keys.P | Keys.Control, StandardImageIndex.Print, Commands.PrintID));
			this.Add(new Command(Keys.None, StandardImageIndex.Print, Commands.PrintImmediateID));
			this.Add(new Command(Keys.None, StandardImageIndex.PrintPreview, Commands.PrintPreviewID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.SaveAsID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ExitID));

			this.Add(new Command(Keys.Escape, StandardImageIndex.None, Commands.CloseID));
			this.Add(new Command(Keys.Alt | Keys.Control | Keys.S, StandardImageIndex.SaveAndClose, Commands.SaveAndCloseID));
			this.Add(new Command(Keys.Control | Keys.Shift | Keys.S, StandardImageIndex.SaveAndNew, Commands.SaveAndNewID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ExportID));
			this.Add(new Command(Keys.None, StandardImageIndex.ExportToExcel, Commands.ExportToExcelID));
			this.Add(new Command(Keys.None, StandardImageIndex.ExportToWord, Commands.ExportToWordID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.EditID));
			this.Add(new Command(Keys.Control | Keys.F, StandardImageIndex.Find, Commands.FindID));
			this.Add(new Command(Keys.Control | Keys.Shift | Keys.F, StandardImageIndex.QuickFind, Commands.QuickFindID));
			this.Add(new Command(Keys.Control | Keys.Z, StandardImageIndex.Undo, Commands.UndoID));
			this.Add(new Command(Keys.Control | Keys.Y, StandardImageIndex.Redo, Commands.RedoID));
			this.Add(new Command(Keys.Control | Keys.X, StandardImageIndex.Cut, Commands.CutID));
			this.Add(new Command(Keys.Control | Keys.C, StandardImageIndex.Copy, Commands.CopyID));
			this.Add(new Command(Keys.Control | Keys.V, StandardImageIndex.Paste, Commands.PasteID));
			this.Add(new Command(Keys.Control | Keys.A, StandardImageIndex.None, Commands.SelectAllID));
			this.Add(new Command(Keys.Control | Keys.D, StandardImageIndex.Delete, Commands.DeleteID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.CategoriesID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.RenameID));
			this.Add(new Command(Keys.F11, StandardImageIndex.Localize, Commands.LocalizeID));
			this.Add(new Command(Keys.None, StandardImageIndex.Attach, Commands.AttachID));
			this.Add(new Command(Keys.Control | Keys.Q, StandardImageIndex.None, Commands.MarkAsReadID));
			this.Add(new Command(Keys.Control | Keys.U, StandardImageIndex.None, Commands.MarkAsUnreadID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ViewID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.GoToID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.CurrentViewID));
			this.Add(new Command(Keys.None, StandardImageIndex.Sorting, Commands.SortingID));
			this.Add(new Command(Keys.None, StandardImageIndex.Grouping, Commands.GroupingID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.FieldsID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.CustomizeCurrentViewID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.PresentationBarID));
			this.Add(new Command(Keys.Control | Keys.E, StandardImageIndex.FilterPane, Commands.FilterPaneID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.StatusBarID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ToolBarID));
			this.Add(new Command(Keys.F5, StandardImageIndex.Refresh, Commands.RefreshID));
			this.Add(new Command(Keys.None, StandardImageIndex.GroupByBox, Commands.GroupByBoxID));
			this.Add(new Command(Keys.None, StandardImageIndex.FieldChooser, Commands.FieldChooserID));
			this.Add(new Command(Keys.None, StandardImageIndex.AutoPreview, Commands.AutoPreviewID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ExpandCollapseGroupsID));
			this.Add(new Command(Keys.None, StandardImageIndex.ExpandAllGroups, Commands.ExpandAllGroupsID));
			this.Add(new Command(Keys.None, StandardImageIndex.CollapseAllGroups, Commands.CollapseAllGroupsID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.AutoFilterID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ApplyFilterID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.OpenInNewWindowID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ResetCurrentViewID));
			this.Add(new Command(Keys.None, StandardImageIndex.MoveUp, Commands.ShowMoreButtonsID));
			this.Add(new Command(Keys.None, StandardImageIndex.MoveDown, Commands.ShowFewerButtonsID));

			this.Add(new Command(Keys.None, StandardImageIndex.ReadingPaneRight, Commands.ReadingPaneID));
			this.Add(new Command(Keys.None, StandardImageIndex.ReadingPaneRight, Commands.ReadingPaneRightID));
			this.Add(new Command(Keys.None, StandardImageIndex.ReadingPaneBottom, Commands.ReadingPaneBottomID));
			this.Add(new Command(Keys.None, StandardImageIndex.ReadingPaneOff, Commands.ReadingPaneOffID));
			this.Add(new Command(Keys.F12, StandardImageIndex.Note, Commands.ShowNotesID));
			this.Add(new Command(Keys.None, Properties.Resources.DataExchange, Commands.DataExchangeID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.AdvancedID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.DocumentationID));
			// OpenApp is built on its own because its default text is used as a composite format
			// string: a {0} placeholder in it receives Application.ProductName before the command
			// is registered.
			Command command = new Command(Keys.None, StandardImageIndex.None, Commands.OpenAppID);
			command.Text = string.Format(command.Text, Application.ProductName);
			this.Add(command);

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ActionsID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.RecordsID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.FilterBySelectionID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.FilterExcludingSelectionID));
			this.Add(new Command(Keys.Control | Keys.R, StandardImageIndex.None, Commands.RemoveFilterSortID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.SortAscendingID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.SortDescendingID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ToolsID));
			this.Add(new Command(Keys.None, StandardImageIndex.Tools, Commands.OptionsID));
			this.Add(new Command(Keys.None, StandardImageIndex.Lock, Commands.ChangePasswordID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.SynchronizeID));
			this.Add(new Command(Keys.None, Properties.Resources.CalendarImage, Commands.EmployeeCalendarID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.WindowID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.RestoreID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.HideWhenMinimizedID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.HelpID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.SupportRequestID));
			this.Add(new Command(Keys.F1, StandardImageIndex.Help, Commands.HelpContentsID));
			this.Add(new Command(Keys.None, StandardImageIndex.Help, Commands.AboutID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ActivateProductID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.GetProductKeyID));

			this.Add(new Command(Keys.Control | Keys.Back, StandardImageIndex.Back, Commands.NavigateBackID));
			this.Add(new Command(Keys.None, StandardImageIndex.Forward, Commands.NavigateForwardID));

			this.Add(new Command(Keys.None, StandardImageIndex.GotoFirstPage, Commands.GotoFirstPageID));
			this.Add(new Command(Keys.None, StandardImageIndex.GotoLastPage, Commands.GotoLastPageID));
			this.Add(new Command(Keys.None, StandardImageIndex.GotoPreviousPage, Commands.GotoPreviousPageID));
			this.Add(new Command(Keys.None, StandardImageIndex.GotoNextPage, Commands.GotoNextPageID));
			this.Add(new Command(Keys.None, StandardImageIndex.ZoomIn, Commands.ZoomInID));
			this.Add(new Command(Keys.None, StandardImageIndex.ZoomOut, Commands.ZoomOutID));
			this.Add(new Command(Keys.None, StandardImageIndex.BestFit, Commands.BestFitID));
			this.Add(new Command(Keys.None, StandardImageIndex.ActualSize, Commands.ActualSizeID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ClosePreviewID));

			this.Add(new Command(Keys.Space | Keys.MButton | Keys.RButton | Keys.Control, StandardImageIndex.MoveUp, Commands.PreviousItemID));
			this.Add(new Command(Keys.Space | Keys.Back | Keys.Control, StandardImageIndex.MoveDown, Commands.NextItemID));

			this.Add(new Command(Keys.None, StandardImageIndex.TimerStop, Commands.TimerStopID));
			this.Add(new Command(Keys.None, StandardImageIndex.TimerPause, Commands.TimerPauseID));
			this.Add(new Command(Keys.None, StandardImageIndex.TimerStart, Commands.TimerStartID));
			this.Add(new Command(Keys.None, StandardImageIndex.CreateTimerAndStart, Commands.CreateTimerAndStartID));
			this.Add(new Command(Keys.None, StandardImageIndex.CreateTimer, Commands.CreateTimerID));

			this.Add(new Command(Keys.None, Properties.Resources.CalendarColors, Commands.LabelsID));
			this.Add(new Command(Keys.None, Properties.Resources.LabelNone, Commands.SetLabelNoneID));
			this.Add(new Command(Keys.None, Properties.Resources.Label1, Commands.SetLabel1ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label2, Commands.SetLabel2ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label3, Commands.SetLabel3ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label4, Commands.SetLabel4ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label5, Commands.SetLabel5ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label6, Commands.SetLabel6ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label7, Commands.SetLabel7ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label8, Commands.SetLabel8ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label9, Commands.SetLabel9ID));
			this.Add(new Command(Keys.None, Properties.Resources.Label10, Commands.SetLabel10ID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ChangeLabelsID));

			this.Add(new Command(Keys.None, Properties.Resources.Sync, Commands.ExchangeSyncID));

			this.Add(new Command(Keys.None, Properties.Resources.ReminderIcon, Commands.ReminderID));
			this.Add(new Command(Keys.None, Properties.Resources.ReminderAddIcon, Commands.ReminderAddID));
			this.Add(new Command(Keys.None, StandardImageIndex.Delete, Commands.ReminderRemoveID));
			this.Add(new Command(Keys.None, Properties.Resources.ReminderIcon, Commands.ReminderListID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ReminderTodayID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ReminderTommorowID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ReminderThisWeekID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.ReminderNextWeekID));

			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.SetupAcceleratorsID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.GSearchAcceleratorID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.BSearchAcceleratorID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.YSearchAcceleratorID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.GMSearchAcceleratorID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.YMSearchAcceleratorID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.GTranslateAcceleratorID));
			this.Add(new Command(Keys.None, StandardImageIndex.None, Commands.YTranslateAcceleratorID));

			// These adjustments look commands up through the CommandID indexer, which returns null
			// for an unknown ID, so each ID here must have been added above and this block must
			// stay after the Add calls. Where only AutoCheck is set, Checked keeps whatever
			// default the Command constructor gave it.
			this[Commands.PresentationBarID].Checked = true;
			this[Commands.PresentationBarID].AutoCheck = true;
			this[Commands.ToolBarID].Checked = true;
			this[Commands.ToolBarID].AutoCheck = true;
			this[Commands.StatusBarID].Checked = true;
			this[Commands.StatusBarID].AutoCheck = true;
			this[Commands.FilterPaneID].Checked = false;
			this[Commands.FilterPaneID].AutoCheck = true;
			this[Commands.GroupByBoxID].AutoCheck = true;
			this[Commands.AutoPreviewID].AutoCheck = true;
			this[Commands.AutoFilterID].Checked = false;
			this[Commands.AutoFilterID].AutoCheck = true;
			this[Commands.BestFitID].AutoCheck = true;
			this[Commands.BestFitID].Checked = true;
			// EmptyID is the only built-in command disabled by this block.
			this[Commands.EmptyID].Enabled = false;
			this[Commands.HideWhenMinimizedID].AutoCheck = true;
			this[Commands.LocalizeID].AutoCheck = true;
			this[Commands.ShowNotesID].AutoCheck = true;
			this[Commands.FieldChooserID].AutoCheck = true;
			this[Commands.QuickFindID].AutoCheck = true;
			this[Commands.QuickFindID].Checked = true;
			this[Commands.ExchangeSyncID].AutoCheck = true;
		}

		/// <summary>Получает экземпляр.</summary>
		/// <value>Значение static.</value>
		public static ApplicationCommandCollection Instance
		{
			// The backing field is a static readonly set before the first access, so all callers
			// share this one instance and its built-in commands; the class has no public
			// constructor.
			get { return instance; }
		}

		/// <summary>Добавляет в коллекцию новую команду.</summary>
		/// <param name="command">Значение command.</param>
		private void Add(Command command)
		{
			// The name map is written first, then the ID map, then the list; Dictionary.Add throws
			// ArgumentException on a repeated key, so a duplicate name stops before anything is
			// stored, while a duplicate ID throws after the name entry is already in place.
			this.commandsByName.Add(command.Name, command);
			this.commandsByID.Add(command.CommandID, command);
			this.commands.Add(command);
		}

		/// <summary>Получает команду по ее индексу.</summary>
		/// <value>Значение index.</value>
		/// <returns>Результат выполнения.</returns>
		public Command this[int index]
		{
			// Positional access straight into the list; an index outside 0..Count-1 throws
			// ArgumentOutOfRangeException rather than returning null as the name and ID indexers
			// do.
			get { return this.commands[index]; }
		}

		/// <summary>Получает по наименованию.</summary>
		/// <value>Значение name.</value>
		/// <returns>Результат выполнения.</returns>
		public Command this[string name]
		{
			get
			{
				Command result;
				// An unknown name yields null instead of an exception, so callers must check the
				// result.
				if (this.commandsByName.TryGetValue(name, out result))
				{
					return result;
				}

				return null;
			}
		}

		/// <summary>Получает по идентификатору.</summary>
		/// <value>Значение id.</value>
		/// <returns>Результат выполнения.</returns>
		public Command this[CommandID id]
		{
			get
			{
				Command result;
				// Same lookup keyed by CommandID; an unknown ID yields null rather than an
				// exception.
				if (this.commandsByID.TryGetValue(id, out result))
				{
					return result;
				}

				return null;
			}
		}

		/// <summary>Получает количество.</summary>
		/// <value>Значение Count.</value>
		public int Count
		{
			// Counts the ordered list, which gains exactly one entry per successful Add, built-ins
			// and user-defined commands alike.
			get { return this.commands.Count; }
		}

		/// <summary>Инициализирует пользовательские команды .</summary>
		/// <param name="nodes">Значение nodes.</param>
		public void InitializeUserDefinedCommands(XmlNodeList nodes)
		{
			User user;
			XmlNode accessRight;

			// A node becomes a command only when it passes two checks: a "denies" child, if
			// present, must name a right the user lacks, and a "requires" child, if present, must
			// name a right the user has. Example: a node with denies right A and requires right B
			// is added for a user holding B but not A; a node with neither child is always added.
			foreach (XmlNode node in nodes)
			{
				// User.Current is read again on every pass, so each node is checked against
				// whichever user is current at that moment.
				user = User.Current;

				accessRight = node.SelectSingleNode("denies");
				// The right attribute's Value is read directly, so both the denies and the
				// requires element are expected to carry a right attribute.
				if ((null == accessRight) || (false == user.HasAccess(accessRight.Attributes["right"].Value)))
				{
					accessRight = node.SelectSingleNode("requires");
					if ((null == accessRight) || (user.HasAccess(accessRight.Attributes["right"].Value)))
					{
						// The Command built from the node still goes through Add, so a node
						// repeating an existing name or ID throws.
						this.Add(new Command(node));
					}
				}
			}
		}

		public void WithOutGuid(Guid guid)
		{
			// Repeats are simply appended; the list is only consulted with Contains, so a
			// duplicate changes nothing but the search length.
			this._withOutGuid.Add(guid);
		}
		/// <summary>
		/// Инициализирует пользовательские команды 
		/// </summary>
		/// <param name="reader">Значение reader.</param>
		public void InitializeUserDefinedCommands(IDataReader reader, bool showFacture,bool usePhoneCalls)
		{
			// Ordinals are resolved once before the loop so each row is read by position; a result
			// set lacking any of these ten columns fails here before any row is consumed.
			int iColGuid = reader.GetOrdinal("Guid");
			int iColID = reader.GetOrdinal("ID");
			int iColActionId = reader.GetOrdinal("ActionID");
			int iColName = reader.GetOrdinal("Name");
			int iColText = reader.GetOrdinal("Text");
			int iColAlternateText = reader.GetOrdinal("AlternateText");
			int iColPicture = reader.GetOrdinal("Picture");
			int iColSmallImage = reader.GetOrdinal("SmallImage");
			int iColPosition = reader.GetOrdinal("Position");
			int iColBeginGroup = reader.GetOrdinal("BeginGroup");

			while (reader.Read())
			{
				// Rows whose guid was registered through WithOutGuid are dropped before any other
				// column is read.
				if (_withOutGuid.Contains(reader.GetGuid(iColGuid)))
					continue;
				CommandID id = new CommandID(reader.GetGuid(iColGuid), reader.GetInt32(iColID));
				int actionId = reader.GetInt32(iColActionId);
				// Name and Text are read without a DBNull check, so both columns must be non-null
				// in every row.
				string name = reader.GetString(iColName);
				string text = reader.GetString(iColText);
				// Three rows are recognised by their exact Text value and dropped when the
				// matching flag is false: one by showFacture, two by usePhoneCalls. The comparison
				// is ordinal, so any change in those texts, even in case or spacing, stops the
				// filter from matching.
				if (!showFacture && text == "Создать счет-фактуру")
					continue;
				if (!usePhoneCalls && text == "Создать телефонные переговоры")
					continue;
				if (!usePhoneCalls && text == "Создать тип телефонных переговоров")
					continue;
				
				// AlternateText falls back to an empty string and picture to null when their
				// columns are DBNull.
				string alternateText = string.Empty;
				Bitmap picture = null;
				if (!reader.IsDBNull(iColAlternateText))
				{
					alternateText = reader.GetString(iColAlternateText);
				}

				// A stored Picture wins; only when it is null do rows with action id 6 or 1 fall
				// back to SmallImage with an overlay. The MemoryStream is not closed because a
				// Bitmap built from a stream needs that stream for the bitmap's lifetime.
				if (!reader.IsDBNull(iColPicture))
				{
					byte[] data = (byte[]) reader.GetValue( iColPicture );
					MemoryStream dataStream = new MemoryStream( data );
					picture = new Bitmap( dataStream );
				}

				else if (actionId == 6 || actionId == 1)
				{
					if (!reader.IsDBNull(iColSmallImage))
					{
						byte[] data = (byte[]) reader.GetValue( iColSmallImage );
						MemoryStream dataStream = new MemoryStream( data );
						picture = new Bitmap( dataStream );

						// The overlay is drawn unscaled at the top-left corner over the small
						// image, so the result keeps the small image's size and any part of the
						// overlay beyond it is clipped.
						using(Graphics graphics = Graphics.FromImage(picture))
						{  
							// CreateItemOverlay is a static field initialized after instance,
							// which is fine here because this method can only run on the finished
							// instance, after type initialization has completed.
							graphics.DrawImageUnscaled( ApplicationCommandCollection.CreateItemOverlay, 0, 0 );
						}
					}
				}

				// An action id not defined in Operation throws ArgumentException, which ends the
				// whole load with the earlier rows already added.
				CommandVerb verb = this.VerbFromOperation(actionId);
				Command command = new Command(name, verb, id, text, alternateText, Keys.None, picture);

				// Position keeps the Command default when the column is null, while BeginGroup is
				// read unconditionally and so must never be null.
				if (!reader.IsDBNull(iColPosition))
					command.Position = reader.GetInt32(iColPosition);
				command.BeginGroup = reader.GetBoolean(iColBeginGroup);

				// Add throws on a repeated name or CommandID, so loading the same rows twice fails
				// on the first duplicate.
				this.Add(command);
			}
		}

		/// <summary>
		/// Инициализирует команды создания 
		/// </summary>
		/// <param name="reader">The reader.</param>
		public void InitializeCreateCommands(IDataReader reader)
		{
			// Builds a flat list of create-command names in reader order, inserting a "-" marker
			// ahead of each name whose BeginGroup is true. Example: rows (A, false), (B, true),
			// (C, false) give ["A", "-", "B", "C"]; a true flag on the first row puts "-" at index
			// 0.
			ArrayList list = new ArrayList();

			int iColName = reader.GetOrdinal("Name");
			int iColBeginGroup = reader.GetOrdinal("BeginGroup");

			while (reader.Read())
			{
				string name = reader.GetString(iColName);
				bool beginGroup = reader.GetBoolean(iColBeginGroup);
				if (beginGroup)
				{
					list.Add("-");
				}

				list.Add(name);
			}
			// The new array replaces any previous one, so each call discards the earlier result;
			// an empty reader leaves an empty array rather than null.
			this.createCommands = new string[list.Count];
			list.CopyTo(this.createCommands);
		}
		/// <summary>
		/// Получает команды создания 
		/// </summary>
		public string[] CreateCommands
		{
			// Null until InitializeCreateCommands has run; afterwards it returns the stored array
			// itself, so changes a caller makes to its elements show up for every later caller.
			get { return this.createCommands; }
		}

		/// <summary>
		/// возвращает действие по id 
		/// </summary>
		/// <param name="operation">Значение operation.</param>
		/// <returns>Действие команды.</returns>
		private CommandVerb VerbFromOperation(int operation)
		{
			// Enum.IsDefined checks that the number matches a declared Operation member, so
			// unknown ids throw here instead of reaching the None fallback after the switch.
			if (!Enum.IsDefined(typeof(Operation), operation))
			{
				throw (new ArgumentException("invalid operation", "operation"));
			}

			// Several operations share a verb: MakeClass and MakeLink both become New, and
			// KillObject, ShowForm and ShowDocument all become Server.
			switch ((Operation)operation)
			{
				// A workflow transition (ActionID 0) and the creation of a document of the class
				// (ActionID 6) are the two verbs DefaultCommandJob runs.
				case (Operation.ChangeState):
					return CommandVerb.ChangeState;
				case (Operation.CreateDocument):
					return CommandVerb.InsertNew;
				case (Operation.KillObject):
					return CommandVerb.Server;
				case (Operation.MakeClass):
				case (Operation.MakeLink):
					return CommandVerb.New;
				case (Operation.ShowLog):
					return CommandVerb.AttachFile;
				case (Operation.ShowReport):
					return CommandVerb.ShowReport;
				case (Operation.ShowForm):
				case (Operation.ShowDocument):
					return CommandVerb.Server;
			}
			// Reached only by defined Operation members that have no case above.
			return CommandVerb.None;
		}

		#region IEnumerable<Command> Members

		/// <summary>Получает enumerator.</summary>
		/// <returns>Значение enumerator.</returns>
		IEnumerator<Command> IEnumerable<Command>.GetEnumerator()
		{
			// Enumerates the list, so commands come out in Add order: built-ins first, then
			// user-defined ones in load order. Adding a command while an enumeration is in
			// progress makes the list enumerator throw InvalidOperationException on its next step.
			return this.commands.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>Получает enumerator.</summary>
		/// <returns>Значение enumerator.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			// Non-generic form returning the same list enumerator, with the same ordering.
			return this.commands.GetEnumerator();
		}

		#endregion
		public CreateCommandsDefaultsCollection CreateCommandsDefaults
		{
			// Not state of this instance: it forwards to the shared
			// CreateCommandsDefaultsCollection singleton, so every access returns that same
			// object.
			get { return Garrotro.Adf.CommandBars.CreateCommandsDefaultsCollection.Instance; }
		}

		/// <summary>Экземпляр поля.</summary>
		private static readonly ApplicationCommandCollection instance = new ApplicationCommandCollection();

		/// <summary>поле, в котором хранится <b>createitem.png</b>.</summary>
		private static readonly Bitmap CreateItemOverlay = new Bitmap( typeof( ApplicationCommandCollection ), "createitem.png" );
	}
}
