// Stand-in for the vendor's GridEX control, written from the project's callers: a Control that
// binds a list (DataTable, DataView, DataSet table, IList) or holds unbound items, builds its
// columns from the list when no layout gives them, filters, groups and sorts the rows, and shows
// and edits them in a standard DataGridView (virtual mode) that it hosts, below its group-by box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public class GridEX : ContainerControl, ISupportInitialize
	{
		readonly DataGridView view;
		readonly GroupByBox groupByBox;
		readonly List<GridEXRow> rows = new List<GridEXRow>();
		readonly List<object[]> items = new List<object[]>();
		readonly HashSet<object> checkedItems = new HashSet<object>();
		readonly HashSet<GridEXRow> unformatted = new HashSet<GridEXRow>();
		GridEXTable rootTable;
		object dataSource;
		string dataMember = string.Empty;
		IList list;
		PropertyDescriptorCollection properties;
		string autoColumns;
		int position = -1, viewRow = -1;
		bool initializing, syncing, showChecks, refetching, buildingColumns, recordDirty, pushing;
		Exception dataError;
		BorderStyle borderStyle = BorderStyle.Flat;
		InheritableBoolean allowEdit = InheritableBoolean.True;
		BoundMode boundMode;
		GridEXLayout designTimeLayout, currentLayout;

		public GridEX()
		{
			view = new HostedView(this)
			{
				Dock = DockStyle.Fill,
				VirtualMode = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToResizeRows = false,
				RowHeadersVisible = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				MultiSelect = false,
				BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle,
				BackgroundColor = SystemColors.Window,
			};
			view.CellValueNeeded += View_CellValueNeeded;
			view.CellValuePushed += View_CellValuePushed;
			view.CellFormatting += View_CellFormatting;
			view.CellPainting += View_CellPainting;
			view.RowPostPaint += View_RowPostPaint;
			view.CellBeginEdit += View_CellBeginEdit;
			view.CellEndEdit += (s, e) => OnCellEdited(new ColumnActionEventArgs(ColumnAt(e.ColumnIndex)));
			view.CurrentCellDirtyStateChanged += View_CurrentCellDirtyStateChanged;
			view.CurrentCellChanged += (s, e) =>
			{
				int previous = viewRow;
				viewRow = view.CurrentCell?.RowIndex ?? -1;
				// The hosted view steps through the row it adds below the new record while ending an edit in it: the
				// record is added once the user has left its row.
				if (previous >= rows.Count && viewRow != previous && newRecord.Count > 0)
					BeginInvokeIfCreated(() => { if (viewRow != rows.Count) AddNewRecord(); });
				SyncPosition();
			};
			view.SelectionChanged += (s, e) => { if (!syncing && view.MultiSelect) OnSelectionChanged(EventArgs.Empty); };
			view.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && e.RowIndex < rows.Count) OnRowDoubleClick(new RowActionEventArgs(rows[e.RowIndex])); };
			view.CellContentClick += View_CellContentClick;
			view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
			view.ColumnWidthChanged += (s, e) => { if (!syncing && e.Column.Tag is GridEXColumn c) c.StoredWidth = e.Column.Width; };
			// Mono's message loop lets no exception out of key handling: a value that can't be stored keeps its cell in edit
			// mode, and UpdateData raises the error to its caller.
			view.DataError += (s, e) => { e.ThrowException = false; dataError = e.Exception; };
			view.KeyDown += View_KeyDown;
			view.MouseDown += View_MouseDown;
			view.MouseUp += View_MouseUp;
			view.MouseMove += (s, e) => OnMouseMove(ToGrid(e));
			view.MouseClick += (s, e) => OnMouseClick(ToGrid(e));
			view.Click += (s, e) => OnClick(e);
			view.DoubleClick += (s, e) => OnDoubleClick(e);
			view.KeyUp += (s, e) => OnKeyUp(e);
			view.KeyPress += (s, e) => OnKeyPress(e);
			view.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
			Controls.Add(view);
			groupByBox = new GroupByBox(this) { Dock = DockStyle.Top };
			Controls.Add(groupByBox);
			rootTable = new GridEXTable { GridEX = this };
			Layouts.Changed += (s, e) => { if (!initializing) ApplyCurrentFromLayouts(); };
		}

		#region Events

		public event RowLoadEventHandler LoadingRow;
		public event RowLoadEventHandler FormattingRow;
		public event RowActionEventHandler RowDoubleClick;
		public event ColumnActionEventHandler CellValueChanged;
		public event ColumnActionEventHandler CellUpdated;
		public event ColumnActionEventHandler CellEdited;
		public event ColumnActionEventHandler ColumnButtonClick;
		public event UpdatingCellEventHandler UpdatingCell;
		public event EditingCellEventHandler EditingCell;
		RowCheckStateChangeEventHandler rowCheckStateChanged;

		/// <summary>Subscribing shows the rows' check boxes.</summary>
		public event RowCheckStateChangeEventHandler RowCheckStateChanged
		{
			add { rowCheckStateChanged += value; ShowChecks(); }
			remove { rowCheckStateChanged -= value; }
		}
		public event DrawGridAreaEventHandler DrawGridArea;
		public event CancelEventHandler UpdatingRecord;
		public event EventHandler SelectionChanged;
		public event EventHandler RowCountChanged;
		public event EventHandler SortKeysChanged;
		public event EventHandler LayoutLoad;
		public event ColumnActionEventHandler LinkClicked;
		public event EventHandler RecordAdded;
		public event EventHandler RecordsDeleted;

		protected virtual void OnLoadingRow(RowLoadEventArgs e) { LoadingRow?.Invoke(this, e); }
		protected virtual void OnFormattingRow(RowLoadEventArgs e) { FormattingRow?.Invoke(this, e); }
		protected virtual void OnRowDoubleClick(RowActionEventArgs e) { RowDoubleClick?.Invoke(this, e); }
		protected virtual void OnCellValueChanged(ColumnActionEventArgs e) { CellValueChanged?.Invoke(this, e); }
		protected virtual void OnCellUpdated(ColumnActionEventArgs e) { CellUpdated?.Invoke(this, e); }
		protected virtual void OnCellEdited(ColumnActionEventArgs e) { CellEdited?.Invoke(this, e); }
		protected virtual void OnColumnButtonClick(ColumnActionEventArgs e) { ColumnButtonClick?.Invoke(this, e); }
		protected virtual void OnUpdatingCell(UpdatingCellEventArgs e) { UpdatingCell?.Invoke(this, e); }
		protected virtual void OnEditingCell(EditingCellEventArgs e) { EditingCell?.Invoke(this, e); }
		protected virtual void OnRowCheckStateChanged(RowCheckStateChangeEventArgs e) { rowCheckStateChanged?.Invoke(this, e); }
		protected virtual void OnDrawGridArea(DrawGridAreaEventArgs e) { DrawGridArea?.Invoke(this, e); }
		protected virtual void OnUpdatingRecord(CancelEventArgs e) { UpdatingRecord?.Invoke(this, e); }
		protected virtual void OnSelectionChanged(EventArgs e) { SelectionChanged?.Invoke(this, e); }
		protected virtual void OnRowCountChanged(EventArgs e) { RowCountChanged?.Invoke(this, e); }
		protected virtual void OnSortKeysChanged(EventArgs e) { SortKeysChanged?.Invoke(this, e); }
		protected virtual void OnLayoutLoad(EventArgs e) { LayoutLoad?.Invoke(this, e); }
		protected virtual void OnLinkClicked(ColumnActionEventArgs e) { LinkClicked?.Invoke(this, e); }
		protected virtual void OnRecordAdded(EventArgs e) { RecordAdded?.Invoke(this, e); }
		protected virtual void OnRecordsDeleted(EventArgs e) { RecordsDeleted?.Invoke(this, e); }

		#endregion

		#region Settings

		public GridEXTable RootTable
		{
			get { return rootTable; }
			set
			{
				rootTable.GridEX = null;
				rootTable = value ?? new GridEXTable();
				rootTable.GridEX = this;
				autoColumns = null;
				BuildColumns();
				OnTableStructureChanged();
				Refetch();
			}
		}
		public GridEXLayoutCollection Layouts { get; } = new GridEXLayoutCollection();
		public ImageList ImageList { get; set; }
		public VisualStyle VisualStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public bool GroupByBoxVisible
		{
			get { return groupByBoxVisible; }
			set { groupByBoxVisible = groupByBox.Visible = value; }
		}

		bool groupByBoxVisible = true;
		public bool AutomaticSort { get; set; } = true;
		public bool AcceptsEscape { get; set; } = true;
		public InheritableBoolean AllowAddNew
		{
			get { return allowAddNew; }
			set { allowAddNew = value; UpdateRowCount(); }
		}

		InheritableBoolean allowAddNew;
		public InheritableBoolean AllowDelete { get; set; }
		public InheritableBoolean TotalRow { get; set; }
		public TotalRowPosition TotalRowPosition { get; set; }
		public GroupTotals GroupTotals { get; set; }
		public GroupRowVisualStyle GroupRowVisualStyle { get; set; }
		public HideSelection HideSelection { get; set; }
		public FocusStyle FocusStyle { get; set; }
		public EnterKeyBehavior EnterKeyBehavior { get; set; }
		public UpdateMode UpdateMode { get; set; }
		public CellSelectionMode CellSelectionMode { get; set; }
		public GridEXFormatStyle HeaderFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXFormatStyle SelectedInactiveFormatStyle { get; } = new GridEXFormatStyle { BackColor = SystemColors.InactiveCaption };
		public GridEXFormatStyle FocusCellFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXFormatStyle TableHeaderFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXFormatStyle GroupRowFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXFormatStyle GroupTotalRowFormatStyle { get; } = new GridEXFormatStyle();
		public GridEXControlStyle ControlStyle { get; } = new GridEXControlStyle();
		public GridEXControlStyle EditorsControlStyle { get; } = new GridEXControlStyle();
		public bool EmptyRows { get; set; }
		public GroupMode GroupMode { get; set; }
		public GridLineStyle GridLineStyle { get; set; }
		public FilterMode FilterMode { get; set; }
		public bool AllowCardSizing { get; set; }
		public bool CardBorders { get; set; }
		public bool Hierarchical { get; set; }
		public bool ShowEmptyFields { get; set; }
		public string SettingsKey { get; set; }
		/// <summary>True once the user changed, added or deleted a record; the caller resets it.</summary>
		public bool DataChanged { get; set; }

		/// <summary>The table of the current row: the root table, the grid having no child tables.</summary>
		public GridEXTable CurrentTable { get { return rootTable; } }

		public InheritableBoolean ColumnHeaders
		{
			get { return view.ColumnHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False; }
			set { view.ColumnHeadersVisible = value != InheritableBoolean.False; }
		}

		public InheritableBoolean RowHeaders
		{
			get { return view.RowHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False; }
			set { view.RowHeadersVisible = value == InheritableBoolean.True; }
		}

		/// <summary>Number of leading columns that do not scroll; -1 for none.</summary>
		public int FrozenColumns { get; set; } = -1;

		/// <summary>Position of the first row shown (0 when the grid has no rows: a scroll bar's value is set from it).</summary>
		public int FirstRow
		{
			get { return view.RowCount == 0 ? 0 : Math.Max(0, view.FirstDisplayedScrollingRowIndex); }
			set
			{
				if (value >= 0 && value < view.RowCount && view.ColumnCount > 0)
					view.FirstDisplayedScrollingRowIndex = value;
			}
		}

		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				view.BorderStyle = value == BorderStyle.None ? System.Windows.Forms.BorderStyle.None
					: value == BorderStyle.Fixed3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}

		public InheritableBoolean AllowEdit
		{
			get { return allowEdit; }
			set { allowEdit = value; OnTableStructureChanged(); }
		}

		public bool AllowColumnDrag
		{
			get { return view.AllowUserToOrderColumns; }
			set { view.AllowUserToOrderColumns = value; }
		}

		public bool ColumnAutoResize
		{
			get { return view.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
			set { view.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
		}

		public GridLines GridLines
		{
			get
			{
				switch (view.CellBorderStyle)
				{
					case DataGridViewCellBorderStyle.None: return GridLines.None;
					case DataGridViewCellBorderStyle.SingleHorizontal: return GridLines.Horizontal;
					case DataGridViewCellBorderStyle.SingleVertical: return GridLines.Vertical;
					default: return GridLines.Both;
				}
			}
			set
			{
				view.CellBorderStyle = value == GridLines.None ? DataGridViewCellBorderStyle.None
					: value == GridLines.Horizontal ? DataGridViewCellBorderStyle.SingleHorizontal
					: value == GridLines.Vertical ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.Single;
			}
		}

		public SelectionMode SelectionMode
		{
			get { return view.MultiSelect ? SelectionMode.MultipleSelection : SelectionMode.SingleSelection; }
			set { view.MultiSelect = value == SelectionMode.MultipleSelection; }
		}

		public TabKeyBehavior TabKeyBehavior
		{
			get { return view.StandardTab ? TabKeyBehavior.ControlNavigation : TabKeyBehavior.NextCell; }
			set { view.StandardTab = value == TabKeyBehavior.ControlNavigation; }
		}

		public ScrollBars ScrollBars
		{
			get { return view.ScrollBars == System.Windows.Forms.ScrollBars.None ? ScrollBars.None : view.ScrollBars == System.Windows.Forms.ScrollBars.Vertical ? ScrollBars.Vertical : ScrollBars.Both; }
			set { view.ScrollBars = value == ScrollBars.None ? System.Windows.Forms.ScrollBars.None : value == ScrollBars.Vertical ? System.Windows.Forms.ScrollBars.Vertical : System.Windows.Forms.ScrollBars.Both; }
		}

		/// <summary>EditOn while a cell is being edited or the current record has changes; setting EditOff commits them.</summary>
		public EditMode EditMode
		{
			get { return view.IsCurrentCellInEditMode || recordDirty ? EditMode.EditOn : EditMode.EditOff; }
			set
			{
				if (value == EditMode.EditOff)
					UpdateData();
				else
					view.BeginEdit(true);
			}
		}

		#endregion

		#region Binding

		public object DataSource
		{
			get { return dataSource; }
			set { SetDataBinding(value, dataMember); }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { SetDataBinding(dataSource, value); }
		}

		/// <summary>Bound shows the elements of DataSource; Unbound shows the items given by AddItem.</summary>
		public BoundMode BoundMode
		{
			get { return boundMode; }
			set { boundMode = value; Refetch(); }
		}

		public void SetDataBinding(object dataSource, string dataMember)
		{
			if (list is IBindingList oldList)
				oldList.ListChanged -= List_ListChanged;
			this.dataSource = dataSource;
			this.dataMember = dataMember ?? string.Empty;
			string member = this.dataMember.Length > 0 ? this.dataMember : rootTable.DataMember;
			list = dataSource == null || (dataSource is DataSet && string.IsNullOrEmpty(member)) ? null
				: ListBindingHelper.GetList(dataSource, member) as IList;
			properties = list == null ? null : ListBindingHelper.GetListItemProperties(list);
			if (list is IBindingList newList)
				newList.ListChanged += List_ListChanged;
			checkedItems.Clear();
			recordDirty = false;
			BuildColumns();
			position = -1;
			Refetch();
		}

		/// <summary>Gives the table one column per member of the list, unless a layout or the code gave columns.</summary>
		void BuildColumns()
		{
			if (properties == null)
				return;
			var members = properties.Cast<PropertyDescriptor>()
				.Where(p => p.PropertyType == typeof(string) || p.PropertyType == typeof(byte[]) || !typeof(IList).IsAssignableFrom(p.PropertyType)).ToList();
			string signature = string.Join("|", members.Select(p => p.Name));
			if (rootTable.Columns.Count > 0 && (autoColumns == null || autoColumns == signature))
			{
				foreach (GridEXColumn column in rootTable.Columns.Where(c => c.Type == null))
					column.Type = GetProperty(column)?.PropertyType;
				return;
			}
			buildingColumns = true;
			rootTable.Columns.Clear();
			foreach (PropertyDescriptor property in members)
				rootTable.Columns.Add(new GridEXColumn(property.Name)
				{
					Caption = property.DisplayName,
					DataMember = property.Name,
					Type = property.PropertyType,
					EditType = property.IsReadOnly ? EditType.NoEdit : EditType.TextBox,
				});
			autoColumns = signature;
			buildingColumns = false;
			OnTableStructureChanged();
		}

		/// <summary>Columns the code or a layout adds or removes are kept on later bindings.</summary>
		internal void OnColumnsChanged()
		{
			if (!buildingColumns)
				autoColumns = null;
			OnTableStructureChanged();
		}

		internal PropertyDescriptor GetProperty(GridEXColumn column)
		{
			if (properties == null || column.BoundMode != ColumnBoundMode.Bound || string.IsNullOrEmpty(column.DataMember))
				return null;
			return properties.Find(column.DataMember, true);
		}

		void List_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < list.Count)
			{
				GridEXRow row = rows.FirstOrDefault(r => Equals(r.DataRow, list[e.NewIndex]));
				if (row != null)
					InvalidateRow(row);
			}
			else if (e.ListChangedType != ListChangedType.ItemChanged && !refetching)
			{
				if (e.ListChangedType == ListChangedType.PropertyDescriptorChanged || e.ListChangedType == ListChangedType.PropertyDescriptorAdded
					|| e.ListChangedType == ListChangedType.PropertyDescriptorDeleted)
				{
					properties = ListBindingHelper.GetListItemProperties(list);
					BuildColumns();
				}
				Refetch();
			}
		}

		public void AddItem(params object[] values)
		{
			items.Add(values);
			Refetch();
		}

		public void ClearItems()
		{
			items.Clear();
			Refetch();
		}

		#endregion

		#region Rows

		/// <summary>Reads the rows again from the list: filter, groups and sort keys, then LoadingRow and FormattingRow for each.</summary>
		public void Refetch()
		{
			if (initializing || refetching)
				return;
			refetching = true;
			groupByBox.Invalidate();
			try
			{
				object current = position >= 0 && position < rows.Count ? Identity(rows[position]) : null;
				int oldCount = rows.Count;
				rows.Clear();
				unformatted.Clear();
				// Items added with AddItem show when the grid is unbound, or bound to nothing.
				bool unbound = boundMode == BoundMode.Unbound || (list == null && items.Count > 0);
				if (unbound)
					rows.AddRange(items.Select(v => new GridEXRow(this, rootTable, RowType.Record, null, v)));
				else if (list != null)
					rows.AddRange(list.Cast<object>().Select(item => new GridEXRow(this, rootTable, RowType.Record, item, null)));
				if (rootTable.FilterCondition != null)
					rows.RemoveAll(r => !rootTable.FilterCondition.Evaluate(r));
				var keys = rootTable.Groups.Select(g => new GridEXSortKey(g.Column, g.SortOrder)).Concat(rootTable.SortKeys)
					.Where(k => k.Column != null && k.SortOrder != SortOrder.None).ToList();
				if (keys.Count > 0)
				{
					var sorted = rows.OrderBy(r => r, Comparer<GridEXRow>.Create((a, b) =>
					{
						foreach (GridEXSortKey key in keys)
						{
							int result = key.Column.CompareTarget == ColumnCompareTarget.Text
								? string.Compare(a.Cells[key.Column].Text, b.Cells[key.Column].Text, StringComparison.CurrentCultureIgnoreCase)
								: GridEXValues.Compare(a.Cells[key.Column].Value, b.Cells[key.Column].Value);
							if (result != 0)
								return key.SortOrder == SortOrder.Descending ? -result : result;
						}
						return 0;
					})).ToList();
					rows.Clear();
					rows.AddRange(sorted);
				}
				topGroups = null;
				if (rootTable.Groups.Count > 0)
				{
					List<GridEXRow> records = rows.ToList();
					rows.Clear();
					topGroups = AddGroupRows(records, 0);
				}
				for (int i = 0; i < rows.Count; i++)
					rows[i].Position = i;
				if (unbound && rows.Count > 0)
				{
					var untyped = rootTable.Columns.Where(c => c.Type == null && rows[0].Cells[c].Value != null).ToList();
					foreach (GridEXColumn column in untyped)
						column.Type = rows[0].Cells[column].Value.GetType();
					if (untyped.Count > 0)
						OnTableStructureChanged();
				}
				foreach (GridEXRow row in rows)
				{
					OnLoadingRow(new RowLoadEventArgs(row));
					OnFormattingRow(new RowLoadEventArgs(row));
				}
				int newPosition = current == null ? -1 : rows.FindIndex(r => Equals(Identity(r), current));
				if (newPosition < 0 && rows.Count > 0)
					newPosition = Math.Min(Math.Max(position, 0), rows.Count - 1);
				SyncView(newPosition, newPosition < 0 ? current != null : !Equals(Identity(rows[newPosition]), current));
				if (oldCount != rows.Count)
					OnRowCountChanged(EventArgs.Empty);
			}
			finally
			{
				refetching = false;
			}
		}

		static object Identity(GridEXRow row) { return row.DataRow ?? row.UnboundValues; }

		/// <summary>Shows the rows in the hosted view and makes the given position current.</summary>
		void SyncView(int newPosition, bool rowChanged)
		{
			if (view.ColumnCount == 0)
				OnTableStructureChanged();
			syncing = true;
			try
			{
				UpdateRowCount();
				view.Invalidate();
			}
			finally
			{
				syncing = false;
			}
			SetPosition(newPosition, rowChanged);
		}

		void SetPosition(int newPosition, bool rowChanged = false)
		{
			bool changed = rowChanged || newPosition != position;
			position = newPosition;
			if (view.RowCount > 0 && position >= 0 && position < view.RowCount)
			{
				syncing = true;
				try
				{
					int column = view.CurrentCell != null ? view.CurrentCell.ColumnIndex : 0;
					if (view.CurrentCell == null || view.CurrentCell.RowIndex != position)
						view.CurrentCell = view[column, position];
					if (!view.Rows[position].Selected)
					{
						view.ClearSelection();
						view.Rows[position].Selected = true;
					}
				}
				finally
				{
					syncing = false;
				}
			}
			if (changed)
				OnSelectionChanged(EventArgs.Empty);
		}

		void BeginInvokeIfCreated(Action action)
		{
			if (IsHandleCreated)
				BeginInvoke(action);
			else
				action();
		}

		void SyncPosition()
		{
			if (syncing || view.CurrentCell == null || view.CurrentCell.RowIndex == position)
				return;
			if (recordDirty && position >= 0 && position < rows.Count)
			{
				OnUpdatingRecord(new CancelEventArgs());
				recordDirty = false;
			}
			if (view.CurrentCell.RowIndex >= rows.Count)
				return;
			position = view.CurrentCell.RowIndex;
			OnSelectionChanged(EventArgs.Empty);
		}

		/// <summary>Runs a step in which the hosted view moves its current cell by itself, then puts it back on the grid's row.</summary>
		void Guard(Action action)
		{
			bool outer = syncing;
			syncing = true;
			try
			{
				action();
			}
			finally
			{
				syncing = outer;
			}
			if (!outer)
				SetPosition(position);
		}

		/// <summary>The hosted view, which moves its current cell to the first row when its handle is made.</summary>
		sealed class HostedView : DataGridView
		{
			readonly GridEX owner;

			internal HostedView(GridEX owner) { this.owner = owner; }

			protected override void OnHandleCreated(EventArgs e) { owner.Guard(() => base.OnHandleCreated(e)); }

			protected override void OnBindingContextChanged(EventArgs e) { owner.Guard(() => base.OnBindingContextChanged(e)); }
		}

		internal void InvalidateRow(GridEXRow row)
		{
			unformatted.Add(row);
			if (row.Position >= 0 && row.Position < view.RowCount)
				view.InvalidateRow(row.Position);
		}

		/// <summary>Position of the current row, or -1.</summary>
		public int Row
		{
			get { return position; }
			set { SetPosition(value >= 0 && value < rows.Count ? value : -1); }
		}

		public GridEXRow CurrentRow
		{
			get { return GetRow(); }
			set { Row = value == null ? -1 : rows.IndexOf(value); }
		}

		public GridEXColumn CurrentColumn
		{
			get { return view.CurrentCell == null ? null : ColumnAt(view.CurrentCell.ColumnIndex); }
			set
			{
				DataGridViewColumn column = view.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == value);
				if (column != null && position >= 0 && position < view.RowCount)
					view.CurrentCell = view[column.Index, position];
			}
		}

		/// <summary>Index, among the root table's columns, of the current column; -1 when there is none.</summary>
		public int Col
		{
			get { return CurrentColumn == null ? -1 : rootTable.Columns.IndexOf(CurrentColumn); }
			set { if (value >= 0 && value < rootTable.Columns.Count) CurrentColumn = rootTable.Columns[value]; }
		}

		/// <summary>The text box of the cell being edited, or null.</summary>
		public TextBox EditTextBox { get { return view.EditingControl as TextBox; } }

		public void EndEdit() { view.EndEdit(); }

		public void CancelEdit() { view.CancelEdit(); view.EndEdit(); }

		public int RowCount { get { return rows.Count; } }
		public int RecordCount { get { return GetDataRows().Length; } }

		public GridEXRow GetRow() { return GetRow(position); }

		public GridEXRow GetRow(int position) { return position >= 0 && position < rows.Count ? rows[position] : null; }

		/// <summary>The top rows: the records, or when the root table is grouped, the group rows of the first
		/// level, whose child rows are the next level's group rows and at last the records.</summary>
		public GridEXRow[] GetRows() { return topGroups ?? rows.ToArray(); }

		GridEXRow[] topGroups;

		/// <summary>Shows before the records (sorted by the groups) of each value of the level's group column a group header
		/// row, and below it, unless the groups are collapsed, the next level's groups; returns the level's header rows, or below
		/// the last level the records.</summary>
		GridEXRow[] AddGroupRows(IEnumerable<GridEXRow> records, int level, bool shown = true)
		{
			if (level >= rootTable.Groups.Count)
			{
				if (shown)
					rows.AddRange(records);
				return records.ToArray();
			}
			GridEXGroup group = rootTable.Groups[level];
			return records.GroupBy(r => r.Cells[group.Column]?.Value).Select(g =>
			{
				GridEXRow header = new GridEXRow(this, rootTable, RowType.GroupHeader, null, null) { Group = group, GroupRecords = g.ToArray(), Expanded = !groupsCollapsed };
				if (shown)
					rows.Add(header);
				header.ChildRows = AddGroupRows(g, level + 1, shown && header.Expanded);
				return header;
			}).ToArray();
		}

		bool groupsCollapsed;

		/// <summary>The text of a group header row: the group's prefix (else its column's caption) and value, and with group totals
		/// the number of its records.</summary>
		string GroupCaption(GridEXRow header)
		{
			GridEXGroup group = header.Group;
			string caption = (group.GroupPrefix ?? group.Column?.Caption + ": ") + header.GroupRecords[0].Cells[group.Column]?.Text;
			return GroupTotals == GroupTotals.Never ? caption : caption + " (" + header.GroupRecords.Length + ")";
		}

		/// <summary>The records, those in collapsed groups too.</summary>
		public GridEXRow[] GetDataRows() { return (topGroups?.SelectMany(g => g.GroupRecords) ?? rows).Where(r => r.RowType == RowType.Record).ToArray(); }

		public GridEXRow[] GetCheckedRows() { return rows.Where(IsChecked).ToArray(); }

		internal bool IsChecked(GridEXRow row) { return checkedItems.Contains(Identity(row)); }

		internal void SetChecked(GridEXRow row, bool value)
		{
			ShowChecks();
			if (value == IsChecked(row))
				return;
			if (value)
				checkedItems.Add(Identity(row));
			else
				checkedItems.Remove(Identity(row));
			InvalidateRow(row);
			recordDirty |= !refetching && row.Position == position;
			OnRowCheckStateChanged(new RowCheckStateChangeEventArgs(row));
		}

		void ShowChecks()
		{
			if (showChecks)
				return;
			showChecks = true;
			OnTableStructureChanged();
		}

		internal bool IsSelected(GridEXRow row)
		{
			return row.Position >= 0 && row.Position < view.RowCount && view.Rows[row.Position].Selected;
		}

		public GridEXSelectedItemCollection SelectedItems
		{
			get
			{
				return new GridEXSelectedItemCollection(this, view.SelectedRows.Cast<DataGridViewRow>()
					.Select(r => r.Index).Where(i => i < rows.Count).OrderBy(i => i).Select(i => rows[i]).ToList());
			}
		}

		internal void ClearSelection() { view.ClearSelection(); }

		internal void SelectRow(int rowPosition)
		{
			if (rowPosition >= 0 && rowPosition < view.RowCount)
				view.Rows[rowPosition].Selected = true;
		}

		/// <summary>The value of the column in the current row, as the editor holds it while a cell is edited.</summary>
		public object GetValue(GridEXColumn column)
		{
			GridEXRow row = GetRow();
			if (row == null)
				return null;
			if (view.IsCurrentCellInEditMode && CurrentColumn == column && view.EditingControl != null)
				return Parse(view.EditingControl.Text, column, row, true);
			return row.Cells[column].Value;
		}

		public object GetValue(int columnIndex) { return GetValue(rootTable.Columns[columnIndex]); }

		/// <summary>Commits the edit in progress to the current row; a typed value the column can't hold raises its error.</summary>
		public bool UpdateData()
		{
			dataError = null;
			if (!pushing) // from UpdatingCell the edit in progress is the one being committed
				view.EndEdit();
			if (dataError != null)
				throw dataError;
			AddNewRecord();
			GridEXRow row = GetRow();
			if (row == null || !recordDirty)
				return true;
			CancelEventArgs args = new CancelEventArgs();
			OnUpdatingRecord(args);
			if (args.Cancel)
				return false;
			recordDirty = false;
			(row.DataRow as IEditableObject)?.EndEdit();
			return true;
		}

		/// <summary>Deletes the selected rows (or the current row) when AllowDelete is True.</summary>
		public void Delete()
		{
			if (AllowDelete != InheritableBoolean.True)
				return;
			List<GridEXRow> selected = SelectedItems.Cast<GridEXSelectedItem>().Select(i => i.GetRow()).Where(r => r.RowType == RowType.Record).ToList();
			if (selected.Count == 0 && GetRow() != null)
				selected.Add(GetRow());
			foreach (GridEXRow row in selected)
				DeleteRow(row);
			if (selected.Count > 0)
			{
				DataChanged = true;
				OnRecordsDeleted(EventArgs.Empty);
			}
		}

		internal void DeleteRow(GridEXRow row)
		{
			if (row.UnboundValues != null)
				items.Remove(row.UnboundValues);
			else if (row.DataRow is DataRowView rowView)
				rowView.Delete();
			else if (list != null && !list.IsReadOnly && !list.IsFixedSize)
				list.Remove(row.DataRow);
			Refetch();
		}

		public void EnsureVisible()
		{
			if (position >= 0 && position < view.RowCount && view.ColumnCount > 0)
				view.FirstDisplayedScrollingRowIndex = Math.Min(position, Math.Max(0, view.RowCount - 1));
		}

		public void MoveNext() { if (position < rows.Count - 1) Row = position + 1; }
		public void MovePrevious() { if (position > 0) Row = position - 1; }

		/// <summary>Makes current the first row from startRow on (in the direction given) that meets the condition.</summary>
		public bool Find(GridEXFilterCondition condition, int startRow, int direction)
		{
			int step = direction < 0 ? -1 : 1;
			for (int i = startRow < 0 ? (step > 0 ? 0 : rows.Count - 1) : startRow; i >= 0 && i < rows.Count; i += step)
			{
				if (condition.Evaluate(rows[i]))
				{
					Row = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>The aggregate of the column over the rows that meet the condition (all rows when it is null).</summary>
		public object GetTotal(GridEXColumn column, AggregateFunction function, GridEXFilterCondition condition)
		{
			if (function == AggregateFunction.None)
				return null;
			decimal sum = 0;
			foreach (GridEXRow row in rows)
			{
				object value = row.Cells[column].Value;
				if ((condition == null || condition.Evaluate(row)) && !GridEXValues.IsNull(value))
					sum += Convert.ToDecimal(value, CultureInfo.CurrentCulture);
			}
			return sum;
		}

		/// <summary>A total row whose cells hold the sums of the columns that have an aggregate function.</summary>
		public GridEXRow GetTotalRow()
		{
			GridEXRow total = new GridEXRow(this, rootTable, RowType.TotalRow, null, null);
			foreach (GridEXColumn column in rootTable.Columns)
				if (column.AggregateFunction != AggregateFunction.None)
					total.ColumnValues[column] = GetTotal(column, column.AggregateFunction, null);
			return total;
		}

		public Rectangle GetCellBounds(int rowPosition, GridEXColumn column)
		{
			DataGridViewColumn viewColumn = view.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
			if (viewColumn == null || rowPosition < 0 || rowPosition >= view.RowCount)
				return Rectangle.Empty;
			Rectangle bounds = view.GetCellDisplayRectangle(viewColumn.Index, rowPosition, false);
			bounds.Offset(view.Location);
			return bounds;
		}

		public Rectangle GetCellBounds(int rowPosition, int columnPosition)
		{
			return GetCellBounds(rowPosition, rootTable.Columns.Ordered.ElementAtOrDefault(columnPosition));
		}

		public void AutoSizeColumns() { view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells); }

		/// <summary>Lets the user show and hide columns in a list of check boxes.</summary>
		public void ShowFieldChooser(IWin32Window owner, string title)
		{
			HideFieldChooser();
			CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
			foreach (GridEXColumn column in rootTable.Columns.Where(c => c.ShowInFieldChooser))
				list.Items.Add(column, column.Visible);
			list.ItemCheck += (s, e) => ((GridEXColumn)list.Items[e.Index]).Visible = e.NewValue == CheckState.Checked;
			fieldChooser = new Form { Text = title, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Size = new Size(200, 300) };
			fieldChooser.Controls.Add(list);
			fieldChooser.Show(owner);
		}

		public void HideFieldChooser()
		{
			fieldChooser?.Close();
			fieldChooser = null;
		}

		Form fieldChooser;

		public void ExpandGroups() { groupsCollapsed = false; Refetch(); }
		public void CollapseGroups() { groupsCollapsed = true; Refetch(); }
		public void ExpandRecords() { }
		public void CollapseRecords() { }

		#endregion

		#region Group-by box

		/// <summary>The hosted view's mouse event in the grid's coordinates (the group-by box shows above the view).</summary>
		MouseEventArgs ToGrid(MouseEventArgs e) { return new MouseEventArgs(e.Button, e.Clicks, e.X + view.Left, e.Y + view.Top, e.Delta); }

		GridEXColumn draggedColumn;

		void View_MouseDown(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo info = view.HitTest(e.X, e.Y);
			draggedColumn = e.Button == MouseButtons.Left && info.Type == DataGridViewHitTestType.ColumnHeader ? ColumnAt(info.ColumnIndex) : null;
			OnMouseDown(ToGrid(e));
		}

		/// <summary>A column header dropped on the group-by box groups the rows by its column.</summary>
		void View_MouseUp(object sender, MouseEventArgs e)
		{
			GridEXColumn column = draggedColumn;
			draggedColumn = null;
			MouseEventArgs args = ToGrid(e);
			if (column != null && groupByBoxVisible && groupByBox.Bounds.Contains(args.Location) && !rootTable.Groups.Any(g => g.Column == column))
				rootTable.Groups.Add(column);
			OnMouseUp(args);
		}

		/// <summary>The strip above the column headers: a prompt while the rows are not grouped, else a box per group; a box
		/// dragged off the strip ungroups its column.</summary>
		sealed class GroupByBox : Control
		{
			const string Prompt = "Drag a column header here to group by that column.";
			readonly GridEX owner;
			GridEXGroup dragged;

			internal GroupByBox(GridEX owner)
			{
				this.owner = owner;
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
				BackColor = SystemColors.ControlDark;
				Height = Font.Height + 20;
			}

			GridEXGroupCollection Groups { get { return owner.rootTable.Groups; } }

			/// <summary>The bounds of the groups' boxes, left to right in the groups' order.</summary>
			Rectangle[] Boxes()
			{
				int left = 6;
				return Groups.Select(g =>
				{
					Rectangle box = new Rectangle(left, 5, TextRenderer.MeasureText(g.Column?.Caption ?? string.Empty, Font).Width + 12, Font.Height + 10);
					left = box.Right + 10;
					return box;
				}).ToArray();
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				Rectangle[] boxes = Boxes();
				if (boxes.Length == 0)
					TextRenderer.DrawText(e.Graphics, Prompt, Font, Rectangle.FromLTRB(6, 0, Width, Height), SystemColors.ControlLightLight,
						TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
				for (int i = 0; i < boxes.Length; i++)
				{
					if (i > 0)
						e.Graphics.DrawLine(SystemPens.ControlText, boxes[i - 1].Right, boxes[i].Top + boxes[i].Height / 2, boxes[i].Left, boxes[i].Top + boxes[i].Height / 2);
					e.Graphics.FillRectangle(SystemBrushes.Control, boxes[i]);
					ControlPaint.DrawBorder3D(e.Graphics, boxes[i], Border3DStyle.Raised);
					TextRenderer.DrawText(e.Graphics, Groups[i].Column?.Caption, Font, boxes[i], SystemColors.ControlText,
						TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine);
				}
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				int index = Array.FindIndex(Boxes(), b => b.Contains(e.Location));
				dragged = e.Button == MouseButtons.Left && index >= 0 ? Groups[index] : null;
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);
				if (dragged != null && !ClientRectangle.Contains(e.Location))
					Groups.Remove(dragged);
				dragged = null;
			}
		}

		#endregion

		#region Hit testing

		public GridArea HitTest() { Point p = PointToClient(MousePosition); return HitTest(p.X, p.Y); }

		public GridArea HitTest(int x, int y)
		{
			DataGridView.HitTestInfo info = view.HitTest(x - view.Left, y - view.Top);
			switch (info.Type)
			{
				case DataGridViewHitTestType.ColumnHeader: return GridArea.ColumnHeader;
				case DataGridViewHitTestType.Cell: return info.RowIndex >= rows.Count ? GridArea.NewRecord : GridArea.Cell;
				case DataGridViewHitTestType.RowHeader: return GridArea.RowHeaderCell;
				default: return rows.Count == 0 ? GridArea.EmptyArea : GridArea.Background;
			}
		}

		public GridEXColumn ColumnFromPoint() { Point p = PointToClient(MousePosition); return ColumnFromPoint(p.X, p.Y); }

		public GridEXColumn ColumnFromPoint(int x, int y) { return ColumnAt(view.HitTest(x - view.Left, y - view.Top).ColumnIndex); }

		public int RowPositionFromPoint() { Point p = PointToClient(MousePosition); return RowPositionFromPoint(p.X, p.Y); }

		public int RowPositionFromPoint(int x, int y)
		{
			int index = view.HitTest(x - view.Left, y - view.Top).RowIndex;
			return index < rows.Count ? index : -1;
		}

		GridEXColumn ColumnAt(int index)
		{
			return index >= 0 && index < view.ColumnCount ? view.Columns[index].Tag as GridEXColumn : null;
		}

		#endregion

		#region Layouts

		/// <summary>The layout the designer gave; setting it applies it.</summary>
		public GridEXLayout DesignTimeLayout
		{
			get { return designTimeLayout; }
			set
			{
				designTimeLayout = value;
				if (value != null && !initializing)
					ApplyLayout(value.LayoutString);
			}
		}

		public GridEXLayout CurrentLayout
		{
			get { return currentLayout; }
			set
			{
				if (currentLayout != null)
					currentLayout.IsCurrentLayout = false;
				currentLayout = value;
				if (value != null)
				{
					value.IsCurrentLayout = true;
					ApplyLayout(value.LayoutString);
				}
			}
		}

		public void SaveLayoutFile(Stream stream)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(GridEXLayout.Write(rootTable));
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}

		public void LoadLayoutFile(Stream stream)
		{
			ApplyLayout(new StreamReader(stream, Encoding.UTF8).ReadToEnd());
		}

		void ApplyCurrentFromLayouts()
		{
			GridEXLayout layout = Layouts.FirstOrDefault(l => l.IsCurrentLayout);
			if (layout != null && layout != currentLayout)
				CurrentLayout = layout;
		}

		void ApplyLayout(string layoutString)
		{
			if (layoutString != null && layoutString.Contains("<Columns"))
				autoColumns = null;
			refetching = true;
			try
			{
				GridEXLayout.Apply(rootTable, layoutString);
			}
			finally
			{
				refetching = false;
			}
			if (list == null && dataSource != null)
				SetDataBinding(dataSource, dataMember);
			else
				BuildColumns();
			OnTableStructureChanged();
			Refetch();
			OnLayoutLoad(EventArgs.Empty);
		}

		#endregion

		#region View

		/// <summary>Rebuilds the hosted view's columns from the table's visible columns, in display order.</summary>
		internal void OnTableStructureChanged()
		{
			if (initializing || syncing || buildingColumns)
				return;
			syncing = true;
			try
			{
				int current = position;
				view.Columns.Clear();
				if (showChecks)
					view.Columns.Add(new DataGridViewCheckBoxColumn { Width = 24, Resizable = DataGridViewTriState.False, SortMode = DataGridViewColumnSortMode.NotSortable });
				bool editable = allowEdit != InheritableBoolean.False && rootTable.AllowEdit != InheritableBoolean.False;
				foreach (GridEXColumn column in rootTable.Columns.Ordered.Where(c => c.Visible))
				{
					DataGridViewColumn viewColumn = column.Type == typeof(bool) ? new DataGridViewCheckBoxColumn()
						: column.ColumnType == ColumnType.Image ? new DataGridViewImageColumn { ValuesAreIcons = false }
						: column.HasButton ? new DataGridViewButtonColumn()
						: column.IsLink ? new DataGridViewLinkColumn()
						: (DataGridViewColumn)new DataGridViewTextBoxColumn();
					viewColumn.Tag = column;
					viewColumn.HeaderText = column.Caption;
					viewColumn.Width = Math.Max(column.Width, 5);
					viewColumn.FillWeight = Math.Max(column.Width, 5);
					if (viewColumn is DataGridViewImageColumn)
						viewColumn.DefaultCellStyle.NullValue = null;
					viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
					viewColumn.ReadOnly = !editable || column.EditType == EditType.NoEdit || column.HasButton;
					if (column.TextAlignment != TextAlignment.Empty)
						viewColumn.DefaultCellStyle.Alignment = column.TextAlignment == TextAlignment.Far ? DataGridViewContentAlignment.MiddleRight
							: column.TextAlignment == TextAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
					view.Columns.Add(viewColumn);
				}
				for (int i = 0; i < view.ColumnCount; i++)
				{
					view.Columns[i].Frozen = i < FrozenColumns;
					if (view.Columns[i].Tag is GridEXColumn c && !c.AllowSize)
						view.Columns[i].Resizable = DataGridViewTriState.False;
				}
				if (rootTable.RowHeight > 0)
					view.RowTemplate.Height = rootTable.RowHeight;
				UpdateRowCount();
				if (current >= 0 && current < view.RowCount)
					view.CurrentCell = view[0, current];
			}
			finally
			{
				syncing = false;
			}
		}

		GridEXRow RowAt(int index)
		{
			if (index < 0 || index >= rows.Count)
				return null;
			GridEXRow row = rows[index];
			if (unformatted.Remove(row))
			{
				foreach (GridEXCell cell in row.Cells)
					cell.ResetText();
				OnFormattingRow(new RowLoadEventArgs(row));
			}
			return row;
		}

		bool CanAddNew
		{
			get { return AllowAddNew == InheritableBoolean.True && boundMode == BoundMode.Bound && list is IBindingList bindingList && bindingList.AllowNew; }
		}

		/// <summary>Gives the hosted view one row per grid row, and the new-record row when records can be added; while a new
		/// record is being typed, its row too, above the row the view has added below it.</summary>
		void UpdateRowCount()
		{
			bool outer = syncing;
			syncing = true;
			try
			{
				view.AllowUserToAddRows = CanAddNew && view.ColumnCount > 0;
				int count = view.ColumnCount == 0 ? 0 : rows.Count + (view.AllowUserToAddRows ? (newRecord.Count > 0 ? 2 : 1) : 0);
				if (view.RowCount != count)
					view.RowCount = count;
			}
			finally
			{
				syncing = outer;
			}
		}

		/// <summary>Adds the values typed into the new-record row to the list as a new element.</summary>
		void AddNewRecord()
		{
			if (newRecord.Count == 0 || !CanAddNew)
				return;
			bool onNewRow = viewRow >= rows.Count;
			refetching = true;
			try
			{
				object item = ((IBindingList)list).AddNew();
				foreach (KeyValuePair<GridEXColumn, object> value in newRecord)
					GetProperty(value.Key)?.SetValue(item, value.Value ?? (item is DataRowView ? DBNull.Value : null));
				(item as IEditableObject)?.EndEdit();
			}
			finally
			{
				refetching = false;
				newRecord.Clear();
			}
			Refetch();
			if (onNewRow && view.CurrentCell != null && rows.Count < view.RowCount)
				view.CurrentCell = view[view.CurrentCell.ColumnIndex, rows.Count];
			DataChanged = true;
			OnRecordAdded(EventArgs.Empty);
		}

		readonly Dictionary<GridEXColumn, object> newRecord = new Dictionary<GridEXColumn, object>();

		void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			GridEXRow row = RowAt(e.RowIndex);
			GridEXColumn column = ColumnAt(e.ColumnIndex);
			if (row == null)
			{
				object value;
				if (column != null && newRecord.TryGetValue(column, out value))
					e.Value = value;
				return;
			}
			if (column == null)
				e.Value = IsChecked(row);
			else if (view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
				e.Value = row.Cells[column].Value is bool b && b;
			else if (view.Columns[e.ColumnIndex] is DataGridViewImageColumn)
			{
				GridEXCell cell = row.Cells[column];
				int imageIndex = cell.ImageIndex >= 0 ? cell.ImageIndex : column.HasValueList ? column.ValueList.Find(cell.Value)?.ImageIndex ?? -1 : column.ImageIndex;
				e.Value = cell.Image ?? (ImageList != null && imageIndex >= 0 && imageIndex < ImageList.Images.Count ? ImageList.Images[imageIndex] : null);
			}
			else
				e.Value = row.Cells[column].Text;
		}

		void View_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			GridEXRow row = RowAt(e.RowIndex);
			GridEXColumn column = ColumnAt(e.ColumnIndex);
			if (row == null)
			{
				if (column != null && e.RowIndex >= rows.Count)
					newRecord[column] = e.Value is bool ? e.Value : Parse(Convert.ToString(e.Value), column, null);
				return;
			}
			if (column == null)
			{
				SetChecked(row, e.Value is bool b && b);
				return;
			}
			GridEXCell cell = row.Cells[column];
			object value = view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn ? e.Value is bool c && c : Parse(Convert.ToString(e.Value), column, row);
			UpdatingCellEventArgs args = new UpdatingCellEventArgs(column, cell.Value, value);
			pushing = true;
			try { OnUpdatingCell(args); }
			finally { pushing = false; }
			if (args.Cancel)
				return;
			cell.Value = args.Value;
			DataChanged = recordDirty = true;
			OnCellUpdated(new ColumnActionEventArgs(column));
		}

		/// <summary>Turns the text typed into a cell into a value of the column's type (a value-list value when the text is one of its items);
		/// a text the type can't hold raises its error, or with keepOnError gives the row's value.</summary>
		object Parse(string text, GridEXColumn column, GridEXRow row, bool keepOnError = false)
		{
			if (column.HasValueList)
			{
				GridEXValueListItem item = column.ValueList.FirstOrDefault(i => i.Text == text);
				if (item != null)
					return item.Value;
			}
			Type type = GetProperty(column)?.PropertyType ?? column.Type ?? row?.Cells[column].Value?.GetType();
			if (type == null || type == typeof(object))
				return text;
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (string.IsNullOrEmpty(text))
				return type == typeof(string) ? text : null;
			try
			{
				if (type == typeof(decimal) || type == typeof(double) || type == typeof(float) || type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte))
					return Convert.ChangeType(decimal.Parse(text.Replace("%", string.Empty), NumberStyles.Any, CultureInfo.CurrentCulture), type, CultureInfo.CurrentCulture);
				return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text);
			}
			catch (Exception ex) when (keepOnError && (ex is FormatException || ex is OverflowException || ex is NotSupportedException || ex is ArgumentException))
			{
				return row?.Cells[column].Value;
			}
		}

		void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			GridEXRow row = RowAt(e.RowIndex);
			GridEXColumn column = ColumnAt(e.ColumnIndex);
			if (row == null || column == null || row.RowType != RowType.Record)
				return;
			var styles = new List<GridEXFormatStyle> { rootTable.RowFormatStyle, column.CellStyle, row.RowStyle };
			styles.AddRange(rootTable.FormatConditions.Where(c => c.Enabled && (c.TargetColumn == null || c.TargetColumn == column) && c.Evaluate(row)).Select(c => c.FormatStyle));
			styles.Add(row.Cells[column].FormatStyle);
			foreach (GridEXFormatStyle style in styles.Where(s => s != null))
			{
				if (!style.ForeColor.IsEmpty)
					e.CellStyle.ForeColor = style.ForeColor;
				if (!style.BackColor.IsEmpty)
					e.CellStyle.BackColor = style.BackColor;
				if (style.Font != null || style.FontBold != TriState.Empty || style.FontItalic != TriState.Empty)
					e.CellStyle.Font = style.GetFont(e.CellStyle.Font ?? Font);
			}
			if (!string.IsNullOrEmpty(row.Cells[column].ToolTipText))
				view.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = row.Cells[column].ToolTipText;
		}

		void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			GridEXRow row = RowAt(e.RowIndex);
			if (row != null && row.RowType == RowType.GroupHeader)
			{
				Color color = (e.State & DataGridViewElementStates.Selected) != 0 ? e.CellStyle.SelectionBackColor
					: GroupRowFormatStyle.BackColor.IsEmpty ? SystemColors.ControlLight : GroupRowFormatStyle.BackColor;
				using (Brush back = new SolidBrush(color))
					e.Graphics.FillRectangle(back, e.CellBounds);
				e.Handled = true;
				return;
			}
			GridEXColumn column = ColumnAt(e.ColumnIndex);
			if (column == null || (e.RowIndex >= 0 && row == null))
				return;
			using (Brush back = new SolidBrush(e.CellStyle.BackColor))
			{
				DrawGridAreaEventArgs args = new DrawGridAreaEventArgs(e.Graphics, e.CellBounds, e.RowIndex < 0 ? OwnerDrawnArea.Header : OwnerDrawnArea.Cell,
					e.RowIndex < 0 ? null : row, column, back, () => e.PaintBackground(e.ClipBounds, (e.State & DataGridViewElementStates.Selected) != 0));
				OnDrawGridArea(args);
				e.Handled = args.Handled;
			}
		}

		/// <summary>Writes a group header row's text across its row, over its cells.</summary>
		void View_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			GridEXRow row = RowAt(e.RowIndex);
			if (row == null || row.RowType != RowType.GroupHeader)
				return;
			Rectangle bounds = e.RowBounds;
			if (view.RowHeadersVisible)
				bounds = Rectangle.FromLTRB(bounds.Left + view.RowHeadersWidth, bounds.Top, bounds.Right, bounds.Bottom);
			Color color = (e.State & DataGridViewElementStates.Selected) != 0 ? SystemColors.HighlightText : SystemColors.ControlText;
			using (Font bold = new Font(view.Font, FontStyle.Bold))
				TextRenderer.DrawText(e.Graphics, GroupCaption(row), bold, bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
		}

		void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			GridEXRow row = RowAt(e.RowIndex);
			GridEXColumn column = ColumnAt(e.ColumnIndex);
			if (row != null && row.RowType != RowType.Record)
				e.Cancel = true;
			if (row == null || column == null || e.Cancel)
				return;
			EditingCellEventArgs args = new EditingCellEventArgs(column, row.Cells[column].Value);
			OnEditingCell(args);
			e.Cancel = args.Cancel;
		}

		void View_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (!view.IsCurrentCellDirty)
				return;
			if (view.CurrentCell is DataGridViewCheckBoxCell)
				view.CommitEdit(DataGridViewDataErrorContexts.Commit);
			OnCellValueChanged(new ColumnActionEventArgs(CurrentColumn));
		}

		void View_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Mono's check box cell takes a click without marking itself dirty: the tick is committed here, as Janus takes it at once.
			if (view.CurrentCell is DataGridViewCheckBoxCell && view.IsCurrentCellInEditMode)
				view.EndEdit();
			GridEXColumn column = ColumnAt(e.ColumnIndex);
			if (e.RowIndex < 0 || column == null || (!column.HasButton && !column.IsLink))
				return;
			Row = e.RowIndex;
			if (column.HasButton)
				OnColumnButtonClick(new ColumnActionEventArgs(column));
			else
				OnLinkClicked(new ColumnActionEventArgs(column));
		}

		void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			GridEXColumn column = ColumnAt(e.ColumnIndex);
			if (!AutomaticSort || column == null || e.Button != MouseButtons.Left)
				return;
			GridEXSortKey key = rootTable.SortKeys.FirstOrDefault(k => k.Column == column);
			SortOrder order = key != null && key.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			rootTable.SortKeys.Clear();
			rootTable.SortKeys.Add(column, order);
			OnSortKeysChanged(EventArgs.Empty);
		}

		void View_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
			if (e.Handled)
				return;
			if (e.KeyCode == Keys.Delete && AllowDelete == InheritableBoolean.True && !view.IsCurrentCellInEditMode)
			{
				Delete();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Enter && EnterKeyBehavior == EnterKeyBehavior.None)
				e.Handled = true;
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			view.ContextMenuStrip = ContextMenuStrip;
		}

		protected override void OnContextMenuChanged(EventArgs e)
		{
			base.OnContextMenuChanged(e);
			view.ContextMenu = ContextMenu;
		}

		/// <summary>True also while the hosted view has the focus.</summary>
		public override bool Focused { get { return base.Focused || view.ContainsFocus; } }

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			view.Focus();
		}

		public override void Refresh()
		{
			foreach (GridEXRow row in rows)
				unformatted.Add(row);
			UpdateRowCount();
			base.Refresh();
		}

		#endregion

		public void BeginInit() { initializing = true; }

		public void EndInit()
		{
			initializing = false;
			if (designTimeLayout != null)
				ApplyLayout(designTimeLayout.LayoutString);
			ApplyCurrentFromLayouts();
			BuildColumns();
			OnTableStructureChanged();
			Refetch();
		}
	}
}
