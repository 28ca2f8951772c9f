// Stand-in for the vendor's GridEXRow, written from the project's callers: one shown row of the
// grid over one element of the bound list (or one unbound item).
using System.Collections.Generic;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
	public class GridEXRow
	{
		internal readonly object[] UnboundValues;
		internal readonly Dictionary<GridEXColumn, object> ColumnValues = new Dictionary<GridEXColumn, object>();

		internal GridEXRow(GridEX grid, GridEXTable table, RowType rowType, object dataRow, object[] unboundValues)
		{
			GridEX = grid;
			Table = table;
			RowType = rowType;
			DataRow = dataRow;
			UnboundValues = unboundValues;
			Cells = new GridEXCellCollection(this);
		}

		public GridEX GridEX { get; }
		public GridEXTable Table { get; }
		public RowType RowType { get; }
		/// <summary>The element of the bound list (a DataRowView for tables).</summary>
		public object DataRow { get; }
		public GridEXCellCollection Cells { get; }
		public int Position { get; internal set; } = -1;
		public bool Expanded { get; set; } = true;
		string previewRowText;

		/// <summary>The preview text: the value of the table's preview member unless set.</summary>
		public string PreviewRowText
		{
			get
			{
				GridEXColumn column = string.IsNullOrEmpty(Table.PreviewRowMember) ? null : Table.Columns[Table.PreviewRowMember];
				return previewRowText ?? (column == null ? null : Cells[column].Text);
			}
			set { previewRowText = value; }
		}
		public GridEXFormatStyle RowStyle { get; set; }

		public bool IsChecked
		{
			get { return GridEX != null && GridEX.IsChecked(this); }
			set { GridEX?.SetChecked(this, value); }
		}

		public bool Selected
		{
			get { return GridEX != null && GridEX.IsSelected(this); }
		}

		internal GridEXRow[] ChildRows;
		/// <summary>Of a group header row: its group and the records under it.</summary>
		internal GridEXGroup Group;
		internal GridEXRow[] GroupRecords;

		public GridEXRow[] GetChildRows() { return ChildRows ?? new GridEXRow[0]; }

		public void BeginEdit() { (DataRow as IEditableObject)?.BeginEdit(); }

		public void EndEdit()
		{
			(DataRow as IEditableObject)?.EndEdit();
			GridEX?.InvalidateRow(this);
		}

		public void CancelEdit()
		{
			(DataRow as IEditableObject)?.CancelEdit();
			GridEX?.InvalidateRow(this);
		}

	}
}
