using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.Services;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Customize;
using Garrotro.Adf.UI.Layout;
using Janus.Windows.GridEX;
using SortOrder = Janus.Windows.GridEX.SortOrder;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The list of a presentation. The presentation's grid layout gives the columns (each
	/// column's Tag is its ViewColumn), sorting, grouping and formatting; the user's changes are
	/// kept as the presentation's grid layout file. Requery reads the rows with the
	/// presentation's browse command. The grid offers the selected documents to its frame,
	/// filters by the selected value, finds, exports and prints, lets the user customize the
	/// view, and saves edited rows with the presentation's insert and update commands.
	/// </summary>
	[Designer(typeof(Garrotro.Adf.UI.Design.GridDesigner))]
	public class Grid : GridEx, IBrowserControl, IPresentationControl, ICustomizable, IJanusControl, INavigableControl,
		IEditable, IEditableObject, IPersistLayout, IPrintable, ICommandHandler
	{
		/// <summary>
		/// Returned by GetSelectedValue when no cell is current.
		/// </summary>
		public static readonly object None = new object();

		protected DataSet dataSet;

		private Presentation presentation;
		private AdfCommand dataBrowseCommand;
		private ContextMenuManager contextMenuManager;
		private bool alternatingColors;
		private bool fieldChooserVisible;
		private InheritableBoolean hideColumnsWhenGrouped = InheritableBoolean.False;
		private readonly Dictionary<string, string> emptyGroupCaptions = new Dictionary<string, string>();

		public Grid()
		{
			AdfReset();
		}

		/// <summary>
		/// Sets the look and behaviour the application's lists have by default.
		/// </summary>
		public void AdfReset()
		{
			AllowEdit = InheritableBoolean.False;
			AllowDelete = InheritableBoolean.False;
			ColumnAutoResize = true;
			GroupByBoxVisible = false;
			HideSelection = HideSelection.HighlightInactive;
			FocusStyle = FocusStyle.Solid;
			TabKeyBehavior = TabKeyBehavior.ControlNavigation;
			GridLines = GridLines.Horizontal;
			VisualStyle = VisualStyle.Office2007;
		}

		#region Presentation

		/// <summary>
		/// Setting the presentation builds the columns from its layout and reads the rows.
		/// </summary>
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
					Initialize(true);
					Requery();
				}
			}
		}

		[Browsable(false)]
		public FrameWindowBase ParentFrame
		{
			get { return FindForm() as FrameWindowBase; }
		}

		/// <summary>
		/// The presentation's browse command; its parameters may be changed before a Requery.
		/// </summary>
		[Browsable(false)]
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
		/// The data set of the last Requery.
		/// </summary>
		[Browsable(false)]
		public DataSet GridDataSource
		{
			get { return dataSet; }
		}

		/// <summary>
		/// The table the grid shows.
		/// </summary>
		[Browsable(false)]
		public DataTable DataTable
		{
			get
			{
				DataView view = DataSource as DataView;
				if (view != null)
				{
					return view.Table;
				}
				return dataSet != null && dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
			}
		}

		private GridLayout GridLayout
		{
			get { return presentation != null ? presentation.Layout as GridLayout : null; }
		}

		private static ImageListService Images
		{
			get { return ServiceManager.GetService(typeof(ImageListService)) as ImageListService; }
		}

		/// <summary>
		/// Builds the columns, sorting, grouping and formatting from the grid layout; with
		/// loadLayout the user's saved layout of the presentation is applied over them.
		/// </summary>
		protected virtual void Initialize(bool loadLayout)
		{
			GridLayout layout = GridLayout;
			if (layout == null)
			{
				return;
			}
			ImageListService images = Images;

			RootTable.Groups.Clear();
			RootTable.SortKeys.Clear();
			RootTable.FormatConditions.Clear();
			RootTable.FilterCondition = null;
			RootTable.Columns.Clear();
			foreach (ViewColumn viewColumn in layout.Columns)
			{
				GridEXColumn column = new GridEXColumn(viewColumn.Key);
				column.Tag = viewColumn;
				column.Caption = viewColumn.Caption;
				column.DataMember = viewColumn.DataMember;
				column.Visible = viewColumn.Visible;
				column.FormatString = viewColumn.Format ?? string.Empty;
				column.TextAlignment = viewColumn.TextAlignmentInternal;
				column.ShowInFieldChooser = viewColumn.ShowInFieldChooser;
				column.AggregateFunction = viewColumn.AggregateFunction;
				column.CompareTarget = viewColumn.CompareTarget == ViewColumnCompareTarget.Text ? ColumnCompareTarget.Text : ColumnCompareTarget.Value;
				column.EditType = EditType.NoEdit;
				if (viewColumn.Width > 0)
				{
					column.Width = viewColumn.Width;
				}
				if (viewColumn.DataType != null)
				{
					column.Type = viewColumn.DataType;
				}
				if (viewColumn.HeaderImage.Length > 0 && images != null)
				{
					column.HeaderImage = images.GetImage(viewColumn.HeaderImage);
				}
				switch (viewColumn.Style)
				{
					case ViewColumnStyle.Image:
						column.ColumnType = ColumnType.Image;
						break;
					case ViewColumnStyle.CheckBox:
						column.EditType = EditType.TextBox;
						break;
					case ViewColumnStyle.List:
						if (viewColumn.ValueList != null && viewColumn.ValueList.Count > 0)
						{
							column.HasValueList = true;
							foreach (GridEXValueListItem item in viewColumn.ValueList)
							{
								column.ValueList.Add(item);
							}
						}
						break;
				}
				RootTable.Columns.Add(column);
			}

			ViewColumn previewColumn = layout.PreviewColumn;
			RootTable.PreviewRowMember = previewColumn != null ? previewColumn.DataMember : null;

			if (layout.DefaultSorting != null)
			{
				foreach (ViewColumn viewColumn in layout.DefaultSorting)
				{
					GridEXColumn column = RootTable.Columns[viewColumn.Key];
					if (column != null)
					{
						RootTable.SortKeys.Add(column, ToSortOrder(viewColumn.SortOrder));
					}
				}
			}
			if (layout.DefaultGrouping != null)
			{
				foreach (ViewColumn viewColumn in layout.DefaultGrouping)
				{
					GridEXColumn column = RootTable.Columns[viewColumn.Key];
					if (column != null)
					{
						RootTable.Groups.Add(new GridEXGroup(column, ToSortOrder(viewColumn.SortOrder)));
					}
				}
			}
			RootTable.FormatConditions.AddRange(layout.GetFormattingConditions(this));

			ColumnAutoResize = layout.ColumnAutoResize;
			SelectionMode = layout.MultiSelect ? Janus.Windows.GridEX.SelectionMode.MultipleSelection : Janus.Windows.GridEX.SelectionMode.SingleSelection;
			TotalRow = layout.TotalRow ? InheritableBoolean.True : InheritableBoolean.False;
			AutomaticSort = layout.AutomaticSort;
			GroupByBoxVisible = layout.GroupBox;
			Hierarchical = layout.Hierarchical;

			if (loadLayout)
			{
				LoadUserLayout();
			}

			if (layout.BrowserControlExtension != null)
			{
				layout.BrowserControlExtension.Initialize(this);
			}
		}

		private static SortOrder ToSortOrder(ViewColumnSortOrder order)
		{
			return order == ViewColumnSortOrder.Desc ? SortOrder.Descending : SortOrder.Ascending;
		}

		/// <summary>
		/// The file the frame keeps the presentation's grid layout in.
		/// </summary>
		private string UserLayoutFile
		{
			get
			{
				string path = Path.Combine(App.UserAppDataPath, App.CurrentUICulture.IetfLanguageTag);
				return path + @"\" + "{" + presentation.Guid.ToString() + "}.grid-layout.xml";
			}
		}

		private void LoadUserLayout()
		{
			Stream stream = null;
			try
			{
				if (App.Context.PersistLayout && File.Exists(UserLayoutFile))
				{
					stream = new FileStream(UserLayoutFile, FileMode.Open, FileAccess.Read);
				}
				Load(stream);
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
				{
					throw;
				}
				App.LogError(ex);
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}
		}

		/// <summary>
		/// Builds the view from the presentation's layout again, dropping the user's changes.
		/// </summary>
		public void ResetCurrentView()
		{
			if (presentation == null)
			{
				return;
			}
			try
			{
				if (File.Exists(UserLayoutFile))
				{
					File.Delete(UserLayoutFile);
				}
			}
			catch (IOException ex)
			{
				App.LogError(ex);
			}
			Initialize(false);
			Requery();
		}

		#endregion

		#region IPersistLayout

		/// <summary>
		/// Applies a layout saved by Save; false when there is none.
		/// </summary>
		public virtual bool Load(Stream stream)
		{
			if (stream == null)
			{
				return false;
			}
			LoadLayoutFile(stream);
			return true;
		}

		public virtual void Save(Stream stream)
		{
			SaveLayoutFile(stream);
		}

		#endregion

		#region IBrowserControl

		/// <summary>
		/// Reads the rows again with the browse command and keeps the current row where it can.
		/// </summary>
		public void Requery()
		{
			if (presentation == null || presentation.DataProvider == null || ParentFrame == null)
			{
				return;
			}
			using (new WaitCursor())
			{
				AdfCommand command = DataBrowseCommand;
				ParentFrame.InvokeDataRequest(command);
				object[] key = CurrentKey;
				int row = Row;
				dataSet = presentation.BrowseData(ParentFrame.DataItem, command);
				DataSource = dataSet.Tables.Count > 0 ? dataSet.Tables[0].DefaultView : null;
				if (!MoveTo(key) && RowCount > 0)
				{
					Row = Math.Max(0, Math.Min(row, RowCount - 1));
				}
			}
			OnSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The primary key of the current row.
		/// </summary>
		private object[] CurrentKey
		{
			get
			{
				DataRow row = CurrentDataRow;
				if (row == null || row.Table.PrimaryKey.Length == 0)
				{
					return null;
				}
				object[] key = new object[row.Table.PrimaryKey.Length];
				for (int i = 0; i < key.Length; i++)
				{
					key[i] = row[row.Table.PrimaryKey[i]];
				}
				return key;
			}
		}

		private bool MoveTo(object[] key)
		{
			if (key == null)
			{
				return false;
			}
			GridEXRow[] rows = GetRows();
			for (int i = 0; i < rows.Length; i++)
			{
				DataRowView view = rows[i].DataRow as DataRowView;
				if (view == null || view.Row.Table.PrimaryKey.Length != key.Length)
				{
					continue;
				}
				bool same = true;
				for (int k = 0; k < key.Length && same; k++)
				{
					same = Equals(view.Row[view.Row.Table.PrimaryKey[k]], key[k]);
				}
				if (same)
				{
					Row = i;
					return true;
				}
			}
			return false;
		}

		private DataRow CurrentDataRow
		{
			get
			{
				GridEXRow row = GetRow();
				DataRowView view = row != null && row.RowType == RowType.Record ? row.DataRow as DataRowView : null;
				return view != null ? view.Row : null;
			}
		}

		public void Reset()
		{
			ResetCurrentView();
		}

		public bool HasSelection
		{
			get { return SelectionCount > 0; }
		}

		public int SelectionCount
		{
			get { return GetSelectedItems().Count; }
		}

		/// <summary>
		/// The current record as a data item, or null.
		/// </summary>
		[Browsable(false)]
		public IDataItem PrimarySelection
		{
			get
			{
				DataRow row = CurrentDataRow;
				return row != null ? new SelectedItem(row) : null;
			}
		}

		/// <summary>
		/// The selected records (or the current one) as data items.
		/// </summary>
		public ICollection GetSelectedItems()
		{
			List<IDataItem> items = new List<IDataItem>();
			foreach (GridEXSelectedItem selected in SelectedItems)
			{
				DataRowView view = selected.RowType == RowType.Record ? selected.GetRow().DataRow as DataRowView : null;
				if (view != null)
				{
					items.Add(new SelectedItem(view.Row));
				}
			}
			if (items.Count == 0 && PrimarySelection != null)
			{
				items.Add(PrimarySelection);
			}
			return items;
		}

		#endregion

		#region IPresentationControl

		public IDictionary PresentationDefaults
		{
			get { return null; }
		}

		public Command[] Actions
		{
			get { return null; }
		}

		#endregion

		#region INavigableControl

		public IDataItem GetCurrentItem()
		{
			return PrimarySelection;
		}

		/// <summary>
		/// Previous and Next Item step over the group header rows of a grouped list to the records.
		/// </summary>
		void INavigableControl.MoveNext()
		{
			do
			{
				MoveNext();
			}
			while (CurrentDataRow == null && Row < RowCount - 1);
		}

		void INavigableControl.MovePrevious()
		{
			do
			{
				MovePrevious();
			}
			while (CurrentDataRow == null && Row > 0);
		}

		/// <summary>
		/// Whether a record of the document kind (its Guid) lies after the current row: Next Item moves on until it
		/// meets one.
		/// </summary>
		public bool CanMoveToNextItem(Guid guid)
		{
			return Row >= 0 && HasItemOfKind(guid, Row + 1, 1);
		}

		public bool CanMoveToPreviousItem(Guid guid)
		{
			return HasItemOfKind(guid, Row - 1, -1);
		}

		private bool HasItemOfKind(Guid guid, int from, int step)
		{
			for (int i = from; i >= 0 && i < RowCount; i += step)
			{
				DataRowView view = GetRow(i).DataRow as DataRowView;
				if (view != null && guid.Equals(view.Row["Guid"]))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Marks the current document read or unread.
		/// </summary>
		public void SetRead(bool read)
		{
			IDataItem item = PrimarySelection;
			if (item == null)
			{
				return;
			}
			Document document = App.DocumentManager.Documents[item.Guid];
			if (document != null)
			{
				document.SetRead(Convert.ToInt32(item.ID[0]), read);
			}
		}

		Control IJanusControl.Target
		{
			get { return this; }
		}

		#endregion

		#region Editing

		/// <summary>
		/// Whether rows were changed and not yet saved.
		/// </summary>
		[Browsable(false)]
		public bool Dirty
		{
			get { return EditMode == EditMode.EditOn || (dataSet != null && dataSet.HasChanges()); }
		}

		void IEditableObject.BeginEdit()
		{
		}

		void IEditableObject.EndEdit()
		{
			SaveChanges();
		}

		void IEditable.EndEdit()
		{
			SaveChanges();
		}

		void IEditableObject.CancelEdit()
		{
			CancelEdit();
			if (dataSet != null)
			{
				dataSet.RejectChanges();
			}
			Refetch();
		}

		/// <summary>
		/// Ends the edit and saves new and changed rows with the presentation's insert and update
		/// commands (the parameters take the row's values).
		/// </summary>
		private void SaveChanges()
		{
			UpdateData();
			DataTable table = DataTable;
			if (table == null || presentation == null || presentation.DataProvider == null)
			{
				return;
			}
			foreach (DataRow row in table.Rows)
			{
				DataCommandRole role;
				if (row.RowState == DataRowState.Added)
				{
					role = DataCommandRole.Insert;
				}
				else if (row.RowState == DataRowState.Modified)
				{
					role = DataCommandRole.Update;
				}
				else
				{
					continue;
				}
				using (AdfCommand command = presentation.DataProvider.GetCommand(role))
				{
					if (command != null)
					{
						command.ExecuteNonQuery(new SelectedItem(row));
					}
				}
			}
			table.AcceptChanges();
		}

		#endregion

		#region View

		/// <summary>
		/// Shades every other row.
		/// </summary>
		[DefaultValue(false)]
		public bool AlternatingColors
		{
			get { return alternatingColors; }
			set
			{
				alternatingColors = value;
				Refetch();
			}
		}

		[DefaultValue(InheritableBoolean.False)]
		public InheritableBoolean HideColumnsWhenGrouped
		{
			get { return hideColumnsWhenGrouped; }
			set { hideColumnsWhenGrouped = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FieldChooserVisible
		{
			get { return fieldChooserVisible; }
			set
			{
				fieldChooserVisible = value;
				if (value)
				{
					ShowFieldChooser(FindForm(), string.Empty);
				}
				else
				{
					HideFieldChooser();
				}
			}
		}

		/// <summary>
		/// Rows whose value in the column with the caption is empty show the caption text.
		/// </summary>
		public void AddCustomEmptyGroupCaption(string columnCaption, string caption)
		{
			emptyGroupCaptions[columnCaption] = caption;
		}

		protected override void OnFormattingRow(RowLoadEventArgs e)
		{
			if (e.Row.RowType == RowType.Record)
			{
				if (alternatingColors && e.Row.Position % 2 == 1)
				{
					e.Row.RowStyle = new GridEXFormatStyle();
					e.Row.RowStyle.BackColor = SystemColors.ControlLight;
				}
				ImageListService images = null;
				foreach (GridEXColumn column in RootTable.Columns)
				{
					ViewColumn viewColumn = column.Tag as ViewColumn;
					GridEXCell cell = e.Row.Cells[column];
					if (viewColumn != null && viewColumn.Style == ViewColumnStyle.Image && viewColumn.ImageMap != null
						&& cell.Value != null && cell.Value != DBNull.Value)
					{
						if (images == null)
						{
							images = Images;
						}
						string key = viewColumn.ImageMap[Convert.ToInt32(cell.Value)];
						if (key != null && images != null)
						{
							cell.Image = images.GetImage(key);
						}
					}
					string emptyCaption;
					if (emptyGroupCaptions.Count > 0 && emptyGroupCaptions.TryGetValue(column.Caption, out emptyCaption)
						&& (cell.Value == null || cell.Value == DBNull.Value || cell.Text.Length == 0))
					{
						cell.Text = emptyCaption;
					}
				}
			}
			base.OnFormattingRow(e);
		}

		#endregion

		#region Filter and find

		public bool IsFilterApplied
		{
			get { return RootTable.FilterCondition != null; }
		}

		/// <summary>
		/// The value of the current cell, or None.
		/// </summary>
		public object GetSelectedValue()
		{
			if (CurrentColumn == null || CurrentDataRow == null)
			{
				return None;
			}
			return GetValue(CurrentColumn);
		}

		/// <summary>
		/// Shows only the rows whose value in the column equals the value.
		/// </summary>
		public void FilterByValue(GridEXColumn column, object value)
		{
			bool empty = value == null || value == DBNull.Value;
			AddFilter(new GridEXFilterCondition(column, empty ? ConditionOperator.IsNull : ConditionOperator.Equal, value));
		}

		/// <summary>
		/// Hides the rows whose value in the column equals the value.
		/// </summary>
		public void FilterExcludingValue(GridEXColumn column, object value)
		{
			bool empty = value == null || value == DBNull.Value;
			AddFilter(new GridEXFilterCondition(column, empty ? ConditionOperator.NotIsNull : ConditionOperator.NotEqual, value));
		}

		private void AddFilter(GridEXFilterCondition condition)
		{
			GridEXFilterCondition current = RootTable.FilterCondition;
			if (current == null)
			{
				RootTable.FilterCondition = condition;
			}
			else
			{
				RootTable.FilterCondition = null;
				current.AddCondition(LogicalOperator.And, condition);
				RootTable.FilterCondition = current;
			}
			if (RecordCount > 0)
			{
				Row = 0;
			}
		}

		/// <summary>
		/// Opens the find dialog with the text of the current cell.
		/// </summary>
		public void Find()
		{
			object value = GetSelectedValue();
			string text = value == None || value == null ? string.Empty : Convert.ToString(value);
			using (FindDialog dialog = new FindDialog(this, text))
			{
				dialog.ShowDialog(FindForm());
			}
		}

		#endregion

		#region Export and print

		/// <summary>
		/// Writes the visible columns and rows as an HTML table; format keeps the colors and
		/// fonts of the header.
		/// </summary>
		public void ExportToHtml(string fileName, bool format)
		{
			List<GridEXColumn> columns = new List<GridEXColumn>();
			foreach (GridEXColumn column in RootTable.Columns)
			{
				if (column.Visible && column.ColumnType != ColumnType.Image)
				{
					columns.Add(column);
				}
			}
			columns.Sort(delegate(GridEXColumn a, GridEXColumn b) { return a.Position.CompareTo(b.Position); });

			StringBuilder html = new StringBuilder();
			html.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>");
			html.Append(format ? "<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\" style=\"font-family:Tahoma;font-size:8pt\">" : "<table>");
			html.Append("<tr>");
			foreach (GridEXColumn column in columns)
			{
				html.Append(format ? "<th style=\"background-color:#DDDDDD\">" : "<th>").Append(WebUtility.HtmlEncode(column.Caption)).Append("</th>");
			}
			html.Append("</tr>");
			foreach (GridEXRow row in GetDataRows())
			{
				if (row.RowType != RowType.Record)
				{
					continue;
				}
				html.Append("<tr>");
				foreach (GridEXColumn column in columns)
				{
					html.Append("<td>").Append(WebUtility.HtmlEncode(row.Cells[column].Text ?? string.Empty)).Append("</td>");
				}
				html.Append("</tr>");
			}
			html.Append("</table></body></html>");
			File.WriteAllText(fileName, html.ToString(), Encoding.UTF8);
		}

		private GridEXPrintDocument CreatePrintDocument()
		{
			GridEXPrintDocument document = new GridEXPrintDocument();
			document.GridEX = this;
			document.DocumentName = presentation != null && presentation.Link != null ? presentation.Link.Text : Text;
			document.PrepareDocument();
			return document;
		}

		public bool CanPrint()
		{
			return RecordCount > 0;
		}

		public bool CanPreview()
		{
			return RecordCount > 0;
		}

		public void Print(bool immediate)
		{
			using (GridEXPrintDocument document = CreatePrintDocument())
			{
				if (!immediate)
				{
					using (PrintDialog dialog = new PrintDialog())
					{
						dialog.Document = document;
						dialog.UseEXDialog = true;
						if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
						{
							return;
						}
					}
				}
				document.Print();
			}
		}

		public void PrintPreview()
		{
			PrintPreview preview = new PrintPreview();
			preview.Show(FindForm(), CreatePrintDocument());
		}

		#endregion

		#region ICustomizable

		public CustomizeOption SupportedOptions
		{
			get
			{
				return CustomizeOption.ShowFields | CustomizeOption.Sorting | CustomizeOption.Grouping
					| CustomizeOption.Formatting | CustomizeOption.Appearance | CustomizeOption.Reset;
			}
		}

		public ICustomizeDialog CreateDialog(CustomizeOption option)
		{
			switch (option)
			{
				case CustomizeOption.ShowFields:
					return new ShowFieldsDialog(this);
				case CustomizeOption.Sorting:
					return new SortByDialog(this);
				case CustomizeOption.Grouping:
					return new GroupByDialog(this);
				case CustomizeOption.Formatting:
					return new GridFormatConditions(this);
				case CustomizeOption.Appearance:
					return new GridAppearanceDialog(this);
				default:
					throw new ArgumentOutOfRangeException("option");
			}
		}

		#endregion

		#region Commands

		/// <summary>
		/// Sets the states of the list commands; subclasses add theirs in OnUpdateUI.
		/// </summary>
		public void UpdateUI(CommandManager cm)
		{
			bool records = RecordCount > 0;
			bool value = GetSelectedValue() != None;
			cm.EnableCommand(Commands.GroupByBoxID, true);
			cm.CheckCommand(Commands.GroupByBoxID, GroupByBoxVisible);
			cm.EnableCommand(Commands.FieldChooserID, true);
			cm.CheckCommand(Commands.FieldChooserID, fieldChooserVisible);
			cm.EnableCommand(Commands.AutoPreviewID, !string.IsNullOrEmpty(RootTable.PreviewRowMember));
			cm.CheckCommand(Commands.AutoPreviewID, RootTable.PreviewRow);
			cm.EnableCommand(Commands.AutoFilterID, true);
			cm.CheckCommand(Commands.AutoFilterID, FilterMode == FilterMode.Automatic);
			cm.EnableCommand(Commands.ExportToExcelID, records);
			cm.EnableCommand(Commands.ExportToWordID, records);
			cm.EnableCommand(Commands.FindID, records);
			cm.EnableCommand(Commands.FilterBySelectionID, value);
			cm.EnableCommand(Commands.FilterExcludingSelectionID, value);
			cm.EnableCommand(Commands.RemoveFilterSortID, IsFilterApplied || RootTable.SortKeys.Count > 0);
			cm.EnableCommand(Commands.ExpandAllGroupsID, RootTable.Groups.Count > 0);
			cm.EnableCommand(Commands.CollapseAllGroupsID, RootTable.Groups.Count > 0);
			OnUpdateUI(cm);
		}

		protected virtual void OnUpdateUI(CommandManager cm)
		{
		}

		public virtual void OnCommandExecuted(CommandEventArgs e)
		{
		}

		void ICommandHandler.OnUpdateUI()
		{
		}

		void ICommandHandler.OnQueryCommandText(QueryCommandTextEventArgs e)
		{
		}

		#endregion

		#region Mouse

		/// <summary>
		/// A double click on a document's row runs the frame's Open command, as File, Open does.
		/// </summary>
		protected override void OnRowDoubleClick(RowActionEventArgs e)
		{
			base.OnRowDoubleClick(e);
			if (e.Row.RowType == RowType.Record && ParentFrame != null)
			{
				ParentFrame.ExecuteCommand(Commands.OpenID);
			}
		}

		/// <summary>
		/// A right click makes the row under the mouse current and shows the context menu of the
		/// selected document.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Right && presentation != null && ParentFrame != null)
			{
				int position = RowPositionFromPoint(e.X, e.Y);
				if (position >= 0 && position != Row)
				{
					Row = position;
				}
				if (contextMenuManager == null)
				{
					contextMenuManager = new ContextMenuManager(this);
				}
				contextMenuManager.ContextMenu.Show(this, e.Location);
			}
		}

		/// <summary>
		/// The grid's own mouse handling, without the context menu of OnMouseDown.
		/// </summary>
		protected void BaseOnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && contextMenuManager != null)
			{
				contextMenuManager.Dispose();
				contextMenuManager = null;
			}
			base.Dispose(disposing);
		}
	}
}
