// Stand-in for the vendor's GridEXColumn, written from the project's callers.
using System;
using System.Drawing;
using System.Linq;

namespace Janus.Windows.GridEX
{
	public class GridEXColumn
	{
		string caption, dataMember;
		int width = 100;
		bool visible = true;
		int position = -1;
		string formatString = string.Empty;

		public GridEXColumn() { }

		public GridEXColumn(string key) { Key = key; }

		public GridEXColumn(string key, ColumnType columnType, EditType editType)
		{
			Key = key;
			ColumnType = columnType;
			EditType = editType;
		}

		public GridEXTable Table { get; internal set; }
		public string Key { get; set; }
		public string Name { get { return Key; } set { Key = value; } }
		public object Tag { get; set; }
		public Type Type { get; set; }
		public string Caption { get { return caption ?? Key; } set { caption = value; Changed(); } }
		public string DataMember { get { return dataMember ?? (BoundMode == ColumnBoundMode.Bound ? Key : null); } set { dataMember = value; Changed(); } }
		public int Width { get { return width; } set { width = value; Changed(); } }
		public bool Visible { get { return visible; } set { visible = value; Changed(); } }
		public string FormatString { get { return formatString; } set { formatString = value ?? string.Empty; Changed(); } }
		public string TotalFormatString { get; set; }
		public string InputMask { get; set; }
		public string HeaderToolTip { get; set; }
		public Image HeaderImage { get; set; }
		public int ImageIndex { get; set; } = -1;
		public ColumnType ColumnType { get; set; }
		public EditType EditType { get; set; } = EditType.TextBox;
		public ColumnBoundMode BoundMode { get; set; }
		public bool ShowInFieldChooser { get; set; } = true;
		public InheritableBoolean HideWhenGrouped { get; set; }
		public bool AllowSize { get; set; } = true;
		public ColumnCompareTarget CompareTarget { get; set; }
		public TextAlignment LineAlignment { get; set; }
		public bool WordWrap { get; set; }
		public int MaxLines { get; set; } = 1;
		public TextAlignment TextAlignment { get; set; }
		public AggregateFunction AggregateFunction { get; set; }
		public GridEXFormatStyle CellStyle { get; set; } = new GridEXFormatStyle();
		public GridEXFormatStyle HeaderStyle { get; set; } = new GridEXFormatStyle();

		/// <summary>Display order among the table's columns.</summary>
		public int Position
		{
			get { return Table != null ? Table.Columns.GetPosition(this) : position; }
			set { position = value; Table?.Columns.SetPosition(this, value); }
		}

		internal int StoredPosition { get { return position; } set { position = value; } }
		internal int StoredWidth { set { width = value; } }
		/// <summary>Shows a button in the cells that raises ColumnButtonClick (set by a layout's ButtonStyle).</summary>
		internal bool HasButton { get; set; }
		/// <summary>Shows the cells as links that raise LinkClicked (set by a layout's ColumnType Link).</summary>
		internal bool IsLink { get; set; }

		GridEXValueListItemCollection valueList;

		public bool HasValueList
		{
			get { return valueList != null; }
			set { valueList = value ? valueList ?? new GridEXValueListItemCollection() : null; }
		}

		public GridEXValueListItemCollection ValueList
		{
			get { return valueList ?? (valueList = new GridEXValueListItemCollection()); }
		}

		/// <summary>The table's sort key on this column, or null.</summary>
		public GridEXSortKey SortKey
		{
			get { return Table?.SortKeys.FirstOrDefault(k => k.Column == this); }
		}

		public SortOrder SortOrder
		{
			get { return SortKey?.SortOrder ?? SortOrder.None; }
		}

		void Changed() { Table?.OnStructureChanged(); }

		public override string ToString() { return Caption; }
	}
}
